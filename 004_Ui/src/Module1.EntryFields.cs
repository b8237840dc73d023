/*
 * Works on native records through raw byte offsets. It handles three-word buffer headers (start,
 * end of used items, end of capacity) for items of 28, 16, 24, 44 and 56 bytes, a 16-bit menu
 * exclusion mask with a change flag, entries that own a list of 56-byte fields, and event and
 * edit-property records. Headers start all zero, are sized by ffr, fft and ffv or grown by fiw,
 * are moved by copying the three words and zeroing the source, and are emptied by fit. Setters
 * such as fhn, fif and fla raise a change flag only when the stored value differs; fiq reads the
 * combined flags and fir clears them. Addresses are kept in 4-byte int slots.
 */
using System.Runtime.InteropServices;
using TmAam;
using std;

internal partial class Module1
{
    /// <summary>
    /// Moves one 12-byte header into another: the three words are copied to a and then cleared in
    /// _Right, so only a still refers to the buffer; a's previous words are overwritten, not
    /// released here.
    /// </summary>
    internal unsafe static cm* mwj(cm* a, cm* _Right)
    {
        *(int*)a = *(int*)_Right;
        *(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return a;
    }

    /// <summary>
    /// Same three-word move as mwj, for cq headers.
    /// </summary>
    internal unsafe static cq* mwk(cq* a, cq* _Right)
    {
        *(int*)a = *(int*)_Right;
        *(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return a;
    }

    /// <summary>
    /// Same three-word move for cl headers; returns a so calls can be chained.
    /// </summary>
    internal unsafe static cl* mwl(cl* a, cl* _Right)
    {
        *(int*)a = *(int*)_Right;
        *(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return a;
    }

    /// <summary>
    /// Returns the fixed limit of 97612893 items of 44 bytes, the largest count whose byte size
    /// (97612893 × 44 = 4294967292) still fits in 32 bits.
    /// </summary>
    internal unsafe static uint ffm(qe* A_0)
    {
        return 97612893u;
    }

    /// <summary>
    /// Gives the cu record's address as a qe pointer, the form taken by fgb and the other helpers
    /// with a qe parameter.
    /// </summary>
    internal unsafe static qe* mwd(cu* a)
    {
        return (qe*)(a);
    }

    /// <summary>
    /// Forwards the DKBMC range and destination to fgb, passing a's own address as the qe argument.
    /// </summary>
    internal unsafe static void ffn(ck* a, DKBMC* _First, DKBMC* _Last, DKBMC* _Dest, cg __unnamed003)
    {
        fgb(_First, _Last, _Dest, (qe*)(a));
    }

    /// <summary>
    /// Returns a as given; _Al does not affect the result. ffp and ffq do the same for their types.
    /// </summary>
    internal unsafe static oz* ffo(oz* a, oz* _Al)
    {
        return a;
    }

    internal unsafe static qb* ffp(qb* a, qb* _Al)
    {
        return a;
    }

    internal unsafe static ot* ffq(ot* a, ot* _Al)
    {
        return a;
    }

    /// <summary>
    /// Sets up an empty EntryC buffer header and, for a nonzero capacity, allocates room for
    /// _Newcapacity items of 28 bytes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ffr(cm* a, uint _Newcapacity)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        // A zero capacity leaves the header all zero and reports false, so no allocation happens.
        if (_Newcapacity == 0U)
        {
            return false;
        }
        // 153391689 is the largest count whose size in bytes (153391689 × 28 = 4294967292) fits in
        // 32 bits; larger requests go to eox first.
        if (_Newcapacity > 153391689u)
        {
            eox();
        }
        // Start and used end both point at the new block, so the buffer holds zero items, and the
        // capacity end lies 28 bytes per slot beyond. Example: capacity 3 at address 1000 gives a
        // capacity end of 1084.
        EntryC* ptr = eqj((oz*)(a), _Newcapacity);
        *(int*)(a) = (int)ptr;
        *(int*)((byte*)a + 4) = (int)ptr;
        *(int*)((byte*)a + 8) = (int)((long)_Newcapacity * 28L + (long)ptr);
        return true;
    }

    /// <summary>
    /// Move-assigns the EntryC header: _Right's three words go to a and _Right is left empty.
    /// </summary>
    internal unsafe static void ffs(cm* a, cm* _Right, cg __unnamed001)
    {
        *(int*)(a) = *(int*)(_Right);
        *(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
        *(int*)(_Right) = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    /// <summary>
    /// Allocates a header for 16-byte LedC items the same way as ffr. 268435455 × 16 = 4294967280
    /// is the largest size below 2^32, while 268435456 items would wrap to 0 bytes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fft(cq* a, uint _Newcapacity)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        if (_Newcapacity == 0U)
        {
            return false;
        }
        if (_Newcapacity > 268435455u)
        {
            fcd();
        }
        // Example: capacity 4 at address 2000 gives start and used end 2000 and a capacity end of
        // 2064.
        LedC* ptr = fcj((qb*)(a), _Newcapacity);
        *(int*)(a) = (int)ptr;
        *(int*)((byte*)a + 4) = (int)ptr;
        *(int*)((byte*)a + 8) = (int)((long)_Newcapacity * 16L + (long)ptr);
        return true;
    }

    internal unsafe static void ffu(cq* a, cq* _Right, cg __unnamed001)
    {
        *(int*)(a) = *(int*)(_Right);
        *(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
        *(int*)(_Right) = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    /// <summary>
    /// Allocates a header for 24-byte KeyC items like ffr. The cap 178956970 gives 4294967280
    /// bytes, and one more item would pass 2^32.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ffv(cl* a, uint _Newcapacity)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        if (_Newcapacity == 0U)
        {
            return false;
        }
        if (_Newcapacity > 178956970u)
        {
            eoc();
        }
        KeyC* ptr = epz((ot*)(a), _Newcapacity);
        *(int*)(a) = (int)ptr;
        *(int*)((byte*)a + 4) = (int)ptr;
        *(int*)((byte*)a + 8) = (int)((long)_Newcapacity * 24L + (long)ptr);
        return true;
    }

    internal unsafe static void ffw(cl* a, cl* _Right, cg __unnamed001)
    {
        *(int*)(a) = *(int*)(_Right);
        *(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
        *(int*)(_Right) = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    /// <summary>
    /// Gives the dp record's address as a qe pointer.
    /// </summary>
    internal unsafe static qe* mwe(dp* a)
    {
        return (qe*)(a);
    }

    internal unsafe static void ffx(cx* a, cx* _Right)
    {
    }

    internal unsafe static void ffy(cv* a, cv* _Right)
    {
    }

    internal unsafe static void ffz(cw* a, cw* _Right)
    {
    }

    /// <summary>
    /// Walks [_First, _Last) in 44-byte steps, calling ffc with 0 on each DKBMC, and makes no calls
    /// on an empty range. _Last must be reached exactly by those steps, or the loop never meets it.
    /// </summary>
    internal unsafe static void fga(DKBMC* _First, DKBMC* _Last, qe* _Al, gs __unnamed003)
    {
        if (_First != _Last)
        {
            do
            {
                ffc(_First, 0u);
                _First = (DKBMC*)((byte*)_First + 44);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Counts DKBMC items between two stored addresses by dividing the byte distance by 44; 132
    /// bytes gives 3.
    /// </summary>
    internal unsafe static int fgc(DKBMC** _First, DKBMC** _Last)
    {
        return (*(int*)_Last - *(int*)_First) / 44;
    }

    /// <summary>
    /// Converts an item count to a byte size for 44-byte items, saturating instead of wrapping.
    /// </summary>
    internal static uint fgd(uint _Count)
    {
        uint size = _Count * 44;
        uint result;
        // Counts above 97612893 would overflow the product, so the result becomes 4294967295
        // instead. Example: 2 gives 88, while 97612894 gives 4294967295.
        if (97612893u >= _Count)
        {
            result = size;
        }
        else
        {
            result = 4294967295u;
        }
        size = result;
        return size;
    }

    internal unsafe static oz* fge(oz* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Starts an empty header with all three words zero; the oz argument is not stored. fgj and fgn
    /// do the same for cv and cw.
    /// </summary>
    internal unsafe static cx* fgf(cx* a, oz* _Al)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal unsafe static cm* fgg(cm* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the EntryC range and destination to esd with a's address as the oz argument,
    /// returning esd's result. fgl and fgp do the same through fha and erz.
    /// </summary>
    internal unsafe static EntryC* fgh(cm* a, EntryC* _First, EntryC* _Last, EntryC* _Dest)
    {
        return esd(_First, _Last, _Dest, (oz*)(a));
    }

    internal unsafe static qb* fgi(qb* _Arg)
    {
        return _Arg;
    }

    internal unsafe static cv* fgj(cv* a, qb* _Al)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal unsafe static cq* fgk(cq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static LedC* fgl(cq* a, LedC* _First, LedC* _Last, LedC* _Dest)
    {
        return fha(_First, _Last, _Dest, (qb*)(a));
    }

    internal unsafe static ot* fgm(ot* _Arg)
    {
        return _Arg;
    }

    internal unsafe static cw* fgn(cw* a, ot* _Al)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal unsafe static cl* fgo(cl* _Arg)
    {
        return _Arg;
    }

    internal unsafe static KeyC* fgp(cl* a, KeyC* _First, KeyC* _Last, KeyC* _Dest)
    {
        return erz(_First, _Last, _Dest, (ot*)(a));
    }
    internal unsafe static DKBMC* fgq(DKBMC* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Same count as fgc; the iterator tag only selects this overload.
    /// </summary>
    internal unsafe static int fgr(DKBMC** _First, DKBMC** _Last, random_access_iterator_tag __unnamed002)
    {
        return (*(int*)_Last - *(int*)_First) / 44;
    }
    internal unsafe static DKBMC* fgs(DKBMC* _Src, int __unnamed001)
    {
        return _Src;
    }

    /// <summary>
    /// Writes the raw address back into the iterator slot.
    /// </summary>
    internal unsafe static void fgv(DKBMC** _It, DKBMC* _UIt)
    {
        *_It = _UIt;
    }
    
    internal unsafe static oz* fgw(oz* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds an empty ds header with all three words zero; _Val1 is not kept. fgz and fhc do the
    /// same for dq and dr.
    /// </summary>
    internal unsafe static ds* fgx(ds* a, _One_then_variadic_args_t __unnamed000, oz* _Val1)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal unsafe static qb* fgy(qb* _Arg)
    {
        return _Arg;
    }

    internal unsafe static dq* fgz(dq* a, _One_then_variadic_args_t __unnamed000, qb* _Val1)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Calls fhi with a _General_ptr_iterator_tag and an _Unused_parameter value alongside the LedC
    /// range, destination and qb argument, returning its result.
    /// </summary>
    internal unsafe static LedC* fha(LedC* _First, LedC* _Last, LedC* _Dest, qb* _Al)
    {
        _Unused_parameter _Unused;
        _General_ptr_iterator_tag t;
        return fhi(_First, _Last, _Dest, _Al, t, _Unused);
    }

    internal unsafe static ot* fhb(ot* _Arg)
    {
        return _Arg;
    }

    internal unsafe static dr* fhc(dr* a, _One_then_variadic_args_t __unnamed000, ot* _Val1)
    {
        *(int*)a = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Commits progress in a qg record: it copies the current position (+4) into the start (+0) and
    /// returns it, so a later fhe covers nothing built before this call.
    /// </summary>
    internal unsafe static DKBMC* fhd(qg* a)
    {
        DKBMC* ptr = (DKBMC*)(*(int*)((byte*)a + 4));
        *(int*)a = (int)ptr;
        return ptr;
    }

    /// <summary>
    /// Calls ffc with 0 on each 44-byte item from the start position up to the current position of
    /// the qg record; right after fhd the two match and nothing is visited.
    /// </summary>
    internal unsafe static void fhe(qg* a)
    {
        DKBMC* ptr = (DKBMC*)(*(int*)a);
        DKBMC* ptr2 = (DKBMC*)(*(int*)((byte*)a + 4));
        if (ptr != ptr2)
        {
            do
            {
                ffc(ptr, 0u);
                ptr = (DKBMC*)((byte*)ptr + 44);
            }
            while (ptr != ptr2);
        }
    }

    /// <summary>
    /// Sets up a qg record for building into _Dest: start and current both equal _Dest, and the qe
    /// pointer is kept at +8. Calls go fhf first, then fhg once per item, then fhd.
    /// </summary>
    internal unsafe static qg* fhf(qg* a, DKBMC* _Dest, qe* _Al_)
    {
        *(int*)a = (int)_Dest;
        *(int*)((byte*)a + 4) = (int)_Dest;
        *(int*)((byte*)a + 8) = (int)_Al_;
        return a;
    }

    /// <summary>
    /// Builds one DKBMC from c at the current position with mwi, then moves current 44 bytes on, so
    /// room at that address must already exist. Example: after starting at 3000, two calls leave
    /// current at 3088.
    /// </summary>
    internal unsafe static void fhg(qg* a, DKBMC* c)
    {
        mwi((DKBMC*)(*(int*)((byte*)a + 4)), c);
        *(int*)((byte*)a + 4) += 44;
    }

    /// <summary>
    /// Returns a unchanged as the tag pointer; the iterator arguments are not read.
    /// </summary>
    internal unsafe static _Trivially_copyable_ptr_iterator_tag* fhh(_Trivially_copyable_ptr_iterator_tag* a, LedC** A_0, LedC** A_1)
    {
        return (_Trivially_copyable_ptr_iterator_tag*)(a);
    }

    internal unsafe static LedC* fhk(LedC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Initializes a menu exclusion mask: the 16 bits at +0 are cleared and the change flag at +2
    /// is set, so a new mask starts out marked as changed.
    /// </summary>
    internal unsafe static EntryC.MenuExcludesC* fhm(EntryC.MenuExcludesC* a)
    {
        *(ushort*)a = 0;
        *(byte*)((byte*)a + 2) = 1;
        return a;
    }

    /// <summary>
    /// Sets bit index in the mask; 65535 means no index and is ignored. The flag at +2 is raised
    /// only when the bit was clear. Example: index 3 gives mask 8, so bits 0x0001 become 0x0009,
    /// and a second call with 3 changes nothing.
    /// </summary>
    internal unsafe static void fhn(EntryC.MenuExcludesC* a, ushort index)
    {
        if (index != 65535)
        {
            int mask = 1 << (int)index;
            ushort bits = *(ushort*)a;
            int num;
            if ((bits & mask) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if ((byte)num == 0)
            {
                *(ushort*)a = (ushort)(bits | mask);
                *(byte*)((byte*)a + 2) = 1;
            }
        }
    }

    /// <summary>
    /// Clears bit index. The XOR only runs when the bit is set, so here it always turns the bit off
    /// and raises the change flag.
    /// </summary>
    internal unsafe static void fho(EntryC.MenuExcludesC* a, ushort index)
    {
        if (index != 65535)
        {
            int mask = 1 << (int)index;
            ushort bits = *(ushort*)a;
            int num;
            if ((bits & mask) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if ((byte)num != 0)
            {
                *(ushort*)a = (ushort)(bits ^ mask);
                *(byte*)((byte*)a + 2) = 1;
            }
        }
    }

    /// <summary>
    /// Clears every bit, raising the change flag only if some bit was set.
    /// </summary>
    internal unsafe static void fhp(EntryC.MenuExcludesC* a)
    {
        if (*(ushort*)a != 0)
        {
            *(ushort*)a = 0;
            *(byte*)((byte*)a + 2) = 1;
        }
    }

    /// <summary>
    /// Tests bit index; 65535 always reads as not set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fhq(EntryC.MenuExcludesC* a, ushort index)
    {
        int num;
        if (index != 65535 && (1 << (int)index & *(ushort*)a) != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Reports the change flag at +2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fhr(EntryC.MenuExcludesC* a)
    {
        return *(byte*)((byte*)a + 2) != 0;
    }

    /// <summary>
    /// Lowers the change flag without touching the bits.
    /// </summary>
    internal unsafe static void fhs(EntryC.MenuExcludesC* a)
    {
        *(byte*)((byte*)a + 2) = 0;
    }

    internal unsafe static ushort fht(EntryC.MenuExcludesC* a)
    {
        return *(ushort*)a;
    }

    /// <summary>
    /// Replaces all bits directly; the change flag is left as it was, unlike fhn, fho and fhp. fhv
    /// likewise zeroes the bits without raising it.
    /// </summary>
    internal unsafe static void fhu(EntryC.MenuExcludesC* a, ushort value)
    {
        *(ushort*)a = value;
    }

    internal unsafe static void fhv(EntryC.MenuExcludesC* a)
    {
        *(short*)a = 0;
    }
    
    /// <summary>
    /// Appends a field to the entry's field list (the words at +0, +4 and +8) through fiw, marks
    /// the entry changed at +24, and returns the new field's index. Example: with two fields
    /// already held, the used span grows from 112 to 168 bytes, and 168 / 56 − 1 = 2 is returned.
    /// </summary>
    internal unsafe static ushort fhz(EntryC* a, FieldC* field)
    {
        *(byte*)((byte*)a + 24) = 1;
        fiw((pl*)(a), field);
        return (ushort)((*(int*)((byte*)a + 4) - *(int*)(a)) / 56L - 1);
    }

    /// <summary>
    /// Returns the number of 56-byte fields, which is the used byte span divided by 56.
    /// </summary>
    internal unsafe static ushort fia(EntryC* a)
    {
        return (ushort)((*(int*)((byte*)a + 4) - *(int*)(a)) / 56L);
    }

    /// <summary>
    /// Returns the field at index when index is below the count; 65535 or any index past the end
    /// yields fmw's result instead.
    /// </summary>
    internal unsafe static FieldC* fib(EntryC* a, ushort index)
    {
        if (index != 65535)
        {
            FieldC* ptr = (FieldC*)(*(int*)(a));
            if ((uint)index < (uint)((int)(*(int*)((byte*)a + 4) - (long)ptr) / 56L))
            {
                return (FieldC*)(index * 56 + (long)ptr);
            }
        }
        return fmw();
    }

    /// <summary>
    /// Same bounds-checked lookup as fib.
    /// </summary>
    internal unsafe static FieldC* mwm(EntryC* a, ushort index)
    {
        if (index != 65535)
        {
            FieldC* ptr = (FieldC*)(*(int*)(a));
            if ((uint)index < (uint)((int)(*(int*)((byte*)a + 4) - (long)ptr) / 56L))
            {
                return (FieldC*)(index * 56 + (long)ptr);
            }
        }
        return fmw();
    }

    /// <summary>
    /// Overwrites the field at index through fmh, marks the entry changed and returns true; an
    /// out-of-range index or 65535 writes nothing and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fic(EntryC* a, ushort index, FieldC* field)
    {
        if (index != 65535)
        {
            FieldC* ptr = (FieldC*)(*(int*)(a));
            if ((uint)index < (uint)((int)(*(int*)((byte*)a + 4) - (long)ptr) / 56L))
            {
                fmh((FieldC*)(index * 56 + (long)ptr), field);
                *(byte*)((byte*)a + 24) = 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stores data at +16 without touching the entry's change flag; fie reads it back.
    /// </summary>
    internal unsafe static void fid(EntryC* a, uint data)
    {
        *(int*)((byte*)a + 16) = (int)data;
    }

    internal unsafe static uint fie(EntryC* a)
    {
        return (uint)(*(int*)((byte*)a + 16));
    }

    /// <summary>
    /// Stores entryId at +20, raising the change flag at +24 only when the id differs.
    /// </summary>
    internal unsafe static void fif(EntryC* a, uint entryId)
    {
        if (*(int*)((byte*)a + 20) != (int)entryId)
        {
            *(byte*)((byte*)a + 24) = 1;
            *(int*)((byte*)a + 20) = (int)entryId;
        }
    }

    internal unsafe static uint fig(EntryC* a)
    {
        return (uint)(*(int*)((byte*)a + 20));
    }

    /// <summary>
    /// Adds index to the menu exclusion mask embedded at +12, so that mask's change flag lives at
    /// +14.
    /// </summary>
    internal unsafe static void fih(EntryC* a, ushort index)
    {
        fhn((EntryC.MenuExcludesC*)((byte*)a + 12), index);
    }

    internal unsafe static void fii(EntryC* a, ushort index)
    {
        fho((EntryC.MenuExcludesC*)((byte*)a + 12), index);
    }

    /// <summary>
    /// Same as fhp on the embedded mask: clears the bits at +12 and raises +14 only if some bit was
    /// set.
    /// </summary>
    internal unsafe static void fij(EntryC* a)
    {
        if (*(ushort*)((byte*)a + 12) != 0)
        {
            *(ushort*)((byte*)a + 12) = 0;
            *(byte*)((byte*)a + 12 + 2) = 1;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fik(EntryC* a, ushort index)
    {
        int num;
        if (index != 65535 && (1 << (int)index & *(ushort*)((byte*)a + 12)) != 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Resets the entry: the fields are emptied with fit, and the mask bits and data are zeroed
    /// without raising any flag.
    /// </summary>
    internal unsafe static void fip(EntryC* a)
    {
        fit((pl*)(a));
        *(ushort*)((byte*)a + 12) = 0;
        *(uint*)((byte*)a + 16) = 0u;
        // The entry is marked changed only when entryId was not already -1.
        if (*(int*)((byte*)a + 20) != -1)
        {
            *(byte*)((byte*)a + 24) = 1;
            *(int*)((byte*)a + 20) = -1;
        }
    }

    /// <summary>
    /// Reports whether anything in the entry changed: its own flag at +24, then the mask flag at
    /// +14, then each field's fmy, stopping at the first one that is true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fiq(EntryC* a)
    {
        if (*(byte*)((byte*)a + 24) != 0)
        {
            return true;
        }
        if (*(byte*)((byte*)a + 14) != 0)
        {
            return true;
        }
        ushort index = 0;
        while ((uint)index < (uint)((*(int*)((byte*)a + 4) - *(int*)(a)) / 56))
        {
            if (fmy((FieldC*)(index * 56 + *(int*)(a))))
            {
                return true;
            }
            index++;
        }
        return false;
    }

    /// <summary>
    /// Counterpart of fiq: clears the entry and mask flags, then calls fmz on each field, reading
    /// the count again on every pass.
    /// </summary>
    internal unsafe static void fir(EntryC* a)
    {
        *(byte*)((byte*)a + 24) = 0;
        *(byte*)((byte*)a + 14) = 0;
        ushort index = 0;
        if ((uint)index < (uint)((*(int*)((byte*)a + 4) - *(int*)(a)) / 56))
        {
            do
            {
                fmz((FieldC*)(index * 56 + *(int*)(a)));
                index++;
            }
            while ((uint)index < (uint)((*(int*)((byte*)a + 4) - *(int*)(a)) / 56));
        }
    }

    /// <summary>
    /// Returns the field at pos with no bounds check, so pos must be below the count. Example: pos
    /// 2 gives start + 112. mwn is identical.
    /// </summary>
    internal unsafe static FieldC* fis(pl* a, uint pos)
    {
        return (FieldC*)((int)(pos * 56u) + *(int*)(a));
    }

    internal unsafe static FieldC* mwn(pl* a, uint pos)
    {
        return (FieldC*)((int)(pos * 56u) + *(int*)(a));
    }

    /// <summary>
    /// Calls fmg on each field from start to used end, then sets used end back to start; the
    /// capacity and the block itself stay in place.
    /// </summary>
    internal unsafe static void fit(pl* a)
    {
        FieldC* ptr = (FieldC*)(*(int*)(a));
        FieldC* ptr2 = (FieldC*)(*(int*)((byte*)a + 4));
        if (ptr != ptr2)
        {
            do
            {
                fmg(ptr);
                ptr = (FieldC*)((byte*)ptr + 56);
            }
            while (ptr != ptr2);
        }
        *(int*)((byte*)a + 4) = *(int*)(a);
    }

    /// <summary>
    /// Grows capacity only when newcapacity exceeds the current capacity (capacity end minus start,
    /// divided by 56); a smaller or equal request does nothing.
    /// </summary>
    internal unsafe static void fiu(pl* a, uint newcapacity)
    {
        if (newcapacity > (uint)((*(int*)((byte*)a + 8) - *(int*)(a)) / 56L))
        {
            // 76695844 × 56 = 4294967264 is the largest 56-byte size below 2^32; larger requests
            // go to etr before fjb.
            if (newcapacity > 76695844u)
            {
                etr();
            }
            fjb(a, newcapacity);
        }
    }

    internal unsafe static void fiv(pl* a, FieldC* val)
    {
        fiw(a, val);
    }

    /// <summary>
    /// Appends a copy of c. When spare room remains, fmf builds it at the used end, which then
    /// moves 56 bytes on; a full buffer hands the append to fjh with the old used end.
    /// </summary>
    internal unsafe static void fiw(pl* a, FieldC* c)
    {
        uint last = (uint)(*(int*)((byte*)a + 4));
        int num;
        if (*(int*)((byte*)a + 8) == (int)last)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        if ((byte)num != 0)
        {
            fmf((FieldC*)last, c);
            *(int*)((byte*)a + 4) += 56;
        }
        else
        {
            fjh(a, last, c);
        }
    }

    /// <summary>
    /// Builds c at the used end with no capacity check, so the caller must first make sure a free
    /// slot exists, as fja reports.
    /// </summary>
    internal unsafe static void fix(pl* a, FieldC* c)
    {
        fmf((FieldC*)(*(int*)((byte*)a + 4)), c);
        *(int*)((byte*)a + 4) += 56;
    }

    internal unsafe static pl* etd(pl* a)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal unsafe static pp* fiy(pp* a)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    internal unsafe static void fiz(pl* a, FieldC* A_0, FieldC* A_1)
    {
    }

    /// <summary>
    /// True when used end and capacity end differ, meaning at least one free slot remains.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fja(pl* a)
    {
        int num;
        if (*(int*)((byte*)a + 8) == *(int*)((byte*)a + 4))
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Passes the field range and destination to ewl with the list's address as the po argument;
    /// fje does the same.
    /// </summary>
    internal unsafe static void fjd(pl* a, FieldC* _First, FieldC* _Last, FieldC* _Dest)
    {
        ewl(_First, _Last, _Dest, (po*)(a));
    }

    internal unsafe static void fje(pl* a, FieldC* _First, FieldC* _Last, FieldC* _Dest, gs __unnamed003)
    {
        ewl(_First, _Last, _Dest, (po*)(a));
    }

    internal unsafe static FieldC* fjf(FieldC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void fjg(po* __unnamed000, FieldC* _Ptr, FieldC* a)
    {
        fmf(_Ptr, a);
    }

    internal unsafe static pq* fji(pq* a, _Zero_then_variadic_args_t _Unused_0)
    {
        *(int*)(a) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(int*)((byte*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Passes the field range to fjl with the list's address as the po argument and returns its
    /// result.
    /// </summary>
    internal unsafe static FieldC* fjj(pl* a, FieldC* _First, FieldC* _Last, FieldC* _Dest)
    {
        return fjl(_First, _Last, _Dest, (po*)(a));
    }

    internal unsafe static po* fjk(po* a)
    {
        return a;
    }

    internal unsafe static FieldC* fjo(FieldC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same unchecked append as fix, for a pv record whose used end is also at +4.
    /// </summary>
    internal unsafe static void fjp(pv* a, FieldC* c)
    {
        fmf((FieldC*)(*(int*)((byte*)a + 4)), c);
        *(int*)((byte*)a + 4) += 56;
    }

    internal unsafe static FieldC* fjq(FieldC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void fjr(po* __unnamed000, FieldC* _Ptr, FieldC* a)
    {
        fmf(_Ptr, a);
    }

    /// <summary>
    /// Stores the type value in a 4-byte int slot.
    /// </summary>
    internal unsafe static EventC.TypeC* fjs(EventC.TypeC* a, EventC.TypeC.Value type)
    {
        *(int*)(a) = (int)type;
        return a;
    }

    /// <summary>
    /// Returns the stored type truncated to its low byte.
    /// </summary>
    internal unsafe static byte fjt(EventC.TypeC* a)
    {
        return (byte)(*(int*)(a));
    }

    /// <summary>
    /// Stores a byte type widened into the 4-byte slot.
    /// </summary>
    internal unsafe static void fju(EventC.TypeC* a, byte type)
    {
        *(int*)(a) = type;
    }

    /// <summary>
    /// True when the stored type equals value; fjw returns the negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fjv(EventC.TypeC* a, EventC.TypeC.Value value)
    {
        return (byte)((*(int*)(a) == (int)value) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fjw(EventC.TypeC* a, EventC.TypeC.Value value)
    {
        int num;
        if (*(int*)(a) == (int)value)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Compares two stored types as whole ints; the fjw overload below negates it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fjv(EventC.TypeC* a, EventC.TypeC* type)
    {
        return (byte)((*(int*)(a) == *(int*)(type)) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fjw(EventC.TypeC* a, EventC.TypeC* type)
    {
        int num;
        if (*(int*)(a) == *(int*)(type))
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// EventC layout: the type at +0, a HeapStr at +4 and a DisplayIdC at +16. These accessors
    /// return addresses inside the event, not copies.
    /// </summary>
    internal unsafe static EventC.TypeC* fka(EventC* a)
    {
        return (EventC.TypeC*)(a);
    }

    internal unsafe static HeapStr* fkb(EventC* a)
    {
        return (HeapStr*)((byte*)a + 4);
    }

    internal unsafe static DisplayIdC* fkc(EventC* a)
    {
        return (DisplayIdC*)((byte*)a + 16);
    }

    /// <summary>
    /// Stores the mode value as a 4-byte int; fkn and fko read and write it as a byte, and fkp and
    /// fkq compare it.
    /// </summary>
    internal unsafe static FieldC.EditPropertiesC.ModeC* fkm(FieldC.EditPropertiesC.ModeC* a, FieldC.EditPropertiesC.ModeC.Value mode)
    {
        *(int*)(a) = (int)mode;
        return a;
    }

    internal unsafe static byte fkn(FieldC.EditPropertiesC.ModeC* a)
    {
        return (byte)(*(int*)(a));
    }

    internal unsafe static void fko(FieldC.EditPropertiesC.ModeC* a, byte mode)
    {
        *(int*)(a) = mode;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fkp(FieldC.EditPropertiesC.ModeC* a, FieldC.EditPropertiesC.ModeC.Value value)
    {
        return (byte)((*(int*)(a) == (int)value) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fkq(FieldC.EditPropertiesC.ModeC* a, FieldC.EditPropertiesC.ModeC.Value value)
    {
        int num;
        if (*(int*)(a) == (int)value)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fkp(FieldC.EditPropertiesC.ModeC* a, FieldC.EditPropertiesC.ModeC* mode)
    {
        return (byte)((*(int*)(a) == *(int*)(mode)) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fkq(FieldC.EditPropertiesC.ModeC* a, FieldC.EditPropertiesC.ModeC* mode)
    {
        int num;
        if (*(int*)(a) == *(int*)(mode))
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// EditPropertiesC layout: mode at +0, a ValueC address at +4, the format HeapStr at +8,
    /// delete-on-empty, overwrite and echo bytes at +20 to +22, and a change flag at +26.
    /// </summary>
    internal unsafe static FieldC.EditPropertiesC.ModeC* fku(FieldC.EditPropertiesC* a)
    {
        return (FieldC.EditPropertiesC.ModeC*)(a);
    }

    /// <summary>
    /// Returns the ValueC address stored at +4, not the address of the slot itself.
    /// </summary>
    internal unsafe static ValueC* fkw(FieldC.EditPropertiesC* a)
    {
        return (ValueC*)(*(int*)((byte*)a + 4));
    }

    internal unsafe static HeapStr* fky(FieldC.EditPropertiesC* a)
    {
        return (HeapStr*)((byte*)a + 8);
    }

    /// <summary>
    /// Updates the format string at +8: when fkh returns true for the stored and new strings, the
    /// change flag at +26 is raised and cxa is given both; otherwise nothing is written.
    /// </summary>
    internal unsafe static void fkz(FieldC.EditPropertiesC* a, HeapStr* format)
    {
        FieldC.EditPropertiesC* ptr = (FieldC.EditPropertiesC*)((byte*)a + 8);
        if (fkh((String*)(ptr), (String*)(format)))
        {
            *(byte*)((byte*)a + 26) = 1;
            cxa((HeapStr*)(ptr), format);
        }
    }

    /// <summary>
    /// The change flag is raised only when the stored byte differs from the new value, but the
    /// value is written either way.
    /// </summary>
    internal unsafe static void fla(FieldC.EditPropertiesC* a, [MarshalAs(UnmanagedType.U1)] bool deleteOnEmpty)
    {
        if (*(byte*)((byte*)a + 20) != (deleteOnEmpty ? 1 : 0))
        {
            *(byte*)((byte*)a + 26) = 1;
        }
        *(bool*)((byte*)a + 20) = deleteOnEmpty;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool flb(FieldC.EditPropertiesC* a)
    {
        return *(byte*)((byte*)a + 20) != 0;
    }

    /// <summary>
    /// Same pattern as fla for the overwrite byte at +21.
    /// </summary>
    internal unsafe static void flc(FieldC.EditPropertiesC* a, [MarshalAs(UnmanagedType.U1)] bool overwrite)
    {
        if (*(byte*)((byte*)a + 21) != (overwrite ? 1 : 0))
        {
            *(byte*)((byte*)a + 26) = 1;
        }
        *(bool*)((byte*)a + 21) = overwrite;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fld(FieldC.EditPropertiesC* a)
    {
        return *(byte*)((byte*)a + 21) != 0;
    }

    /// <summary>
    /// Same pattern as fla for the echo byte at +22.
    /// </summary>
    internal unsafe static void fle(FieldC.EditPropertiesC* a, [MarshalAs(UnmanagedType.U1)] bool echo)
    {
        if (*(byte*)((byte*)a + 22) != (echo ? 1 : 0))
        {
            *(byte*)((byte*)a + 26) = 1;
        }
        *(bool*)((byte*)a + 22) = echo;
    }

    /// <summary>
    /// Reads the echo byte at +22 as a bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool flf(FieldC.EditPropertiesC* a)
    {
        return *(byte*)((byte*)a + 22) != 0;
    }
}
