/*
 * Index-based helpers that treat raw memory as three-pointer vectors. Each vector stores its first
 * element at offset 0, one-past-last at offset 4 and end of storage at offset 8, as 32-bit
 * addresses. One set serves `LayoutUtil.LayoutLine` (16-byte elements), one serves
 * `LayoutUtil.LayoutSymbol` (8-byte elements), and one serves `Field*` and `Menu*` pointer vectors
 * (4-byte elements). Growth, insertion and teardown are handed to external routines such as `jtf`,
 * `jvh` and `jsq`; the methods here supply the capacity checks, allocation sizing and element
 * loops those routines rely on. A few `Entry`, `EditField` and edit-pane helpers read the same
 * layouts at fixed byte offsets.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Appends one line. If storage has room it builds the element in place at the current last
    /// pointer. Otherwise the full-buffer case, including any reallocation, is left to `jtf`.
    /// </summary>
    internal static unsafe void LineVectorPushBack(std.zt* vector, LayoutUtil.LayoutLine* value)
    {
        // Offset 4 holds the one-past-last pointer, which is also the slot the new element goes
        // into.
        LayoutUtil.LayoutLine* last = (LayoutUtil.LayoutLine*)*(int*)((byte*)vector + 4);
        int hasCapacity;
        // When end of storage (offset 8) equals last, every slot is in use, so the in-place path
        // is not taken.
        if (*(int*)((byte*)vector + 8) == (int)last)
        {
            hasCapacity = 0;
        }
        else
        {
            hasCapacity = 1;
        }
        if (hasCapacity != 0)
        {
            // `kox` receives the free slot and the value. Afterwards last moves forward by 16
            // bytes, the size of one `LayoutLine`, so size grows by one.
            kox(last, value);
            *(int*)((byte*)vector + 4) += 16;
        }
        else
        {
            // `jtf` gets the insertion position (the current last) so it can place the value after
            // moving the existing elements.
            jtf(vector, last, value);
        }
    }

    /// <summary>
    /// Does the same in-place construction as the room path of `LineVectorPushBack` but has no
    /// capacity check. The caller must know `LineVectorHasUnusedCapacity` is true, or the write
    /// lands past the end of storage.
    /// </summary>
    internal static unsafe void LineVectorEmplaceInCapacity(std.zt* vector, LayoutUtil.LayoutLine* value)
    {
        kox((LayoutUtil.LayoutLine*)*(int*)((byte*)vector + 4), value);
        *(int*)((byte*)vector + 4) += 16;
    }

    /// <summary>
    /// All teardown of the line vector is delegated to `jsq`; nothing is reset here.
    /// </summary>
    internal static unsafe void LineVectorDestruct(std.zt* vector)
    {
        jsq(vector);
    }

    /// <summary>
    /// Zeroing first, last and end yields an empty vector with no storage. Size and capacity both
    /// compute to 0, and the first push takes the full-buffer path.
    /// </summary>
    internal static unsafe std.zt* LineVectorConstruct(std.zt* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    /// <summary>
    /// Returns the address of the last-pointer slot at offset 4, so callers can read or overwrite
    /// the vector's size boundary directly.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine** LineValLast(std.zu* value)
    {
        return (LayoutUtil.LayoutLine**)((byte*)value + 4);
    }

    internal static unsafe LayoutUtil.LayoutLine** LineValLastConst(std.zu* value)
    {
        return (LayoutUtil.LayoutLine**)((byte*)value + 4);
    }

    /// <summary>
    /// The first-pointer slot is the object's own address (offset 0).
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine** LineValFirst(std.zu* value)
    {
        return (LayoutUtil.LayoutLine**)value;
    }

    internal static unsafe LayoutUtil.LayoutLine** LineValFirstConst(std.zu* value)
    {
        return (LayoutUtil.LayoutLine**)value;
    }

    /// <summary>
    /// The allocator has no storage of its own here. Its pointer is the same address as the value,
    /// so every allocator accessor in this file is a plain cast.
    /// </summary>
    internal static unsafe std.zv* LineValGetAllocator(std.zu* value)
    {
        return (std.zv*)value;
    }

    /// <summary>
    /// Intentionally does nothing: the three pointers are left as they are, and no storage is
    /// released by this method.
    /// </summary>
    internal static unsafe void LineValDestruct(std.zu* value)
    {
    }

    /// <summary>
    /// Same zero-initialisation as `LineVectorConstruct`, applied to the inner value object at the
    /// same layout.
    /// </summary>
    internal static unsafe std.zu* LineValConstruct(std.zu* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)((byte*)value + 8) = 0;
        return value;
    }

    /// <summary>
    /// No-op. No iterator bookkeeping is kept for these vectors, so there is nothing to invalidate.
    /// </summary>
    internal static unsafe void LineVectorOrphanRange(std.zt* vector, LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last)
    {
    }

    /// <summary>
    /// Runs `koz` on each 16-byte element in the half-open range [first, last). Equal pointers mean
    /// an empty range, and the do-while body is skipped by the guard.
    /// </summary>
    internal static unsafe void LineVectorDestroyRange(std.zt* vector, LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last)
    {
        LayoutUtil.LayoutLine* current = first;
        if (first != last)
        {
            do
            {
                koz(current);
                current = (LayoutUtil.LayoutLine*)((byte*)current + 16);
            } while (current != last);
        }
    }

    /// <summary>
    /// True when end of storage (offset 8) differs from last (offset 4), meaning at least one
    /// constructed-free slot remains.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LineVectorHasUnusedCapacity(std.zt* vector)
    {
        int result;
        if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 4))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    /// <summary>
    /// The compressed pair starts at the allocator's address, so the allocator view is a cast of
    /// the pair pointer.
    /// </summary>
    internal static unsafe std.zv* LinePairGetAllocator(std.zw* pair)
    {
        return (std.zv*)pair;
    }

    /// <summary>
    /// The end-of-storage slot is at offset 8. Capacity and growth maths read this word.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine** LineValEnd(std.zu* value)
    {
        return (LayoutUtil.LayoutLine**)((byte*)value + 8);
    }

    internal static unsafe LayoutUtil.LayoutLine** LineValEndConst(std.zu* value)
    {
        return (LayoutUtil.LayoutLine**)((byte*)value + 8);
    }

    /// <summary>
    /// The inner value object sits at offset 0, so this view shares the value's address.
    /// </summary>
    internal static unsafe std.zx* LineValAsScaryVal(std.zu* value)
    {
        return (std.zx*)value;
    }

    internal static unsafe std.zx* LineValAsScaryValConst(std.zu* value)
    {
        return (std.zx*)value;
    }

    /// <summary>
    /// Capacity in elements is (end − first) / 16. For example, first 0x1000 and end 0x1040 give
    /// 0x40 &gt;&gt; 4 = 4 lines.
    /// </summary>
    internal static unsafe uint LineVectorCapacity(std.zt* vector)
    {
        return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 4);
    }

    internal static unsafe std.zx* LinePairGetVal(std.zw* pair)
    {
        return (std.zx*)pair;
    }

    internal static unsafe std.zx* LinePairGetValConst(std.zw* pair)
    {
        return (std.zx*)pair;
    }

    /// <summary>
    /// Returns a pointer to the smaller byte, comparing the pointed-to values. On a tie, `&gt;=`
    /// selects `inB`: for *inA = 3 and *inB = 3 the result is inB.
    /// </summary>
    internal static unsafe byte* ByteMin(byte* inA, byte* inB)
    {
        byte* result;
        if ((uint)(*inA) >= (uint)(*inB))
        {
            result = inB;
        }
        else
        {
            result = inA;
        }
        return result;
    }

    /// <summary>
    /// Same rule as `ByteMin` for 16-bit values: ties return `inB`.
    /// </summary>
    internal static unsafe ushort* UShortMin(ushort* inA, ushort* inB)
    {
        ushort* result;
        if ((uint)(*inA) >= (uint)(*inB))
        {
            result = inB;
        }
        else
        {
            result = inA;
        }
        return result;
    }

    /// <summary>
    /// Returns a pointer to the larger byte. On a tie, `&gt;=` again selects `inB`, so equal inputs
    /// give inB for both min and max.
    /// </summary>
    internal static unsafe byte* ByteMax(byte* inA, byte* inB)
    {
        byte* result;
        if ((uint)(*inB) >= (uint)(*inA))
        {
            result = inB;
        }
        else
        {
            result = inA;
        }
        return result;
    }

    /// <summary>
    /// Identity helper. The pointer passes through unchanged, as do the other Forward, Unfancy and
    /// Identity helpers below.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* LineForward(LayoutUtil.LayoutLine* arg)
    {
        return arg;
    }

    internal static unsafe LayoutUtil.LayoutLine* LineUnfancy(LayoutUtil.LayoutLine* ptr)
    {
        return ptr;
    }

    /// <summary>
    /// The allocator argument is ignored; construction is `kox` on the target slot with the value.
    /// </summary>
    internal static unsafe void LineAllocatorConstruct(std.zv* allocator, LayoutUtil.LayoutLine* ptr, LayoutUtil.LayoutLine* value)
    {
        kox(ptr, value);
    }

    /// <summary>
    /// The tag argument only selects this overload. The pair is zeroed to the same empty
    /// three-pointer state as the vector.
    /// </summary>
    internal static unsafe std.zw* LinePairConstruct(std.zw* pair, std._Zero_then_variadic_args_t tag)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        *(int*)((byte*)pair + 8) = 0;
        return pair;
    }

    /// <summary>
    /// Same element loop as `LineVectorDestroyRange`, ignoring the allocator. Elements are stepped
    /// 16 bytes at a time until `last` is reached exactly.
    /// </summary>
    internal static unsafe void LineDestroyRange(LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last, std.zv* allocator)
    {
        LayoutUtil.LayoutLine* current = first;
        if (first != last)
        {
            do
            {
                koz(current);
                current = (LayoutUtil.LayoutLine*)((byte*)current + 16);
            } while (current != last);
        }
    }

    internal static unsafe std.zx* LineScaryValConstruct(std.zx* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)((byte*)value + 8) = 0;
        return value;
    }

    /// <summary>
    /// Picks the next capacity: normally capacity × 1.5, but never less than the requested
    /// `newSize`. Example: capacity 10 gives half 5 and geometric 15; newSize 12 yields 15, while
    /// newSize 20 yields 20.
    /// </summary>
    internal static unsafe uint LineVectorCalculateGrowth(std.zt* vector, uint newSize)
    {
        uint capacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 4);
        uint geometric;
        uint half = capacity >> 1;
        // Overflow guard. If adding half would exceed the 268435455-element maximum, growth stops
        // being geometric and exactly `newSize` is returned.
        if (capacity > 268435455u - half)
        {
            return newSize;
        }
        geometric = half + capacity;
        uint result;
        if (geometric >= newSize)
        {
            result = geometric;
        }
        else
        {
            result = newSize;
        }
        return result;
    }

    /// <summary>
    /// Relocates [first, last) to dest through `jtw`, passing the vector's address as the
    /// allocator. The returned end pointer is discarded here.
    /// </summary>
    internal static unsafe void LineVectorUmoveIfNoexcept(std.zt* vector, LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last, LayoutUtil.LayoutLine* dest)
    {
        jtw(first, last, dest, (std.zv*)vector);
    }

    /// <summary>
    /// Same relocation as above through `jtu`, but returns its result to the caller.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* LineVectorUmove(std.zt* vector, LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last, LayoutUtil.LayoutLine* dest)
    {
        return jtu(first, last, dest, (std.zv*)vector);
    }

    /// <summary>
    /// 268435455 is uint.MaxValue / 16, the largest line count whose byte size still fits in 32
    /// bits.
    /// </summary>
    internal static unsafe uint LineVectorMaxSize(std.zt* vector)
    {
        return 268435455u;
    }

    /// <summary>
    /// Converts an element count to bytes (16 per line) and picks an allocation route by size.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* LineAllocate(std.zv* allocator, uint count)
    {
        uint size = count * 16u;
        // Counts above the maximum would wrap when multiplied by 16. Forcing size to uint.MaxValue
        // makes the request impossible to satisfy rather than small.
        if (count > 268435455u)
        {
            size = uint.MaxValue;
        }
        void* block;
        // Requests of 4096 bytes or more go to `cwx`. For example, 300 lines (4800 bytes) take
        // this path, while 10 lines (160 bytes) use `@new`.
        if (size >= 4096u)
        {
            block = cwx(size);
        }
        else if (size != 0u)
        {
            block = (void*)@new(size);
        }
        else
        {
            // A zero count yields a null block, matching the all-zero pointers of an empty vector.
            block = null;
        }
        return (LayoutUtil.LayoutLine*)block;
    }

    internal static unsafe std.zv* LineAllocatorSelect(std.zv* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Same 268435455-element limit as `LineVectorMaxSize`.
    /// </summary>
    internal static unsafe uint LineAllocatorMaxSize(std.zv* allocator)
    {
        return 268435455u;
    }

    internal static unsafe std.zv* LineValGetAllocatorConst(std.zu* value)
    {
        return (std.zv*)value;
    }

    /// <summary>
    /// The tag parameter only selects this overload. Behaviour is identical to
    /// `LineVectorUmoveIfNoexcept`.
    /// </summary>
    internal static unsafe void LineVectorUmoveTagged(std.zt* vector, LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last, LayoutUtil.LayoutLine* dest, std.gs tag)
    {
        jtw(first, last, dest, (std.zv*)vector);
    }

    internal static unsafe std.zv* LinePairGetAllocatorConst(std.zw* pair)
    {
        return (std.zv*)pair;
    }

    /// <summary>
    /// Same destroy loop, but it advances the `first` parameter itself instead of a local copy.
    /// </summary>
    internal static unsafe void LineDestroyRangeTagged(LayoutUtil.LayoutLine* first, LayoutUtil.LayoutLine* last, std.zv* allocator, std.gs tag)
    {
        if (first != last)
        {
            do
            {
                koz(first);
                first = (LayoutUtil.LayoutLine*)((byte*)first + 16);
            } while (first != last);
        }
    }

    /// <summary>
    /// The arguments are pointers to pointer slots, so the stored addresses are read first. For
    /// example, stored 0x1030 and 0x1000 give 48 &gt;&gt; 4 = 3 elements.
    /// </summary>
    internal static unsafe int LineDistance(LayoutUtil.LayoutLine** first, LayoutUtil.LayoutLine** last)
    {
        return (*(int*)last - *(int*)first) >> 4;
    }

    /// <summary>
    /// Destroys a single element with `koz`; the allocator is not used.
    /// </summary>
    internal static unsafe void LineAllocatorDestroy(std.zv* allocator, LayoutUtil.LayoutLine* ptr)
    {
        koz(ptr);
    }

    internal static unsafe LayoutUtil.LayoutLine* LinePointerIdentity(LayoutUtil.LayoutLine* ptr)
    {
        return ptr;
    }

    /// <summary>
    /// Same as `LineDistance`. The iterator tag only selects the overload.
    /// </summary>
    internal static unsafe int LineDistanceTagged(LayoutUtil.LayoutLine** first, LayoutUtil.LayoutLine** last, std.random_access_iterator_tag tag)
    {
        return (*(int*)last - *(int*)first) >> 4;
    }

    internal static unsafe LayoutUtil.LayoutLine* LineUnwrapIterator(LayoutUtil.LayoutLine* source, int unused)
    {
        return source;
    }

    /// <summary>
    /// Writes the unwrapped raw pointer back into the iterator's single address word.
    /// </summary>
    internal static unsafe void LineSeekIterator(LayoutUtil.LayoutLine** iterator, LayoutUtil.LayoutLine* unwrapped)
    {
        *(int*)iterator = (int)unwrapped;
    }

    /// <summary>
    /// Runs `koz` on the line. If bit 0 of `flags` is set, it also frees the 16-byte block. The
    /// pointer is returned either way, so it must not be used after a freeing call.
    /// </summary>
    internal static unsafe void* LineScalarDeletingDestructor(LayoutUtil.LayoutLine* line, uint flags)
    {
        koz(line);
        if ((flags & 1u) != 0u)
        {
            delete((void*)line, 16u);
        }
        return (void*)line;
    }

    /// <summary>
    /// Commits the backout guard. Setting first equal to last makes the later destruct loop destroy
    /// nothing, and the returned last marks the end of the constructed run.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* LineBackoutRelease(std.zz* backout)
    {
        int last = *(int*)((byte*)backout + 4);
        *(int*)backout = last;
        return (LayoutUtil.LayoutLine*)last;
    }

    /// <summary>
    /// Destroys every element built since construction, [first, last). If an exception interrupts a
    /// relocation, this undoes the partial work, unless `LineBackoutRelease` ran first.
    /// </summary>
    internal static unsafe void LineBackoutDestruct(std.zz* backout)
    {
        LayoutUtil.LayoutLine* current;
        LayoutUtil.LayoutLine* last = (LayoutUtil.LayoutLine*)*(int*)((byte*)backout + 4);
        current = (LayoutUtil.LayoutLine*)*(int*)backout;
        if (current != last)
        {
            do
            {
                koz(current);
                current = (LayoutUtil.LayoutLine*)((byte*)current + 16);
            } while (current != last);
        }
    }

    /// <summary>
    /// Guard layout: offset 0 first and offset 4 last both start at `dest`, so the guard begins
    /// empty. Offset 8 keeps the allocator pointer.
    /// </summary>
    internal static unsafe std.zz* LineBackoutConstruct(std.zz* backout, LayoutUtil.LayoutLine* dest, std.zv* allocator)
    {
        *(int*)backout = (int)dest;
        *(int*)((byte*)backout + 4) = (int)dest;
        *(int*)((byte*)backout + 8) = (int)allocator;
        return backout;
    }

    internal static unsafe LayoutUtil.LayoutLine* LineForwardValue(LayoutUtil.LayoutLine* arg)
    {
        return arg;
    }

    /// <summary>
    /// Builds at the guard's last slot and advances 16 bytes. There is no bound check; the
    /// destination buffer must already be sized for the whole range.
    /// </summary>
    internal static unsafe void LineBackoutEmplaceBack(std.zz* backout, LayoutUtil.LayoutLine* value)
    {
        kox((LayoutUtil.LayoutLine*)*(int*)((byte*)backout + 4), value);
        *(int*)((byte*)backout + 4) += 16;
    }

    /// <summary>
    /// Identical to `LineBackoutEmplaceBack`. Copy and move construction both go through `kox`.
    /// </summary>
    internal static unsafe void LineBackoutEmplaceBackCopy(std.zz* backout, LayoutUtil.LayoutLine* value)
    {
        kox((LayoutUtil.LayoutLine*)*(int*)((byte*)backout + 4), value);
        *(int*)((byte*)backout + 4) += 16;
    }

    internal static unsafe LayoutUtil.LayoutLine* LineForwardConst(LayoutUtil.LayoutLine* arg)
    {
        return arg;
    }

    /// <summary>
    /// Same as `LineAllocatorConstruct`: the allocator is ignored and `kox` builds the element.
    /// </summary>
    internal static unsafe void LineAllocatorConstructCopy(std.zv* allocator, LayoutUtil.LayoutLine* ptr, LayoutUtil.LayoutLine* value)
    {
        kox(ptr, value);
    }

    internal static unsafe LayoutUtil.LayoutLine* LineForwardRef(LayoutUtil.LayoutLine* arg)
    {
        return arg;
    }

    internal static unsafe void LineAllocatorConstructMove(std.zv* allocator, LayoutUtil.LayoutLine* ptr, LayoutUtil.LayoutLine* value)
    {
        kox(ptr, value);
    }

    /// <summary>
    /// Stores the flag as a single byte at offset 105 of the field object.
    /// </summary>
    internal static unsafe void EditFieldSetOn(EditField* field, [MarshalAs(UnmanagedType.U1)] bool on)
    {
        *(bool*)((byte*)field + 105) = on;
    }

    /// <summary>
    /// Accepts only action codes 5 and 6. Subtracting 5 and comparing unsigned turns the range test
    /// into one check: code 4 becomes 0xFFFFFFFF, which is greater than 1, so it is rejected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EditScrollPane1LineAcceptsAction(EditScrollPane1Line* pane, Action* action)
    {
        bool accepted;
        Action.CodeEnu code = hzb(action);
        int result;
        if ((uint)((int)code - 5) > 1u)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        accepted = result != 0;
        return accepted;
    }

    /// <summary>
    /// Builds one display element per layout symbol held by the pane and hands each to `isv`
    /// together with `dll`. A null `dll` skips everything.
    /// </summary>
    internal static unsafe void EditScrollPane1LineFillLayoutLine(EditScrollPane1Line* pane, DispLayoutLine* dll)
    {
        if (dll != null)
        {
            ushort index;
            DispLayoutElem* memory;
            DispLayoutElem* element;
            ushort count;
            // The pane's symbol vector lives at offset 32. Its element count is (last − first) /
            // 8, and this count is kept in a ushort.
            std.aaa* symbols = (std.aaa*)((byte*)pane + 32);
            count = (ushort)((*(int*)((byte*)symbols + 4) - *(int*)symbols) >> 3);
            index = 0;
            if (0u < count)
            {
                do
                {
                    // Each element gets a 40-byte block. Construction runs inside try/finally so
                    // the block can be reclaimed if `isn` throws.
                    memory = (DispLayoutElem*)@new(40u);
                    bool constructed = false;
                    try
                    {
                        if (memory != null)
                        {
                            // Each symbol is 8 bytes. `isn` receives the 32-bit value at offset 0
                            // and the single bytes at offsets 4 and 5, widened to ushort.
                            LayoutUtil.LayoutSymbol* symbol = (LayoutUtil.LayoutSymbol*)(index * 8 + *(int*)symbols);
                            element = isn(memory, (uint)*(int*)symbol, (ushort)*((byte*)symbol + 4), (ushort)*((byte*)symbol + 5), false);
                        }
                        else
                        {
                            element = null;
                        }
                        constructed = true;
                    }
                    finally
                    {
                        // `constructed` is still false only if `isn` threw, so the raw block is
                        // freed before the exception propagates.
                        if (!constructed)
                        {
                            delete((void*)memory, 40u);
                        }
                    }
                    // Reached after successful construction. If `@new` returned null, `element` is
                    // null here and that null is what `isv` receives.
                    isv(dll, element);
                    index = (ushort)(index + 1u);
                } while ((uint)index < (uint)count);
            }
        }
    }

    /// <summary>
    /// Indexes 8-byte symbols from the first pointer with no bounds check; `position` must be below
    /// `SymbolVectorSize`.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutSymbol* SymbolVectorAt(std.aaa* vector, uint position)
    {
        return (LayoutUtil.LayoutSymbol*)((int)(position * 8u) + *(int*)vector);
    }

    /// <summary>
    /// Size is (last − first) / 8. For example, 24 bytes in use means 3 symbols.
    /// </summary>
    internal static unsafe uint SymbolVectorSize(std.aaa* vector)
    {
        return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) >> 3);
    }

    /// <summary>
    /// Runs `kpb` on every symbol, then sets last back to first. Size becomes 0 while the storage
    /// and capacity are kept.
    /// </summary>
    internal static unsafe void SymbolVectorClear(std.aaa* vector)
    {
        LayoutUtil.LayoutSymbol* current;
        LayoutUtil.LayoutSymbol* last = (LayoutUtil.LayoutSymbol*)*(int*)((byte*)vector + 4);
        current = (LayoutUtil.LayoutSymbol*)*(int*)vector;
        if (current != last)
        {
            do
            {
                kpb(current);
                current = (LayoutUtil.LayoutSymbol*)((byte*)current + 8);
            } while (current != last);
        }
        *(int*)((byte*)vector + 4) = *(int*)vector;
    }

    /// <summary>
    /// Appending, including any growth, is delegated to `jvh`.
    /// </summary>
    internal static unsafe void SymbolVectorPushBack(std.aaa* vector, LayoutUtil.LayoutSymbol* value)
    {
        jvh(vector, value);
    }

    /// <summary>
    /// Teardown is delegated to `jvs`.
    /// </summary>
    internal static unsafe void SymbolVectorDestruct(std.aaa* vector)
    {
        jvs(vector);
    }

    /// <summary>
    /// Zeroes first, last and end, giving an empty vector with no storage.
    /// </summary>
    internal static unsafe std.aaa* SymbolVectorConstruct(std.aaa* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    /// <summary>
    /// The allocator has no stored state to copy, so `other` is ignored and the target is returned
    /// as-is.
    /// </summary>
    internal static unsafe std.aac* SymbolAllocatorCopyConstruct(std.aac* allocator, std.aac* other)
    {
        return allocator;
    }

    internal static unsafe LayoutUtil.LayoutSymbol** SymbolValLast(std.aad* value)
    {
        return (LayoutUtil.LayoutSymbol**)((byte*)value + 4);
    }

    internal static unsafe LayoutUtil.LayoutSymbol** SymbolValLastConst(std.aad* value)
    {
        return (LayoutUtil.LayoutSymbol**)((byte*)value + 4);
    }

    internal static unsafe LayoutUtil.LayoutSymbol** SymbolValFirst(std.aad* value)
    {
        return (LayoutUtil.LayoutSymbol**)value;
    }

    internal static unsafe LayoutUtil.LayoutSymbol** SymbolValFirstConst(std.aad* value)
    {
        return (LayoutUtil.LayoutSymbol**)value;
    }

    internal static unsafe std.aac* SymbolValGetAllocator(std.aad* value)
    {
        return (std.aac*)value;
    }

    internal static unsafe std.aac* SymbolValGetAllocatorConst(std.aad* value)
    {
        return (std.aac*)value;
    }

    internal static unsafe void SymbolValDestruct(std.aad* value)
    {
    }

    /// <summary>
    /// Zero-initialises the inner value to the empty three-pointer state.
    /// </summary>
    internal static unsafe std.aad* SymbolValConstruct(std.aad* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)((byte*)value + 8) = 0;
        return value;
    }

    internal static unsafe void SymbolVectorOrphanRange(std.aaa* vector, LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last)
    {
    }

    /// <summary>
    /// Acquires fresh storage for exactly `newCapacity` symbols. The vector is reset to empty
    /// first, so on the zero-capacity return it is left valid and storage-free.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SymbolVectorBuy(std.aaa* vector, uint newCapacity)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        // Zero capacity allocates nothing and reports false.
        if (newCapacity == 0u)
        {
            return false;
        }
        // Counts above 536870911 (uint.MaxValue / 8) trigger `jvz` before any allocation is
        // attempted.
        if (newCapacity > 536870911u)
        {
            jvz();
        }
        // After allocation, first and last both point at the block, and end is block + newCapacity
        // × 8. For example, capacity 4 at 0x2000 sets end to 0x2020.
        LayoutUtil.LayoutSymbol* block = SymbolAllocate((std.aac*)vector, newCapacity);
        *(int*)vector = (int)block;
        *(int*)((byte*)vector + 4) = (int)block;
        *(int*)((byte*)vector + 8) = (int)newCapacity * 8 + (int)block;
        return true;
    }

    /// <summary>
    /// Runs `kpb` on each 8-byte symbol in [first, last); an empty range does nothing.
    /// </summary>
    internal static unsafe void SymbolVectorDestroyRange(std.aaa* vector, LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last)
    {
        LayoutUtil.LayoutSymbol* current = first;
        if (first != last)
        {
            do
            {
                kpb(current);
                current = (LayoutUtil.LayoutSymbol*)((byte*)current + 8);
            } while (current != last);
        }
    }

    /// <summary>
    /// True while end (offset 8) differs from last (offset 4), meaning a slot is free for in-place
    /// construction.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SymbolVectorHasUnusedCapacity(std.aaa* vector)
    {
        int result;
        if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 4))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    internal static unsafe std.aac* SymbolPairGetAllocator(std.aae* pair)
    {
        return (std.aac*)pair;
    }

    internal static unsafe std.aac* SymbolPairGetAllocatorConst(std.aae* pair)
    {
        return (std.aac*)pair;
    }

    internal static unsafe LayoutUtil.LayoutSymbol** SymbolValEnd(std.aad* value)
    {
        return (LayoutUtil.LayoutSymbol**)((byte*)value + 8);
    }

    internal static unsafe LayoutUtil.LayoutSymbol** SymbolValEndConst(std.aad* value)
    {
        return (LayoutUtil.LayoutSymbol**)((byte*)value + 8);
    }

    internal static unsafe std.aaf* SymbolValAsScaryVal(std.aad* value)
    {
        return (std.aaf*)value;
    }

    internal static unsafe std.aaf* SymbolValAsScaryValConst(std.aad* value)
    {
        return (std.aaf*)value;
    }

    /// <summary>
    /// Capacity is (end − first) / 8. For example, 0x40 bytes of storage holds 8 symbols.
    /// </summary>
    internal static unsafe uint SymbolVectorCapacity(std.aaa* vector)
    {
        return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 3);
    }

    /// <summary>
    /// 536870911 is uint.MaxValue / 8, the largest symbol count whose byte size fits in 32 bits.
    /// </summary>
    internal static unsafe uint SymbolVectorMaxSize(std.aaa* vector)
    {
        return 536870911u;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolAllocate(std.aac* allocator, uint count)
    {
        uint size = count << 3;
        if (count > 536870911u)
        {
            size = uint.MaxValue;
        }
        void* block;
        if (size >= 4096u)
        {
            block = cwx(size);
        }
        else if (size != 0u)
        {
            block = (void*)@new(size);
        }
        else
        {
            block = null;
        }
        return (LayoutUtil.LayoutSymbol*)block;
    }

    internal static unsafe std.aaf* SymbolPairGetVal(std.aae* pair)
    {
        return (std.aaf*)pair;
    }

    internal static unsafe std.aaf* SymbolPairGetValConst(std.aae* pair)
    {
        return (std.aaf*)pair;
    }

    internal static unsafe uint SymbolAllocatorMaxSize(std.aac* allocator)
    {
        return 536870911u;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolForward(LayoutUtil.LayoutSymbol* arg)
    {
        return arg;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolUnfancy(LayoutUtil.LayoutSymbol* ptr)
    {
        return ptr;
    }

    /// <summary>
    /// The allocator argument is ignored; only the three pointers are zeroed.
    /// </summary>
    internal static unsafe std.aad* SymbolValConstructWithAllocator(std.aad* value, std.aac* allocator)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)((byte*)value + 8) = 0;
        return value;
    }

    /// <summary>
    /// Relocates [first, last) to dest via `jwx`, passing the vector address as the allocator, and
    /// returns its result.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutSymbol* SymbolVectorUmove(std.aaa* vector, LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last, LayoutUtil.LayoutSymbol* dest)
    {
        return jwx(first, last, dest, (std.aac*)vector);
    }

    internal static unsafe std.aae* SymbolPairConstruct(std.aae* pair, std._Zero_then_variadic_args_t tag)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        *(int*)((byte*)pair + 8) = 0;
        return pair;
    }

    internal static unsafe void SymbolDestroyRange(LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last, std.aac* allocator)
    {
        LayoutUtil.LayoutSymbol* current = first;
        if (first != last)
        {
            do
            {
                kpb(current);
                current = (LayoutUtil.LayoutSymbol*)((byte*)current + 8);
            } while (current != last);
        }
    }

    internal static unsafe std.aaf* SymbolScaryValConstruct(std.aaf* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)((byte*)value + 8) = 0;
        return value;
    }

    /// <summary>
    /// Same 1.5× growth rule as for lines, with the 8-byte limit. Capacity 4 gives 6; a request for
    /// 9 yields 9.
    /// </summary>
    internal static unsafe uint SymbolVectorCalculateGrowth(std.aaa* vector, uint newSize)
    {
        uint capacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 3);
        uint geometric;
        uint half = capacity >> 1;
        if (capacity > 536870911u - half)
        {
            return newSize;
        }
        geometric = half + capacity;
        uint result;
        if (geometric >= newSize)
        {
            result = geometric;
        }
        else
        {
            result = newSize;
        }
        return result;
    }

    /// <summary>
    /// Uses `jxa` and discards the result.
    /// </summary>
    internal static unsafe void SymbolVectorUmoveIfNoexcept(std.aaa* vector, LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last, LayoutUtil.LayoutSymbol* dest)
    {
        jxa(first, last, dest, (std.aac*)vector);
    }

    /// <summary>
    /// Also uses `jxa`, the same routine as the move variants, and returns the end pointer it
    /// produces.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutSymbol* SymbolVectorUcopy(std.aaa* vector, LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last, LayoutUtil.LayoutSymbol* dest)
    {
        return jxa(first, last, dest, (std.aac*)vector);
    }

    internal static unsafe std.aac* SymbolAllocatorSelect(std.aac* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// The tag parameter only selects this overload; the behaviour matches
    /// `SymbolVectorUmoveIfNoexcept`.
    /// </summary>
    internal static unsafe void SymbolVectorUmoveTagged(std.aaa* vector, LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last, LayoutUtil.LayoutSymbol* dest, std.cg tag)
    {
        jxa(first, last, dest, (std.aac*)vector);
    }

    internal static unsafe std.aac* SymbolAllocatorForward(std.aac* arg)
    {
        return arg;
    }

    /// <summary>
    /// The tag and allocator only select this overload; the pair is zeroed to empty.
    /// </summary>
    internal static unsafe std.aae* SymbolPairConstructWithAllocator(std.aae* pair, std._One_then_variadic_args_t tag, std.aac* allocator)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        *(int*)((byte*)pair + 8) = 0;
        return pair;
    }

    /// <summary>
    /// Reads the two stored addresses and divides their byte difference by 8. For example, 0x2018 −
    /// 0x2000 gives 3.
    /// </summary>
    internal static unsafe int SymbolDistance(LayoutUtil.LayoutSymbol** first, LayoutUtil.LayoutSymbol** last)
    {
        return (*(int*)last - *(int*)first) >> 3;
    }

    /// <summary>
    /// Advances the `first` parameter directly while calling `kpb` on each symbol.
    /// </summary>
    internal static unsafe void SymbolDestroyRangeTagged(LayoutUtil.LayoutSymbol* first, LayoutUtil.LayoutSymbol* last, std.aac* allocator, std.gs tag)
    {
        if (first != last)
        {
            do
            {
                kpb(first);
                first = (LayoutUtil.LayoutSymbol*)((byte*)first + 8);
            } while (first != last);
        }
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolPointerIdentity(LayoutUtil.LayoutSymbol* ptr)
    {
        return ptr;
    }

    internal static unsafe int SymbolDistanceTagged(LayoutUtil.LayoutSymbol** first, LayoutUtil.LayoutSymbol** last, std.random_access_iterator_tag tag)
    {
        return (*(int*)last - *(int*)first) >> 3;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolUnwrapIterator(LayoutUtil.LayoutSymbol* source, int unused)
    {
        return source;
    }

    internal static unsafe void SymbolSeekIterator(LayoutUtil.LayoutSymbol** iterator, LayoutUtil.LayoutSymbol* unwrapped)
    {
        *(int*)iterator = (int)unwrapped;
    }

    /// <summary>
    /// Destroys a single symbol with `kpb`; the allocator is not used.
    /// </summary>
    internal static unsafe void SymbolAllocatorDestroy(std.aac* allocator, LayoutUtil.LayoutSymbol* ptr)
    {
        kpb(ptr);
    }

    /// <summary>
    /// Runs `kpb`. When bit 0 of `flags` is set, it also frees the 8-byte block; the returned
    /// pointer is then dangling.
    /// </summary>
    internal static unsafe void* SymbolScalarDeletingDestructor(LayoutUtil.LayoutSymbol* symbol, uint flags)
    {
        kpb(symbol);
        if ((flags & 1u) != 0u)
        {
            delete((void*)symbol, 8u);
        }
        return (void*)symbol;
    }

    /// <summary>
    /// Commits the guard by setting first equal to last, so the guard's destruct step destroys
    /// nothing. Returns the end of the constructed run.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutSymbol* SymbolBackoutRelease(std.aag* backout)
    {
        int last = *(int*)((byte*)backout + 4);
        *(int*)backout = last;
        return (LayoutUtil.LayoutSymbol*)last;
    }

    /// <summary>
    /// Destroys symbols built since the guard was created, undoing partial work if it was not
    /// released.
    /// </summary>
    internal static unsafe void SymbolBackoutDestruct(std.aag* backout)
    {
        LayoutUtil.LayoutSymbol* current;
        LayoutUtil.LayoutSymbol* last = (LayoutUtil.LayoutSymbol*)*(int*)((byte*)backout + 4);
        current = (LayoutUtil.LayoutSymbol*)*(int*)backout;
        if (current != last)
        {
            do
            {
                kpb(current);
                current = (LayoutUtil.LayoutSymbol*)((byte*)current + 8);
            } while (current != last);
        }
    }

    /// <summary>
    /// Both range pointers start at `dest`, leaving the guard empty. Offset 8 stores the allocator
    /// pointer.
    /// </summary>
    internal static unsafe std.aag* SymbolBackoutConstruct(std.aag* backout, LayoutUtil.LayoutSymbol* dest, std.aac* allocator)
    {
        *(int*)backout = (int)dest;
        *(int*)((byte*)backout + 4) = (int)dest;
        *(int*)((byte*)backout + 8) = (int)allocator;
        return backout;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolForwardValue(LayoutUtil.LayoutSymbol* arg)
    {
        return arg;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolForwardConst(LayoutUtil.LayoutSymbol* arg)
    {
        return arg;
    }

    internal static unsafe LayoutUtil.LayoutSymbol* SymbolForwardRef(LayoutUtil.LayoutSymbol* arg)
    {
        return arg;
    }

    /// <summary>
    /// Rebuilds the entry's menu list from `allMenus`, keeping only menus whose bit is clear in
    /// both the entry's own mask and `excludeList`.
    /// </summary>
    internal static unsafe void EntryFilterMenus(Entry* entry, std.wt* allMenus, uint excludeList)
    {
        int first;
        byte index;
        int offset;
        // The entry's menu vector is at offset 8. Setting last to first empties it while keeping
        // capacity, so the result never mixes with earlier contents.
        std.wt* menus = (std.wt*)((byte*)entry + 8);
        *(int*)((byte*)menus + 4) = *(int*)menus;
        index = 0;
        first = *(int*)allMenus;
        // The size of `allMenus` is (last − first) / 4, one 4-byte pointer per menu. An empty
        // source leaves the entry's list empty.
        if (0u < (uint)((*(int*)((byte*)allMenus + 4) - first) >> 2))
        {
            uint bit;
            Menu** menu;
            Entry* mask = (Entry*)((byte*)entry + 32);
            do
            {
                offset = index * 4;
                menu = (Menu**)(offset + first);
                // Each menu maps to one bit, 1 << `kuo`(menu). For example, a value of 2 gives bit
                // 0b100.
                bit = 1u << (int)kuo(*menu);
                // The entry's mask at offset 32 and `excludeList` are combined. With mask 0b010
                // and exclude 0b100, a menu whose bit is 0b001 is kept, and one whose bit is 0b010
                // or 0b100 is dropped.
                if ((uint)((*(int*)mask | (int)excludeList) & (int)bit) == 0u)
                {
                    ijy((std.wt*)((byte*)entry + 8), (Menu**)(*(int*)allMenus + offset));
                }
                index = (byte)(index + 1u);
                // The source's first pointer is re-read on every pass, both for the loop test and
                // for the next element.
                first = *(int*)allMenus;
            } while (index < (uint)((*(int*)((byte*)allMenus + 4) - first) >> 2));
        }
    }

    /// <summary>
    /// Passes the reference entry's field vector (offset 20) to `jyi` with this entry. A null
    /// reference changes nothing.
    /// </summary>
    internal static unsafe void EntryCopyFields(Entry* entry, Entry* refEntry)
    {
        if (refEntry != null)
        {
            jyi(entry, (std.wx*)((byte*)refEntry + 20));
        }
    }

    /// <summary>
    /// Fields are stored at offset 20 of the entry, menus at offset 8, and the mask at offset 32.
    /// </summary>
    internal static unsafe std.wx* EntryGetFields(Entry* entry)
    {
        return (std.wx*)((byte*)entry + 20);
    }

    internal static unsafe std.wx* EntryGetFieldsConst(Entry* entry)
    {
        return (std.wx*)((byte*)entry + 20);
    }

    internal static unsafe std.wt* EntryGetMenus(Entry* entry)
    {
        return (std.wt*)((byte*)entry + 8);
    }

    /// <summary>
    /// The entry's code is the 32-bit word at offset 0.
    /// </summary>
    internal static unsafe uint EntryGetCode(Entry* entry)
    {
        return (uint)(*(int*)entry);
    }

    /// <summary>
    /// Field iterators hold one raw address word, so comparison is a plain address comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FieldConstIteratorNotEqual(std.aaj* iterator, std.aaj* right)
    {
        return !(*(int*)iterator == *(int*)right);
    }

    /// <summary>
    /// Dereferencing returns the stored address as a pointer to the `Field*` slot.
    /// </summary>
    internal static unsafe Field** FieldIteratorDeref(std.aak* iterator)
    {
        return (Field**)*(int*)iterator;
    }

    internal static unsafe std.aak* FieldIteratorConstruct(std.aak* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Removes the last `Menu*` by stepping last back 4 bytes. There is no empty check, so the
    /// vector must hold at least one element.
    /// </summary>
    internal static unsafe void MenuVectorPopBack(std.wt* vector)
    {
        *(int*)((byte*)vector + 4) += -4;
    }

    internal static unsafe std.aak* FieldVectorEnd(std.wx* vector, std.aak* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }

    internal static unsafe std.aak* FieldVectorBegin(std.wx* vector, std.aak* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Elements are plain `Field*` pointers, so clearing only resets last to first; no per-element
    /// destroy step runs here.
    /// </summary>
    internal static unsafe void FieldVectorClear(std.wx* vector)
    {
        *(int*)((byte*)vector + 4) = *(int*)vector;
    }

    /// <summary>
    /// Appending, including any growth, is delegated to `jys`.
    /// </summary>
    internal static unsafe void FieldVectorPushBack(std.wx* vector, Field** value)
    {
        jys(vector, value);
    }

    /// <summary>
    /// Teardown is delegated to `jzd`.
    /// </summary>
    internal static unsafe void FieldVectorDestruct(std.wx* vector)
    {
        jzd(vector);
    }

    /// <summary>
    /// Zeroes first, last and end, giving an empty field vector with no storage.
    /// </summary>
    internal static unsafe std.wx* FieldVectorConstruct(std.wx* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FieldConstIteratorEqual(std.aaj* iterator, std.aaj* right)
    {
        return *(int*)iterator == *(int*)right;
    }

    internal static unsafe Field** FieldConstIteratorDeref(std.aaj* iterator)
    {
        return (Field**)*(int*)iterator;
    }

    internal static unsafe std.aaj* FieldConstIteratorConstruct(std.aaj* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Moves to the next slot by adding 4 bytes, the size of one `Field*`.
    /// </summary>
    internal static unsafe std.aak* FieldIteratorIncrement(std.aak* iterator)
    {
        *(int*)iterator = *(int*)iterator + 4;
        return iterator;
    }

    /// <summary>
    /// The container argument is ignored; only the position is stored.
    /// </summary>
    internal static unsafe std.aak* FieldIteratorConstruct(std.aak* iterator, Field** position, std._Container_base0* container)
    {
        *(int*)iterator = (int)position;
        return iterator;
    }

    internal static unsafe Field*** FieldValLast(std.xc* value)
    {
        return (Field***)((byte*)value + 4);
    }

    internal static unsafe std.aal* FieldValGetAllocator(std.xc* value)
    {
        return (std.aal*)value;
    }

    internal static unsafe void FieldValDestruct(std.xc* value)
    {
    }

    internal static unsafe std.xc* FieldValConstruct(std.xc* value)
    {
        *(int*)value = 0;
        *(int*)((byte*)value + 4) = 0;
        *(int*)((byte*)value + 8) = 0;
        return value;
    }

    /// <summary>
    /// No-op, because no iterator tracking exists for these vectors.
    /// </summary>
    internal static unsafe void FieldVectorOrphanRange(std.wx* vector, Field** first, Field** last)
    {
    }

    /// <summary>
    /// No-op: the pointer elements need no destruction here.
    /// </summary>
    internal static unsafe void FieldVectorDestroyRange(std.wx* vector, Field** first, Field** last)
    {
    }

    /// <summary>
    /// True while end of storage differs from last, meaning another pointer fits without growth.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FieldVectorHasUnusedCapacity(std.wx* vector)
    {
        int result;
        if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 4))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    internal static unsafe std.aal* FieldPairGetAllocator(std.xj* pair)
    {
        return (std.aal*)pair;
    }

    /// <summary>
    /// No compatibility check is performed; any two iterators are accepted.
    /// </summary>
    internal static unsafe void FieldConstIteratorCompat(std.aaj* iterator, std.aaj* right)
    {
    }

    /// <summary>
    /// Steps the const iterator by one 4-byte pointer slot.
    /// </summary>
    internal static unsafe std.aaj* FieldConstIteratorIncrement(std.aaj* iterator)
    {
        *(int*)iterator = *(int*)iterator + 4;
        return iterator;
    }

    internal static unsafe std.aaj* FieldConstIteratorConstruct(std.aaj* iterator, Field** position, std._Container_base0* container)
    {
        *(int*)iterator = (int)position;
        return iterator;
    }

    /// <summary>
    /// The end-of-storage slot is at offset 8 of the inner value.
    /// </summary>
    internal static unsafe Field*** FieldValEnd(std.xc* value)
    {
        return (Field***)((byte*)value + 8);
    }

    internal static unsafe Field*** FieldValEndConst(std.xc* value)
    {
        return (Field***)((byte*)value + 8);
    }
}
