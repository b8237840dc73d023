/*
 * These routines manipulate native memory through raw offsets, reading and writing every pointer
 * as a 32-bit int. They cover stride arithmetic and copy or destroy loops for 16-byte KeyCharDefC
 * and 12-byte HeapStr runs, a 32-bit change mask, state words, device and local tone records, and
 * an audio record. The audio record holds handset, handsfree and headset device pointers at
 * offsets 0, 4 and 8, a sequence range at 12, a lazily allocated tone at 24, a data word at 28 and
 * flag bits at 32. Ranges are three words (begin, end, capacity), and a count is (end - begin) /
 * element size. Device and tone setters raise a dirty byte only when a stored value actually
 * changes. The audio record owns its devices and tone and frees them on replacement or in dke.
 */
using System;
using System.Runtime.InteropServices;
using std;
using TmAam;
using TmAam.Marshal;
using static TmAam.AudioC;
using static TmAam.AudioC.DeviceC;

internal partial class Module1
{
  /// <summary>
  /// dga moves the allocator to the last argument, casts it to mj* and forwards to dfu.
  /// </summary>
  internal static unsafe KeyCharDefC* dga(mh* allocator, KeyCharDefC* _First, KeyCharDefC* _Last, KeyCharDefC* _Dest) => dfu(_First, _Last, _Dest, (mj*) allocator);

  /// <summary>
  /// The step is 16 bytes per element, so _Off 3 yields _First + 48 and a negative _Off moves
  /// backward.
  /// </summary>
  internal static unsafe KeyCharDefC* dgb(KeyCharDefC* _First, int _Off) => (KeyCharDefC*) (_Off * 16 + (nint) _First);

  internal static unsafe void dgd(HeapStr** first, HeapStr** last, gs tag)
  {
  }

  /// <summary>
  /// The count uses a 12-byte stride, so a 36-byte span gives 3; it is meaningful only when _Last
  /// is not below _First.
  /// </summary>
  internal static unsafe int dge(HeapStr* _First, HeapStr* _Last) => (int) (((nint) _Last - (nint) _First) / 12);

  /// <summary>
  /// dgf mirrors dga for HeapStr, forwarding to dfv with the allocator cast to mk*.
  /// </summary>
  internal static unsafe HeapStr* dgf(cn* allocator, HeapStr* _First, HeapStr* _Last, HeapStr* _Dest) => dfv(_First, _Last, _Dest, (mk*) allocator);

  /// <summary>
  /// With a 12-byte stride, _Off 2 yields _First + 24.
  /// </summary>
  internal static unsafe HeapStr* dgg(HeapStr* _First, int _Off) => (HeapStr*) (_Off * 12 + (nint) _First);

  /// <summary>
  /// dgh copies front to back with cxa, one 12-byte element at a time, and returns the slot just
  /// past the last write; an empty range returns _Dest untouched.
  /// </summary>
  internal static unsafe HeapStr* dgh(HeapStr* _First, HeapStr* _Last, HeapStr* _Dest)
  {
    HeapStr* heapStrPtr2;
    HeapStr* heapStrPtr1 = _Dest;
    heapStrPtr2 = _First;
    if (_First != _Last)
    {
      do
      {
        cxa(heapStrPtr1, heapStrPtr2);
        heapStrPtr1 = (HeapStr*)((nint)heapStrPtr1 + 12);
        heapStrPtr2 = (HeapStr*)((nint)heapStrPtr2 + 12);
      }
      while (heapStrPtr2 != _Last);
    }
    return heapStrPtr1;
  }

  internal static unsafe mj* dgi(mj* _Arg) => _Arg;

  internal static unsafe mk* dgj(mk* _Arg) => _Arg;

  /// <summary>
  /// The HeapStr lives 4 bytes into the 16-byte KeyCharDefC, so only that part is destroyed; the
  /// allocator argument is ignored.
  /// </summary>
  internal static unsafe void dgk(mj* allocator, KeyCharDefC* _Ptr) => cwz((HeapStr*) ((nint) _Ptr + 4));

  internal static unsafe void dgl(mk* allocator, HeapStr* _Ptr) => cwz(_Ptr);

  /// <summary>
  /// The pointer-to-pointer arguments are dereferenced as 32-bit addresses, and the subtraction
  /// binds before the shift; for example 0x1040 - 0x1000 = 64, and 64 &gt;&gt; 4 = 4 elements.
  /// </summary>
  internal static unsafe int dgm(
    KeyCharDefC** _First,
    KeyCharDefC** _Last,
    random_access_iterator_tag tag)
  {
    return (int)(*(int*) _Last - *(int*) _First >> 4);
  }

  internal static unsafe KeyCharDefC* dgn(KeyCharDefC* _Src, int offset) => _Src;

