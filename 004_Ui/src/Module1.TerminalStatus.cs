/*
 * Builds, marshals and frees tagged terminal responses, and manages the 32-bit memory layouts
 * behind terminal status, its add-on list, ringer pattern lists and value fields. A response keeps
 * a kind tag at offset 0 and one pointer slot for each kind. A constructor sets the tag, zeroes
 * the other slots and builds its payload in a new heap block, and MarshalTerminalResponse later
 * dispatches on that same tag. Add-on lists are three 4-byte pointers (first, last, end) holding
 * 4-byte elements, and the growth, allocation, copy and iterator helpers turn byte distances into
 * counts by shifting right by 2. Value fields share a changed flag at offset 10 that the setters
 * raise, and the audio adapter methods pass an adapter to ico or icp on the object reached through
 * lin and nhu.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal unsafe static TmAam.TerminalResponseC* ConstructTerminalResponse(TmAam.TerminalResponseC* response, TmAam.EventC* @event)
    {
        *(int*)response = 2;
        *(int*)((nint)response + 4L) = 0;
        *(int*)((nint)response + 12L) = 0;
        *(int*)((nint)response + 16L) = 0;
        // If @new returns null, fjz is skipped and a null payload is stored, which
        // MarshalTerminalResponse then reports as false.
        TmAam.EventC* memory = (TmAam.EventC*)@new(24u);
        // The flag turns true only after fjz returns, so the finally block frees the block only
        // when fjz throws; the exception still propagates and the slot at offset 8 is never
        // written.
        bool constructed = false;
        TmAam.EventC* copy;
        try
        {
            bool flag = memory != null;
            TmAam.EventC* ptr;
            if (flag)
            {
                ptr = Module1.fjz(memory, @event);
                constructed = true;
            }
            else
            {
                constructed = true;
                ptr = (TmAam.EventC*)0;
            }
            copy = ptr;
        }
        finally
        {
            bool flag2 = !constructed;
            if (flag2)
            {
                // Reached only when fjz threw, so the 24-byte block allocated above is handed back
                // before the exception moves on.
                Module1.delete((void*)memory, 24u);
            }
        }
        *(int*)((nint)response + 8L) = (int)copy;
        return response;
    }

    /// <summary>
    /// Kind 3: same pattern as the event form, but a 36-byte block built by hfp from status goes
    /// into the slot at offset 12, and the slots at 4, 8 and 16 are zeroed.
    /// </summary>
    internal unsafe static TmAam.TerminalResponseC* ConstructTerminalResponse(TmAam.TerminalResponseC* response, TmAam.TerminalStatusC* status)
    {
        *(int*)response = 3;
        *(int*)((nint)response + 4L) = 0;
        *(int*)((nint)response + 8L) = 0;
        *(int*)((nint)response + 16L) = 0;
        TmAam.TerminalStatusC* memory = (TmAam.TerminalStatusC*)@new(36u);
        bool constructed = false;
        TmAam.TerminalStatusC* copy;
        try
        {
            bool flag = memory != null;
            TmAam.TerminalStatusC* ptr;
            if (flag)
            {
                ptr = Module1.hfp(memory, status);
                constructed = true;
            }
            else
            {
                constructed = true;
                ptr = (TmAam.TerminalStatusC*)0;
            }
            copy = ptr;
        }
        finally
        {
            bool flag2 = !constructed;
            if (flag2)
            {
                Module1.delete((void*)memory, 36u);
            }
        }
        *(int*)((nint)response + 12L) = (int)copy;
        return response;
    }

    /// <summary>
    /// Kind 4: a 24-byte block built by dvx from bluetooth goes into the slot at offset 16, and the
    /// slots at 4, 8 and 12 are zeroed.
    /// </summary>
    internal unsafe static TmAam.TerminalResponseC* ConstructTerminalResponse(TmAam.TerminalResponseC* response, TmAam.BluetoothResponseC* bluetooth)
    {
        *(int*)response = 4;
        *(int*)((nint)response + 4L) = 0;
        *(int*)((nint)response + 8L) = 0;
        *(int*)((nint)response + 12L) = 0;
        TmAam.BluetoothResponseC* memory = (TmAam.BluetoothResponseC*)@new(24u);
        bool constructed = false;
        TmAam.BluetoothResponseC* copy;
        try
        {
            bool flag = memory != null;
            TmAam.BluetoothResponseC* ptr;
            if (flag)
            {
                ptr = Module1.dvx(memory, bluetooth);
                constructed = true;
            }
            else
            {
                constructed = true;
                ptr = (TmAam.BluetoothResponseC*)0;
            }
            copy = ptr;
        }
        finally
        {
            bool flag2 = !constructed;
            if (flag2)
            {
                Module1.delete((void*)memory, 24u);
            }
        }
        *(int*)((nint)response + 16L) = (int)copy;
        return response;
    }

    /// <summary>
    /// Dispatches on the kind tag at offset 0 to the marshaller call for the slot holding that
    /// kind's payload: kind 1 at offset 4 via dbc, 2 at 8 via fke, 3 at 12 via hfw, 4 at 16 via
    /// dwf. Returns false when the tag is outside 1 to 4 or the chosen slot is zero, e.g. a kind 2
    /// response whose 24-byte allocation returned null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MarshalTerminalResponse(TmAam.TerminalResponseC* response, TmAam.Marshal.MarshallerC* marshaller)
    {
        int kind = *(int*)response;
        switch (kind)
        {
            case 1:
            {
                // The slot is read as a 32-bit value and passed on as a raw address; zero means
                // there is no payload.
                uint body = (uint)(*(int*)((nint)response + 4L));
                bool flag = body != 0U;
                if (flag)
                {
                    Module1.dbc(body, marshaller);
                    return true;
                }
                break;
            }
            case 2:
            {
                uint body = (uint)(*(int*)((nint)response + 8L));
                bool flag = body != 0U;
                if (flag)
                {
                    Module1.fke(body, marshaller);
                    return true;
                }
                break;
            }
            case 3:
            {
                uint body = (uint)(*(int*)((nint)response + 12L));
                bool flag = body != 0U;
                if (flag)
                {
                    Module1.hfw(body, marshaller);
                    return true;
                }
                break;
            }
            case 4:
            {
                uint body = (uint)(*(int*)((nint)response + 16L));
                bool flag = body != 0U;
                if (flag)
                {
                    Module1.dwf(body, marshaller);
                    return true;
                }
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs cwz on the string field at offset 4, then frees the 24-byte block only when bit 0 of
    /// flags is set. Flags 0 tears down the contents in place; flags 1 also releases the memory.
    /// The pointer is returned in both cases.
    /// </summary>
    internal unsafe static void* DeleteEvent(TmAam.EventC* @event, uint flags)
    {
        Module1.cwz((HeapStr*)((nint)@event + 4L));
        bool flag = (flags & 1U) > 0U;
        if (flag)
        {
            Module1.delete((void*)@event, 24u);
        }
        return (void*)@event;
    }

    /// <summary>
    /// Same two-step teardown for a terminal status: hfr runs on the whole status, and only with
    /// bit 0 of flags set is the 36-byte block freed, the size allocated by the kind 3 constructor.
    /// </summary>
    internal unsafe static void* DeleteTerminalStatus(TmAam.TerminalStatusC* status, uint flags)
    {
        Module1.hfr(status);
        bool flag = (flags & 1U) > 0U;
        if (flag)
        {
            Module1.delete((void*)status, 36u);
        }
        return (void*)status;
    }

    /// <summary>
    /// Bluetooth teardown: dvz runs first, then the 24-byte block is freed when bit 0 of flags is
    /// set, matching the kind 4 constructor's allocation.
    /// </summary>
    internal unsafe static void* DeleteBluetoothResponse(TmAam.BluetoothResponseC* bluetooth, uint flags)
    {
        Module1.dvz(bluetooth);
        bool flag = (flags & 1U) > 0U;
        if (flag)
        {
            Module1.delete((void*)bluetooth, 24u);
        }
        return (void*)bluetooth;
    }

    /// <summary>
    /// The type is stored as a full 4-byte int, but GetStatusType returns only its low byte; a
    /// stored 0x105 reads back as 5.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.TypeC* ConstructStatusType(TmAam.TerminalStatusC.TypeC* statusType, TmAam.TerminalStatusC.TypeC.Value type)
    {
        *(int*)statusType = (int)type;
        return statusType;
    }

    internal unsafe static byte GetStatusType(TmAam.TerminalStatusC.TypeC* statusType)
    {
        return (byte)(*(int*)statusType);
    }

    /// <summary>
    /// Widening the byte into the 4-byte slot clears the upper three bytes, so a later
    /// GetStatusType returns exactly this value.
    /// </summary>
    internal unsafe static void SetStatusType(TmAam.TerminalStatusC.TypeC* statusType, byte type)
    {
        *(int*)statusType = type;
    }

    /// <summary>
    /// The change set is a single byte: construction zeroes it, and SetChangeSetValues and
    /// GetChangeSetValues replace and read the whole byte, with no per-bit merging.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.ChangeSetC* ConstructChangeSet(TmAam.TerminalStatusC.ChangeSetC* changeSet)
    {
        *(sbyte*)changeSet = 0;
        return changeSet;
    }

    internal unsafe static void SetChangeSetValues(TmAam.TerminalStatusC.ChangeSetC* changeSet, byte values)
    {
        *(byte*)changeSet = values;
    }

    internal unsafe static byte GetChangeSetValues(TmAam.TerminalStatusC.ChangeSetC* changeSet)
    {
        return *(byte*)changeSet;
    }

    /// <summary>
    /// Same 4-byte storage as the status type: the full enum is written here, and GetTerminalType
    /// truncates it to its low byte.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.TerminalTypeC* ConstructTerminalType(TmAam.TerminalStatusC.TerminalTypeC* terminalType, TmAam.TerminalStatusC.TerminalTypeC.Value type)
    {
        *(int*)terminalType = (int)type;
        return terminalType;
    }

    internal unsafe static byte GetTerminalType(TmAam.TerminalStatusC.TerminalTypeC* terminalType)
    {
        return (byte)(*(int*)terminalType);
    }

    internal unsafe static void SetTerminalType(TmAam.TerminalStatusC.TerminalTypeC* terminalType, byte type)
    {
        *(int*)terminalType = type;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* ConstructAddOn(TmAam.TerminalStatusC.AddOnC* addOn, TmAam.TerminalStatusC.AddOnC.Type type)
    {
        *(int*)addOn = (int)type;
        return addOn;
    }

    /// <summary>
    /// Unlike the status and terminal type getters, this returns the whole 4-byte int, so values
    /// above 255 survive.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC.Type GetAddOnType(TmAam.TerminalStatusC.AddOnC* addOn)
    {
        return (TmAam.TerminalStatusC.AddOnC.Type)(*(int*)addOn);
    }

    /// <summary>
    /// Reads the add-on list embedded at offset 12 of the status and bounds-checks index against
    /// its count. With first at 0x1000 and last at 0x100C the count is 12 &gt;&gt; 2 = 3, so index
    /// 2 yields 0x1008 and index 3 yields null.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* GetAddOn(TmAam.TerminalStatusC* status, ushort index)
    {
        std.to* addOns;
        TmAam.TerminalStatusC* ptr = (TmAam.TerminalStatusC*)((nint)status + 12L);
        addOns = (std.to*)ptr;
        // The count is the byte distance from first (offset 0) to last (offset 4), divided by the
        // 4-byte element size.
        bool flag = (uint)index < (uint)(*(int*)((nint)addOns + 4L) - *(int*)addOns >> 2);
        TmAam.TerminalStatusC.AddOnC* result;
        if (flag)
        {
            result = (TmAam.TerminalStatusC.AddOnC*)(index * 4 + *(int*)ptr);
        }
        else
        {
            result = (TmAam.TerminalStatusC.AddOnC*)0;
        }
        return result;
    }

    /// <summary>
    /// Appends through hge to the same embedded list at offset 12 that GetAddOn reads; PushAddOn
    /// makes the same call for a bare list.
    /// </summary>
    internal unsafe static void AddAddOn(TmAam.TerminalStatusC* status, TmAam.TerminalStatusC.AddOnC* addOn)
    {
        Module1.hge((std.to*)((nint)status + 12L), addOn);
    }

    /// <summary>
    /// Replaces the audio pointer kept at offset 28 of the status. An old object there is torn down
    /// with djm and its 36 bytes are freed before the new pointer is stored. Passing the pointer
    /// already held skips the teardown, so an object is never freed and then kept; passing null
    /// frees the old one and leaves the slot empty.
    /// </summary>
    internal unsafe static void SetAudio(TmAam.TerminalStatusC* status, TmAam.AudioC* audio)
    {
        uint current = (uint)(*(int*)((nint)status + 28L));
        bool flag = current != 0U;
        if (flag)
        {
            bool flag2 = (int)current != (nint)audio;
            if (flag2)
            {
                TmAam.AudioC* ptr = (TmAam.AudioC*)current;
                Module1.djm(ptr);
                Module1.delete((void*)ptr, 36u);
            }
        }
        *(int*)((nint)status + 28L) = (int)audio;
    }

    /// <summary>
    /// Has no bounds check, unlike GetAddOn, so callers must keep _Pos below AddOnCount. The
    /// element address is first plus _Pos * 4.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* AddOnAt(std.to* vector, uint _Pos)
    {
        return (TmAam.TerminalStatusC.AddOnC*)((int)(_Pos * 4u) + *(int*)vector);
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* AddOnAtConst(std.to* vector, uint _Pos)
    {
        return (TmAam.TerminalStatusC.AddOnC*)((int)(_Pos * 4u) + *(int*)vector);
    }

    /// <summary>
    /// Used count is (last - first) &gt;&gt; 2; for example, 20 bytes in use gives 5 add-ons.
    /// </summary>
    internal unsafe static uint AddOnCount(std.to* vector)
    {
        return (uint)(*(int*)((nint)vector + 4L) - *(int*)vector >> 2);
    }

    /// <summary>
    /// Moves last back to first, so the count becomes 0 while the buffer and the end pointer, and
    /// so the capacity, stay as they were.
    /// </summary>
    internal unsafe static void ClearAddOns(std.to* vector)
    {
        *(int*)((nint)vector + 4L) = *(int*)vector;
    }

    /// <summary>
    /// Self-assignment is skipped; otherwise hij receives the right-hand list's first and last
    /// pointers as the source range.
    /// </summary>
    internal unsafe static std.to* AssignAddOns(std.to* vector, std.to* _Right)
    {
        bool flag = (nint)vector != (nint)_Right;
        if (flag)
        {
            Module1.hij(vector, (TmAam.TerminalStatusC.AddOnC*)(*(int*)_Right), (TmAam.TerminalStatusC.AddOnC*)(*(int*)((nint)_Right + 4L)), default(std.forward_iterator_tag));
        }
        return vector;
    }

    internal unsafe static void PushAddOn(std.to* vector, TmAam.TerminalStatusC.AddOnC* _Val)
    {
        Module1.hge(vector, _Val);
    }

    internal unsafe static void DestroyAddOnVector(std.to* vector)
    {
        Module1.hgt(vector);
    }

    /// <summary>
    /// An empty list is three null pointers, with first, last and end all zero, so its count and
    /// capacity are both 0.
    /// </summary>
    internal unsafe static std.to* ConstructAddOnVector(std.to* vector)
    {
        *(int*)vector = 0;
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        return vector;
    }

    /// <summary>
    /// The source allocator is ignored and the target is returned unchanged; the other
    /// CopyAllocator overloads do the same.
    /// </summary>
    internal unsafe static std.rx* CopyAllocator(std.rx* allocator, std.rx* _Al)
    {
        return allocator;
    }

    /// <summary>
    /// Sets up an empty ringer pattern list with room for _Newcapacity 16-byte patterns. All three
    /// pointers are zeroed first, so a zero request returns false and leaves the list empty.
    /// Otherwise first and last both point at the new block and end sits _Newcapacity * 16 bytes
    /// further on; 4 patterns give end = first + 64.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BuyPatternCapacity(std.ru* vector, uint _Newcapacity)
    {
        *(int*)vector = 0;
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        bool flag = _Newcapacity > 0U;
        bool result;
        if (flag)
        {
            // 268435455 is the largest count whose 16-byte size still fits in 32 bits; larger
            // requests reach gjv before any allocation is tried.
            bool flag2 = _Newcapacity > 268435455U;
            if (flag2)
            {
                Module1.gjv();
            }
            TmAam.RingerC.PatternC* ptr = Module1.gkb((std.rx*)vector, _Newcapacity);
            *(int*)vector = (int)ptr;
            *(int*)((nint)vector + 4L) = (int)ptr;
            *(int*)((nint)vector + 8L) = (int)((int)_Newcapacity * 16 + (nint)ptr);
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal unsafe static std.mu* CopyAllocator(std.mu* allocator, std.mu* _Al)
    {
        return allocator;
    }

    internal unsafe static std.tv* CopyAllocator(std.tv* allocator, std.tv* _Al)
    {
        return allocator;
    }

    /// <summary>
    /// All the add-on accessors use one layout: first at offset 0, last (the end of the used
    /// elements) at offset 4, and the end of capacity at offset 8; the allocator view shares offset
    /// 0.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC** AddOnLastRef(std.tp* vectorValue)
    {
        return (TmAam.TerminalStatusC.AddOnC**)((nint)vectorValue + 4L);
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC** AddOnLastRefConst(std.tp* vectorValue)
    {
        return (TmAam.TerminalStatusC.AddOnC**)((nint)vectorValue + 4L);
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC** AddOnFirstRef(std.tp* vectorValue)
    {
        return (TmAam.TerminalStatusC.AddOnC**)vectorValue;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC** AddOnFirstRefConst(std.tp* vectorValue)
    {
        return (TmAam.TerminalStatusC.AddOnC**)vectorValue;
    }

    internal unsafe static std.tv* AddOnAllocatorOf(std.tp* vectorValue)
    {
        return (std.tv*)vectorValue;
    }

    internal unsafe static std.tv* AddOnAllocatorOfConst(std.tp* vectorValue)
    {
        return (std.tv*)vectorValue;
    }

    internal unsafe static void DestroyVectorValue(std.tp* vectorValue)
    {
    }

    internal unsafe static void InitVectorValue(std.tp* vectorValue, std.tv* _Al)
    {
    }

    internal unsafe static std.tp* ConstructVectorValue(std.tp* vectorValue)
    {
        *(int*)vectorValue = 0;
        *(int*)((nint)vectorValue + 4L) = 0;
        *(int*)((nint)vectorValue + 8L) = 0;
        return vectorValue;
    }

    /// <summary>
    /// The body is empty, so discarding a range of add-ons runs no per-element code.
    /// </summary>
    internal unsafe static void DestroyAddOnRange(std.to* vector, TmAam.TerminalStatusC.AddOnC* first, TmAam.TerminalStatusC.AddOnC* last)
    {
    }

    /// <summary>
    /// Same scheme as BuyPatternCapacity with 4-byte elements: the list is emptied first and a zero
    /// request returns false, while a request of 10 leaves first = last and end = first + 40.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BuyAddOnCapacity(std.to* vector, uint _Newcapacity)
    {
        *(int*)vector = 0;
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        bool flag = _Newcapacity > 0U;
        bool result;
        if (flag)
        {
            // 1073741823 is the largest add-on count whose 4-byte size fits in 32 bits, the same
            // limit AddOnMaxSize reports; larger counts call hha before allocating.
            bool flag2 = _Newcapacity > 1073741823U;
            if (flag2)
            {
                Module1.hha();
            }
            TmAam.TerminalStatusC.AddOnC* ptr = Module1.AllocateAddOns((std.tv*)vector, _Newcapacity);
            *(int*)vector = (int)ptr;
            *(int*)((nint)vector + 4L) = (int)ptr;
            *(int*)((nint)vector + 8L) = (int)((int)_Newcapacity * 4 + (nint)ptr);
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal unsafe static void OrphanAddOnRange(std.to* vector, TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last)
    {
    }

    /// <summary>
    /// Spare room exists when end (offset 8) differs from last (offset 4). Equal pointers,
    /// including an empty list of three nulls, report no room.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasUnusedAddOnCapacity(std.to* vector)
    {
        int result;
        bool full = *(int*)((nint)vector + 8L) == *(int*)((nint)vector + 4L);
        if (full)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    internal unsafe static std.tv* AddOnPairAllocator(std.tt* pair)
    {
        return (std.tv*)pair;
    }

    internal unsafe static std.tv* AddOnPairAllocatorConst(std.tt* pair)
    {
        return (std.tv*)pair;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC** AddOnEndRef(std.tp* vectorValue)
    {
        return (TmAam.TerminalStatusC.AddOnC**)((nint)vectorValue + 8L);
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC** AddOnEndRefConst(std.tp* vectorValue)
    {
        return (TmAam.TerminalStatusC.AddOnC**)((nint)vectorValue + 8L);
    }

    internal unsafe static std.tq* AddOnVectorValue(std.tp* vectorValue)
    {
        return (std.tq*)vectorValue;
    }

    internal unsafe static std.tq* AddOnVectorValueConst(std.tp* vectorValue)
    {
        return (std.tq*)vectorValue;
    }

    /// <summary>
    /// Capacity counts slots up to the end pointer rather than the last one, so it is never below
    /// AddOnCount for a consistent list.
    /// </summary>
    internal unsafe static uint AddOnCapacity(std.to* vector)
    {
        return (uint)((int)(*(int*)((nint)vector + 8L) - *(int*)vector) >> 2);
    }

    internal unsafe static uint AddOnMaxSize(std.to* vector)
    {
        return 1073741823U;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* AllocateAddOns(std.tv* allocator, uint _Count)
    {
        uint size = _Count << 2;
        bool flag = 1073741823U < _Count;
        if (flag)
        {
            size = uint.MaxValue;
        }
        void* memory;
        if (size >= 4096U)
        {
            memory = Module1.cwx(size);
        }
        else if (size != 0U)
        {
            memory = @new(size);
        }
        else
        {
            memory = null;
        }
        return (TmAam.TerminalStatusC.AddOnC*)memory;
    }

    internal unsafe static std.tq* AddOnPairValue(std.tt* pair)
    {
        return (std.tq*)pair;
    }

    internal unsafe static std.tq* AddOnPairValueConst(std.tt* pair)
    {
        return (std.tq*)pair;
    }

    internal unsafe static uint AddOnAllocatorMaxSize(std.tv* allocator)
    {
        return 1073741823U;
    }

    internal unsafe static std.rw* ConstructVectorValue(std.rw* vectorValue, std.rx* _Al)
    {
        *(int*)vectorValue = 0;
        *(int*)((nint)vectorValue + 4L) = 0;
        *(int*)((nint)vectorValue + 8L) = 0;
        return vectorValue;
    }

    /// <summary>
    /// Hands the range to hie, with the list pointer reinterpreted as its allocator view.
    /// </summary>
    internal unsafe static TmAam.RingerC.PatternC* MovePatterns(std.ru* vector, TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last, TmAam.RingerC.PatternC* _Dest)
    {
        return Module1.hie(_First, _Last, _Dest, (std.rx*)vector);
    }

    internal unsafe static std.mt* ConstructVectorValue(std.mt* vectorValue, std.mu* _Al)
    {
        *(int*)vectorValue = 0;
        *(int*)((nint)vectorValue + 4L) = 0;
        *(int*)((nint)vectorValue + 8L) = 0;
        return vectorValue;
    }

    /// <summary>
    /// Returns the same pointer; nothing is moved out of or emptied here.
    /// </summary>
    internal unsafe static std.to* MoveAddOnVector(std.to* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Forwards the range straight to hij, the routine AssignAddOns uses, but without AssignAddOns'
    /// self-assignment check.
    /// </summary>
    internal unsafe static void AssignAddOnRange(std.to* vector, TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last)
    {
        Module1.hij(vector, _First, _Last, default(std.forward_iterator_tag));
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* ForwardAddOn(TmAam.TerminalStatusC.AddOnC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* UnfancyAddOn(TmAam.TerminalStatusC.AddOnC* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.tp* ConstructVectorValue(std.tp* vectorValue, std.tv* _Al)
    {
        *(int*)vectorValue = 0;
        *(int*)((nint)vectorValue + 4L) = 0;
        *(int*)((nint)vectorValue + 8L) = 0;
        return vectorValue;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* MoveAddOnsUninitialized(std.to* vector, TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest)
    {
        return Module1.UninitializedMoveAddOnRange(_First, _Last, _Dest, (std.tv*)vector);
    }

    internal unsafe static void SwapAllocators(std.tv* _Left, std.tv* _Right)
    {
    }

    /// <summary>
    /// The tag only selects this overload; the pair is three zeroed 4-byte slots, as in the other
    /// ConstructPair overloads.
    /// </summary>
    internal unsafe static std.tt* ConstructPair(std.tt* pair, std._Zero_then_variadic_args_t tag)
    {
        *(int*)pair = 0;
        *(int*)((nint)pair + 4L) = 0;
        *(int*)((nint)pair + 8L) = 0;
        return pair;
    }

    internal unsafe static void DestroyAddOnRange(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, std.tv* _Al)
    {
    }

    internal unsafe static std.tq* ConstructVectorValue(std.tq* vectorValue)
    {
        *(int*)vectorValue = 0;
        *(int*)((nint)vectorValue + 4L) = 0;
        *(int*)((nint)vectorValue + 8L) = 0;
        return vectorValue;
    }

    /// <summary>
    /// Picks the new capacity when growing to _Newsize: 1.5 times the current capacity, or _Newsize
    /// when that is larger. With capacity 10, grown is 15, so a _Newsize of 12 gives 15 and one of
    /// 20 gives 20. The first test catches capacity + half passing 1073741823: capacity 1000000000
    /// has half 500000000, so the result is just _Newsize.
    /// </summary>
    internal unsafe static uint CalculateAddOnGrowth(std.to* vector, uint _Newsize)
    {
        // Capacity is end (offset 8) minus first, counted in 4-byte elements.
        uint capacity = (uint)(*(int*)((nint)vector + 8L) - *(int*)vector >> 2);
        uint result;
        uint half = capacity >> 1;
        bool flag = capacity > 1073741823U - half;
        if (flag)
        {
            result = _Newsize;
        }
        else
        {
            uint grown = half + capacity;
            uint chosen;
            bool flag2 = grown >= _Newsize;
            if (flag2)
            {
                chosen = grown;
            }
            else
            {
                chosen = _Newsize;
            }
            result = chosen;
        }
        return result;
    }

    internal unsafe static void UninitializedCopyAddOns(std.to* vector, TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest)
    {
        Module1.UninitializedCopyAddOnRange(_First, _Last, _Dest, (std.tv*)vector);
    }

    /// <summary>
    /// Shares UninitializedCopyAddOnRange with UninitializedCopyAddOns and MoveAddOnsIfNoexcept; of
    /// the three, only this one returns the end of the written range.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* UninitializedMoveAddOns(std.to* vector, TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest)
    {
        return Module1.UninitializedCopyAddOnRange(_First, _Last, _Dest, (std.tv*)vector);
    }

    internal unsafe static std.tv* SelectAddOnAllocator(std.tv* allocator)
    {
        return allocator;
    }

    internal unsafe static void MoveAddOnsIfNoexcept(std.to* vector, TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest, std.cg tag)
    {
        Module1.UninitializedCopyAddOnRange(_First, _Last, _Dest, (std.tv*)vector);
    }

    internal unsafe static std.rx* ForwardAllocator(std.rx* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The allocator argument is not stored; the pair is just three zeroed 4-byte slots.
    /// </summary>
    internal unsafe static std.sa* ConstructPair(std.sa* pair, std._One_then_variadic_args_t tag, std.rx* _Val1)
    {
        *(int*)pair = 0;
        *(int*)((nint)pair + 4L) = 0;
        *(int*)((nint)pair + 8L) = 0;
        return pair;
    }

    internal unsafe static std.mu* ForwardAllocator(std.mu* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.mv* ConstructPair(std.mv* pair, std._One_then_variadic_args_t tag, std.mu* _Val1)
    {
        *(int*)pair = 0;
        *(int*)((nint)pair + 4L) = 0;
        *(int*)((nint)pair + 8L) = 0;
        return pair;
    }

    internal unsafe static void VerifyAddOnRange(TmAam.TerminalStatusC.AddOnC** _First, TmAam.TerminalStatusC.AddOnC** _Last)
    {
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* UnfancyAddOnRef(TmAam.TerminalStatusC.AddOnC* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.tv* ForwardAllocator(std.tv* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.tt* ConstructPair(std.tt* pair, std._One_then_variadic_args_t tag, std.tv* _Val1)
    {
        *(int*)pair = 0;
        *(int*)((nint)pair + 4L) = 0;
        *(int*)((nint)pair + 8L) = 0;
        return pair;
    }

    /// <summary>
    /// Passes a general pointer tag to hiz; UninitializedCopyAddOnRange does the same with hjc.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* UninitializedMoveAddOnRange(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest, std.tv* _Al)
    {
        return Module1.hiz(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Unused_parameter));
    }

    /// <summary>
    /// Both arguments point at iterator slots, so each is dereferenced first: slots holding 0x2000
    /// and 0x2010 give 16 &gt;&gt; 2 = 4.
    /// </summary>
    internal unsafe static int AddOnIteratorDistance(TmAam.TerminalStatusC.AddOnC** _First, TmAam.TerminalStatusC.AddOnC** _Last)
    {
        return (int)(*(int*)_Last - *(int*)_First) >> 2;
    }

    internal unsafe static void SwapAllocators(std.tv* left, std.tv* right, std.gs tag)
    {
    }

    internal unsafe static void DestroyAddOnRange(TmAam.TerminalStatusC.AddOnC* first, TmAam.TerminalStatusC.AddOnC* last, std.tv* allocator, std.cg tag)
    {
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* UninitializedCopyAddOnRange(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest, std.tv* _Al)
    {
        return Module1.hjc(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Unused_parameter));
    }

    internal unsafe static void VerifyAddOnRange(TmAam.TerminalStatusC.AddOnC** first, TmAam.TerminalStatusC.AddOnC** last, std.gs tag)
    {
    }

    /// <summary>
    /// Takes raw element pointers rather than iterator slots; a _Last before _First gives a
    /// negative count.
    /// </summary>
    internal unsafe static int AddOnDistance(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last)
    {
        return (int)_Last - (int)_First >> 2;
    }

    /// <summary>
    /// Moves _Off whole add-ons of 4 bytes each; a negative _Off steps backward.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* OffsetAddOn(TmAam.TerminalStatusC.AddOnC* _First, int _Off)
    {
        return (TmAam.TerminalStatusC.AddOnC*)(_Off * 4 + (nint)_First);
    }

    /// <summary>
    /// Copies the byte span from _First to _Last with memmove, which tolerates overlapping source
    /// and destination, and returns the address just past the last byte written. Three add-ons copy
    /// 12 bytes and return _Dest + 12.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* CopyAddOnMemory(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest)
    {
        uint size = (uint)((int)_Last - (int)_First);
        Module1.memmove((void*)_Dest, (void*)_First, size);
        return (TmAam.TerminalStatusC.AddOnC*)((int)size + (nint)_Dest);
    }

    internal unsafe static int AddOnIteratorDistance(TmAam.TerminalStatusC.AddOnC** _First, TmAam.TerminalStatusC.AddOnC** _Last, std.random_access_iterator_tag tag)
    {
        return (int)(*(int*)_Last - *(int*)_First) >> 2;
    }

    /// <summary>
    /// The offset is ignored and the source pointer comes back unchanged.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* GetAddOnSource(TmAam.TerminalStatusC.AddOnC* _Src, int offset)
    {
        return _Src;
    }

    internal unsafe static std._Trivially_copyable_ptr_iterator_tag* ConstructCopyTag(std._Trivially_copyable_ptr_iterator_tag* tag, TmAam.TerminalStatusC.AddOnC** first, TmAam.TerminalStatusC.AddOnC** last)
    {
        return tag;
    }

    /// <summary>
    /// Overwrites the iterator slot with the raw element pointer.
    /// </summary>
    internal unsafe static void SeekAddOnIterator(TmAam.TerminalStatusC.AddOnC** _It, TmAam.TerminalStatusC.AddOnC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal unsafe static std._Trivially_copyable_ptr_iterator_tag* ConstructMoveTag(std._Trivially_copyable_ptr_iterator_tag* tag, TmAam.TerminalStatusC.AddOnC** first, TmAam.TerminalStatusC.AddOnC** last)
    {
        return tag;
    }

    /// <summary>
    /// Backout layout: the range start at offset 0, the range end at offset 4 and the allocator at
    /// offset 8. Releasing sets the start equal to the end, leaving an empty range behind, and
    /// returns that position as the end of what was built.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* ReleaseAddOnBackout(std.tw* backout)
    {
        int last = *(int*)((nint)backout + 4L);
        *(int*)backout = last;
        return (TmAam.TerminalStatusC.AddOnC*)last;
    }

    internal unsafe static void DestroyAddOnBackout(std.tw* backout)
    {
    }

    /// <summary>
    /// Both range pointers start at _Dest, so a new backout covers no elements.
    /// </summary>
    internal unsafe static std.tw* ConstructAddOnBackout(std.tw* backout, TmAam.TerminalStatusC.AddOnC* _Dest, std.tv* _Al_)
    {
        *(int*)backout = (int)_Dest;
        *(int*)((nint)backout + 4L) = (int)_Dest;
        *(int*)((nint)backout + 8L) = (int)_Al_;
        return backout;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* UncheckedAddOn(TmAam.TerminalStatusC.AddOnC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a pattern in place at the list's last pointer: the 16-bit field at offset 0 is
    /// copied, ghz builds the member at offset 4 from the source's, and last then moves on by one
    /// 16-byte pattern. Nothing here checks end, so the caller must make sure spare capacity exists
    /// first.
    /// </summary>
    internal unsafe static void EmplacePatternBack(std.sg* vector, TmAam.RingerC.PatternC* pattern)
    {
        TmAam.RingerC.PatternC* last = (TmAam.RingerC.PatternC*)(*(int*)((nint)vector + 4L));
        *(ushort*)last = *(ushort*)pattern;
        Module1.ghz((std.rv*)((nint)last + 4L), (std.rv*)((nint)pattern + 4L));
        *(int*)((nint)vector + 4L) += 16;
    }

    internal unsafe static int AddOnDistance(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, std.random_access_iterator_tag tag)
    {
        return (int)_Last - (int)_First >> 2;
    }

    /// <summary>
    /// Updates the iterator in place; an _Off of 3 moves it forward 12 bytes.
    /// </summary>
    internal unsafe static void AdvanceAddOnIterator(TmAam.TerminalStatusC.AddOnC** _Where, int _Off)
    {
        *(int*)_Where = *(int*)_Where + _Off * 4;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* CopyAddOnMemory(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest, std._Trivially_copyable_ptr_iterator_tag tag)
    {
        uint size = (uint)((int)_Last - (int)_First);
        Module1.memmove((void*)_Dest, (void*)_First, size);
        return (TmAam.TerminalStatusC.AddOnC*)((int)size + (nint)_Dest);
    }

    internal unsafe static TmAam.RingerC.PatternC* ForwardPattern(TmAam.RingerC.PatternC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same two-step copy as EmplacePatternBack, but into the caller-chosen _Ptr and without
    /// touching any list pointer; the allocator is unused.
    /// </summary>
    internal unsafe static void ConstructPattern(std.rx* allocator, TmAam.RingerC.PatternC* _Ptr, TmAam.RingerC.PatternC* source)
    {
        *(ushort*)_Ptr = *(ushort*)source;
        Module1.ghz((std.rv*)((nint)_Ptr + 4L), (std.rv*)((nint)source + 4L));
    }

    internal unsafe static void AdvanceAddOnIterator(TmAam.TerminalStatusC.AddOnC** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *(int*)_Where = *(int*)_Where + _Off * 4;
    }

    /// <summary>
    /// Same byte-wise memmove as CopyAddOnMemory, so overlapping ranges are handled the same way.
    /// </summary>
    internal unsafe static TmAam.TerminalStatusC.AddOnC* MoveAddOnMemory(TmAam.TerminalStatusC.AddOnC* _First, TmAam.TerminalStatusC.AddOnC* _Last, TmAam.TerminalStatusC.AddOnC* _Dest)
    {
        uint size = (uint)((int)_Last - (int)_First);
        Module1.memmove((void*)_Dest, (void*)_First, size);
        return (TmAam.TerminalStatusC.AddOnC*)((int)size + (nint)_Dest);
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* UnwrapAddOn(TmAam.TerminalStatusC.AddOnC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TmAam.TerminalStatusC.AddOnC* RewrapAddOn(TmAam.TerminalStatusC.AddOnC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TmAam.TextC* CloneStringText(TmAam.StringTextC* text)
    {
        TmAam.StringTextC* memory = (TmAam.StringTextC*)@new(16u);
        bool constructed = false;
        TmAam.StringTextC* copy;
        try
        {
            bool flag = memory != null;
            TmAam.StringTextC* ptr;
            if (flag)
            {
                ptr = Module1.hjy(memory, text);
                constructed = true;
            }
            else
            {
                constructed = true;
                ptr = (TmAam.StringTextC*)0;
            }
            copy = ptr;
        }
        finally
        {
            bool flag2 = !constructed;
            if (flag2)
            {
                Module1.delete((void*)memory, 16u);
            }
        }
        return (TmAam.TextC*)copy;
    }

    /// <summary>
    /// The changed flag sits at offset 10 for each value kind shown. SetMinWidth, SetMaxWidth,
    /// SetIntValue and SetStringValue raise it, and nothing in this file lowers it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsIntValueChanged(TmAam.IntValueC* intValue)
    {
        return *(byte*)((nint)intValue + 10L) > 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsStringValueChanged(TmAam.StringValueC* stringValue)
    {
        return *(byte*)((nint)stringValue + 10L) > 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSymbolValueChanged(TmAam.SymbolValueC* symbolValue)
    {
        return *(byte*)((nint)symbolValue + 10L) > 0;
    }

    internal unsafe static TmAam.ValueC.BasicTypeC* ConstructBasicType(TmAam.ValueC.BasicTypeC* basicType, TmAam.ValueC.BasicTypeC.Value type)
    {
        *(int*)basicType = (int)type;
        return basicType;
    }

    internal unsafe static byte GetBasicType(TmAam.ValueC.BasicTypeC* basicType)
    {
        return (byte)(*(int*)basicType);
    }

    /// <summary>
    /// The minimum width is the byte at offset 8, and the maximum width is the byte at offset 9.
    /// </summary>
    internal unsafe static byte GetMinWidth(TmAam.ValueC* field)
    {
        return *(byte*)((nint)field + 8L);
    }

    /// <summary>
    /// The changed flag is raised only when the width differs; setting 4 over 4 leaves it alone.
    /// The store itself always happens.
    /// </summary>
    internal unsafe static void SetMinWidth(TmAam.ValueC* field, byte minWidth)
    {
        bool flag = *(byte*)((nint)field + 8L) != minWidth;
        if (flag)
        {
            *(sbyte*)((nint)field + 10L) = 1;
        }
        *(byte*)((nint)field + 8L) = minWidth;
    }

    internal unsafe static byte GetMaxWidth(TmAam.ValueC* field)
    {
        return *(byte*)((nint)field + 9L);
    }

    internal unsafe static void SetMaxWidth(TmAam.ValueC* field, byte maxWidth)
    {
        bool flag = *(byte*)((nint)field + 9L) != maxWidth;
        if (flag)
        {
            *(sbyte*)((nint)field + 10L) = 1;
        }
        *(byte*)((nint)field + 9L) = maxWidth;
    }

    /// <summary>
    /// The integer sits at offset 24, after the shared width and flag bytes.
    /// </summary>
    internal unsafe static uint GetIntValue(TmAam.IntValueC* intValue)
    {
        return (uint)(*(int*)((nint)intValue + 24L));
    }

    /// <summary>
    /// Unlike the width setters, nothing is written when the value is unchanged; a different value
    /// sets the changed flag and is then stored.
    /// </summary>
    internal unsafe static void SetIntValue(TmAam.IntValueC* intValue, uint value)
    {
        bool flag = (int)value != *(int*)((nint)intValue + 24L);
        if (flag)
        {
            *(sbyte*)((nint)intValue + 10L) = 1;
            *(int*)((nint)intValue + 24L) = (int)value;
        }
    }

    /// <summary>
    /// Builds a 36-byte copy via hlc and returns it as its ValueC base, with the same null and
    /// exception handling as CloneStringText.
    /// </summary>
    internal unsafe static TmAam.ValueC* CloneStringValue(TmAam.StringValueC* stringValue)
    {
        TmAam.StringValueC* memory = (TmAam.StringValueC*)@new(36u);
        bool constructed = false;
        TmAam.StringValueC* copy;
        try
        {
            bool flag = memory != null;
            TmAam.StringValueC* ptr;
            if (flag)
            {
                ptr = Module1.hlc(memory, stringValue);
                constructed = true;
            }
            else
            {
                constructed = true;
                ptr = (TmAam.StringValueC*)0;
            }
            copy = ptr;
        }
        finally
        {
            bool flag2 = !constructed;
            if (flag2)
            {
                Module1.delete((void*)memory, 36u);
            }
        }
        return (TmAam.ValueC*)copy;
    }

    /// <summary>
    /// Returns the address of the string stored at offset 24, not a copy. Writing through it does
    /// not set the changed flag, so updates that must count as changes should go through
    /// SetStringValue.
    /// </summary>
    internal unsafe static HeapStr* GetStringValue(TmAam.StringValueC* stringValue)
    {
        return (HeapStr*)((nint)stringValue + 24L);
    }

    /// <summary>
    /// Flags and assigns only when fkh returns true for the new value and the current string. The
    /// flag is set before cxa writes value into the field at offset 24.
    /// </summary>
    internal unsafe static void SetStringValue(TmAam.StringValueC* stringValue, HeapStr* value)
    {
        TmAam.StringValueC* current = (TmAam.StringValueC*)((nint)stringValue + 24L);
        bool flag = Module1.fkh((String*)value, (String*)current);
        if (flag)
        {
            *(sbyte*)((nint)stringValue + 10L) = 1;
            Module1.cxa((HeapStr*)current, value);
        }
    }

    /// <summary>
    /// Points at the symbol id in place at offset 24; no copy is made.
    /// </summary>
    internal unsafe static TmAam.SymbolIdC* GetSymbolId(TmAam.SymbolValueC* symbolValue)
    {
        return (TmAam.SymbolIdC*)((nint)symbolValue + 24L);
    }

    /// <summary>
    /// The audio listener callbacks here have empty bodies, so notifications that reach them have
    /// no effect.
    /// </summary>
    internal unsafe static void OnAudioChanged(AudioListener* listener, TmAam.AudioC* audio)
    {
    }

    internal unsafe static void OnDeviceAdded(AudioListener* listener, TmAam.AudioC.DeviceC* device)
    {
    }

    internal unsafe static void OnDeviceRemoved(AudioListener* listener, TmAam.AudioC.DeviceC* device)
    {
    }

    internal unsafe static void OnDeviceChanged(AudioListener* listener, TmAam.AudioC.DeviceC* device)
    {
    }

    internal unsafe static void OnAudioSequence(AudioListener* listener, ushort* audioSeqId, [MarshalAs(UnmanagedType.U1)] bool singlePlay, [MarshalAs(UnmanagedType.U1)] bool dtmf, [MarshalAs(UnmanagedType.U1)] bool transparent)
    {
    }

    /// <summary>
    /// Hands the adapter, viewed as an AudioListener, to ico on the object that nhu returns for
    /// lin's result.
    /// </summary>
    internal unsafe static void RegisterAudioAdapter(AudioAdapter* adapter)
    {
        Module1.ico(Module1.nhu(Module1.lin()), (AudioListener*)adapter);
    }

    /// <summary>
    /// Passes the adapter through the same lin and nhu chain as RegisterAudioAdapter, but to icp
    /// instead of ico.
    /// </summary>
    internal unsafe static void UnregisterAudioAdapter(AudioAdapter* adapter)
    {
        Module1.icp(Module1.nhu(Module1.lin()), (AudioListener*)adapter);
    }
}
