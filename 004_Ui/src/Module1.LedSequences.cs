/*
 * Classifies numeric key ids into key groups and manages LED state plus a queue of pending LED
 * sequences held in raw native memory, with addresses stored as 32-bit ints. An LED list block
 * holds begin/end pointers to 16-byte LED records at offsets 0 and 4, and a three-pointer vector
 * of 20-byte sequence records at offset 12. Each sequence owns a vector of 4-byte cycles at its
 * offset 4. Setters raise a per-LED changed byte; MarshalLeds sends LEDs and queued sequences only
 * when something changed or when forced, then destroys the queued sequences and empties that
 * vector. The remaining helpers grow, allocate, move and tear down these vectors, computing counts
 * as the difference of two addresses divided by the element size.
 */
using System;
using System.Runtime.InteropServices;
using std;
using TmAam;
using TmAam.Marshal;

internal partial class Module1
{
  /// <summary>
  /// The key id comparison helpers read only the first 32-bit word of each KeyIdC; nothing else in
  /// the record takes part.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool KeyIdNotEquals(KeyIdC* keyId, KeyIdC.Value value)
  {
    return *(int*)keyId != (int)value;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool KeyIdEquals(KeyIdC* keyId, KeyIdC* id)
  {
    return *(int*)keyId == *(int*)id;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool KeyIdNotEquals(KeyIdC* keyId, KeyIdC* id)
  {
    return *(int*)keyId != *(int*)id;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDialKey(ushort keyId)
  {
    // Dial keys are ids 48 through 57 plus the single ids 35 and 42; anything else returns false.
    if (keyId < 48 || keyId > 57)
    {
      if (keyId != 35)
      {
        return keyId == 42;
      }
    }
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsAlphaKey(ushort keyId)
  {
    // Alpha keys are ids 65 through 90 plus ids 8, 13, 14, 15, 32, 43, 45 and 64; the nested tests
    // reach true for any of them.
    if (keyId < 65 || keyId > 90)
    {
      if (keyId != 8)
      {
        if (keyId != 13)
        {
          if (keyId != 14)
          {
            if (keyId != 15)
            {
              if (keyId != 32)
              {
                if (keyId != 43)
                {
                  if (keyId != 45)
                  {
                    return keyId == 64;
                  }
                }
              }
            }
          }
        }
      }
    }
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsNavigationKey(ushort keyId)
  {
    // Navigation keys form the contiguous range 500 through 503.
    if (keyId < 500 || keyId > 502)
    {
      return keyId == 503;
    }
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsSoftKey(ushort keyId)
  {
    // Adding 65236 in 16-bit arithmetic wraps so that 300 becomes 0: 319 gives 19 and passes, 320
    // gives 20 and fails, and 299 wraps to 65535 and fails. One compare therefore tests the range
    // 300 through 319.
    return unchecked((ushort)(keyId + 65236)) <= 19;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsProgrammableKey(ushort keyId)
  {
    // The ranges 600–619 and 700–719 are tested explicitly; the wrapped add of 64736 maps 800 to
    // 0, so the fallback accepts 800 through 819.
    if ((keyId < 600 || keyId > 619) && (keyId < 700 || keyId > 719))
    {
      return unchecked((ushort)(keyId + 64736)) <= 19;
    }
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsExpansionKey(ushort keyId)
  {
    // Same pattern with 46-wide ranges: 1000–1045 and 1100–1145 explicitly, and the add of 64336
    // maps 1200 to 0, accepting 1200–1245.
    if ((keyId < 1000 || keyId > 1045) && (keyId < 1100 || keyId > 1145))
    {
      return unchecked((ushort)(keyId + 64336)) <= 45;
    }
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsDialKey(KeyIdC* keyId)
  {
    // The pointer overloads read the 32-bit id and keep only its low 16 bits before applying the
    // ushort test.
    return IsDialKey(unchecked((ushort)(*(int*)keyId)));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsAlphaKey(KeyIdC* keyId)
  {
    return IsAlphaKey(unchecked((ushort)(*(int*)keyId)));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsNavigationKey(KeyIdC* keyId)
  {
    ushort id = unchecked((ushort)(*(int*)keyId));
    // Inlines the same 500–503 test as the ushort overload instead of calling it.
    return id >= 500 && id <= 502 || id == 503;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsSoftKey(KeyIdC* keyId)
  {
    // Same wrapped-add test for 300 through 319 as the ushort overload.
    return unchecked((ushort)((ushort)(*(int*)keyId) + 65236)) <= 19;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsProgrammableKey(KeyIdC* keyId)
  {
    return IsProgrammableKey(unchecked((ushort)(*(int*)keyId)));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsExpansionKey(KeyIdC* keyId)
  {
    return IsExpansionKey(unchecked((ushort)(*(int*)keyId)));
  }

  internal unsafe static void AddKey(KeysC* keys, KeyC* key)
  {
    // Appends the key through elh, treating the key list as a cl.
    elh((cl*)keys, key);
  }

  /// <summary>
  /// Widens the 16-bit value into the 32-bit id word at offset 0.
  /// </summary>
  internal unsafe static void SetLedId(LedIdC* ledId, ushort value)
  {
    *(int*)ledId = value;
  }

  /// <summary>
  /// LED record layout, 16 bytes: id at 0, sequence id byte at 4 with 255 meaning none, indicate
  /// flag at 5, data word at 8 and changed flag at 12. A new LED starts with the Message id, no
  /// sequence, indicate on and data zero. It is marked changed so the first marshal sends it.
  /// </summary>
  internal unsafe static LedC* InitLed(LedC* led)
  {
    InitLedId((LedIdC*)led, LedIdC.Value.Message);
    *((byte*)led + 4) = byte.MaxValue;
    *((byte*)led + 5) = 1;
    *(int*)((byte*)led + 8) = 0;
    *((byte*)led + 12) = 1;
    return led;
  }

  internal unsafe static LedIdC* GetLedId(LedC* led)
  {
    // The id occupies offset 0, so the LED pointer doubles as a pointer to its id.
    return (LedIdC*)led;
  }

  internal unsafe static void SetSequenceId(LedC* led, byte sequenceId)
  {
    // The changed flag is raised only when the id actually differs, so repeating the current id
    // does not trigger a marshal; it is never lowered here.
    if (*((byte*)led + 4) != sequenceId)
    {
      *((byte*)led + 12) = 1;
    }
    *((byte*)led + 4) = sequenceId;
  }

  internal unsafe static void ClearSequenceId(LedC* led)
  {
    // Clearing writes the 255 "no sequence" marker and flags a change only if a sequence was set.
    if (*((byte*)led + 4) != byte.MaxValue)
    {
      *((byte*)led + 12) = 1;
    }
    *((byte*)led + 4) = byte.MaxValue;
  }

  internal unsafe static byte GetSequenceId(LedC* led)
  {
    return *((byte*)led + 4);
  }

  internal unsafe static void SetIndicate(LedC* led, [MarshalAs(UnmanagedType.U1)] bool indicate)
  {
    // The new state is compared as 0 or 1 against the stored byte, so setting the same state twice
    // leaves the changed flag alone.
    if ((indicate ? 1 : 0) != *((byte*)led + 5))
    {
      *((byte*)led + 12) = 1;
      *((byte*)led + 5) = (byte)(indicate ? 1 : 0);
    }
  }

  /// <summary>
  /// Storing the data word does not raise the changed flag. A data-only update therefore reaches
  /// the per-LED marshal call only when forced or when some other change is pending.
  /// </summary>
  internal unsafe static void SetData(LedC* led, uint data)
  {
    *(int*)((byte*)led + 8) = unchecked((int)data);
  }

  internal unsafe static uint GetData(LedC* led)
  {
    return unchecked((uint)(*(int*)((byte*)led + 8)));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsChanged(LedC* led)
  {
    // Any nonzero byte at offset 12 counts as changed.
    return *((byte*)led + 12) != 0;
  }

  internal unsafe static LedIdC* InitLedId(LedIdC* ledId, LedIdC.Value id)
  {
    *(int*)ledId = (int)id;
    return ledId;
  }

  internal unsafe static ushort GetLedIdValue(LedIdC* ledId)
  {
    // Returns the low 16 bits of the 32-bit id word.
    return unchecked((ushort)(*(int*)ledId));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool LedIdEquals(LedIdC* ledId, LedIdC.Value value)
  {
    return *(int*)ledId == (int)value;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool LedIdNotEquals(LedIdC* ledId, LedIdC.Value value)
  {
    return *(int*)ledId != (int)value;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool LedIdEquals(LedIdC* ledId, LedIdC* id)
  {
    return *(int*)ledId == *(int*)id;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool LedIdNotEquals(LedIdC* ledId, LedIdC* id)
  {
    return *(int*)ledId != *(int*)id;
  }

  internal unsafe static LedC* FindLed(LedsC* leds, LedIdC* id)
  {
    // Linear scan over the 16-byte records between the begin pointer at offset 0 and the end
    // pointer at offset 4. The first record whose id word matches wins, so later records with the
    // same id are never returned. If none matches, the result of ftc() is returned.
    for (ushort index = 0; index < (uint)((*(int*)((byte*)leds + 4) - *(int*)leds) >> 4); index++)
    {
      LedC* led = (LedC*)(*(int*)leds + index * 16);
      if (LedIdEquals(GetLedId(led), id))
      {
        return led;
      }
    }
    return ftc();
  }

  internal unsafe static LedC* FindLedConst(LedsC* leds, LedIdC* id)
  {
    // Same scan and fallback as FindLed.
    for (ushort index = 0; index < (uint)((*(int*)((byte*)leds + 4) - *(int*)leds) >> 4); index++)
    {
      LedC* led = (LedC*)(*(int*)leds + index * 16);
      if (LedIdEquals(GetLedId(led), id))
      {
        return led;
      }
    }
    return ftc();
  }

  internal unsafe static ushort GetLedCount(LedsC* leds)
  {
    // The byte span shifted right by 4 divides by the 16-byte record size, so a 48-byte span gives
    // 3; the result is truncated to 16 bits.
    return unchecked((ushort)((*(int*)((byte*)leds + 4) - *(int*)leds) >> 4));
  }

  internal unsafe static LedC* GetLed(LedsC* leds, ushort index)
  {
    int first = *(int*)leds;
    uint count = (uint)((*(int*)((byte*)leds + 4) - first) >> 4);
    // Indexes at or past the count return ftc() instead of reading beyond the end pointer.
    if (index < count)
    {
      return (LedC*)(index * 16 + first);
    }
    return ftc();
  }

  internal unsafe static void AddSequence(LedsC* leds, LedSequenceC* sequence)
  {
    // The sequence vector lives at offset 12 of the LED list block: begin at 12, end at 16,
    // capacity end at 20.
    EmplaceBackSequence((qo*)((byte*)leds + 12), sequence);
  }

  internal unsafe static ushort GetSequenceCount(LedsC* leds)
  {
    // Sequence records are 20 bytes, so a 60-byte span counts as 3.
    return unchecked((ushort)((*(int*)((byte*)leds + 16) - *(int*)((byte*)leds + 12)) / 20));
  }

  internal unsafe static LedSequenceC* GetSequence(LedsC* leds, ushort index)
  {
    var sequences = (byte*)leds + 12;
    var count = (uint)((*(int*)(sequences + 4) - *(int*)sequences) / 20);
    // An index at or past the count returns fyn().
    if (index < count)
    {
      return (LedSequenceC*)(index * 20 + *(int*)sequences);
    }
    return fyn();
  }

  internal unsafe static void MarshalLeds(LedsC* leds, MarshallerC* marshaller, [MarshalAs(UnmanagedType.U1)] bool force)
  {
    // With force false and no pending change, nothing at all is marshalled.
    if (force || HasChanges(leds))
    {
      var ledCount = (uint)((*(int*)((byte*)leds + 4) - *(int*)leds) >> 4);
      // Every LED goes through fte, not only the changed ones, and force is passed on.
      for (ushort index = 0; index < ledCount; index++)
      {
        fte((LedC*)(index * 16 + *(int*)leds), marshaller, force);
      }
      var sequences = (byte*)leds + 12;
      var sequenceCount = (uint)((*(int*)(sequences + 4) - *(int*)sequences) / 20);
      // Queued sequences are sent once. After each passes through fyu, all are destroyed and the
      // end pointer is reset to begin, which empties the queue but keeps its allocation.
      if (sequenceCount > 0u)
      {
        for (ushort index = 0; index < sequenceCount; index++)
        {
          fyu((LedSequenceC*)(index * 20 + *(int*)sequences), marshaller);
        }
        DestroySequences((LedSequenceC*)(*(int*)sequences), (LedSequenceC*)(*(int*)(sequences + 4)), (qr*)sequences);
        *(int*)(sequences + 4) = *(int*)sequences;
      }
    }
  }

  internal unsafe static void DestroySequence(LedSequenceC* sequence)
  {
    // A sequence's cycle vector sits at its offset 4, and fuq is applied to it.
    fuq((qp*)((byte*)sequence + 4));
  }

  internal unsafe static void ClearLeds(LedsC* leds)
  {
    *(int*)((byte*)leds + 4) = *(int*)leds;
    var sequences = (byte*)leds + 12;
    DestroySequences((LedSequenceC*)(*(int*)sequences), (LedSequenceC*)(*(int*)(sequences + 4)), (qr*)sequences);
    *(int*)(sequences + 4) = *(int*)sequences;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool HasChanges(LedsC* leds)
  {
    // Any queued sequence counts as a change before the per-LED flags are examined.
    if ((uint)((*(int*)((byte*)leds + 16) - *(int*)((byte*)leds + 12)) / 20) > 0u)
    {
      return true;
    }
    for (ushort index = 0; index < (uint)((*(int*)((byte*)leds + 4) - *(int*)leds) >> 4); index++)
    {
      if (IsChanged((LedC*)(index * 16 + *(int*)leds)))
      {
        return true;
      }
    }
    return false;
  }

  internal unsafe static LedSequenceC* SequenceAt(qo* vector, uint _Pos)
  {
    // The element address is begin plus position times 20, with no bounds check, so the caller
    // must keep the position below the size.
    return (LedSequenceC*)(unchecked((int)(_Pos * 20u)) + *(int*)vector);
  }

  internal unsafe static LedSequenceC* SequenceAtConst(qo* vector, uint _Pos)
  {
    return (LedSequenceC*)(unchecked((int)(_Pos * 20u)) + *(int*)vector);
  }

  internal unsafe static uint SequenceVectorSize(qo* vector)
  {
    return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) / 20);
  }

  internal unsafe static void ClearSequenceVector(qo* vector)
  {
    DestroySequences((LedSequenceC*)(*(int*)vector), (LedSequenceC*)(*(int*)((byte*)vector + 4)), (qr*)vector);
    *(int*)((byte*)vector + 4) = *(int*)vector;
  }

  internal unsafe static void PushBackSequence(qo* vector, LedSequenceC* _Val)
  {
    EmplaceBackSequence(vector, _Val);
  }

  internal unsafe static void EmplaceBackSequence(qo* vector, LedSequenceC* sequence)
  {
    var last = (LedSequenceC*)(*(int*)((byte*)vector + 4));
    // Offset 8 is the capacity end. When it differs from the current end there is room, so fvp
    // builds the element in place and the end pointer advances one 20-byte slot. Otherwise the
    // full vector is passed to fvl.
    if (*(int*)((byte*)vector + 8) != (int)last)
    {
      fvp(last, sequence);
      *(int*)((byte*)vector + 4) = *(int*)((byte*)vector + 4) + 20;
      return;
    }
    fvl(vector, last, sequence);
  }

  internal unsafe static void DestroySequenceVector(qo* vector)
  {
    fun(vector);
  }

  /// <summary>
  /// All three pointers start at zero, so size and capacity both read as 0.
  /// </summary>
  internal unsafe static qo* InitSequenceVector(qo* vector)
  {
    *(int*)vector = 0;
    *(int*)((byte*)vector + 4) = 0;
    *(int*)((byte*)vector + 8) = 0;
    return vector;
  }

  internal unsafe static void DestroyCycleVector(qp* vector)
  {
    fuq(vector);
  }

  /// <summary>
  /// Storage layout: offset 0 holds the first element, 4 one past the last element, 8 the end of
  /// capacity.
  /// </summary>
  internal unsafe static LedSequenceC** SequenceLast(qq* storage)
  {
    return (LedSequenceC**)((byte*)storage + 4);
  }

  internal unsafe static LedSequenceC** SequenceLastConst(qq* storage)
  {
    return (LedSequenceC**)((byte*)storage + 4);
  }

  internal unsafe static LedSequenceC** SequenceFirst(qq* storage)
  {
    return (LedSequenceC**)storage;
  }

  internal unsafe static LedSequenceC** SequenceFirstConst(qq* storage)
  {
    return (LedSequenceC**)storage;
  }

  internal unsafe static qr* GetSequenceAllocator(qq* storage)
  {
    return (qr*)storage;
  }

  internal unsafe static void DestroySequenceStorage(qq* storage)
  {
  }

  internal unsafe static qq* InitSequenceStorage(qq* storage)
  {
    *(int*)storage = 0;
    *(int*)((byte*)storage + 4) = 0;
    *(int*)((byte*)storage + 8) = 0;
    return storage;
  }

  internal unsafe static void OrphanSequenceRange(qo* vector, LedSequenceC* first, LedSequenceC* last)
  {
  }

  internal unsafe static void DestroySequenceRange(qo* vector, LedSequenceC* _First, LedSequenceC* _Last)
  {
    DestroySequences(_First, _Last, (qr*)vector);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool HasUnusedSequenceCapacity(qo* vector)
  {
    // Spare capacity exists whenever the capacity end and the element end differ.
    return *(int*)((byte*)vector + 8) != *(int*)((byte*)vector + 4);
  }

  internal unsafe static qr* GetSequencePairAllocator(qs* pair)
  {
    return (qr*)pair;
  }

  internal unsafe static LedSequenceC** SequenceEnd(qq* storage)
  {
    return (LedSequenceC**)((byte*)storage + 8);
  }

  internal unsafe static LedSequenceC** SequenceEndConst(qq* storage)
  {
    return (LedSequenceC**)((byte*)storage + 8);
  }

  internal unsafe static qt* GetSequenceStorageBase(qq* storage)
  {
    return (qt*)storage;
  }

  internal unsafe static qt* GetSequenceStorageBaseConst(qq* storage)
  {
    return (qt*)storage;
  }

  internal unsafe static uint SequenceCapacity(qo* vector)
  {
    // Capacity is the allocated span divided by the 20-byte element size.
    return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) / 20);
  }

  internal unsafe static LedSequenceC.CycleC** CycleEnd(qu* storage)
  {
    return (LedSequenceC.CycleC**)((byte*)storage + 8);
  }

  internal unsafe static LedSequenceC.CycleC** CycleLast(qu* storage)
  {
    return (LedSequenceC.CycleC**)((byte*)storage + 4);
  }

  internal unsafe static LedSequenceC.CycleC** CycleFirst(qu* storage)
  {
    return (LedSequenceC.CycleC**)storage;
  }

  internal unsafe static qv* GetCycleAllocator(qu* storage)
  {
    return (qv*)storage;
  }

  internal unsafe static void DestroyCycleStorage(qu* storage)
  {
  }

  internal unsafe static void OrphanCycleRange(qp* vector, LedSequenceC.CycleC* _First, LedSequenceC.CycleC* _Last)
  {
  }

  internal unsafe static uint CycleCapacity(qp* vector)
  {
    // Cycles are 4 bytes, so byte spans are shifted right by 2.
    return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2);
  }

  internal unsafe static qt* GetSequencePairStorage(qs* pair)
  {
    return (qt*)pair;
  }

  internal unsafe static qt* GetSequencePairStorageConst(qs* pair)
  {
    return (qt*)pair;
  }

  internal unsafe static qv* GetCyclePairAllocator(qw* pair)
  {
    return (qv*)pair;
  }

  internal unsafe static LedSequenceC.CycleC** CycleEndConst(qu* storage)
  {
    return (LedSequenceC.CycleC**)((byte*)storage + 8);
  }

  internal unsafe static LedSequenceC.CycleC** CycleFirstConst(qu* storage)
  {
    return (LedSequenceC.CycleC**)storage;
  }

  internal unsafe static qx* GetCycleStorageBase(qu* storage)
  {
    return (qx*)storage;
  }

  internal unsafe static qx* GetCyclePairStorage(qw* pair)
  {
    return (qx*)pair;
  }

  internal unsafe static qx* GetCycleStorageBaseConst(qu* storage)
  {
    return (qx*)storage;
  }

  internal unsafe static qx* GetCyclePairStorageConst(qw* pair)
  {
    return (qx*)pair;
  }

  internal unsafe static LedSequenceC* ForwardSequence(LedSequenceC* _Arg)
  {
    return _Arg;
  }

  internal unsafe static LedSequenceC* UnfancySequence(LedSequenceC* _Ptr)
  {
    return _Ptr;
  }

  internal unsafe static qs* InitSequencePair(qs* pair, _Zero_then_variadic_args_t tag)
  {
    *(int*)pair = 0;
    *(int*)((byte*)pair + 4) = 0;
    *(int*)((byte*)pair + 8) = 0;
    return pair;
  }

  internal unsafe static void DestroySequences(LedSequenceC* _First, LedSequenceC* _Last, qr* _Al)
  {
    // Walks [_First, _Last) in 20-byte steps, applying fuq to each record's cycle vector at offset
    // 4. The range must be a whole number of records long, or the loop will not land on _Last.
    // Equal pointers do nothing.
    if (_First != _Last)
    {
      do
      {
        fuq((qp*)((byte*)_First + 4));
        _First = (LedSequenceC*)((byte*)_First + 20);
      }
      while (_First != _Last);
    }
  }

  internal unsafe static void DestroyCycles(LedSequenceC.CycleC* _First, LedSequenceC.CycleC* _Last, qv* _Al)
  {
  }

  internal unsafe static qt* InitSequenceStorageBase(qt* storage)
  {
    *(int*)storage = 0;
    *(int*)((byte*)storage + 4) = 0;
    *(int*)((byte*)storage + 8) = 0;
    return storage;
  }

  internal unsafe static uint CalculateSequenceGrowth(qo* vector, uint _Newsize)
  {
    // Growth adds half the old capacity: 10 becomes 15, and the larger of that and the requested
    // size wins. A request for 20 from capacity 10 therefore yields 20.
    var oldCapacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) / 20);
    var half = oldCapacity >> 1;
    // If adding half would pass the 214748364-element limit, the requested size is returned
    // unchanged.
    if (oldCapacity <= 214748364u - half)
    {
      var geometric = half + oldCapacity;
      return Math.Max(geometric, _Newsize);
    }
    return _Newsize;
  }

  internal unsafe static void MoveSequences(qo* vector, LedSequenceC* _First, LedSequenceC* _Last, LedSequenceC* _Dest)
  {
    // Moves [_First, _Last) to _Dest through fwl, passing the vector as its allocator view.
    fwl(_First, _Last, _Dest, (qr*)vector);
  }

  internal unsafe static LedSequenceC* MoveSequencesTo(qo* vector, LedSequenceC* _First, LedSequenceC* _Last, LedSequenceC* _Dest)
  {
    return fwl(_First, _Last, _Dest, (qr*)vector);
  }

  internal unsafe static uint SequenceMaxSize(qo* vector)
  {
    return 214748364u;
  }

  internal unsafe static LedSequenceC* AllocateSequences(qr* allocator, uint _Count)
  {
    // The byte size is the count times 20, and counts above the limit force the size to
    // uint.MaxValue for cwx. Requests under 4096 bytes use @new, and a zero count yields null;
    // larger ones go to cwx. For example, 10 sequences take 200 bytes via @new, and 300 take 6000
    // bytes via cwx.
    uint size = unchecked(_Count * 20u);
    if (_Count > 214748364u)
    {
      size = uint.MaxValue;
    }
    else if (size < 4096u)
    {
      return (LedSequenceC*)(size != 0u ? @new(size) : null);
    }
    return (LedSequenceC*)cwx(size);
  }

  internal unsafe static qr* SelectSequenceAllocator(qr* allocator)
  {
    return allocator;
  }

  internal unsafe static uint SequenceAllocatorMaxSize(qr* allocator)
  {
    return 214748364u;
  }

  internal unsafe static qr* GetSequenceAllocatorConst(qq* storage)
  {
    return (qr*)storage;
  }

  internal unsafe static void MoveSequencesTagged(qo* vector, LedSequenceC* _First, LedSequenceC* _Last, LedSequenceC* _Dest, cg tag)
  {
    fwl(_First, _Last, _Dest, (qr*)vector);
  }

  internal unsafe static qv* CopyCycleAllocator(qv* allocator, qv* _Al)
  {
    return allocator;
  }

  internal unsafe static LedSequenceC.CycleC** CycleLastConst(qu* storage)
  {
    return (LedSequenceC.CycleC**)((byte*)storage + 4);
  }

  internal unsafe static qv* GetCycleAllocatorConst(qu* storage)
  {
    return (qv*)storage;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool BuyCycles(qp* vector, uint _Newcapacity)
  {
    *(int*)vector = 0;
    *(int*)((byte*)vector + 4) = 0;
    *(int*)((byte*)vector + 8) = 0;
    if (_Newcapacity == 0u)
    {
      return false;
    }
    // Counts above the 4-byte-element limit call fwf before allocating.
    if (_Newcapacity > 1073741823u)
    {
      fwf();
    }
    var first = AllocateCycles((qv*)vector, _Newcapacity);
    *(int*)vector = (int)first;
    *(int*)((byte*)vector + 4) = (int)first;
    *(int*)((byte*)vector + 8) = unchecked((int)_Newcapacity * 4 + (int)first);
    return true;
  }

  internal unsafe static uint CycleCount(qp* vector)
  {
    return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) >> 2);
  }

  internal unsafe static qr* GetSequencePairAllocatorConst(qs* pair)
  {
    return (qr*)pair;
  }

  internal unsafe static qv* GetCyclePairAllocatorConst(qw* pair)
  {
    return (qv*)pair;
  }

  internal unsafe static uint CycleMaxSize(qp* vector)
  {
    return 1073741823u;
  }

  internal unsafe static LedSequenceC.CycleC* AllocateCycles(qv* allocator, uint _Count)
  {
    // Same size rules as AllocateSequences with 4-byte elements: 100 cycles take 400 bytes via
    // @new, and 2000 take 8000 bytes via cwx.
    var size = _Count << 2;
    if (_Count > 1073741823u)
    {
      size = uint.MaxValue;
    }
    else if (size < 4096u)
    {
      return (LedSequenceC.CycleC*)(size != 0u ? @new(size) : null);
    }
    return (LedSequenceC.CycleC*)cwx(size);
  }

  internal unsafe static uint CycleAllocatorMaxSize(qv* allocator)
  {
    return 1073741823u;
  }

  internal unsafe static void DestroySequencesTagged(LedSequenceC* _First, LedSequenceC* _Last, qr* _Al, gs tag)
  {
    if (_First != _Last)
    {
      // Same loop as DestroySequences; the tag is ignored.
      do
      {
        fuq((qp*)((byte*)_First + 4));
        _First = (LedSequenceC*)((byte*)_First + 20);
      }
      while (_First != _Last);
    }
  }

  internal unsafe static void DestroyCyclesTagged(LedSequenceC.CycleC* first, LedSequenceC.CycleC* last, qv* allocator, cg tag)
  {
  }

  internal unsafe static int SequenceDistance(LedSequenceC** _First, LedSequenceC** _Last)
  {
    // Reads the two stored addresses and divides their difference by 20 to get an element count.
    return (*(int*)_Last - *(int*)_First) / 20;
  }

  internal unsafe static qu* InitCycleStorage(qu* storage, qv* _Al)
  {
    *(int*)storage = 0;
    *(int*)((byte*)storage + 4) = 0;
    *(int*)((byte*)storage + 8) = 0;
    return storage;
  }

  internal unsafe static LedSequenceC.CycleC* MoveCycles(qp* vector, LedSequenceC.CycleC* _First, LedSequenceC.CycleC* _Last, LedSequenceC.CycleC* _Dest)
  {
    return UninitializedMoveCycles(_First, _Last, _Dest, (qv*)vector);
  }

  internal unsafe static void DestroySequenceAt(qr* allocator, LedSequenceC* _Ptr)
  {
    fuq((qp*)((byte*)_Ptr + 4));
  }

  internal unsafe static LedSequenceC* SequenceAddress(LedSequenceC* _Ptr)
  {
    return _Ptr;
  }

  internal unsafe static int SequenceDistanceTagged(LedSequenceC** _First, LedSequenceC** _Last, random_access_iterator_tag tag)
  {
    return (*(int*)_Last - *(int*)_First) / 20;
  }

  internal unsafe static LedSequenceC* UnwrapSequence(LedSequenceC* _Src, int unused)
  {
    return _Src;
  }

  internal unsafe static void SeekSequence(LedSequenceC** _It, LedSequenceC* _UIt)
  {
    *(int*)_It = (int)_UIt;
  }

  internal unsafe static qv* ForwardCycleAllocator(qv* _Arg)
  {
    return _Arg;
  }

  internal unsafe static qw* InitCyclePair(qw* pair, _One_then_variadic_args_t tag, qv* _Val1)
  {
    *(int*)pair = 0;
    *(int*)((byte*)pair + 4) = 0;
    *(int*)((byte*)pair + 8) = 0;
    return pair;
  }

  internal unsafe static LedSequenceC.CycleC* UninitializedMoveCycles(LedSequenceC.CycleC* _First, LedSequenceC.CycleC* _Last, LedSequenceC.CycleC* _Dest, qv* _Al)
  {
    _Unused_parameter unused = default(_Unused_parameter);
    _General_ptr_iterator_tag tag = default(_General_ptr_iterator_tag);
    // Forwards to fxl with default tag and unused-parameter values.
    return fxl(_First, _Last, _Dest, _Al, tag, unused);
  }

  internal unsafe static int CycleDistance(LedSequenceC.CycleC** _First, LedSequenceC.CycleC** _Last)
  {
    // The cycle distance divides by the 4-byte element size.
    return (*(int*)_Last - *(int*)_First) >> 2;
  }

  internal unsafe static void* DeleteSequence(LedSequenceC* sequence, uint flags)
  {
    fuq((qp*)((byte*)sequence + 4));
    // Bit 0 of flags selects whether the 20-byte block itself is released after its cycle vector
    // is torn down; the pointer is returned either way.
    if ((flags & 1u) != 0u)
    {
      @delete((void*)sequence, 20u);
    }
    return (void*)sequence;
  }

  internal unsafe static LedSequenceC* ReleaseSequenceBackout(ra* backout)
  {
    // Release copies the progress mark into the start, so the guarded range becomes empty and a
    // later DestroySequenceBackout does nothing. The end of the constructed range is returned.
    var last = *(int*)((byte*)backout + 4);
    *(int*)backout = last;
    return (LedSequenceC*)last;
  }

  internal unsafe static void DestroySequenceBackout(ra* backout)
  {
    // Tears down whatever was constructed between the start at offset 0 and the progress mark at
    // offset 4, using the allocator stored at offset 8.
    DestroySequences((LedSequenceC*)(*(int*)backout), (LedSequenceC*)(*(int*)((byte*)backout + 4)), (qr*)(*(int*)((byte*)backout + 8)));
  }

  internal unsafe static ra* InitSequenceBackout(ra* backout, LedSequenceC* _Dest, qr* _Al_)
  {
    *(int*)backout = (int)_Dest;
    *(int*)((byte*)backout + 4) = (int)_Dest;
    *(int*)((byte*)backout + 8) = (int)_Al_;
    return backout;
  }

  internal unsafe static qx* InitCycleStorageBase(qx* storage)
  {
    *(int*)storage = 0;
    *(int*)((byte*)storage + 4) = 0;
    *(int*)((byte*)storage + 8) = 0;
    return storage;
  }

  internal unsafe static LedSequenceC* ForwardSequenceArgument(LedSequenceC* _Arg)
  {
    return _Arg;
  }

  internal unsafe static LedSequenceC.CycleC* CycleAddress(LedSequenceC.CycleC* _Ptr)
  {
    return _Ptr;
  }

  internal unsafe static int CycleDistanceTagged(LedSequenceC.CycleC** _First, LedSequenceC.CycleC** _Last, random_access_iterator_tag tag)
  {
    return (*(int*)_Last - *(int*)_First) >> 2;
  }

  internal unsafe static LedSequenceC.CycleC* UnwrapCycle(LedSequenceC.CycleC* _Src, int unused)
  {
    return _Src;
  }

  internal unsafe static _Trivially_copyable_ptr_iterator_tag* GetIteratorCategory(_Trivially_copyable_ptr_iterator_tag* tag, LedSequenceC.CycleC** first, LedSequenceC.CycleC** last)
  {
    return tag;
  }

  internal unsafe static void SeekCycle(LedSequenceC.CycleC** _It, LedSequenceC.CycleC* _UIt)
  {
    *(int*)_It = (int)_UIt;
  }

  internal unsafe static LedSequenceC.CycleC* ReleaseCycleBackout(rb* backout)
  {
    // Same release pattern as ReleaseSequenceBackout, applied to 4-byte cycle records.
    var last = *(int*)((byte*)backout + 4);
    *(int*)backout = last;
    return (LedSequenceC.CycleC*)last;
  }

  internal unsafe static void DestroyCycleBackout(rb* backout)
  {
  }
}