  internal static unsafe _Unused_parameter* dgq(_Unused_parameter* unused, cg* source) => unused;

  /// <summary>
  /// Only the low 32 bits of the iterator slot receive the element address.
  /// </summary>
  internal static unsafe void dgr(KeyCharDefC** _It, KeyCharDefC* _UIt) => *(int*) _It = (int) _UIt;

  internal static unsafe int dgs(
    HeapStr** _First,
    HeapStr** _Last,
    random_access_iterator_tag tag)
  {
    // The division happens in 64-bit arithmetic before truncation back to int, giving a count of
    // 12-byte elements.
    return (int)((*(int*) _Last - *(int*) _First) / 12L);
  }

  internal static unsafe HeapStr* dgt(HeapStr* _Src, int offset) => _Src;

  internal static unsafe void dgw(HeapStr** _It, HeapStr* _UIt) => *(int*) _It = (int) _UIt;

  /// <summary>
  /// dhb destroys the embedded string first, then frees the 16-byte block only when bit 0 of flags
  /// is set. It returns the same address either way, so after a freeing call the result must not be
  /// dereferenced.
  /// </summary>
  internal static unsafe void* dhb(KeyCharDefC* ptr, uint flags)
  {
    cwz((HeapStr*) ((nint) ptr + 4));
    if (((int) flags & 1) != 0)
      delete((void*) ptr, 16U);
    return (void*) ptr;
  }

  /// <summary>
  /// dhc is the 12-byte counterpart of dhb: it destroys the string and frees the block only when
  /// bit 0 of flags is set.
  /// </summary>
  internal static unsafe void* dhc(HeapStr* ptr, uint flags)
  {
    cwz(ptr);
    if (((int) flags & 1) != 0)
      delete((void*) ptr, 12U);
    return (void*) ptr;
  }

  /// <summary>
  /// The guard holds three words: word 0 is the start of the built elements, word 1 is their end,
  /// word 2 is the allocator. Copying word 1 into word 0 empties the range, so a later dhe destroys
  /// nothing.
  /// </summary>
  internal static unsafe HeapStr* dhd(mp* guard)
  {
    int num = *(int*) ((nint) guard + 4);
    *(int*) guard = num;
    return (HeapStr*) num;
  }

  /// <summary>
  /// dhe destroys every 12-byte element from word 0 up to word 1 with cwz, and does nothing if the
  /// two words are equal.
  /// </summary>
  internal static unsafe void dhe(mp* guard)
  {
    HeapStr* heapStrPtr1 = (HeapStr*) *(int*) ((nint) guard + 4);
    HeapStr* heapStrPtr2 = (HeapStr*) *(int*) guard;
    if (heapStrPtr2 == heapStrPtr1)
      return;
    do
    {
      cwz(heapStrPtr2);
      heapStrPtr2 = (HeapStr*) ((nint) heapStrPtr2 + 12);
    }
    while (heapStrPtr2 != heapStrPtr1);
  }

  /// <summary>
  /// dhf sets start and end to _Dest, which makes the guarded range empty, and stores the
  /// allocator; dhd and dhe read these words, so the guard must be set up here first.
  /// </summary>
  internal static unsafe mp* dhf(mp* guard, HeapStr* _Dest, mk* _Al_)
  {
    *(int*) guard = (int) _Dest;
    *(int*) ((nint) guard + 4) = (int) _Dest;
    *(int*) ((nint) guard + 8) = (int) _Al_;
    return guard;
  }

  /// <summary>
  /// dhg is the KeyCharDefC version of dhd: it collapses the start onto the end and returns it.
  /// </summary>
  internal static unsafe KeyCharDefC* dhg(mq* guard)
  {
    int num = *(int*) ((nint) guard + 4);
    *(int*) guard = num;
    return (KeyCharDefC*) num;
  }

  /// <summary>
  /// dhh hands the raw start, end and allocator words to deh instead of looping inline.
  /// </summary>
  internal static unsafe void dhh(mq* guard) => deh(*(int*) guard, *(int*) ((nint) guard + 4), *(int*) ((nint) guard + 8));

  internal static unsafe mq* dhi(mq* guard, KeyCharDefC* _Dest, mj* _Al_)
  {
    *(int*) guard = (int) _Dest;
    *(int*) ((nint) guard + 4) = (int) _Dest;
    *(int*) ((nint) guard + 8) = (int) _Al_;
    return guard;
  }

  internal static unsafe KeyCharDefC* dhj(KeyCharDefC* _Arg) => _Arg;

  internal static unsafe HeapStr* dhk(HeapStr* _Arg) => _Arg;

