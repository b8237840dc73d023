/*
 * Connects a pointer-based terminal model to a managed LCD window layer. The low-level helpers
 * copy, count and advance packed arrays of 4-byte symbol ids and 16-byte cache items, and they set
 * up list and vector headers. The Terminal helpers read and write sub-objects and flag bytes at
 * fixed offsets inside one shared 340-byte Terminal, which GetTerminal creates the first time it
 * is asked for. Key and display events go to the handler word at offset 224 when that word is
 * nonzero, and key and display events then reach the Keys part at offset 188. The dm-prefixed
 * entry points pass drawing requests to methods that find a window through the Lcd singleton, pick
 * its colors and draw. The file ends with MD5 state setup and little-endian word encoding.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;

internal partial class Module1
{
    internal static unsafe void ConstructSymbolIds(std.si* a, TmAam.SymbolIdC* _First, TmAam.SymbolIdC* _Last)
    {
        // A default forward_iterator_tag value is passed so that the call to lhk resolves to the
        // overload taking that tag type, with the half-open range [_First, _Last).
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        lhk(a, _First, _Last, tag);
    }

    internal static unsafe void ReleaseSymbolIdAllocators(std.sm* _Left, std.sm* _Right)
    {
    }

    /// <summary>
    /// Builds a 16-byte PositionC in the slot at the container's end pointer and then moves that
    /// pointer forward by one element. The caller must make sure that slot is writable, because
    /// nothing here checks capacity.
    /// </summary>
    internal static unsafe void PushBackPosition(std.su* a, TmAam.SymbolBarC.PositionC* _Val)
    {
        // The word at offset 4 of the container holds the end pointer, which is one past the last
        // element.
        TmAam.SymbolBarC.PositionC* last = *(TmAam.SymbolBarC.PositionC**)((byte*)a + 4);
        *(ushort*)last = *(ushort*)_Val;
        *(ushort*)((byte*)last + 2) = *(ushort*)((byte*)_Val + 2);
        // The member at offset 4 is copied through gpa, not as raw bytes. The end pointer moves
        // only after the whole element is written. For example, an end pointer of 0x1000 becomes
        // 0x1010.
        gpa((std.si*)((byte*)last + 4), (std.si*)((byte*)_Val + 4));
        *(TmAam.SymbolBarC.PositionC**)((byte*)a + 4) = (TmAam.SymbolBarC.PositionC*)((byte*)last + 16);
    }

    internal static unsafe void CheckSymbolIdRange(TmAam.SymbolIdC** _First, TmAam.SymbolIdC** _Last)
    {
    }

    internal static unsafe void ReleaseSymbolIdAllocators(std.sm* _Left, std.sm* _Right, std.gs tag)
    {
    }

    internal static unsafe TmAam.SymbolBarC.PositionC* ForwardPosition(TmAam.SymbolBarC.PositionC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Uses the same field-by-field layout as PushBackPosition: two ushorts at offsets 0 and 2,
    /// then the member at offset 4 through gpa. It writes into _Ptr and does not change any end
    /// pointer.
    /// </summary>
    internal static unsafe void ConstructPosition(std.sk* allocator, TmAam.SymbolBarC.PositionC* _Ptr, TmAam.SymbolBarC.PositionC* source)
    {
        *(ushort*)_Ptr = *(ushort*)source;
        *(ushort*)((byte*)_Ptr + 2) = *(ushort*)((byte*)source + 2);
        gpa((std.si*)((byte*)_Ptr + 4), (std.si*)((byte*)source + 4));
    }

    internal static unsafe void CheckSymbolIdRange(TmAam.SymbolIdC** _First, TmAam.SymbolIdC** _Last, std.gs tag)
    {
    }

    internal static unsafe int CountSymbolIds(TmAam.SymbolIdC* _First, TmAam.SymbolIdC* _Last)
    {
        // The byte distance is shifted right by 2 because each symbol id is 4 bytes. Two pointers
        // 12 bytes apart give 3. If _Last is before _First, the result is negative.
        return (int)(((byte*)_Last - (byte*)_First) >> 2);
    }

    internal static unsafe TmAam.SymbolIdC* OffsetSymbolId(TmAam.SymbolIdC* _First, int _Off)
    {
        // The offset is scaled to bytes, so _Off 3 moves 12 bytes and a negative _Off moves
        // backwards.
        return (TmAam.SymbolIdC*)((byte*)_First + _Off * 4);
    }

    internal static unsafe TmAam.SymbolIdC* CopySymbolIds(TmAam.SymbolIdC* _First, TmAam.SymbolIdC* _Last, TmAam.SymbolIdC* _Dest)
    {
        // The byte count comes from the pointer difference, so an empty range copies nothing and
        // returns _Dest unchanged.
        uint size = (uint)((byte*)_Last - (byte*)_First);
        // memmove copies overlapping ranges correctly, so the destination may lie inside the
        // source range.
        memmove(_Dest, _First, size);
        // Returns one past the last written id. Copying 3 ids to address D returns D + 12.
        return (TmAam.SymbolIdC*)((byte*)_Dest + size);
    }

    internal static unsafe int CountSymbolIds(TmAam.SymbolIdC* _First, TmAam.SymbolIdC* _Last, std.random_access_iterator_tag tag)
    {
        // Performs the same 4-byte element count as the untagged overload. The tag only selects
        // this overload.
        return (int)(((byte*)_Last - (byte*)_First) >> 2);
    }

    /// <summary>
    /// Shifting left by 2 multiplies by the 4-byte element size, so _Off -2 moves the stored
    /// pointer back 8 bytes.
    /// </summary>
    internal static unsafe void AdvanceSymbolId(TmAam.SymbolIdC** _Where, int _Off)
    {
        *_Where = (TmAam.SymbolIdC*)((byte*)*_Where + (_Off << 2));
    }

    internal static unsafe TmAam.SymbolIdC* CopySymbolIds(TmAam.SymbolIdC* _First, TmAam.SymbolIdC* _Last, TmAam.SymbolIdC* _Dest, std._Trivially_copyable_ptr_iterator_tag tag)
    {
        // Performs the same raw byte copy as the untagged CopySymbolIds. The tag marks the ids as
        // plain bytes that may be copied this way.
        uint size = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, size);
        return (TmAam.SymbolIdC*)((byte*)_Dest + size);
    }

    internal static unsafe void AdvanceSymbolId(TmAam.SymbolIdC** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *_Where = (TmAam.SymbolIdC*)((byte*)*_Where + (_Off << 2));
    }

    /// <summary>
    /// Symbol ids are moved as raw bytes, so this move is the same memmove as a copy. The source
    /// bytes stay as they were.
    /// </summary>
    internal static unsafe TmAam.SymbolIdC* MoveSymbolIds(TmAam.SymbolIdC* _First, TmAam.SymbolIdC* _Last, TmAam.SymbolIdC* _Dest)
    {
        uint size = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, size);
        return (TmAam.SymbolIdC*)((byte*)_Dest + size);
    }

    /// <summary>
    /// Clears both 4-byte words first, so the object is in a known state when lku receives it. The
    /// first word then takes lku's result, and offset 4 stays zero.
    /// </summary>
    internal static unsafe Leds* InitLeds(Leds* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(void**)a = lku((std.cz*)a);
        return a;
    }

    internal static unsafe void LedsHookA(Leds* a)
    {
    }

    internal static unsafe void LedsHookB(Leds* a)
    {
    }

    /// <summary>
    /// Sets the byte at offset 70 of the Symbol to zero. Nothing else in the object is touched.
    /// </summary>
    internal static unsafe void ClearSymbolFlag(Symbol* a)
    {
        *((byte*)a + 70) = 0;
    }

    internal static unsafe void AudioHookA(Audio* a)
    {
    }

    internal static unsafe void AudioHookB(Audio* a)
    {
    }

    internal static unsafe void AudioHookC(Audio* a)
    {
    }

    internal static unsafe void RingerHookA(Ringer* a)
    {
    }

    internal static unsafe void RingerHookB(Ringer* a)
    {
    }

    internal static unsafe void RingerHookC(Ringer* a)
    {
    }

    internal static unsafe void* GetMessageData(AmaMessage* a)
    {
        // The data pointer is stored in the word at offset 4 of the message.
        return *(void**)((byte*)a + 4);
    }

    internal static unsafe TmAam.DKBMsC* GetDkbMessages(TmAam.TerminalC* a)
    {
        // The DKBMs pointer is read from offset 20 of the TerminalC.
        return *(TmAam.DKBMsC**)((byte*)a + 20);
    }

    /// <summary>
    /// Returns the shared Terminal, which is cached in bqi. After the first successful
    /// construction, every call returns the same pointer.
    /// </summary>
    internal static unsafe Terminal* GetTerminal()
    {
        if (bqi == null)
        {
            // Raw memory for the Terminal is allocated first and constructed in place by lim. The
            // size 340 must match the delete below.
            Terminal* memory = (Terminal*)@new(340u);
            bool constructed = false;
            Terminal* terminal;
            try
            {
                // If the allocation returned null, lim is skipped and terminal stays null. bqi
                // then stays null, and the next call tries again.
                terminal = memory != null ? lim(memory) : null;
                // This line runs only when lim returned normally, so the flag is false exactly
                // when construction threw.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    // If lim throws, the raw block is freed with the same size it was allocated
                    // with, and the exception keeps propagating. bqi is not assigned, so a later
                    // call starts over.
                    delete(memory, 340u);
                }
            }
            // The cache is set only after successful construction. A half-built Terminal is
            // therefore never stored.
            bqi = terminal;
        }
        return bqi;
    }

    internal static unsafe void* DestroyDkbms(Dkbms* a, uint flags)
    {
        // jpz always runs on the object. Bit 0 of flags then decides whether its 124-byte block is
        // also freed.
        jpz(a);
        // With flags 1 the memory is released after jpz. With flags 0 only jpz runs. Either way a
        // is returned, and after a free the caller must not use it.
        if ((flags & 1u) != 0u)
        {
            delete(a, 124u);
        }
        return a;
    }

    internal static unsafe Symbol* GetSymbol(Terminal* a)
    {
        // The Terminal parts are found by fixed offsets: Symbol at 44, Displays at 116,
        // DisplaySettings at 148, Keys at 188, Leds at 200, Audio at 208, Ringer at 212, the
        // handler word at 224 and DateTime at 228.
        return (Symbol*)((byte*)a + 44);
    }

    internal static unsafe Keys* GetKeys(Terminal* a)
    {
        return (Keys*)((byte*)a + 188);
    }

    internal static unsafe Audio* GetAudio(Terminal* a)
    {
        return (Audio*)((byte*)a + 208);
    }

    internal static unsafe Audio* GetAudioReadOnly(Terminal* a)
    {
        // Returns the same address as GetAudio. Only the name differs.
        return (Audio*)((byte*)a + 208);
    }

    internal static unsafe Ringer* GetRinger(Terminal* a)
    {
        return (Ringer*)((byte*)a + 212);
    }

    internal static unsafe Ringer* GetRingerReadOnly(Terminal* a)
    {
        // Returns the same address as GetRinger.
        return (Ringer*)((byte*)a + 212);
    }

    internal static unsafe Leds* GetLeds(Terminal* a)
    {
        return (Leds*)((byte*)a + 200);
    }

    internal static unsafe DateTime* GetDateTime(Terminal* a)
    {
        return (DateTime*)((byte*)a + 228);
    }

    internal static unsafe void UpdateDisplay(Terminal* a, TmAam.DisplayC* display)
    {
        // A zero handler word means no handler is attached. In that case only the Keys part hears
        // about the display.
        uint handler = *(uint*)((byte*)a + 224);
        if (handler != 0u)
        {
            jqd(handler, display);
        }
        // Keys is updated whether or not a handler received the display first.
        kli((Keys*)((byte*)a + 188), display);
    }

    internal static unsafe void UpdateDisplayId(Terminal* a, TmAam.DisplayIdC* displayId)
    {
        // The handler check works the same way as in UpdateDisplay, but here jqe and klj receive a
        // display id.
        uint handler = *(uint*)((byte*)a + 224);
        if (handler != 0u)
        {
            jqe(handler, displayId);
        }
        klj((Keys*)((byte*)a + 188), displayId);
    }

    /// <summary>
    /// Sets the modifier bytes for the duration of one key event and routes the key. Afterwards the
    /// modifier bytes at 337 and 339 and the byte at 114 are zero. This also overwrites any value
    /// set earlier through SetModifierA or SetModifierB.
    /// </summary>
    internal static unsafe void HandleKey(Terminal* a, ushort keyId, ushort activation, ushort modifier)
    {
        // Modifier 3 sets byte 337, modifier 4 sets byte 339, and modifier 5 sets both. Any other
        // value leaves both bytes as they were until the reset below.
        if (modifier == 3)
        {
            *((byte*)a + 337) = 1;
        }
        else if (modifier == 4)
        {
            *((byte*)a + 339) = 1;
        }
        else if (modifier == 5)
        {
            *((byte*)a + 337) = 1;
            *((byte*)a + 339) = 1;
        }
        // The DisplaySettings and Displays parts are processed before the key is routed, so they
        // act on the state before this key.
        jbi((DisplaySettings*)((byte*)a + 148));
        iwr((Displays*)((byte*)a + 116));
        // Keys for which fsj returns true go only to the handler. If no handler is attached, such
        // a key reaches neither the handler nor Keys, although klm still runs.
        if (fsj(keyId))
        {
            uint handler = *(uint*)((byte*)a + 224);
            if (handler != 0u)
            {
                jqc(handler, keyId, activation);
            }
        }
        else
        {
            // For example, with modifier 5 and fsj false, klh sees both bytes 337 and 339 set to
            // 1. Both bytes return to 0 right after klh.
            klh((Keys*)((byte*)a + 188), keyId, activation);
        }
        *((byte*)a + 337) = 0;
        *((byte*)a + 339) = 0;
        // klm runs after every key, whichever path the key took.
        klm((Keys*)((byte*)a + 188));
        *((byte*)a + 114) = 0;
    }

    internal static unsafe void SetSymbolState(Terminal* a, TmAam.SymbolIdC* symbolId, bool on)
    {
        // The final argument to ldx is always true for calls made through this method.
        ldx((Symbol*)((byte*)a + 44), symbolId, on, true);
    }

    internal static unsafe TmAam.CacheConfigC* AssignCacheConfig(TmAam.CacheConfigC* a, TmAam.CacheConfigC* source)
    {
        // Copies the HeapStr at offset 0 through cxa, the ushorts at offsets 12 and 14, the item
        // vector at offset 16 and the byte at offset 28. The method returns a so that calls can be
        // chained.
        cxa((HeapStr*)a, (HeapStr*)source);
        *(ushort*)((byte*)a + 12) = *(ushort*)((byte*)source + 12);
        *(ushort*)((byte*)a + 14) = *(ushort*)((byte*)source + 14);
        // AssignCacheItems skips the work when both vectors are the same object, so
        // self-assignment leaves the items as they are.
        AssignCacheItems((std.nu*)((byte*)a + 16), (std.nu*)((byte*)source + 16));
        *((byte*)a + 28) = *((byte*)source + 28);
        return a;
    }

    internal static unsafe void GetTerminalStatus(Terminal* a, TmAam.TerminalStatusC* ts)
    {
        hvb(ts);
    }

    /// <summary>
    /// The listener slots are a single key listener at offset 0, an LED listener at 4 and a display
    /// listener at 8. Adding a listener replaces any pointer already in the slot.
    /// </summary>
    internal static unsafe void AddLedListener(Terminal* a, LedListener* listener)
    {
        *(LedListener**)((byte*)a + 4) = listener;
    }

    /// <summary>
    /// Clears the LED slot whatever pointer is passed in.
    /// </summary>
    internal static unsafe void RemoveLedListener(Terminal* a, LedListener* listener)
    {
        *(int*)((byte*)a + 4) = 0;
    }

    internal static unsafe void AddKeyListener(Terminal* a, KeyListener* listener)
    {
        *(KeyListener**)a = listener;
    }

    /// <summary>
    /// Clears the key listener slot at offset 0 without comparing it to the argument.
    /// </summary>
    internal static unsafe void RemoveKeyListener(Terminal* a, KeyListener* listener)
    {
        *(int*)a = 0;
    }

    internal static unsafe void AddDisplayListener(Terminal* a, DKBMDisplayListener* listener)
    {
        *(DKBMDisplayListener**)((byte*)a + 8) = listener;
    }

    /// <summary>
    /// Clears the display listener slot at offset 8 without comparing it to the argument.
    /// </summary>
    internal static unsafe void RemoveDisplayListener(Terminal* a, DKBMDisplayListener* listener)
    {
        *(int*)((byte*)a + 8) = 0;
    }

    internal static unsafe bool IsEnabled(Terminal* a)
    {
        // Byte 336 holds the enabled flag, and any nonzero value counts as enabled.
        return *((byte*)a + 336) != 0;
    }

    /// <summary>
    /// Byte 337 is the same byte that HandleKey sets for modifiers 3 and 5 and clears when it
    /// finishes.
    /// </summary>
    internal static unsafe void SetModifierA(Terminal* a, bool on)
    {
        *(bool*)((byte*)a + 337) = on;
    }

    internal static unsafe bool IsModifierA(Terminal* a)
    {
        return *((byte*)a + 337) != 0;
    }

    internal static unsafe void SetOption(Terminal* a, bool on)
    {
        // The byte is written only when it differs. The final value equals on either way.
        if (*((byte*)a + 338) != (on ? 1 : 0))
        {
            *(bool*)((byte*)a + 338) = on;
        }
    }

    internal static unsafe bool IsOption(Terminal* a)
    {
        return *((byte*)a + 338) != 0;
    }

    /// <summary>
    /// Byte 339 is the same byte that HandleKey sets for modifiers 4 and 5 and clears when it
    /// finishes.
    /// </summary>
    internal static unsafe void SetModifierB(Terminal* a, bool on)
    {
        *(bool*)((byte*)a + 339) = on;
    }

    internal static unsafe bool IsModifierB(Terminal* a)
    {
        return *((byte*)a + 339) != 0;
    }

    internal static unsafe void SetCursorPosition(Terminal* a, ushort lineIdx, ushort charPos)
    {
        // ivv's result for the Displays part is what receives the line index and character
        // position through iiu.
        iiu(ivv((Displays*)((byte*)a + 116)), lineIdx, charPos);
    }

    internal static unsafe void ShowPage(Terminal* a, ushort location, ushort pageNr)
    {
        // Showing a page depends only on the handler. With no handler attached, the call has no
        // effect.
        uint handler = *(uint*)((byte*)a + 224);
        if (handler != 0u)
        {
            jqh(handler, location, pageNr);
        }
    }

    internal static unsafe Action* GetAction(std.aap* a, uint _Pos)
    {
        // The first word of the vector is its base pointer, and each Action is 36 bytes, so _Pos 2
        // gives base + 72. _Pos must be below the current size, because nothing is checked here.
        return (Action*)(*(byte**)a + _Pos * 36u);
    }

    internal static unsafe std.nu* AssignCacheItems(std.nu* a, std.nu* _Right)
    {
        // Self-assignment is skipped, so the source range is never read while it is being
        // overwritten.
        if (a != _Right)
        {
            std.forward_iterator_tag tag = default(std.forward_iterator_tag);
            // The source vector's begin pointer at offset 0 and end pointer at offset 4 are passed
            // to lla with a forward-iterator tag.
            lla(a, *(TmAam.CacheConfigC.CacheItemC**)_Right, *(TmAam.CacheConfigC.CacheItemC**)((byte*)_Right + 4), tag);
        }
        return a;
    }

    internal static unsafe std.ci* InitList(std.ci* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(void**)a = lku((std.cz*)a);
        // Follows the same steps as InitLeds: zero both words, then store lku's result in the
        // first word.
        return a;
    }

    internal static unsafe void ReleaseListAllocator(std.nv* a, std.nw* _Al)
    {
    }

    internal static unsafe void FreeListHead(std.cz* a)
    {
        // The pointer held in the first word is passed to kre together with the list itself.
        kre((std.dx*)a, *(std.dj**)a);
    }

    internal static unsafe std.co* InitListWithAllocator(std.co* a, std.da* _Parg)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(void**)a = lku((std.cz*)a);
        return a;
    }

    internal static unsafe void FreeListNode(std.cz* a, std.dj* _Pnode)
    {
        kre((std.dx*)a, _Pnode);
    }

    internal static unsafe std.cz* InitListBase(std.cz* a, std.da* _Parg)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(void**)a = lku(a);
        return a;
    }

    /// <summary>
    /// Only the first word is replaced. The word at offset 4 keeps its current value.
    /// </summary>
    internal static unsafe void AllocateListHead(std.cz* a)
    {
        *(void**)a = lku(a);
    }

    internal static unsafe std.nu* ForwardCacheItems(std.nu* _Val)
    {
        return _Val;
    }

    internal static unsafe void ConstructCacheItems(std.nu* a, TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last)
    {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        // Uses the same tag dispatch as ConstructSymbolIds, but with 16-byte cache items and lla.
        lla(a, _First, _Last, tag);
    }

    internal static unsafe void ReleaseCacheItemAllocators(std.nw* _Left, std.nw* _Right)
    {
    }

    /// <summary>
    /// Sets both words of the pair to zero.
    /// </summary>
    internal static unsafe std.dv* InitCompressedPair(std.dv* a, std._One_then_variadic_args_t oneThenVariadic, std.da* _Val1, std._Zero_then_variadic_args_t* zeroThenVariadic)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        return a;
    }

    internal static unsafe void CheckCacheItemRange(TmAam.CacheConfigC.CacheItemC** _First, TmAam.CacheConfigC.CacheItemC** _Last)
    {
    }

    internal static unsafe void ReleaseCacheItemAllocators(std.nw* _Left, std.nw* _Right, std.gs tag)
    {
    }

    internal static unsafe std.da* ForwardAllocator(std.da* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.dw* InitVectorData(std.dw* a, std._Zero_then_variadic_args_t tag)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        return a;
    }

    /// <summary>
    /// Gives an empty vector room for _Newcapacity 16-byte items. It returns false for a zero
    /// request and true after allocating.
    /// </summary>
    internal static unsafe bool AllocateCacheItems(std.nu* a, uint _Newcapacity)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        // The three pointers (begin, end and capacity end) are already zero, so a zero request
        // leaves a valid empty vector.
        if (_Newcapacity == 0u)
        {
            return false;
        }
        // 268435455 is the largest count whose size times 16 still fits in 32 bits (268435455 × 16
        // = 4294967280). Anything larger goes to ebm before any allocation.
        if (_Newcapacity > 268435455u)
        {
            ebm();
        }
        // Begin and end both point at the new block, so the vector starts with size 0. The
        // capacity end is 16 bytes per item further on, for example 64 bytes for a capacity of 4.
        TmAam.CacheConfigC.CacheItemC* items = ebs((std.nw*)a, _Newcapacity);
        *(TmAam.CacheConfigC.CacheItemC**)a = items;
        *(TmAam.CacheConfigC.CacheItemC**)((byte*)a + 4) = items;
        *(TmAam.CacheConfigC.CacheItemC**)((byte*)a + 8) = (TmAam.CacheConfigC.CacheItemC*)((byte*)items + _Newcapacity * 16u);
        return true;
    }

    internal static unsafe std.di* InitListData(std.di* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        return a;
    }

    internal static unsafe std.dx* ForwardListAllocator(std.dx* a)
    {
        return a;
    }

    internal static unsafe void CheckCacheItemRange(TmAam.CacheConfigC.CacheItemC** _First, TmAam.CacheConfigC.CacheItemC** _Last, std.gs tag)
    {
    }

    internal static unsafe int CountCacheItems(TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last)
    {
        // The shift by 4 divides by the 16-byte item size, so 48 bytes give 3 items.
        return (int)(((byte*)_Last - (byte*)_First) >> 4);
    }

    internal static unsafe TmAam.CacheConfigC.CacheItemC* UninitializedCopyCacheItems(std.nu* a, TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, TmAam.CacheConfigC.CacheItemC* _Dest)
    {
        // The vector itself is passed to ebz as its allocator part, together with the source range
        // and the destination.
        return ebz(_First, _Last, _Dest, (std.nw*)a);
    }

    internal static unsafe TmAam.CacheConfigC.CacheItemC* OffsetCacheItem(TmAam.CacheConfigC.CacheItemC* _First, int _Off)
    {
        // Scales by the 16-byte item size, so _Off 2 moves 32 bytes.
        return (TmAam.CacheConfigC.CacheItemC*)((byte*)_First + _Off * 16);
    }

    /// <summary>
    /// Items are assigned field by field: the ushort at offset 0 directly and the HeapStr at offset
    /// 4 through cxa, not as raw bytes. Copying runs front to back, so _Dest must not lie inside
    /// (_First, _Last). Otherwise unread items would be overwritten.
    /// </summary>
    internal static unsafe TmAam.CacheConfigC.CacheItemC* CopyCacheItems(TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, TmAam.CacheConfigC.CacheItemC* _Dest)
    {
        TmAam.CacheConfigC.CacheItemC* target = _Dest;
        TmAam.CacheConfigC.CacheItemC* source = _First;
        while (source != _Last)
        {
            *(ushort*)target = *(ushort*)source;
            cxa((HeapStr*)((byte*)target + 4), (HeapStr*)((byte*)source + 4));
            target = (TmAam.CacheConfigC.CacheItemC*)((byte*)target + 16);
            source = (TmAam.CacheConfigC.CacheItemC*)((byte*)source + 16);
        }
        // Returns one past the last assigned item. An empty range returns _Dest.
        return target;
    }

    internal static unsafe int CountCacheItems(TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, std.random_access_iterator_tag tag)
    {
        return (int)(((byte*)_Last - (byte*)_First) >> 4);
    }

    internal static unsafe void AdvanceCacheItem(TmAam.CacheConfigC.CacheItemC** _Where, int _Off)
    {
        *_Where = (TmAam.CacheConfigC.CacheItemC*)((byte*)*_Where + _Off * 16);
    }

    internal static unsafe TmAam.CacheConfigC.CacheItemC* CopyCacheItems(TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, TmAam.CacheConfigC.CacheItemC* _Dest, std._General_ptr_iterator_tag tag)
    {
        // Does the same field-by-field assignment as the untagged overload, but advances the
        // parameters themselves.
        while (_First != _Last)
        {
            *(ushort*)_Dest = *(ushort*)_First;
            cxa((HeapStr*)((byte*)_Dest + 4), (HeapStr*)((byte*)_First + 4));
            _Dest = (TmAam.CacheConfigC.CacheItemC*)((byte*)_Dest + 16);
            _First = (TmAam.CacheConfigC.CacheItemC*)((byte*)_First + 16);
        }
        return _Dest;
    }

    internal static unsafe TmAam.CacheConfigC.CacheItemC* AssignCacheItem(TmAam.CacheConfigC.CacheItemC* a, TmAam.CacheConfigC.CacheItemC* source)
    {
        *(ushort*)a = *(ushort*)source;
        cxa((HeapStr*)((byte*)a + 4), (HeapStr*)((byte*)source + 4));
        return a;
    }

    internal static unsafe void AdvanceCacheItem(TmAam.CacheConfigC.CacheItemC** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *_Where = (TmAam.CacheConfigC.CacheItemC*)((byte*)*_Where + _Off * 16);
    }

    /// <summary>
    /// The dm entry points pass their arguments on unchanged. Window ids that arrive as uint are
    /// cast to int where the target expects an int.
    /// </summary>
    internal static void dmEraseWindow(int windowId)
    {
        EraseWindow(windowId);
    }

    internal static void dmCommitChanges(int windowId)
    {
        CommitWindow(windowId);
    }

    /// <summary>
    /// The argument order x, width, y, height is kept as it is and is only rearranged inside
    /// EraseRectangle.
    /// </summary>
    internal static void dmEraseRect(int windowId, int x, int width, int y, int height)
    {
        EraseRectangle(windowId, x, width, y, height);
    }

    internal static unsafe void dmDrawText(int windowId, int x, int width, int y, int height, byte alignment, sbyte* textP, dispman.fontIdT font, bool highlighted)
    {
        DrawText(windowId, x, width, y, height, alignment, textP, font, highlighted);
    }

    internal static void dmDrawSymbol(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY, byte alignment, ushort symbolId, bool highlighted)
    {
        DrawSymbol(window, startX, widthX, startY, heightY, alignment, symbolId, highlighted);
    }

    internal static void dmDrawScrollbarY(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY, byte thumbStartY, byte thumbHeightY)
    {
        DrawScrollbar(window, startX, widthX, startY, heightY, thumbStartY, thumbHeightY);
    }

    /// <summary>
    /// Drawing and erasing the cursor share DrawCursor: true here and false in dmEraseCursor.
    /// </summary>
    internal static void dmDrawCursor(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY)
    {
        DrawCursor(window, startX, widthX, startY, heightY, true);
    }

    internal static void dmEraseCursor(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY)
    {
        DrawCursor(window, startX, widthX, startY, heightY, false);
    }

    internal static void dmDefineSymbol(int symbolId, System.Drawing.Bitmap bitmap)
    {
        DefineSymbol(symbolId, bitmap);
    }

    internal static void dmChangeSymbolState(uint window, ushort symbolId, ushort offsetX, ushort offsetY, dispman.SymbolStateT newState)
    {
        ChangeSymbolState(window, symbolId, offsetX, offsetY, newState);
    }

    /// <summary>
    /// Making a pushed window visible is the whole effect. ShowWindow only sets Visible.
    /// </summary>
    internal static void dmPush(int windowId, int offsetX, int offsetY)
    {
        ShowWindow(windowId, offsetX, offsetY);
    }

    internal static void dmPop(int windowId)
    {
        HideWindow(windowId);
    }

    internal static int dmCreateWindow(int width, int height, bool border)
    {
        return CreateWindow(width, height, border);
    }

    internal static void dmDestroyWindow(int windowId)
    {
        DestroyWindow(windowId);
    }

    internal static unsafe int dmMeasureText(uint window, int offset, sbyte* text, int spaces, System.Drawing.Rectangle r)
    {
        return MeasureText((int)window, offset, text, spaces, r);
    }

    internal static void dmEnableCursor()
    {
        EnableCursor();
    }

    internal static void dmDisableCursor()
    {
        DisableCursor();
    }

    internal static void dmDrawHighlight(uint window, int line)
    {
        DrawHighlight((int)window, line);
    }

    internal static void EmptyDisplayHookA()
    {
    }

    internal static void EmptyDisplayHookB()
    {
    }

    internal static void EraseWindow(int windowId)
    {
    }

    internal static void CommitWindow(int windowId)
    {
        // The commit is made on the Lcd singleton as a whole, not on the given window.
        Ui.Lcd.getInstance().commit();
    }

    internal static void EraseRectangle(int windowId, int x, int width, int y, int height)
    {
        // Rectangle takes x, y, width, height, so the arguments are reordered. Input (10, 50, 4,
        // 8) becomes a 50×8 rectangle at (10, 4).
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(x, y, width, height);
        Ui.Lcd.getInstance().getWindow(windowId).eraseRectangle(rectangle);
    }

    internal static unsafe void DrawText(int windowId, int x, int width, int y, int height, byte inAlignment, sbyte* textP, dispman.fontIdT font, bool highlighted)
    {
        // The text is read from the pointer up to its first zero byte.
        string text = new string(textP);
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(x, y, width, height);

        Ui.Window.FontType fontType;
        // Bold and Fixed map to the window font of the same name. Any other font id falls back to
        // Regular.
        switch (font)
        {
            case dispman.fontIdT.Bold:
                fontType = Ui.Window.FontType.Bold;
                break;
            case dispman.fontIdT.Fixed:
                fontType = Ui.Window.FontType.Fixed;
                break;
            default:
                fontType = Ui.Window.FontType.Regular;
                break;
        }

        System.Drawing.Color foreground = default(System.Drawing.Color);
        System.Drawing.Color background = default(System.Drawing.Color);
        // Popup windows always get popup colors. Otherwise highlighted picks the highlight pair
        // and not highlighted picks the normal pair.
        GetColors(windowId, ref foreground, ref background, highlighted);
        // The whole rectangle is filled with the background first, so the area outside the glyphs
        // ends up in the background color.
        Ui.Lcd.getInstance().getWindow(windowId).fillRectangle(background, rectangle, fontType);

        System.Windows.Forms.TextFormatFlags flags;
        // Alignment 1 means right-aligned and 2 means horizontally centered. Every other value,
        // including 0, uses the default left alignment.
        switch (inAlignment)
        {
            case 1:
                flags = System.Windows.Forms.TextFormatFlags.Right;
                break;
            case 2:
                flags = System.Windows.Forms.TextFormatFlags.HorizontalCenter;
                break;
            default:
                flags = System.Windows.Forms.TextFormatFlags.Default;
                break;
        }
        Ui.Lcd.getInstance().getWindow(windowId).drawText(text, flags, foreground, background, rectangle, fontType);
    }

    internal static unsafe int MeasureText(int windowId, int offset, sbyte* text, int spaces, System.Drawing.Rectangle r)
    {
        string value = new string(text);
        // Measurement always uses the Fixed font, whatever font the text is drawn with.
        return Ui.Lcd.getInstance().getWindow(windowId).measureText(offset, value, Ui.Window.FontType.Fixed, spaces, r);
    }

    internal static void DrawScrollbar(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY, byte thumbStartY, byte thumbHeightY)
    {
        // The start and width pairs are reordered into Rectangle's x, y, width, height. The thumb
        // values are passed through unchanged.
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(startX, startY, widthX, heightY);
        Ui.Lcd.getInstance().getWindow((int)window).drawScrollbar(rectangle, thumbStartY, thumbHeightY);
    }

    internal static void DrawCursor(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY, bool show)
    {
        // The show argument tells drawCursor whether to draw or erase the cursor in this
        // rectangle.
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(startX, startY, widthX, heightY);
        Ui.Lcd.getInstance().getWindow((int)window).drawCursor(rectangle, show);
    }

    internal static void EnableCursor()
    {
        Ui.Window.enableCursor();
    }

    internal static void DisableCursor()
    {
        Ui.Window.disableCursor();
    }

    internal static void DefineSymbol(int symbolId, System.Drawing.Bitmap bitmap)
    {
        Ui.Lcd.getInstance().addSymbol(symbolId, bitmap);
    }

    internal static void DrawSymbol(uint window, ushort startX, ushort widthX, ushort startY, ushort heightY, byte alignment, ushort symbolId, bool highlighted)
    {
        // The bitmap is looked up by id before any drawing, and the same id is used by
        // ChangeSymbolState.
        System.Drawing.Bitmap symbol = Ui.Lcd.getInstance().getSymbol(symbolId);
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(startX, startY, widthX, heightY);
        System.Drawing.Color foreground = default(System.Drawing.Color);
        System.Drawing.Color background = default(System.Drawing.Color);
        GetColors((int)window, ref foreground, ref background, highlighted);
        // The background fill uses the rectangle as passed in. characterToPixel then rewrites the
        // rectangle, and only the drawing position below uses the converted values.
        Ui.Lcd.getInstance().getWindow((int)window).fillRectangle(background, rectangle);
        Ui.Lcd.getInstance().getWindow((int)window).characterToPixel(ref rectangle);
        System.Drawing.Point position = new System.Drawing.Point(rectangle.X, rectangle.Y);
        Ui.Lcd.getInstance().getWindow((int)window).drawSymbol(symbol, position);
    }

    internal static void ChangeSymbolState(uint window, ushort symbolId, ushort offsetX, ushort offsetY, dispman.SymbolStateT newState)
    {
        // Symbols 12 and 13 are never drawn here. They only raise fireMute. Mute is true only when
        // symbol 13 turns On, and symbol 12 in any state, or 13 in any other state, sends false.
        if (symbolId == 12 || symbolId == 13)
        {
            bool mute = symbolId == 13 && newState == dispman.SymbolStateT.On;
            App.GarlaviaMMI.getInstance().fireMute(mute);
            return;
        }

        // The erased area is at least 8 pixels wide. A 5-pixel symbol clears 8 pixels, and a
        // 12-pixel one clears 12. The height is one line of the window.
        int width = Math.Max(Ui.Lcd.getInstance().getSymbol(symbolId).Width, 8);
        int height = Ui.Lcd.getInstance().getWindow((int)window).getLineHeight();
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(offsetX, offsetY, width, height);
        // The area is always erased first. Only the On state draws the bitmap again, so every
        // other state leaves the area blank.
        Ui.Lcd.getInstance().getWindow((int)window).eraseRectanglePixel(rectangle);
        if (newState == dispman.SymbolStateT.On)
        {
            System.Drawing.Bitmap symbol = Ui.Lcd.getInstance().getSymbol(symbolId);
            System.Drawing.Point position = new System.Drawing.Point(offsetX, offsetY);
            Ui.Lcd.getInstance().getWindow((int)window).drawSymbol(symbol, position);
        }
    }

    internal static void ShowWindow(int windowId, int offsetX, int offsetY)
    {
        Ui.Lcd.getInstance().getWindow(windowId).Visible = true;
    }

    internal static void HideWindow(int windowId)
    {
        Ui.Lcd.getInstance().getWindow(windowId).Visible = false;
    }

    internal static int CreateWindow(int width, int height, bool border)
    {
        // Sizes are capped at 238 wide and 96 high. A 300×50 request becomes 238×50, while 200×120
        // becomes 200×96.
        int clippedHeight = height >= 96 ? 96 : height;
        int clippedWidth = width >= 238 ? 238 : width;
        System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, clippedWidth, clippedHeight);
        Ui.Window window = new Ui.Window();
        // The id comes from window.create. The window is added to the Lcd only after the border is
        // set.
        int windowId = window.create(bounds, border);
        if (border)
        {
            window.setBorder(true, Ui.Window.POPUP_BORDER);
        }
        Ui.Lcd.getInstance().addWindow(window);
        return windowId;
    }

    internal static void DestroyWindow(int windowId)
    {
    }

    internal static void DrawHighlight(int windowId, int line)
    {
        // The highlight colors are always used here, even in popup windows, unlike GetColors.
        System.Drawing.Color foreground = Ui.Window.HIGHLIGHT_FG;
        System.Drawing.Color background = Ui.Window.HIGHLIGHT_BG;
        Ui.Lcd.getInstance().getWindow(windowId).drawHighlight(foreground, background, line);
    }

    internal static void GetColors(int windowId, ref System.Drawing.Color foreground, ref System.Drawing.Color background, bool highlighted)
    {
        // The popup check comes first, so in a popup window the highlighted flag has no effect on
        // the colors.
        if (Ui.Lcd.getInstance().getWindow(windowId).isPopup())
        {
            foreground = Ui.Window.POPUP_FG;
            background = Ui.Window.POPUP_BG;
        }
        else if (highlighted)
        {
            foreground = Ui.Window.HIGHLIGHT_FG;
            background = Ui.Window.HIGHLIGHT_BG;
        }
        else
        {
            foreground = Ui.Window.WINDOW_FG;
            background = Ui.Window.WINDOW_BG;
        }
    }

    /// <summary>
    /// Loads the four standard MD5 starting words into offsets 0 to 12 and zeroes the words at
    /// offsets 16 and 20.
    /// </summary>
    internal static unsafe void MD5Init(MD5_CTX* context)
    {
        *(uint*)((byte*)context + 20) = 0u;
        *(uint*)((byte*)context + 16) = 0u;
        *(uint*)context = 0x67452301u;
        *(uint*)((byte*)context + 4) = 0xefcdab89u;
        *(uint*)((byte*)context + 8) = 0x98badcfeu;
        *(uint*)((byte*)context + 12) = 0x10325476u;
    }

    /// <summary>
    /// len is a byte count. Each pass reads one 32-bit word and writes four bytes, so len should be
    /// a multiple of four.
    /// </summary>
    internal static unsafe void EncodeLittleEndian(byte* output, uint* input, uint len)
    {
        uint index = 0u;
        for (uint offset = 0u; offset < len; offset += 4u)
        {
            // Bytes are written least significant first, so 0x12345678 becomes 78 56 34 12.
            uint value = input[index];
            output[offset] = (byte)value;
            output[offset + 1u] = (byte)(value >> 8);
            output[offset + 2u] = (byte)(value >> 16);
            output[offset + 3u] = (byte)(value >> 24);
            index++;
        }
    }
}
