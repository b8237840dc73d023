/*
 * Provides raw-memory helpers for growable arrays of key pointers, uints, entry wrappers and LED
 * wrappers, plus routines for a group of three Dkbm blocks, an edit field and some layout records.
 * Each array header holds three 32-bit addresses: first element, end of used elements and end of
 * storage. The helpers derive counts, capacities and growth sizes from those addresses, allocate
 * storage, and copy elements with memmove. The Dkbm routines send key ids to one of three 40-byte
 * Dkbm entries by numeric range, and a flag byte records whether any display content reached them.
 * The edit-field routines keep a cursor offset clamped to the current text length.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Declared with the standard memmove shape (destination, source, byte count), so overlapping
    /// source and destination ranges copy correctly.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// Copies the pointer value read from a into the slot at _Ptr; the first argument is ignored.
    /// </summary>
    internal static unsafe void ConstructKeyPointer(std.yy* __unnamed000, Key** _Ptr, Key** a)
    {
        *_Ptr = *a;
    }

    internal static unsafe Dkbm.LedWrapper* ForwardLedWrapper(Dkbm.LedWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Dkbm.LedWrapper* UnfancyLedWrapper(Dkbm.LedWrapper* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Counts the bits between two bit iterators, each a word address at offset 0 and a bit index
    /// 0..31 at offset 4. For example, first at word W bit 5 and last at word W+4 bytes bit 3 gives
    /// (4 &gt;&gt; 2) * 32 - 5 + 3 = 30.
    /// </summary>
    internal static unsafe int BitIteratorDistance(std.ye* _First, std.ye* _Last)
    {
        return (*(int*)_Last - *(int*)_First >> 2) * 32 - *(int*)((byte*)_First + 4) + *(int*)((byte*)_Last + 4);
    }

    /// <summary>
    /// Empties the header by zeroing the first, last and end-of-storage slots, so a fresh vector
    /// holds no storage and reports size and capacity 0.
    /// </summary>
    internal static unsafe std.zb* InitEntryWrapperVector(std.zb* a, std._Zero_then_variadic_args_t A_0)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Does nothing, so elements in the range get no per-element cleanup when they are destroyed.
    /// </summary>
    internal static unsafe void DestroyEntryWrapperRange(Dkbm.EntryWrapper* _First, Dkbm.EntryWrapper* _Last, std.yv* _Al)
    {
    }

    internal static unsafe std.zc* InitKeyPointerVector(std.zc* a, std._Zero_then_variadic_args_t A_0)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal static unsafe void DestroyKeyPointerRange(Key** _First, Key** _Last, std.yy* _Al)
    {
    }

    internal static unsafe std.zd* InitLedWrapperVector(std.zd* a, std._Zero_then_variadic_args_t A_0)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal static unsafe uint* UnfancyUInt(uint* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void FillBits(std.ye _First, std.ye _Last, bool* _Val)
    {
        jne(_First, _Last, _Val);
    }

    internal static unsafe void DestroyLedWrapperRange(Dkbm.LedWrapper* _First, Dkbm.LedWrapper* _Last, std.za* _Al)
    {
    }

    internal static unsafe std.zj* InitUIntVector(std.zj* a, std._Zero_then_variadic_args_t A_0)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal static unsafe std.zk* ForwardVectorData(std.zk* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Byte count comes from the pointer difference, and the return points just past the last
    /// copied element. Three uints copy 12 bytes and return _Dest + 3.
    /// </summary>
    internal static unsafe uint* CopyUIntRange(uint* _First, uint* _Last, uint* _Dest)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (uint*)((byte*)_Dest + a);
    }

    internal static unsafe void DestroyUIntRange(uint* _First, uint* _Last, std.zh* _Al)
    {
    }

    /// <summary>
    /// Same byte copy as CopyUIntRange; the allocator argument is not used because plain uints need
    /// no construction.
    /// </summary>
    internal static unsafe uint* UninitializedMoveUInts(uint* _First, uint* _Last, uint* _Dest, std.zh* _Al)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (uint*)((byte*)_Dest + a);
    }

    /// <summary>
    /// Reads the 32-bit addresses stored at both locations and divides their difference by 4 to get
    /// an element count.
    /// </summary>
    internal static unsafe int UIntPointerDistance(uint** _First, uint** _Last)
    {
        return *(int*)_Last - *(int*)_First >> 2;
    }

    internal static unsafe std.zk* ClearVectorData(std.zk* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Picks a new capacity for a 4-byte-element vector: the current capacity grown by half, or
    /// _Newsize if that is larger.
    /// </summary>
    internal static unsafe uint CalculateUIntGrowth(std.yr* a, uint _Newsize)
    {
        // Capacity is end of storage (offset 8) minus first (offset 0) in elements, not the used
        // size at offset 4.
        uint c = (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
        uint d;
        uint e = c >> 1;
        // 1073741823 is the largest count whose size in bytes (count * 4) fits in 32 bits. If
        // growing by half would pass it, the requested size is returned unchanged.
        if (c > 1073741823u - e)
        {
            return _Newsize;
        }
        d = e + c;
        uint i;
        // With capacity 10, d is 15; a request for 12 yields 15, a request for 20 yields 20.
        if (d >= _Newsize)
        {
            i = d;
        }
        else
        {
            i = _Newsize;
        }
        return i;
    }

    internal static unsafe std.zh* GetUIntAllocator(std.zh* a)
    {
        return a;
    }

    internal static unsafe std.yu* ClearUIntVectorData(std.yu* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Same growth rule as the 4-byte version, with 8-byte elements and a limit of 536870911, the
    /// largest count whose count * 8 fits in 32 bits.
    /// </summary>
    internal static unsafe uint CalculateEntryWrapperGrowth(std.yl* a, uint _Newsize)
    {
        uint c = (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 3);
        uint d;
        uint e = c >> 1;
        if (c > 536870911u - e)
        {
            return _Newsize;
        }
        d = e + c;
        uint i;
        if (d >= _Newsize)
        {
            i = d;
        }
        else
        {
            i = _Newsize;
        }
        return i;
    }

    internal static unsafe void MoveEntryWrappers(std.yl* a, Dkbm.EntryWrapper* _First, Dkbm.EntryWrapper* _Last, Dkbm.EntryWrapper* _Dest)
    {
        UninitializedMoveEntryWrapperRange(_First, _Last, _Dest, (std.yv*)a);
    }

    internal static unsafe Dkbm.EntryWrapper* UninitializedMoveEntryWrappers(std.yl* a, Dkbm.EntryWrapper* _First, Dkbm.EntryWrapper* _Last, Dkbm.EntryWrapper* _Dest)
    {
        return UninitializedMoveEntryWrapperRange(_First, _Last, _Dest, (std.yv*)a);
    }

    /// <summary>
    /// Fixed limit matching the 8-byte element size; the vector argument is not read.
    /// </summary>
    internal static unsafe uint MaxEntryWrapperCount(std.yl* a)
    {
        return 536870911u;
    }

    /// <summary>
    /// Returns storage for _Count 8-byte entries, or null when _Count is 0.
    /// </summary>
    internal static unsafe Dkbm.EntryWrapper* AllocateEntryWrappers(std.yv* a, uint _Count)
    {
        uint c = _Count << 3;
        // A count past the limit would wrap when shifted, so the byte size is forced to
        // uint.MaxValue instead and takes the large-request path below.
        if (536870911u < _Count)
        {
            c = uint.MaxValue;
        }
        void* d;
        // Requests of 4096 bytes or more go through cwx and smaller nonzero ones through @new.
        // Callers must release the block through the path that matches its size.
        if (c >= 4096u)
        {
            d = cwx(c);
        }
        else if (c != 0u)
        {
            d = @new(c);
        }
        else
        {
            d = null;
        }
        return (Dkbm.EntryWrapper*)d;
    }

    internal static unsafe std.yv* GetEntryWrapperAllocator(std.yv* a)
    {
        return a;
    }

    internal static unsafe std.yx* ClearEntryWrapperVectorData(std.yx* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Growth rule for the key pointer vector, using 4-byte elements and the 1073741823 limit;
    /// example numbers match CalculateUIntGrowth.
    /// </summary>
    internal static unsafe uint CalculateKeyPointerGrowth(std.yo* a, uint _Newsize)
    {
        uint c = (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
        uint d;
        uint e = c >> 1;
        if (c > 1073741823u - e)
        {
            return _Newsize;
        }
        d = e + c;
        uint i;
        if (d >= _Newsize)
        {
            i = d;
        }
        else
        {
            i = _Newsize;
        }
        return i;
    }

    internal static unsafe void MoveKeyPointers(std.yo* a, Key** _First, Key** _Last, Key** _Dest)
    {
        UninitializedMoveKeyPointerRange(_First, _Last, _Dest, (std.yy*)a);
    }

    internal static unsafe Key** UninitializedMoveKeyPointers(std.yo* a, Key** _First, Key** _Last, Key** _Dest)
    {
        return UninitializedMoveKeyPointerRange(_First, _Last, _Dest, (std.yy*)a);
    }

    internal static unsafe uint MaxKeyPointerCount(std.yo* a)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Used size in elements: end of used (offset 4) minus first, divided by 4. Capacity would use
    /// offset 8 instead.
    /// </summary>
    internal static unsafe uint KeyPointerCount(std.yo* a)
    {
        return (uint)(*(int*)((byte*)a + 4) - *(int*)a >> 2);
    }

    /// <summary>
    /// Same size-clamping and 4096-byte split as AllocateEntryWrappers, for 4-byte key pointers; a
    /// count of 0 gives null.
    /// </summary>
    internal static unsafe Key** AllocateKeyPointers(std.yy* a, uint _Count)
    {
        uint c = _Count << 2;
        if (1073741823u < _Count)
        {
            c = uint.MaxValue;
        }
        void* d;
        if (c >= 4096u)
        {
            d = cwx(c);
        }
        else if (c != 0u)
        {
            d = @new(c);
        }
        else
        {
            d = null;
        }
        return (Key**)d;
    }

    internal static unsafe std.yy* GetKeyPointerAllocator(std.yy* a)
    {
        return a;
    }

    internal static unsafe std.ze* ClearKeyPointerVectorData(std.ze* a)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Growth rule for 20-byte LED wrappers; capacity comes from division by 20 because the size is
    /// not a power of two.
    /// </summary>
    internal static unsafe uint CalculateLedWrapperGrowth(std.yp* a, uint _Newsize)
    {
        uint c = (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 20);
        uint d;
        uint e = c >> 1;
        // 214748364 is uint.MaxValue / 20 rounded down, the largest count whose byte size fits in
        // 32 bits.
        if (c > 214748364u - e)
        {
            return _Newsize;
        }
        d = e + c;
        uint i;
        if (d >= _Newsize)
        {
            i = d;
        }
        else
        {
            i = _Newsize;
        }
        return i;
    }

    internal static unsafe void MoveLedWrappers(std.yp* a, Dkbm.LedWrapper* _First, Dkbm.LedWrapper* _Last, Dkbm.LedWrapper* _Dest)
    {
        UninitializedMoveLedWrapperRange(_First, _Last, _Dest, (std.za*)a);
    }

    internal static unsafe Dkbm.LedWrapper* UninitializedMoveLedWrappers(std.yp* a, Dkbm.LedWrapper* _First, Dkbm.LedWrapper* _Last, Dkbm.LedWrapper* _Dest)
    {
        return UninitializedMoveLedWrapperRange(_First, _Last, _Dest, (std.za*)a);
    }

    internal static unsafe uint MaxLedWrapperCount(std.yp* a)
    {
        return 214748364u;
    }

    internal static unsafe Dkbm.LedWrapper* AllocateLedWrappers(std.za* a, uint _Count)
    {
        // Computed before the limit test; for counts over 214748364 this product wraps, which is
        // why it is replaced with uint.MaxValue below.
        uint c = _Count * 20u;
        if (214748364u < _Count)
        {
            c = uint.MaxValue;
        }
        void* d;
        if (c >= 4096u)
        {
            d = cwx(c);
        }
        else if (c != 0u)
        {
            d = @new(c);
        }
        else
        {
            d = null;
        }
        return (Dkbm.LedWrapper*)d;
    }

    internal static unsafe std.za* GetLedWrapperAllocator(std.za* a)
    {
        return a;
    }

    internal static unsafe uint MaxEntryWrapperAllocation(std.yv* A_0)
    {
        return 536870911u;
    }

    internal static unsafe std.yv* GetEntryWrapperVectorAllocator(std.yt* a)
    {
        return (std.yv*)a;
    }

    internal static unsafe void MoveEntryWrappersTagged(std.yl* a, Dkbm.EntryWrapper* _First, Dkbm.EntryWrapper* _Last, Dkbm.EntryWrapper* _Dest, std.cg __unnamed003)
    {
        UninitializedMoveEntryWrapperRange(_First, _Last, _Dest, (std.yv*)a);
    }

    internal static unsafe uint MaxKeyPointerAllocation(std.yy* A_0)
    {
        return 1073741823u;
    }

    internal static unsafe std.yy* GetKeyPointerVectorAllocator(std.yw* a)
    {
        return (std.yy*)a;
    }

    internal static unsafe void MoveKeyPointersTagged(std.yo* a, Key** _First, Key** _Last, Key** _Dest, std.cg __unnamed003)
    {
        UninitializedMoveKeyPointerRange(_First, _Last, _Dest, (std.yy*)a);
    }

    internal static unsafe uint MaxLedWrapperAllocation(std.za* A_0)
    {
        return 214748364u;
    }

    internal static unsafe std.za* GetLedWrapperVectorAllocator(std.yz* a)
    {
        return (std.za*)a;
    }

    internal static unsafe void MoveLedWrappersTagged(std.yp* a, Dkbm.LedWrapper* _First, Dkbm.LedWrapper* _Last, Dkbm.LedWrapper* _Dest, std.cg __unnamed003)
    {
        UninitializedMoveLedWrapperRange(_First, _Last, _Dest, (std.za*)a);
    }

    internal static unsafe std.yv* GetEntryWrapperPairAllocator(std.zb* a)
    {
        return (std.yv*)a;
    }

    internal static unsafe std.yy* GetKeyPointerPairAllocator(std.zc* a)
    {
        return (std.yy*)a;
    }

    internal static unsafe std.za* GetLedWrapperPairAllocator(std.zd* a)
    {
        return (std.za*)a;
    }

    internal static unsafe void VerifyBitRange(std.ye* _First, std.ye* _Last)
    {
    }

    internal static unsafe std.ye* UnwrapBitIterator(std.ye* _It)
    {
        return _It;
    }

    internal static unsafe int BitIteratorDistanceTagged(std.ye* _First, std.ye* _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (*(int*)_Last - *(int*)_First >> 2) * 32 - *(int*)((byte*)_First + 4) + *(int*)((byte*)_Last + 4);
    }

    internal static unsafe std.ye* SeekBitIterator(std.ye* _It, int __unnamed001)
    {
        return _It;
    }

    internal static unsafe void DestroyEntryWrapperRangeTagged(Dkbm.EntryWrapper* A_0, Dkbm.EntryWrapper* A_1, std.yv* A_2, std.cg A_3)
    {
    }

    internal static unsafe void DestroyKeyPointerRangeTagged(Key** A_0, Key** A_1, std.yy* A_2, std.cg A_3)
    {
    }

    internal static unsafe void DestroyLedWrapperRangeTagged(Dkbm.LedWrapper* A_0, Dkbm.LedWrapper* A_1, std.za* A_2, std.cg A_3)
    {
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* GetUIntPointerCategory(std._Really_trivial_ptr_iterator_tag* a, uint** A_0, uint** A_1)
    {
        return a;
    }

    internal static unsafe uint* CopyUIntRangeTagged(uint* _First, uint* _Last, uint* _Dest, std._Trivially_copyable_ptr_iterator_tag __unnamed003)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (uint*)((byte*)_Dest + a);
    }

    internal static unsafe void DestroyUIntRangeTagged(uint* A_0, uint* A_1, std.zh* A_2, std.cg A_3)
    {
    }

    internal static unsafe uint* UnwrapUIntPointer(uint* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe int UIntPointerDistanceTagged(uint** _First, uint** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return *(int*)_Last - *(int*)_First >> 2;
    }

    internal static unsafe uint* SeekUIntPointer(uint* _Src, int __unnamed001)
    {
        return _Src;
    }

    internal static unsafe uint* UninitializedMoveUIntsTagged(uint* _First, uint* _Last, uint* _Dest, std.zh* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.cg __unnamed005)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (uint*)((byte*)_Dest + a);
    }

    internal static unsafe void SeekUIntIterator(uint** _It, uint* _UIt)
    {
        *_It = _UIt;
    }

    /// <summary>
    /// Hands the move to joo with a general-pointer tag, so entry wrappers take the
    /// element-by-element path rather than a raw memmove.
    /// </summary>
    internal static unsafe Dkbm.EntryWrapper* UninitializedMoveEntryWrapperRange(Dkbm.EntryWrapper* _First, Dkbm.EntryWrapper* _Last, Dkbm.EntryWrapper* _Dest, std.yv* _Al)
    {
        std._Unused_parameter a = default(std._Unused_parameter);
        std._General_ptr_iterator_tag c = default(std._General_ptr_iterator_tag);
        return joo(_First, _Last, _Dest, _Al, c, a);
    }

    internal static unsafe int EntryWrapperPointerDistance(Dkbm.EntryWrapper** _First, Dkbm.EntryWrapper** _Last)
    {
        return *(int*)_Last - *(int*)_First >> 3;
    }

    /// <summary>
    /// Byte size for _Count 8-byte entries, clamped to uint.MaxValue when _Count exceeds 536870911,
    /// so an overflowing count asks for too much memory rather than too little.
    /// </summary>
    internal static uint EntryWrapperByteCount(uint _Count)
    {
        var a = _Count * 8u;
        uint c;
        if (536870911u >= _Count)
        {
            c = a;
        }
        else
        {
            c = uint.MaxValue;
        }
        a = c;
        return a;
    }

    /// <summary>
    /// Key pointers are moved as raw bytes; the destination needs no prior construction, and the
    /// return marks the new end.
    /// </summary>
    internal static unsafe Key** UninitializedMoveKeyPointerRange(Key** _First, Key** _Last, Key** _Dest, std.yy* _Al)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (Key**)((byte*)_Dest + a);
    }

    internal static unsafe int KeyPointerPointerDistance(Key*** _First, Key*** _Last)
    {
        return *(int*)_Last - *(int*)_First >> 2;
    }

    internal static unsafe Dkbm.LedWrapper* UninitializedMoveLedWrapperRange(Dkbm.LedWrapper* _First, Dkbm.LedWrapper* _Last, Dkbm.LedWrapper* _Dest, std.za* _Al)
    {
        std._Unused_parameter a = default(std._Unused_parameter);
        std._General_ptr_iterator_tag c = default(std._General_ptr_iterator_tag);
        return jpa(_First, _Last, _Dest, _Al, c, a);
    }

    internal static unsafe int LedWrapperPointerDistance(Dkbm.LedWrapper** _First, Dkbm.LedWrapper** _Last)
    {
        // Uses division rather than a shift because LED wrappers are 20 bytes; 60 bytes apart
        // gives 3.
        return (*(int*)_Last - *(int*)_First) / 20;
    }

    /// <summary>
    /// Sets the backout's first slot equal to its last slot and returns that address. After this
    /// the guard covers an empty range, so the constructed elements stay with the caller.
    /// </summary>
    internal static unsafe uint* ReleaseUIntBackout(std.zo* a)
    {
        int c = *(int*)((byte*)a + 4);
        *(int*)a = c;
        return (uint*)c;
    }

    internal static unsafe void DestroyUIntBackout(std.zo* a)
    {
    }

    /// <summary>
    /// Starts a backout guard with first and last both at _Dest (nothing constructed yet) and
    /// stores the allocator at offset 8.
    /// </summary>
    internal static unsafe std.zo* InitUIntBackout(std.zo* a, uint* _Dest, std.zh* _Al_)
    {
        *(int*)a = (int)_Dest;
        *(int*)((byte*)a + 4) = (int)_Dest;
        *(int*)((byte*)a + 8) = (int)_Al_;
        return a;
    }

    /// <summary>
    /// Steps back one bit. At bit 0 it wraps to bit 31 of the previous 4-byte word, so word W bit 0
    /// becomes word W-4 bit 31.
    /// </summary>
    internal static unsafe std.ye* DecrementBitIterator(std.ye* a)
    {
        uint c = (uint)*(int*)((byte*)a + 4);
        if (c != 0u)
        {
            *(int*)((byte*)a + 4) = (int)c - 1;
        }
        else
        {
            *(int*)((byte*)a + 4) = 31;
            *(int*)a += -4;
        }
        return a;
    }

    internal static unsafe std.yd* DecrementConstBitIterator(std.yd* a)
    {
        uint c = (uint)*(int*)((byte*)a + 4);
        if (c != 0u)
        {
            *(int*)((byte*)a + 4) = (int)c - 1;
        }
        else
        {
            *(int*)((byte*)a + 4) = 31;
            *(int*)a += -4;
        }
        return a;
    }

    internal static unsafe void StepBackConstBitIterator(std.yd* a)
    {
        uint c = (uint)*(int*)((byte*)a + 4);
        if (c != 0u)
        {
            *(int*)((byte*)a + 4) = (int)c - 1;
        }
        else
        {
            *(int*)((byte*)a + 4) = 31;
            *(int*)a += -4;
        }
    }

    internal static unsafe void VerifyBitRangeTagged(std.ye* A_0, std.ye* A_1, std.gs A_2)
    {
    }

    internal static unsafe uint* CopyUIntMemory(uint* _First, uint* _Last, uint* _Dest)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (uint*)((byte*)_Dest + a);
    }

    internal static unsafe Dkbm.EntryWrapper* UnwrapEntryWrapperPointer(Dkbm.EntryWrapper* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe int EntryWrapperPointerDistanceTagged(Dkbm.EntryWrapper** _First, Dkbm.EntryWrapper** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return *(int*)_Last - *(int*)_First >> 3;
    }

    internal static unsafe Dkbm.EntryWrapper* SeekEntryWrapperPointer(Dkbm.EntryWrapper* _Src, int __unnamed001)
    {
        return _Src;
    }

    internal static unsafe std._Trivially_copyable_ptr_iterator_tag* GetEntryWrapperPointerCategory(std._Trivially_copyable_ptr_iterator_tag* a, Dkbm.EntryWrapper** A_0, Dkbm.EntryWrapper** A_1)
    {
        return a;
    }

    internal static unsafe void SeekEntryWrapperIterator(Dkbm.EntryWrapper** _It, Dkbm.EntryWrapper* _UIt)
    {
        *_It = _UIt;
    }

    internal static unsafe Key** UnwrapKeyPointer(Key** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe int KeyPointerPointerDistanceTagged(Key*** _First, Key*** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return *(int*)_Last - *(int*)_First >> 2;
    }

    internal static unsafe Key** SeekKeyPointer(Key** _Src, int __unnamed001)
    {
        return _Src;
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* GetKeyPointerCategory(std._Really_trivial_ptr_iterator_tag* a, Key*** A_0, Key*** A_1)
    {
        return a;
    }

    internal static unsafe Key** UninitializedMoveKeyPointersTagged(Key** _First, Key** _Last, Key** _Dest, std.yy* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.cg __unnamed005)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (Key**)((byte*)_Dest + a);
    }

    internal static unsafe void SeekKeyPointerIterator(Key*** _It, Key** _UIt)
    {
        *_It = _UIt;
    }

    internal static unsafe Dkbm.LedWrapper* UnwrapLedWrapperPointer(Dkbm.LedWrapper* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe int LedWrapperPointerDistanceTagged(Dkbm.LedWrapper** _First, Dkbm.LedWrapper** _Last, std.random_access_iterator_tag __unnamed002)
    {
        return (*(int*)_Last - *(int*)_First) / 20;
    }

    internal static unsafe Dkbm.LedWrapper* SeekLedWrapperPointer(Dkbm.LedWrapper* _Src, int __unnamed001)
    {
        return _Src;
    }

    internal static unsafe std._Trivially_copyable_ptr_iterator_tag* GetLedWrapperPointerCategory(std._Trivially_copyable_ptr_iterator_tag* a, Dkbm.LedWrapper** A_0, Dkbm.LedWrapper** A_1)
    {
        return a;
    }

    internal static unsafe void SeekLedWrapperIterator(Dkbm.LedWrapper** _It, Dkbm.LedWrapper* _UIt)
    {
        *_It = _UIt;
    }

    internal static unsafe Dkbm.LedWrapper* ReleaseLedWrapperBackout(std.zp* a)
    {
        int c = *(int*)((byte*)a + 4);
        *(int*)a = c;
        return (Dkbm.LedWrapper*)c;
    }

    internal static unsafe void DestroyLedWrapperBackout(std.zp* a)
    {
    }

    internal static unsafe std.zp* InitLedWrapperBackout(std.zp* a, Dkbm.LedWrapper* _Dest, std.za* _Al_)
    {
        *(int*)a = (int)_Dest;
        *(int*)((byte*)a + 4) = (int)_Dest;
        *(int*)((byte*)a + 8) = (int)_Al_;
        return a;
    }

    internal static unsafe Dkbm.EntryWrapper* ReleaseEntryWrapperBackout(std.zq* a)
    {
        int c = *(int*)((byte*)a + 4);
        *(int*)a = c;
        return (Dkbm.EntryWrapper*)c;
    }

    internal static unsafe void DestroyEntryWrapperBackout(std.zq* a)
    {
    }

    internal static unsafe std.zq* InitEntryWrapperBackout(std.zq* a, Dkbm.EntryWrapper* _Dest, std.yv* _Al_)
    {
        *(int*)a = (int)_Dest;
        *(int*)((byte*)a + 4) = (int)_Dest;
        *(int*)((byte*)a + 8) = (int)_Al_;
        return a;
    }

    /// <summary>
    /// Steps forward one bit. At bit 31 it wraps to bit 0 of the next 4-byte word; below 31 only
    /// the bit index changes.
    /// </summary>
    internal static unsafe std.ye* IncrementBitIterator(std.ye* a)
    {
        uint c = (uint)*(int*)((byte*)a + 4);
        if (c < 31u)
        {
            *(int*)((byte*)a + 4) = (int)c + 1;
        }
        else
        {
            *(int*)((byte*)a + 4) = 0;
            *(int*)a += 4;
        }
        return a;
    }

    internal static unsafe std.yd* IncrementConstBitIterator(std.yd* a)
    {
        uint c = (uint)*(int*)((byte*)a + 4);
        if (c < 31u)
        {
            *(int*)((byte*)a + 4) = (int)c + 1;
        }
        else
        {
            *(int*)((byte*)a + 4) = 0;
            *(int*)a += 4;
        }
        return a;
    }

    internal static unsafe void StepForwardConstBitIterator(std.yd* a)
    {
        uint c = (uint)*(int*)((byte*)a + 4);
        if (c < 31u)
        {
            *(int*)((byte*)a + 4) = (int)c + 1;
        }
        else
        {
            *(int*)((byte*)a + 4) = 0;
            *(int*)a += 4;
        }
    }

    internal static unsafe uint* ToUIntAddress(uint* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe Dkbm.EntryWrapper* PassEntryWrapper(Dkbm.EntryWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Dkbm.LedWrapper* PassLedWrapper(Dkbm.LedWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* PassUInt(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructUInt(std.zh* __unnamed000, uint* _Ptr, uint* a)
    {
        *_Ptr = *a;
    }

    internal static unsafe Key** CopyKeyPointerMemory(Key** _First, Key** _Last, Key** _Dest)
    {
        uint a = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, a);
        return (Key**)((byte*)_Dest + a);
    }

    internal static unsafe Dkbm.EntryWrapper* ReturnEntryWrapper(Dkbm.EntryWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Dkbm.LedWrapper* ReturnLedWrapper(Dkbm.LedWrapper* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Number of 44-byte records between first and end of used, truncated to ushort.
    /// </summary>
    internal static unsafe ushort DkbmCount(TmAam.DKBMsC* a)
    {
        return (ushort)((*(int*)((byte*)a + 4) - *(int*)a) / 44);
    }

    /// <summary>
    /// Sets up the three Dkbm entries, which sit 40 bytes apart at offsets 0, 40 and 80, passing
    /// each its index 0..2.
    /// </summary>
    internal static unsafe void InitDkbms(Dkbms* a)
    {
        ushort b = 0;
        do
        {
            jcn((Dkbm*)((byte*)a + b * 40), b);
            b = (ushort)(b + 1u);
        }
        while (b < 3u);
        // After all three entries are set up, the bytes at offsets 121 and 122 are handed to ljt
        // along with lin().
        ljt(lin(), *((byte*)a + 121), *((byte*)a + 122));
    }

    internal static unsafe void ClearDkbms(Dkbms* a)
    {
        ushort b = 0;
        do
        {
            jco((Dkbm*)((byte*)a + b * 40));
            b = (ushort)(b + 1u);
        }
        while (b < 3u);
    }

    /// <summary>
    /// Routes a key id to its entry. 1000..1045 goes to entry 0, 1100..1145 to entry 1 and
    /// 1200..1245 to entry 2; any other id is dropped.
    /// </summary>
    internal static unsafe void ActivateKey(Dkbms* a, ushort keyId, ushort activation)
    {
        ushort b = 0;
        bool found = true;
        // Adding 64536 in ushort arithmetic subtracts 1000 with wraparound. Ids below 1000 wrap to
        // large values and fail the test, so one comparison checks both bounds; 1003 gives 3, 999
        // gives 65535.
        if ((ushort)(keyId + 64536) <= 45u)
        {
            b = 0;
        }
        else if ((ushort)(keyId + 64436) <= 45u)
        {
            b = 1;
        }
        else if ((ushort)(keyId + 64336) <= 45u)
        {
            b = 2;
        }
        else
        {
            found = false;
        }
        if (found)
        {
            jcr((Dkbm*)((byte*)a + b * 40), keyId, activation);
        }
    }

    /// <summary>
    /// Walks every item of the display and forwards each one whose key id falls in a Dkbm range to
    /// that entry. The item count from ejm is read again on each pass.
    /// </summary>
    internal static unsafe void UpdateDisplay(Dkbms* a, TmAam.DisplayC* display)
    {
        ushort b = 0;
        if (0u < (uint)ejm(display))
        {
            do
            {
                TmAam.KeyIdC* keyId = fnm(mtu(display, b));
                // Items that fail fsj carry no usable key id and are skipped.
                if (fsj(keyId))
                {
                    ushort b2 = fsa(keyId);
                    ushort c = 0;
                    bool found = true;
                    if ((ushort)(b2 + 64536) <= 45u)
                    {
                        c = 0;
                    }
                    else if ((ushort)(b2 + 64436) <= 45u)
                    {
                        c = 1;
                    }
                    else if ((ushort)(b2 + 64336) <= 45u)
                    {
                        c = 2;
                    }
                    else
                    {
                        found = false;
                    }
                    if (found)
                    {
                        *(sbyte*)((byte*)a + 120) = 1;
                        // The flag at offset 120 is set before forwarding. ClearDisplay uses it to
                        // tell whether any entry received display content.
                        jdb((Dkbm*)((byte*)a + c * 40), mtx(display), mtu(display, b));
                    }
                }
                b = (ushort)(b + 1u);
            }
            while ((uint)b < (uint)ejm(display));
        }
    }

    internal static unsafe void ClearDisplay(Dkbms* a, TmAam.DisplayIdC* displayId)
    {
        // Clears only when UpdateDisplay has routed something since the last clear. The flag is
        // reset first, and then all three entries get jdc.
        if (*((byte*)a + 120) != 0)
        {
            *(sbyte*)((byte*)a + 120) = 0;
            ushort b = 0;
            do
            {
                jdc((Dkbm*)((byte*)a + b * 40), displayId);
                b = (ushort)(b + 1u);
            }
            while (b < 3u);
        }
    }

    /// <summary>
    /// Locations of 3 or more are ignored, as in SetDkbmPage.
    /// </summary>
    internal static unsafe void RefreshDkbmAt(Dkbms* a, byte location)
    {
        if (location < 3u)
        {
            jct((Dkbm*)((byte*)a + location * 40));
        }
    }

    internal static unsafe void SetDkbmPage(Dkbms* a, ushort location, ushort pageNr)
    {
        if (location < 3u)
        {
            jcv((Dkbm*)((byte*)a + location * 40), pageNr);
        }
    }

    /// <summary>
    /// Same range mapping as ActivateKey. On a miss, *index is set to 0 and false is returned, so
    /// callers must check the result before using the index.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDkbmIndex(Dkbms* a, ushort keyId, ushort* index)
    {
        bool result;
        result = true;
        if ((ushort)(keyId + 64536) <= 45u)
        {
            *index = 0;
        }
        else if ((ushort)(keyId + 64436) <= 45u)
        {
            *index = 1;
        }
        else if ((ushort)(keyId + 64336) <= 45u)
        {
            *index = 2;
        }
        else
        {
            *index = 0;
            result = false;
        }
        return result;
    }

    /// <summary>
    /// True when the ushort at offset 4 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStringNotEmpty(String* a)
    {
        return *(ushort*)((byte*)a + 4) != 0;
    }

    /// <summary>
    /// Stores the code at offset 0 and the ref pointer, as a 32-bit value, at offset 4.
    /// </summary>
    internal static unsafe GartaroMessage* InitMessage(GartaroMessage* a, GartaroMessage.Code code, void* @ref)
    {
        *(int*)a = (int)code;
        *(int*)((byte*)a + 4) = (int)@ref;
        return a;
    }

    /// <summary>
    /// Returns the static bkf regardless of the spec passed in; the second-value getter below
    /// returns bjj the same way.
    /// </summary>
    internal static unsafe sbyte GetDisplaySpecFirstValue(DisplaySpec* a)
    {
        return bkf;
    }

    internal static unsafe sbyte GetDisplaySpecSecondValue(DisplaySpec* a)
    {
        return bjj;
    }

    /// <summary>
    /// Acts only when the int at offset 108 is 2. It turns on lju and also turns on ljy when the
    /// ushort at offset 8 (the cursor clamp limit) is 0. It never turns either off.
    /// </summary>
    internal static unsafe void ShowEditCursor(EditField* a)
    {
        if (*(int*)((byte*)a + 108) == 2)
        {
            lju(lin(), true);
            if (*(ushort*)((byte*)a + 8) == 0)
            {
                ljy(lin(), true);
            }
        }
    }

    /// <summary>
    /// Unlike ShowEditCursor, this also turns lju off when the state is not 2. ljy is updated only
    /// in state 2, based on whether the field length is 0.
    /// </summary>
    internal static unsafe void UpdateEditCursor(EditField* a)
    {
        int num;
        num = ((*(int*)((byte*)a + 108) == 2) ? 1 : 0);
        lju(lin(), num != 0);
        if (*(int*)((byte*)a + 108) == 2)
        {
            num = ((*(ushort*)((byte*)a + 8) == 0) ? 1 : 0);
            ljy(lin(), num != 0);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEditFieldEditable(EditField* a)
    {
        return *((byte*)a + 104) != 0;
    }

    /// <summary>
    /// Clamps curPos into 0..length, with length the ushort at offset 8, and stores it at offset
    /// 90. -3 becomes 0, and 12 with length 8 becomes 8.
    /// </summary>
    internal static unsafe void SetCursorPosition(EditField* a, short curPos)
    {
        short num;
        if (curPos >= 0)
        {
            num = curPos;
        }
        else
        {
            num = 0;
        }
        curPos = num;
        ushort num2;
        num2 = *(ushort*)((byte*)a + 8);
        if (curPos > num2)
        {
            curPos = (short)num2;
        }
        *(ushort*)((byte*)a + 90) = (ushort)curPos;
    }

    internal static unsafe void MoveCursor(EditField* a, short curPos)
    {
        SetCursorPosition(a, curPos);
    }

    internal static unsafe void SetEditFieldText(EditField* a, String* @string)
    {
        kbc((Field*)a, @string);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEditFieldActive(EditField* a)
    {
        return *((byte*)a + 84) != 0;
    }

    /// <summary>
    /// Action ddm goes to jrd and returns before jrh(a, false). Every other action first calls
    /// jrh(a, false) and then handles ddj, ddk or ddl.
    /// </summary>
    internal static unsafe void HandleEditAction(EditField* a, Action* action)
    {
        if (hzb(action) == Action.CodeEnu.ddm)
        {
            jrd(a, action);
            return;
        }
        jrh(a, false);
        if (hzb(action) == Action.CodeEnu.ddj)
        {
            jrg(a);
        }
        else if (hzb(action) == Action.CodeEnu.ddk)
        {
            if (*((byte*)a + 105) != 0)
            {
                // Moves left one position only when the byte at offset 105 is set. From position 0
                // the value becomes -1 and SetCursorPosition clamps it back to 0.
                SetCursorPosition(a, (short)(*(ushort*)((byte*)a + 90) - 1));
            }
        }
        else if (hzb(action) == Action.CodeEnu.ddl && *((byte*)a + 105) != 0)
        {
            // Moves right one position under the same offset-105 condition; at the end of the text
            // the clamp holds the cursor at the length.
            SetCursorPosition(a, (short)(*(ushort*)((byte*)a + 90) + 1));
        }
    }

    /// <summary>
    /// Inserts c at the cursor through jrf. The cursor advances and lkg receives c only when jrf
    /// succeeds, while ljy is switched off in either case.
    /// </summary>
    internal static unsafe void InsertCharacter(EditField* a, String* str, sbyte c)
    {
        if (jrf(a, str, *(ushort*)((byte*)a + 90), c))
        {
            SetCursorPosition(a, (short)(*(ushort*)((byte*)a + 90) + 1));
            lkg(lin(), c);
        }
        ljy(lin(), false);
    }

    /// <summary>
    /// Calls jrh with true, then passes the timer id stored at offset 80 to hux.
    /// </summary>
    internal static unsafe void HandleCursorTimer(EditField* a, GartaroMessage* message)
    {
        jrh(a, true);
        hux((AaLib.TimerId*)((byte*)a + 80));
    }

    /// <summary>
    /// Marks the cursor as set (byte 0 = 1) and stores the line id at offset 2 and the x position
    /// at offset 4.
    /// </summary>
    internal static unsafe void SetLayoutCursor(DispLayout.Cursor* a, ushort lineId, ushort xPos)
    {
        *(sbyte*)a = 1;
        *(ushort*)((byte*)a + 2) = lineId;
        *(ushort*)((byte*)a + 4) = xPos;
    }

    internal static unsafe void SetShowSymbol(DispLayout* a, [MarshalAs(UnmanagedType.U1)] bool showSymbol)
    {
        *(bool*)((byte*)a + 26) = showSymbol;
    }

    /// <summary>
    /// Does nothing; both positions are ignored.
    /// </summary>
    internal static unsafe void ScrollTo(ScrollPane* a, ushort lineIdx, ushort charPos)
    {
    }

    /// <summary>
    /// Zeroes the int at offset 0, the short at offset 4 and the byte at offset 6, and returns the
    /// same record.
    /// </summary>
    internal static unsafe ScrollPane.TitleInfo* ClearTitleInfo(ScrollPane.TitleInfo* a)
    {
        *(int*)a = 0;
        *(short*)((byte*)a + 4) = 0;
        *(sbyte*)((byte*)a + 6) = 0;
        return a;
    }

    /// <summary>
    /// Copies the int at offset 36 into offset 40 before the redraw, so both paths below see the
    /// updated value. The byte at offset 33 then selects jrx or jrw.
    /// </summary>
    internal static unsafe void RefreshEditScrollPane(EditScrollPane* a)
    {
        *(int*)((byte*)a + 36 + 4) = *(int*)((byte*)a + 36);
        if (*((byte*)a + 33) != 0)
        {
            jrx(a);
        }
        else
        {
            jrw(a);
        }
    }

    /// <summary>
    /// Returns the address of element _Pos in a vector of 16-byte lines without checking it against
    /// the size. Callers must keep _Pos below LayoutLineCount.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* GetLayoutLine(std.zt* a, uint _Pos)
    {
        return (LayoutUtil.LayoutLine*)((int)(_Pos * 16u) + *(int*)a);
    }

    internal static unsafe uint LayoutLineCount(std.zt* a)
    {
        // Used line count: end of used minus first, divided by 16 with a shift by 4.
        return (uint)(*(int*)((byte*)a + 4) - *(int*)a >> 4);
    }

    /// <summary>
    /// Calls koz on every line from first to end of used, then sets the end back to first. Storage
    /// and capacity are kept, and an empty vector skips the loop.
    /// </summary>
    internal static unsafe void ClearLayoutLines(std.zt* a)
    {
        LayoutUtil.LayoutLine* pointer;
        LayoutUtil.LayoutLine* pointer2 = (LayoutUtil.LayoutLine*)*(int*)((byte*)a + 4);
        pointer = (LayoutUtil.LayoutLine*)*(int*)a;
        if (pointer != pointer2)
        {
            do
            {
                koz(pointer);
                pointer = (LayoutUtil.LayoutLine*)((byte*)pointer + 16);
            }
            while (pointer != pointer2);
        }
        *(int*)((byte*)a + 4) = *(int*)a;
    }

    /// <summary>
    /// Appends _Val through jsg, which takes care of any storage growth.
    /// </summary>
    internal static unsafe void AddLayoutLine(std.zt* a, LayoutUtil.LayoutLine* _Val)
    {
        jsg(a, _Val);
    }
}