  internal static unsafe int dhl(
    KeyCharDefC* _First,
    KeyCharDefC* _Last,
    random_access_iterator_tag tag)
  {
    // A byte difference shifted by 4 counts 16-byte elements, so 80 bytes gives 5.
    return (int)(((nint) _Last - (nint) _First) >> 4);
  }

  /// <summary>
  /// dhm advances the stored 32-bit address by 16 bytes per step; _Off -1 moves it back one
  /// element.
  /// </summary>
  internal static unsafe void dhm(KeyCharDefC** _Where, int _Off) => *(int*) _Where = *(int*) _Where + _Off * 16;

  internal static unsafe int dho(
    HeapStr* _First,
    HeapStr* _Last,
    random_access_iterator_tag tag)
  {
    return (int)(((nint) _Last - (nint) _First) / 12);
  }

  /// <summary>
  /// dhp advances the stored address by 12 bytes per step, so _Off 4 adds 48.
  /// </summary>
  internal static unsafe void dhp(HeapStr** _Where, int _Off) => *(int*) _Where = (int) *(int*) _Where + _Off * 12;

  /// <summary>
  /// dhq walks _Dest and _First forward in place and returns the end of the destination, like dgh.
  /// </summary>
  internal static unsafe HeapStr* dhq(
    HeapStr* _First,
    HeapStr* _Last,
    HeapStr* _Dest,
    _General_ptr_iterator_tag tag)
  {
    if (_First != _Last)
    {
      do
      {
        cxa(_Dest, _First);
        _Dest = (HeapStr*) ((nint) _Dest + 12);
        _First = (HeapStr*) ((nint) _First + 12);
      }
      while (_First != _Last);
    }
    return _Dest;
  }

  internal static unsafe void dhw(
    KeyCharDefC** _Where,
    int _Off,
    random_access_iterator_tag tag)
  {
    *(int*) _Where = *(int*) _Where + _Off * 16;
  }

  internal static unsafe void dhx(HeapStr** _Where, int _Off, random_access_iterator_tag tag) => *(int*) _Where = (int) *(int*) _Where + _Off * 12;

  internal static unsafe KeyCharDefC* dhy(KeyCharDefC* _Arg) => _Arg;

  internal static unsafe HeapStr* dia(HeapStr* _Arg) => _Arg;

  internal static unsafe KeyCharDefC* dic(KeyCharDefC* _Arg) => _Arg;

  internal static unsafe HeapStr* die(HeapStr* _Arg) => _Arg;

  /// <summary>
  /// The mask keeps the shift in the range 0..31, so element 33 sets bit 1 rather than shifting out
  /// of range.
  /// </summary>
  internal static unsafe void dig(ChangeSupportC* changes, uint element) => *(int*) changes = *(int*) changes | 1 << (int) (element & 31U);

  /// <summary>
  /// Storing -1 turns on all 32 bits, so dij then reports true.
  /// </summary>
  internal static unsafe void dih(ChangeSupportC* changes) => *(int*) changes = -1;

  internal static unsafe void dii(ChangeSupportC* changes) => *(int*) changes = 0;

  /// <summary>
  /// dij is true when any change bit is set.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dij(ChangeSupportC* changes) => *(int*) changes != 0;

  /// <summary>
  /// Byte 5 is the tone's dirty flag; djd sets it, dje always sets it, and the three flag setters
  /// set it on change.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dik(LocalToneC* tone) => *((byte*) tone + 5) > (byte) 0;

  /// <summary>
  /// The enum value is stored as a full 32-bit word, and the same pointer is returned so calls can
  /// be chained.
  /// </summary>
  internal static unsafe StateC* dil(StateC* current, StateC.Value state)
  {
    *(int*) current = (int) state;
    return current;
  }

  /// <summary>
  /// Only the low byte is returned, so a stored 300 reads back as 44.
  /// </summary>
  internal static unsafe byte dim(StateC* current) => (byte) *(int*) current;

  internal static unsafe void din(StateC* current, byte value) => *(int*) current = (int) value;

  /// <summary>
  /// These comparisons check the whole 32-bit word, unlike dim, which looks only at the low byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dio(StateC* current, StateC.Value value) => *(int*) current == (int) value;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dip(StateC* current, StateC.Value value) => *(int*) current != (int) value;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dio(StateC* current, StateC* state) => *(int*) current == *(int*) state;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dip(StateC* current, StateC* state) => *(int*) current != *(int*) state;

  /// <summary>
  /// Layout: byte 0 volume, int 4 state, byte 8 attenuation, int 12 second state, int 16 type, byte
  /// 20 dirty. The default type is 14, the value djq also writes, and a new device starts dirty.
  /// </summary>
  internal static unsafe DeviceC* diq(DeviceC* device)
  {
    *(sbyte*) device = (sbyte) 0;
    *(int*) ((nint) device + 4) = 0;
    *((sbyte*) device + 8) = (sbyte) 0;
    *(int*) ((nint) device + 12) = 0;
    *(int*) ((nint) device + 16) = 14;
    *((sbyte*) device + 20) = (sbyte) 1;
    return device;
  }

  /// <summary>
  /// This overload matches the default constructor except that the caller supplies the type word at
  /// offset 16.
  /// </summary>
  internal static unsafe DeviceC* diq(DeviceC* device, MarshallerC.ElementType deviceType)
  {
    *(sbyte*) device = (sbyte) 0;
    *(int*) ((nint) device + 4) = 0;
    *((sbyte*) device + 8) = (sbyte) 0;
    *(int*) ((nint) device + 12) = 0;
    *(int*) ((nint) device + 16) = (int) deviceType;
    *((sbyte*) device + 20) = (sbyte) 1;
    return device;
  }

  internal static unsafe byte dir(DeviceC* device) => *(byte*) device;

  /// <summary>
  /// Volume is clamped to 100, so 150 is stored as 100. Writing the value already held leaves the
  /// dirty byte alone, and nothing here clears it.
  /// </summary>
  internal static unsafe void dis(DeviceC* device, byte volume)
  {
    byte num = volume > (byte) 100 ? (byte) 100 : volume;
    if ((int) num == (int) *(byte*) device)
      return;
    *(byte*) device = num;
    *((sbyte*) device + 20) = (sbyte) 1;
  }

  /// <summary>
  /// dit returns a pointer into the record; writes through it via dil or din do not raise the
  /// device's dirty byte.
  /// </summary>
  internal static unsafe StateC* dit(DeviceC* device) => (StateC*) ((nint) device + 4);

  internal static unsafe byte div(DeviceC* device) => *((byte*) device + 8);

  /// <summary>
  /// Attenuation at byte 8 follows the same clamp-to-100 and change-only dirty rule as volume.
  /// </summary>
  internal static unsafe void diw(DeviceC* device, byte attenuation)
  {
    byte num = attenuation > (byte) 100 ? (byte) 100 : attenuation;
    if ((int) num == (int) *((byte*) device + 8))
      return;
    *((byte*) device + 8) = num;
    *((sbyte*) device + 20) = (sbyte) 1;
  }

  internal static unsafe StateC* dix(DeviceC* device) => (StateC*) ((nint) device + 12);

  /// <summary>
  /// djc reports the dirty byte at offset 20 that the constructors and the change-detecting setters
  /// raise.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool djc(DeviceC* device) => *((byte*) device + 20) > (byte) 0;

  /// <summary>
  /// The tone is 6 bytes: a ushort sequence id at 0 (initially akp), flag bytes at 2, 3 and 4, and
  /// the dirty byte at 5, which starts at 1.
  /// </summary>
  internal static unsafe LocalToneC* djd(LocalToneC* tone)
  {
    *(ushort*) tone = akp;
    *((sbyte*) tone + 2) = (sbyte) 0;
    *((sbyte*) tone + 3) = (sbyte) 0;
    *((sbyte*) tone + 4) = (sbyte) 0;
    *((sbyte*) tone + 5) = (sbyte) 1;
    return tone;
  }

  /// <summary>
  /// Unlike the flag setters, dje marks the tone dirty even when the id is unchanged.
  /// </summary>
  internal static unsafe void dje(LocalToneC* tone, ushort seqId)
  {
    *(short*) tone = (short) seqId;
    *((sbyte*) tone + 5) = (sbyte) 1;
  }

  /// <summary>
  /// The bool becomes 0 or 1 and is compared with byte 2; djy feeds dtmfMode here.
  /// </summary>
  internal static unsafe void djf(LocalToneC* tone, [MarshalAs(UnmanagedType.U1)] bool mode)
  {
    char ch = mode ? '\u0001' : '\0';
    if ((int) ch == (int) *((byte*) tone + 2))
      return;
    *((byte*) tone + 2) = (byte) ch;
    *((sbyte*) tone + 5) = (sbyte) 1;
  }

  /// <summary>
  /// Byte 3 receives singlePlay from djy and is marked dirty only on change.
  /// </summary>
  internal static unsafe void djg(LocalToneC* tone, [MarshalAs(UnmanagedType.U1)] bool mode)
  {
    char ch = mode ? '\u0001' : '\0';
    if ((int) ch == (int) *((byte*) tone + 3))
      return;
    *((byte*) tone + 3) = (byte) ch;
    *((sbyte*) tone + 5) = (sbyte) 1;
  }

  /// <summary>
  /// Byte 4 receives transparentMode from djy, with the same change-only dirty rule.
  /// </summary>
  internal static unsafe void djh(LocalToneC* tone, [MarshalAs(UnmanagedType.U1)] bool mode)
  {
    char ch = mode ? '\u0001' : '\0';
    if ((int) ch == (int) *((byte*) tone + 4))
      return;
    *((byte*) tone + 4) = (byte) ch;
    *((sbyte*) tone + 5) = (sbyte) 1;
  }

  internal static unsafe DeviceC* djn(TmAam.AudioC* audio) => (DeviceC*) *(int*) ((nint) audio + 4);

  /// <summary>
  /// djo returns early when the same pointer is passed again, so the stored device is not deleted
  /// out from under itself. Otherwise it frees the old 24-byte device, takes ownership of the new
  /// one, and stamps it with type 15 and dirty. Passing null just releases the current device.
  /// </summary>
  internal static unsafe void djo(TmAam.AudioC* audio, DeviceC* handsfree)
  {
    uint num = (uint) *(int*) ((nint) audio + 4);
    if ((int) handsfree == (int) num)
      return;
    if ((int) num != 0)
      delete((void*) num, 24U);
    *(int*) ((nint) audio + 4) = (int) handsfree;
    if (handsfree == null)
      return;
    *(int*) ((nint) handsfree + 16) = 15;
    *((sbyte*) handsfree + 20) = (sbyte) 1;
  }

  internal static unsafe DeviceC* djp(TmAam.AudioC* audio) => (DeviceC*) *(int*) audio;

  /// <summary>
  /// djq handles the handset slot at offset 0, using the same replace-and-free rule as djo and
  /// stamping type 14.
  /// </summary>
  internal static unsafe void djq(TmAam.AudioC* audio, DeviceC* handset)
  {
    uint num = *(uint*) audio;
    if ((int) handset == (int) num)
      return;
    if ((int) num != 0)
      delete((void*) num, 24U);
    *(int*) audio = (int) handset;
    if (handset == null)
      return;
    *(int*) ((nint) handset + 16) = 14;
    *((sbyte*) handset + 20) = (sbyte) 1;
  }

  internal static unsafe DeviceC* djr(TmAam.AudioC* audio) => (DeviceC*) *(int*) ((nint) audio + 8);

  /// <summary>
  /// djs handles the headset slot at offset 8 and stamps type 16.
  /// </summary>
  internal static unsafe void djs(TmAam.AudioC* audio, DeviceC* headset)
  {
    uint num = (uint) *(int*) ((nint) audio + 8);
    if ((int) headset == (int) num)
      return;
    if ((int) num != 0)
      delete((void*) num, 24U);
    *(int*) ((nint) audio + 8) = (int) headset;
    if (headset == null)
      return;
    *(int*) ((nint) headset + 16) = 16;
    *((sbyte*) headset + 20) = (sbyte) 1;
  }

  internal static unsafe void djt(TmAam.AudioC* audio, uint data) => *(int*) ((nint) audio + 28) = (int) data;

  internal static unsafe uint dju(TmAam.AudioC* audio) => (uint) *(int*) ((nint) audio + 28);

  /// <summary>
  /// Bit 0 of the flag word at 32 is set before the sequence is appended through dkl.
  /// </summary>
  internal static unsafe void djv(TmAam.AudioC* audio, AudioSequenceC* sequence)
  {
    *(int*) ((nint) audio + 32) |= 1;
    dkl((mr*) ((nint) audio + 12), sequence);
  }

  /// <summary>
  /// The count of 20-byte sequences is truncated to 16 bits.
  /// </summary>
  internal static unsafe ushort djw(TmAam.AudioC* audio) => (ushort) ((*(int*) ((nint) audio + 12 + 4) - *(int*) ((nint) audio + 12)) / 20L);

  internal static unsafe AudioSequenceC* djx(TmAam.AudioC* audio, ushort index)
  {
    mr* mrPtr1 = (mr*) ((nint) audio + 12);
    mr* mrPtr2 = (mr*) ((nint) audio + 12);
    // An index at or past the count returns dtm() instead of reading beyond the end; otherwise
    // index 2 maps to begin + 40.
    return index >= (uint) ((*(int*) ((nint) mrPtr2 + 4) - *(int*) mrPtr2) / 20L) ? dtm() : (AudioSequenceC*) (index * 20 + *(int*) mrPtr1);
  }

  internal static unsafe void djy(
    TmAam.AudioC* audio,
    ushort sequenceId,
    [MarshalAs(UnmanagedType.U1)] bool singlePlay,
    [MarshalAs(UnmanagedType.U1)] bool transparentMode,
    [MarshalAs(UnmanagedType.U1)] bool dtmfMode)
  {
    // The tone is allocated on first use. If djd throws, the finally block frees the 6 bytes, and
    // the slot is written only after construction succeeds.
    if (*(int*) ((nint) audio + 24) == 0)
    {
      LocalToneC* localToneCPtr = (LocalToneC*) @new(6U);
      bool constructed = false;
      try
      {
        if (localToneCPtr != null)
          djd(localToneCPtr);
        constructed = true;
      }
      finally
      {
        if (!constructed)
          delete((void*) localToneCPtr, 6U);
      }
      *(int*) ((nint) audio + 24) = (int) localToneCPtr;
    }
    LocalToneC* localTone = (LocalToneC*) *(int*) ((nint) audio + 24);
    // The arguments map to djf (dtmfMode), djg (singlePlay) and djh (transparentMode), which are
    // not in parameter order.
    dje(localTone, sequenceId);
    djf(localTone, dtmfMode);
    djg(localTone, singlePlay);
    djh(localTone, transparentMode);
  }

  /// <summary>
  /// djz uses the same lazy allocation, then resets the tone to akp with all flags false; dje still
  /// marks it dirty.
  /// </summary>
  internal static unsafe void djz(TmAam.AudioC* audio)
  {
    if (*(int*) ((nint) audio + 24) == 0)
    {
      LocalToneC* localToneCPtr = (LocalToneC*) @new(6U);
      bool constructed = false;
      try
      {
        if (localToneCPtr != null)
          djd(localToneCPtr);
        constructed = true;
      }
      finally
      {
        if (!constructed)
          delete((void*) localToneCPtr, 6U);
      }
      *(int*) ((nint) audio + 24) = (int) localToneCPtr;
    }
    LocalToneC* localTone = (LocalToneC*) *(int*) ((nint) audio + 24);
    dje(localTone, akp);
    djf(localTone, false);
    djg(localTone, false);
    djh(localTone, false);
  }

  /// <summary>
  /// dka returns null until djy or djz has allocated the tone.
  /// </summary>
  internal static unsafe LocalToneC* dka(TmAam.AudioC* audio) => (LocalToneC*) *(int*) ((nint) audio + 24);

  /// <summary>
  /// dkd releases the range stored 4 bytes into the sequence through dla.
  /// </summary>
  internal static unsafe void dkd(AudioSequenceC* sequence) => dla((ms*) ((nint) sequence + 4));

  /// <summary>
  /// dke frees each device and the tone and zeroes their slots, so a repeated call frees nothing
  /// twice. The sequences are destroyed in place and end is reset to begin, but the buffer and
  /// capacity stay. The words at 28 and 32 are untouched.
  /// </summary>
  internal static unsafe void dke(TmAam.AudioC* audio)
  {
    uint num1 = *(uint*) audio;
    if ((int) num1 != 0)
    {
      delete((void*) num1, 24U);
      *(int*) audio = 0;
    }
    uint num2 = (uint) *(int*) ((nint) audio + 4);
    if ((int) num2 != 0)
    {
      delete((void*) num2, 24U);
      *(int*) ((nint) audio + 4) = 0;
    }
    uint num3 = (uint) *(int*) ((nint) audio + 8);
    if ((int) num3 != 0)
    {
      delete((void*) num3, 24U);
      *(int*) ((nint) audio + 8) = 0;
    }
    mr* mrPtr = (mr*) ((nint) audio + 12);
    dmc((AudioSequenceC*) *(int*) mrPtr, (AudioSequenceC*) *(int*) ((nint) mrPtr + 4), (mu*) mrPtr);
    *(int*) ((nint) mrPtr + 4) = (int) *(int*) mrPtr;
    uint num4 = (uint) *(int*) ((nint) audio + 24);
    if ((int) num4 == 0)
      return;
    delete((void*) num4, 6U);
    *(int*) ((nint) audio + 24) = 0;
  }

  /// <summary>
  /// dkg and mrr index without a bounds check, unlike djx.
  /// </summary>
  internal static unsafe AudioSequenceC* dkg(mr* vector, uint _Pos) => (AudioSequenceC*) ((int) (_Pos * 20U) + *(int*) vector);

  internal static unsafe AudioSequenceC* mrr(mr* vector, uint _Pos) => (AudioSequenceC*) ((int) (_Pos * 20U) + *(int*) vector);

  internal static unsafe uint dkh(mr* vector) => (uint) ((*(int*) ((nint) vector + 4) - *(int*) vector) / 20);

  /// <summary>
  /// dki destroys every element and empties the range while keeping its buffer and capacity.
  /// </summary>
  internal static unsafe void dki(mr* vector)
  {
    dmc((AudioSequenceC*) *(int*) vector, (AudioSequenceC*) *(int*) ((nint) vector + 4), (mu*) vector);
    *(int*) ((nint) vector + 4) = (int) *(int*) vector;
  }

  /// <summary>
  /// The self-assignment check keeps dna from reading a range it is about to overwrite.
  /// </summary>
  internal static unsafe mr* dkj(mr* vector, mr* _Right)
  {
    forward_iterator_tag _Tag = new forward_iterator_tag();
    if (vector != _Right)
      dna(vector, (AudioSequenceC*) *(int*) _Right, (AudioSequenceC*) *(int*) ((nint) _Right + 4), _Tag);
    return vector;
  }

  internal static unsafe void dkk(mr* vector, AudioSequenceC* _Val) => dkl(vector, _Val);

  /// <summary>
  /// When end differs from capacity, dkl builds the element in place and moves end forward by 20.
  /// Otherwise, for example with begin 0x1000 and end = capacity = 0x1028, growth goes through dlz.
  /// </summary>
  internal static unsafe void dkl(mr* vector, AudioSequenceC* value)
  {
    uint num = (uint) *(int*) ((nint) vector + 4);
    if (*(int*) ((nint) vector + 8) != (int) num)
    {
      dme(num, value);
      *(int*) ((nint) vector + 4) = *(int*) ((nint) vector + 4) + 20;
    }
    else
      dlz(vector, num, value);
  }

  internal static unsafe void dkn(mr* vector) => dkx(vector);

  /// <summary>
  /// Three zero words make an empty range with no buffer.
  /// </summary>
  internal static unsafe mr* dko(mr* vector)
  {
    *(int*) vector = 0;
    *(int*) ((nint) vector + 4) = 0;
    *(int*) ((nint) vector + 8) = 0;
    return vector;
  }

  internal static unsafe void dkp(ms* vector) => dla(vector);

  /// <summary>
  /// Storage words are begin at 0, end at 4 and capacity at 8; dkq and mrs return the end slot.
  /// </summary>
  internal static unsafe AudioSequenceC** dkq(mt* storage) => (AudioSequenceC**) ((nint) storage + 4);

  internal static unsafe AudioSequenceC** mrs(mt* storage) => (AudioSequenceC**) ((nint) storage + 4);

  internal static unsafe AudioSequenceC** dkr(mt* storage) => (AudioSequenceC**) storage;

  internal static unsafe AudioSequenceC** mrt(mt* storage) => (AudioSequenceC**) storage;

  internal static unsafe mu* dks(mt* storage) => (mu*) storage;

  internal static unsafe mu* mru(mt* storage) => (mu*) storage;

  internal static unsafe void dkt(mt* storage)
  {
  }

  internal static unsafe void dku(mt* storage, mu* _Al)
  {
  }

  /// <summary>
  /// dkv zeroes all three words so the storage starts empty.
  /// </summary>
  internal static unsafe mt* dkv(mt* storage)
  {
    *(int*) storage = 0;
    *(int*) ((nint) storage + 4) = 0;
    *(int*) ((nint) storage + 8) = 0;
    return storage;
  }

  internal static unsafe void dkw(mr* vector, AudioSequenceC* first, AudioSequenceC* last)
  {
  }

  /// <summary>
  /// dky runs destructors over the given span without changing any of the range's words.
  /// </summary>
  internal static unsafe void dky(mr* vector, AudioSequenceC* _First, AudioSequenceC* _Last) => dmc(_First, _Last, (mu*) vector);

  /// <summary>
  /// dkz is true while spare capacity remains, the same test dkl uses to avoid reallocating.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool dkz(mr* vector) => *(int*) ((nint) vector + 8) != *(int*) ((nint) vector + 4);

  internal static unsafe mu* dlb(mv* pair) => (mu*) pair;

  internal static unsafe mu* mrv(mv* pair) => (mu*) pair;

  /// <summary>
  /// dlc and mrw expose the capacity word at offset 8.
  /// </summary>
  internal static unsafe AudioSequenceC** dlc(mt* storage) => (AudioSequenceC**) ((nint) storage + 8);

  internal static unsafe AudioSequenceC** mrw(mt* storage) => (AudioSequenceC**) ((nint) storage + 8);

  internal static unsafe mw* dld(mt* storage) => (mw*) storage;

  internal static unsafe mw* mrx(mt* storage) => (mw*) storage;

  /// <summary>
  /// dlf gives the capacity in 20-byte elements, measured from begin to the capacity word.
  /// </summary>
  internal static unsafe uint dlf(mr* vector) => (uint) ((*(int*) ((nint) vector + 8) - *(int*) vector) / 20);

  /// <summary>
  /// CompoundToneC storage uses the same begin (0), end (4) and capacity (8) word layout.
  /// </summary>
  internal static unsafe AudioSequenceC.CompoundToneC** dlh(mx* storage) => (AudioSequenceC.CompoundToneC**) ((nint) storage + 8);

  internal static unsafe AudioSequenceC.CompoundToneC** dli(mx* storage) => (AudioSequenceC.CompoundToneC**) ((nint) storage + 4);

  internal static unsafe AudioSequenceC.CompoundToneC** dlj(mx* storage) => (AudioSequenceC.CompoundToneC**) storage;

  internal static unsafe my* dlk(mx* storage) => (my*) storage;

  internal static unsafe void dlm(mx* storage)
  {
  }

  /// <summary>
  /// dln destroys the compound tones in the span through dmd.
  /// </summary>
  internal static unsafe void dln(ms* vector, AudioSequenceC.CompoundToneC* _First, AudioSequenceC.CompoundToneC* _Last) => dmd(_First, _Last, (my*) vector);

  /// <summary>
  /// A byte span shifted by 4 gives the capacity in 16-byte compound tones.
  /// </summary>
  internal static unsafe uint dlo(ms* vector) => (uint) ((*(int*) ((nint) vector + 8) - *(int*) vector) >> 4);

  internal static unsafe mw* dlq(mv* pair) => (mw*) pair;

  internal static unsafe mw* msc(mv* pair) => (mw*) pair;

  internal static unsafe my* dlr(mz* pair) => (my*) pair;

  internal static unsafe AudioSequenceC.CompoundToneC** mry(mx* storage) => (AudioSequenceC.CompoundToneC**) ((nint) storage + 8);

  internal static unsafe AudioSequenceC.CompoundToneC** msa(mx* storage) => (AudioSequenceC.CompoundToneC**) storage;

  internal static unsafe na* dls(mx* storage) => (na*) storage;

  internal static unsafe na* dlt(mz* pair) => (na*) pair;

  internal static unsafe na* mse(mx* storage) => (na*) storage;

  internal static unsafe na* msf(mz* pair) => (na*) pair;

  internal static unsafe mr* dlu(mr* _Val) => _Val;

  /// <summary>
  /// dlv replaces the contents with [_First, _Last) through dna.
  /// </summary>
  internal static unsafe void dlv(mr* vector, AudioSequenceC* _First, AudioSequenceC* _Last)
  {
    forward_iterator_tag _Tag = new forward_iterator_tag();
    dna(vector, _First, _Last, _Tag);
  }

  internal static unsafe AudioSequenceC* dlw(AudioSequenceC* _Arg) => _Arg;

  internal static unsafe AudioSequenceC* dlx(AudioSequenceC* _Ptr) => _Ptr;

  internal static unsafe void dma(mu* _Left, mu* _Right)
  {
  }

  /// <summary>
  /// dmb zeroes three words to give an empty pair.
  /// </summary>
  internal static unsafe mv* dmb(mv* pair, _Zero_then_variadic_args_t tag)
  {
    *(int*) pair = 0;
    *(int*) ((nint) pair + 4) = 0;
    *(int*) ((nint) pair + 8) = 0;
    return pair;
  }

  /// <summary>
  /// dmc calls dla on the range 4 bytes into each 20-byte sequence and does not free the sequence
  /// storage.
  /// </summary>
  internal static unsafe void dmc(AudioSequenceC* _First, AudioSequenceC* _Last, mu* _Al)
  {
    AudioSequenceC* audioSequenceCPtr = _First;
    if (_First == _Last)
      return;
    do
    {
      dla((ms*) ((nint) audioSequenceCPtr + 4));
      audioSequenceCPtr = (AudioSequenceC*) ((nint) audioSequenceCPtr + 20);
    }
    while (audioSequenceCPtr != _Last);
  }

  /// <summary>
  /// dmd calls doi on the field 4 bytes into each 16-byte compound tone, front to back.
  /// </summary>
  internal static unsafe void dmd(
    AudioSequenceC.CompoundToneC* _First,
    AudioSequenceC.CompoundToneC* _Last,
    my* _Al)
  {
    AudioSequenceC.CompoundToneC* compoundToneCPtr = _First;
    if (_First == _Last)
      return;
    do
    {
      doi((nf*) ((nint) compoundToneCPtr + 4));
      compoundToneCPtr = (AudioSequenceC.CompoundToneC*) ((nint) compoundToneCPtr + 16);
    }
    while (compoundToneCPtr != _Last);
  }

  /// <summary>
  /// dmf clears all three words.
  /// </summary>
  internal static unsafe mw* dmf(mw* alloc)
  {
    *(int*) alloc = 0;
    *(int*) ((nint) alloc + 4) = 0;
    *(int*) ((nint) alloc + 8) = 0;
    return alloc;
  }
}
