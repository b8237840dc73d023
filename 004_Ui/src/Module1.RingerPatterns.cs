/*
 * Reads and updates a ringer record stored as raw memory. The record holds a block of 20-byte
 * sequence entries, addressed by begin and end ints at offsets 0 and 4. It also holds a block of
 * 16-byte pattern entries, with begin, end and capacity-end ints at offsets 12, 16 and 20,
 * followed by scalar settings from offset 24 to 40; the byte at 40 is a change flag that the
 * setters raise, in most cases only when a stored value actually differs. Each pattern entry holds
 * a ushort at offset 0 and a second begin/end/capacity-end triple of ushort values at offset 4,
 * and the remaining helpers size, grow, allocate, copy, move and tear down these two kinds of
 * block. Growth adds half the current capacity, capped at the largest element count whose byte
 * size fits in a uint; requests under 4096 bytes go through @new and larger ones through cwx.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Counts sequence entries as the byte distance from the begin int at offset 0 to the end int
    /// at offset 4, divided by the 20-byte entry size; begin 1000 and end 1060 give 3. The result
    /// is narrowed to ushort, so more than 65535 entries would wrap.
    /// </summary>
    internal unsafe static ushort ggk(TmAam.RingerC* ringer)
    {
        return (ushort)((*(int*)((byte*)ringer + 4) - *(int*)ringer) / 20);
    }

    /// <summary>
    /// Bounds-checked access to a sequence entry; an index at or past the count returns whatever
    /// dtm returns instead of a computed address.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC* ggl(TmAam.RingerC* ringer, ushort index)
    {
        int begin = *(int*)ringer;
        if (index < (uint)((*(int*)((byte*)ringer + 4) - begin) / 20))
        {
            // The entry address is begin plus index times 20, so index 2 with begin 1000 yields
            // 1040; addresses are carried as 32-bit ints throughout this record.
            return (TmAam.AudioSequenceC*)(index * 20 + begin);
        }
        return dtm();
    }

    /// <summary>
    /// Appends a pattern to the pattern block at offset 12 through ghl, which chooses between
    /// in-place construction and the growth path.
    /// </summary>
    internal unsafe static void ggm(TmAam.RingerC* ringer, TmAam.RingerC.PatternC* pattern)
    {
        ghl((std.ru*)((byte*)ringer + 12), pattern);
    }

    /// <summary>
    /// Pattern count is end minus begin shifted right by 4 for the 16-byte entry size, so a 48-byte
    /// span gives 3.
    /// </summary>
    internal unsafe static ushort ggn(TmAam.RingerC* ringer)
    {
        return (ushort)(*(int*)((byte*)ringer + 16) - *(int*)((byte*)ringer + 12) >> 4);
    }

    /// <summary>
    /// Stores sequence, speed, pattern and single-play setting, raising the change flag at offset
    /// 40 when any of the four differs from what is already stored.
    /// </summary>
    internal unsafe static void ggp(TmAam.RingerC* ringer, ushort sequenceId, byte speed, ushort patternId, [MarshalAs(UnmanagedType.U1)] bool singlePlay)
    {
        byte* fields = (byte*)ringer;
        if (*(ushort*)(fields + 24) != sequenceId || fields[26] != speed || *(ushort*)(fields + 28) != patternId || fields[32] != (singlePlay ? 1 : 0))
        {
            fields[40] = 1;
        }
        // This reads the old single-play byte before the stores below, so a record already in
        // single-play mode is flagged again even when the arguments are identical.
        if (fields[32] != 0)
        {
            fields[40] = 1;
        }
        *(ushort*)(fields + 24) = sequenceId;
        fields[26] = speed;
        *(ushort*)(fields + 28) = patternId;
        *(bool*)(fields + 32) = singlePlay;
    }

    /// <summary>
    /// Resets the selection to sequence akp, speed 100, pattern 65535 and single-play off. Only a
    /// change of sequence raises the change flag, so resetting speed or pattern alone leaves it
    /// unset.
    /// </summary>
    internal unsafe static void ggq(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        if (*(ushort*)(fields + 24) != akp)
        {
            fields[40] = 1;
        }
        *(ushort*)(fields + 24) = akp;
        fields[26] = 100;
        *(ushort*)(fields + 28) = 65535;
        fields[32] = 0;
    }

    internal unsafe static ushort ggr(TmAam.RingerC* ringer)
    {
        return *(ushort*)((byte*)ringer + 24);
    }

    /// <summary>
    /// Reports the stored pattern id only while a sequence other than akp is selected; with akp it
    /// answers 65535 whatever is stored at offset 28.
    /// </summary>
    internal unsafe static ushort ggs(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        if (*(ushort*)(fields + 24) != akp)
        {
            return *(ushort*)(fields + 28);
        }
        return 65535;
    }

    /// <summary>
    /// Follows the same rule as the pattern getter: the stored speed is reported only when the
    /// sequence is not akp, otherwise 100.
    /// </summary>
    internal unsafe static byte ggt(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        if (*(ushort*)(fields + 24) != akp)
        {
            return fields[26];
        }
        return 100;
    }

    /// <summary>
    /// Sets the byte at offset 30 to 1 and flags a change only on a transition from another value;
    /// ggv clears it the same way and ggw reads it as a bool.
    /// </summary>
    internal unsafe static void ggu(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        if (fields[30] != 1)
        {
            fields[40] = 1;
        }
        fields[30] = 1;
    }

    internal unsafe static void ggv(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        if (fields[30] != 0)
        {
            fields[40] = 1;
        }
        fields[30] = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ggw(TmAam.RingerC* ringer)
    {
        return ((byte*)ringer)[30] != 0;
    }

    internal unsafe static byte ggx(TmAam.RingerC* ringer)
    {
        return ((byte*)ringer)[31];
    }

    /// <summary>
    /// Writes the level at offset 31, clamped to 0 to 100, so 150 is stored as 100. The change flag
    /// is raised only when the clamped value differs from the stored one, so repeating a value
    /// leaves the flag untouched.
    /// </summary>
    internal unsafe static void ggy(TmAam.RingerC* ringer, byte volume)
    {
        byte* fields = (byte*)ringer;
        byte clamped = volume > 100 ? (byte)100 : volume;
        if (fields[31] != clamped)
        {
            fields[31] = clamped;
            fields[40] = 1;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ggz(TmAam.RingerC* ringer)
    {
        return ((byte*)ringer)[32] != 0;
    }

    /// <summary>
    /// Stores the caller's word at offset 36; ghb reads it back unchanged, and ghe does not reset
    /// it.
    /// </summary>
    internal unsafe static void gha(TmAam.RingerC* ringer, uint data)
    {
        *(int*)((byte*)ringer + 36) = (int)data;
    }

    internal unsafe static uint ghb(TmAam.RingerC* ringer)
    {
        return (uint)(*(int*)((byte*)ringer + 36));
    }

    /// <summary>
    /// Empties both entry blocks and restores the default selection. The level drops to 0 first,
    /// dmc runs over the sequence range, and then end is set back to begin. Patterns go through gjr
    /// over their range before their end is reset, so every entry's values triple reaches gip
    /// before the entries are dropped. Capacity and the word at 36 are kept, and the change flag is
    /// neither set nor cleared.
    /// </summary>
    internal unsafe static void ghe(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        fields[31] = 0;
        dmc((TmAam.AudioSequenceC*)(*(int*)fields), (TmAam.AudioSequenceC*)(*(int*)(fields + 4)), (std.mu*)ringer);
        *(int*)(fields + 4) = *(int*)fields;
        std.ru* patterns = (std.ru*)(fields + 12);
        gjr((TmAam.RingerC.PatternC*)(*(int*)patterns), (TmAam.RingerC.PatternC*)(*(int*)((byte*)patterns + 4)), (std.rx*)patterns);
        *(int*)((byte*)patterns + 4) = *(int*)patterns;
        *(ushort*)(fields + 24) = akp;
        fields[26] = 100;
        *(ushort*)(fields + 28) = 65535;
        fields[30] = 0;
        fields[32] = 0;
    }

    /// <summary>
    /// Reports pending content: true when the change flag is set or either entry block is
    /// non-empty, tested in that order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ghf(TmAam.RingerC* ringer)
    {
        byte* fields = (byte*)ringer;
        if (fields[40] != 0)
        {
            return true;
        }
        if (*(int*)fields != *(int*)(fields + 4))
        {
            return true;
        }
        return *(int*)(fields + 12) != *(int*)(fields + 16);
    }

    /// <summary>
    /// Returns an unchecked element address, begin plus position times 16; mya computes the same,
    /// and a position at or past the count yields an address beyond the live entries.
    /// </summary>
    internal unsafe static TmAam.RingerC.PatternC* ghg(std.ru* patterns, uint _Pos)
    {
        return (TmAam.RingerC.PatternC*)(*(int*)patterns + (int)(_Pos * 16u));
    }

    internal unsafe static TmAam.RingerC.PatternC* mya(std.ru* patterns, uint _Pos)
    {
        return (TmAam.RingerC.PatternC*)(*(int*)patterns + (int)(_Pos * 16u));
    }

    /// <summary>
    /// Element count is end minus begin divided by 16; ghi tests begin equal to end for emptiness.
    /// </summary>
    internal unsafe static uint ghh(std.ru* patterns)
    {
        return (uint)(*(int*)((byte*)patterns + 4) - *(int*)patterns >> 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ghi(std.ru* patterns)
    {
        return *(int*)patterns == *(int*)((byte*)patterns + 4);
    }

    /// <summary>
    /// Clears the pattern block: each entry's values go through gjr, then end is set to begin while
    /// the allocation stays for reuse.
    /// </summary>
    internal unsafe static void ghj(std.ru* patterns)
    {
        gjr((TmAam.RingerC.PatternC*)(*(int*)patterns), (TmAam.RingerC.PatternC*)(*(int*)((byte*)patterns + 4)), (std.rx*)patterns);
        *(int*)((byte*)patterns + 4) = *(int*)patterns;
    }

    internal unsafe static void ghk(std.ru* patterns, TmAam.RingerC.PatternC* _Val)
    {
        ghl(patterns, _Val);
    }

    /// <summary>
    /// Append dispatch: when the capacity-end int at offset 8 differs from end there is room, so
    /// ghm builds the entry in place; otherwise gjh receives the end position and the pattern to
    /// place there.
    /// </summary>
    internal unsafe static void ghl(std.ru* patterns, TmAam.RingerC.PatternC* pattern)
    {
        int last = *(int*)((byte*)patterns + 4);
        if (*(int*)((byte*)patterns + 8) != last)
        {
            ghm(patterns, pattern);
        }
        else
        {
            gjh(patterns, (TmAam.RingerC.PatternC*)last, pattern);
        }
    }

    /// <summary>
    /// Constructs the new entry in the slot at end by copying the ushort id and filling the values
    /// triple at offset 4 from the source's through the two-argument ghz. It then advances end by
    /// one 16-byte entry, so callers must already have ensured spare capacity.
    /// </summary>
    internal unsafe static void ghm(std.ru* patterns, TmAam.RingerC.PatternC* pattern)
    {
        TmAam.RingerC.PatternC* last = (TmAam.RingerC.PatternC*)(*(int*)((byte*)patterns + 4));
        *(ushort*)last = *(ushort*)pattern;
        ghz((std.rv*)((byte*)last + 4), (std.rv*)((byte*)pattern + 4));
        *(int*)((byte*)patterns + 4) += 16;
    }

    internal unsafe static void ghn(std.ru* patterns)
    {
        gig(patterns);
    }

    /// <summary>
    /// Initializes an empty triple by zeroing begin, end and capacity-end; the one-argument ghz,
    /// gie, gin, gjq, gjs, gju, gkd, gky and glo do the same for their own blocks.
    /// </summary>
    internal unsafe static std.ru* gho(std.ru* patterns)
    {
        *(int*)patterns = 0;
        *(int*)((byte*)patterns + 4) = 0;
        *(int*)((byte*)patterns + 8) = 0;
        return patterns;
    }

    /// <summary>
    /// Tests the sequence block for emptiness by checking whether begin equals end.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ghp(std.mr* sequences)
    {
        return *(int*)sequences == *(int*)((byte*)sequences + 4);
    }

    /// <summary>
    /// Returns the unchecked address of a ushort value: begin plus position times 2.
    /// </summary>
    internal unsafe static ushort* ghq(std.rv* values, uint _Pos)
    {
        return (ushort*)(*(int*)values + (int)(_Pos * 2u));
    }

    /// <summary>
    /// Value count is the byte span shifted right by 1, so 6 bytes give 3 values.
    /// </summary>
    internal unsafe static uint ghr(std.rv* values)
    {
        return (uint)(*(int*)((byte*)values + 4) - *(int*)values >> 1);
    }

    /// <summary>
    /// Clears values by setting end to begin; ushort values need no per-element teardown, and
    /// capacity is kept.
    /// </summary>
    internal unsafe static void ghs(std.rv* values)
    {
        *(int*)((byte*)values + 4) = *(int*)values;
    }

    internal unsafe static void ght(std.rv* values, ushort* _Val)
    {
        ghu(values, _Val);
    }

    internal unsafe static void myb(std.rv* values, ushort* _Val)
    {
        ghw(values, _Val);
    }

    internal unsafe static void ghy(std.rv* values)
    {
        gip(values);
    }

    internal unsafe static std.rv* ghz(std.rv* values)
    {
        *(int*)values = 0;
        *(int*)((byte*)values + 4) = 0;
        *(int*)((byte*)values + 8) = 0;
        return values;
    }

    /// <summary>
    /// These slot accessors work on a raw triple: offset 4 is the end slot (gia, myc), offset 0 the
    /// begin slot (gib, myd) and offset 8 the capacity-end slot (git, myj).
    /// </summary>
    internal unsafe static TmAam.RingerC.PatternC** gia(std.rw* patternData)
    {
        return (TmAam.RingerC.PatternC**)((byte*)patternData + 4);
    }

    internal unsafe static TmAam.RingerC.PatternC** myc(std.rw* patternData)
    {
        return (TmAam.RingerC.PatternC**)((byte*)patternData + 4);
    }

    internal unsafe static TmAam.RingerC.PatternC** gib(std.rw* patternData)
    {
        return (TmAam.RingerC.PatternC**)patternData;
    }

    internal unsafe static TmAam.RingerC.PatternC** myd(std.rw* patternData)
    {
        return (TmAam.RingerC.PatternC**)patternData;
    }

    internal unsafe static std.rx* gic(std.rw* patternData)
    {
        return (std.rx*)patternData;
    }

    internal unsafe static void gid(std.rw* patternData)
    {
    }

    internal unsafe static std.rw* gie(std.rw* patternData)
    {
        *(int*)patternData = 0;
        *(int*)((byte*)patternData + 4) = 0;
        *(int*)((byte*)patternData + 8) = 0;
        return patternData;
    }

    internal unsafe static void gif(std.ru* patterns, TmAam.RingerC.PatternC* first, TmAam.RingerC.PatternC* last)
    {
    }

    internal unsafe static void gih(std.ru* patterns, TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last)
    {
        gjr(_First, _Last, (std.rx*)patterns);
    }

    /// <summary>
    /// True when capacity-end differs from end, meaning at least one more entry fits without
    /// reallocating; ghl uses the same comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gii(std.ru* patterns)
    {
        return *(int*)((byte*)patterns + 8) != *(int*)((byte*)patterns + 4);
    }

    internal unsafe static ushort** gij(std.ry* valueData)
    {
        return (ushort**)((byte*)valueData + 4);
    }

    internal unsafe static ushort** myf(std.ry* valueData)
    {
        return (ushort**)((byte*)valueData + 4);
    }

    internal unsafe static ushort** gik(std.ry* valueData)
    {
        return (ushort**)valueData;
    }

    internal unsafe static ushort** myg(std.ry* valueData)
    {
        return (ushort**)valueData;
    }

    internal unsafe static std.rz* gil(std.ry* valueData)
    {
        return (std.rz*)valueData;
    }

    internal unsafe static void gim(std.ry* valueData)
    {
    }

    internal unsafe static std.ry* gin(std.ry* valueData)
    {
        *(int*)valueData = 0;
        *(int*)((byte*)valueData + 4) = 0;
        *(int*)((byte*)valueData + 8) = 0;
        return valueData;
    }

    internal unsafe static void gio(std.rv* values, ushort* first, ushort* last)
    {
    }

    internal unsafe static void giq(std.rv* values, ushort* _First, ushort* _Last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gir(std.rv* values)
    {
        return *(int*)((byte*)values + 8) != *(int*)((byte*)values + 4);
    }

    internal unsafe static std.rx* gis(std.sa* pair)
    {
        return (std.rx*)pair;
    }

    internal unsafe static TmAam.RingerC.PatternC** git(std.rw* patternData)
    {
        return (TmAam.RingerC.PatternC**)((byte*)patternData + 8);
    }

    internal unsafe static TmAam.RingerC.PatternC** myj(std.rw* patternData)
    {
        return (TmAam.RingerC.PatternC**)((byte*)patternData + 8);
    }

    internal unsafe static std.sb* giu(std.rw* patternData)
    {
        return (std.sb*)patternData;
    }

    internal unsafe static std.sb* myk(std.rw* patternData)
    {
        return (std.sb*)patternData;
    }

    /// <summary>
    /// Capacity in entries is capacity-end minus begin divided by 16.
    /// </summary>
    internal unsafe static uint giv(std.ru* patterns)
    {
        return (uint)(*(int*)((byte*)patterns + 8) - *(int*)patterns >> 4);
    }

    internal unsafe static std.rz* gix(std.sc* pair)
    {
        return (std.rz*)pair;
    }

    internal unsafe static ushort** giy(std.ry* valueData)
    {
        return (ushort**)((byte*)valueData + 8);
    }

    internal unsafe static ushort** mym(std.ry* valueData)
    {
        return (ushort**)((byte*)valueData + 8);
    }

    internal unsafe static std.sd* giz(std.ry* valueData)
    {
        return (std.sd*)valueData;
    }

    internal unsafe static std.sd* myn(std.ry* valueData)
    {
        return (std.sd*)valueData;
    }

    /// <summary>
    /// Capacity in values is capacity-end minus begin divided by 2.
    /// </summary>
    internal unsafe static uint gja(std.rv* values)
    {
        return (uint)(*(int*)((byte*)values + 8) - *(int*)values >> 1);
    }

    internal unsafe static std.sb* gjc(std.sa* pair)
    {
        return (std.sb*)pair;
    }

    internal unsafe static std.sb* myo(std.sa* pair)
    {
        return (std.sb*)pair;
    }

    internal unsafe static std.sd* gjd(std.sc* pair)
    {
        return (std.sd*)pair;
    }

    internal unsafe static std.sd* myp(std.sc* pair)
    {
        return (std.sd*)pair;
    }

    internal unsafe static TmAam.RingerC.PatternC* gje(TmAam.RingerC.PatternC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TmAam.RingerC.PatternC* gjf(TmAam.RingerC.PatternC* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Constructs an entry in place from a source by copying the ushort id at offset 0 and filling
    /// the values triple at offset 4 through the two-argument ghz; gfz does the same and returns
    /// the target.
    /// </summary>
    internal unsafe static void gjg(std.rx* allocator, TmAam.RingerC.PatternC* _Ptr, TmAam.RingerC.PatternC* source)
    {
        *(ushort*)_Ptr = *(ushort*)source;
        ghz((std.rv*)((byte*)_Ptr + 4), (std.rv*)((byte*)source + 4));
    }

    internal unsafe static ushort* gji(ushort* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ushort* gjj(ushort* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ushort* gjk(ushort* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Copies a single ushort value into the slot; gjo is identical.
    /// </summary>
    internal unsafe static void gjl(std.rz* allocator, ushort* _Ptr, ushort* source)
    {
        *_Ptr = *source;
    }

    internal unsafe static ushort* gjn(ushort* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void gjo(std.rz* allocator, ushort* _Ptr, ushort* source)
    {
        *_Ptr = *source;
    }

    internal unsafe static std.sa* gjq(std.sa* pair, std._Zero_then_variadic_args_t tag)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        *(int*)((byte*)pair + 8) = 0;
        return pair;
    }

    /// <summary>
    /// Walks the half-open range one 16-byte entry at a time, calling gip on each entry's values
    /// triple at offset 4; an empty range, where first equals last, does nothing. gks performs the
    /// same walk.
    /// </summary>
    internal unsafe static void gjr(TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last, std.rx* _Al)
    {
        TmAam.RingerC.PatternC* current = _First;
        while (current != _Last)
        {
            gip((std.rv*)((byte*)current + 4));
            current = (TmAam.RingerC.PatternC*)((byte*)current + 16);
        }
    }

    internal unsafe static std.sc* gjs(std.sc* pair, std._Zero_then_variadic_args_t tag)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        *(int*)((byte*)pair + 8) = 0;
        return pair;
    }

    internal unsafe static void gjt(ushort* _First, ushort* _Last, std.rz* _Al)
    {
    }

    [SpecialName]
    internal unsafe static TmAam.RingerC.PatternC* gfz(TmAam.RingerC.PatternC* pattern, TmAam.RingerC.PatternC* source)
    {
        *(ushort*)pattern = *(ushort*)source;
        ghz((std.rv*)((byte*)pattern + 4), (std.rv*)((byte*)source + 4));
        return pattern;
    }

    internal unsafe static std.sb* gju(std.sb* proxy)
    {
        *(int*)proxy = 0;
        *(int*)((byte*)proxy + 4) = 0;
        *(int*)((byte*)proxy + 8) = 0;
        return proxy;
    }

    /// <summary>
    /// New capacity for the pattern block is the current capacity plus half of it, keeping the
    /// larger of that and the request. Capacity 4 gives 6, so a request for 7 returns 7 and a
    /// request for 5 returns 6. Zero capacity grows to 0, so the request is used.
    /// </summary>
    internal unsafe static uint gjx(std.ru* patterns, uint _Newsize)
    {
        uint capacity = (uint)(*(int*)((byte*)patterns + 8) - *(int*)patterns >> 4);
        uint half = capacity >> 1;
        // Comparing against the limit minus half avoids computing capacity plus half when that sum
        // could pass 268435455; in that case the request alone is returned.
        if (capacity > 268435455u - half)
        {
            return _Newsize;
        }
        uint grown = half + capacity;
        return grown >= _Newsize ? grown : _Newsize;
    }

    internal unsafe static void gjy(std.ru* patterns, TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last, TmAam.RingerC.PatternC* _Dest)
    {
        gku(_First, _Last, _Dest, (std.rx*)patterns);
    }

    internal unsafe static TmAam.RingerC.PatternC* gjz(std.ru* patterns, TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last, TmAam.RingerC.PatternC* _Dest)
    {
        return gku(_First, _Last, _Dest, (std.rx*)patterns);
    }

    /// <summary>
    /// Returns the largest entry count for 16-byte entries, uint.MaxValue divided by 16 and rounded
    /// down; gkm reports the same value.
    /// </summary>
    internal unsafe static uint gka(std.ru* patterns)
    {
        return 268435455u;
    }

    internal unsafe static TmAam.RingerC.PatternC* gkb(std.rx* allocator, uint _Count)
    {
        uint bytes = _Count * 16u;
        // A count past the limit would overflow the multiplication, so the byte size is pinned to
        // uint.MaxValue and sent to cwx instead of a wrapped small size.
        if (268435455u < _Count)
        {
            bytes = uint.MaxValue;
        }
        else if (bytes < 4096u)
        {
            return (TmAam.RingerC.PatternC*)(bytes != 0u ? @new(bytes) : null);
        }
        return (TmAam.RingerC.PatternC*)cwx(bytes);
    }

    internal unsafe static std.rx* gkc(std.rx* allocator)
    {
        return allocator;
    }

    internal unsafe static std.sd* gkd(std.sd* proxy)
    {
        *(int*)proxy = 0;
        *(int*)((byte*)proxy + 4) = 0;
        *(int*)((byte*)proxy + 8) = 0;
        return proxy;
    }

    /// <summary>
    /// Applies the same growth rule as gjx to the ushort values block, capped at 2147483647, the
    /// largest count whose 2-byte size fits in a uint. Capacity 10 grows to 15 unless more is
    /// requested.
    /// </summary>
    internal unsafe static uint gkg(std.rv* values, uint _Newsize)
    {
        uint capacity = (uint)(*(int*)((byte*)values + 8) - *(int*)values >> 1);
        uint half = capacity >> 1;
        if (capacity > 2147483647u - half)
        {
            return _Newsize;
        }
        uint grown = half + capacity;
        return grown >= _Newsize ? grown : _Newsize;
    }

    internal unsafe static void gkh(std.rv* values, ushort* _First, ushort* _Last, ushort* _Dest)
    {
        gkw(_First, _Last, _Dest, (std.rz*)values);
    }

    internal unsafe static ushort* gki(std.rv* values, ushort* _First, ushort* _Last, ushort* _Dest)
    {
        return gkw(_First, _Last, _Dest, (std.rz*)values);
    }

    internal unsafe static uint gkj(std.rv* values)
    {
        return 2147483647u;
    }

    internal unsafe static ushort* gkk(std.rz* allocator, uint _Count)
    {
        uint bytes = _Count << 1;
        if (2147483647u < _Count)
        {
            bytes = uint.MaxValue;
        }
        else if (bytes < 4096u)
        {
            return (ushort*)(bytes != 0u ? @new(bytes) : null);
        }
        return (ushort*)cwx(bytes);
    }

    internal unsafe static std.rz* gkl(std.rz* allocator)
    {
        return allocator;
    }

    internal unsafe static uint gkm(std.rx* allocator)
    {
        return 268435455u;
    }

    internal unsafe static std.rx* mye(std.rw* patternData)
    {
        return (std.rx*)patternData;
    }

    internal unsafe static void gkn(std.ru* patterns, TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last, TmAam.RingerC.PatternC* _Dest, std.cg tag)
    {
        gku(_First, _Last, _Dest, (std.rx*)patterns);
    }

    internal unsafe static std.rz* gko(std.rz* allocator, std.rz* _Al)
    {
        return allocator;
    }

    internal unsafe static uint gkp(std.rz* allocator)
    {
        return 2147483647u;
    }

    internal unsafe static std.rz* myh(std.ry* valueData)
    {
        return (std.rz*)valueData;
    }

    /// <summary>
    /// Allocates a fresh values buffer of exactly the requested capacity. The triple is zeroed
    /// first, so a zero request returns false and leaves an empty block with no allocation; a
    /// request past the limit calls gke before allocation is tried.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gkq(std.rv* values, uint _Newcapacity)
    {
        *(int*)values = 0;
        *(int*)((byte*)values + 4) = 0;
        *(int*)((byte*)values + 8) = 0;
        if (_Newcapacity == 0u)
        {
            return false;
        }
        if (_Newcapacity > 2147483647u)
        {
            gke();
        }
        // After allocation, begin and end both point at the buffer and capacity-end sits capacity
        // times 2 bytes later, so 5 values put it 10 bytes past begin.
        ushort* buffer = gkk((std.rz*)values, _Newcapacity);
        *(int*)values = (int)buffer;
        *(int*)((byte*)values + 4) = (int)buffer;
        *(int*)((byte*)values + 8) = (int)((byte*)buffer + _Newcapacity * 2u);
        return true;
    }

    internal unsafe static void gkr(std.rv* values, ushort* _First, ushort* _Last, ushort* _Dest, std.cg tag)
    {
        gkw(_First, _Last, _Dest, (std.rz*)values);
    }

    internal unsafe static std.rx* myi(std.sa* pair)
    {
        return (std.rx*)pair;
    }

    internal unsafe static std.rz* myl(std.sc* pair)
    {
        return (std.rz*)pair;
    }

    internal unsafe static void gks(TmAam.RingerC.PatternC* _First, TmAam.RingerC.PatternC* _Last, std.rx* _Al, std.gs tag)
    {
        while (_First != _Last)
        {
            gip((std.rv*)((byte*)_First + 4));
            _First = (TmAam.RingerC.PatternC*)((byte*)_First + 16);
        }
    }

    internal unsafe static void gkt(ushort* first, ushort* last, std.rz* allocator, std.cg tag)
    {
    }

    /// <summary>
    /// Counts the entries between two positions read through their pointers, as the byte difference
    /// shifted right by 4. glc is the same with a tag, and gkx and gli divide by 2 for ushort
    /// positions.
    /// </summary>
    internal unsafe static int gkv(TmAam.RingerC.PatternC** _First, TmAam.RingerC.PatternC** _Last)
    {
        return *(int*)_Last - *(int*)_First >> 4;
    }

    /// <summary>
    /// Copies the ushort range to the destination with memmove, which tolerates overlapping source
    /// and destination, and returns the address just past the last copied value. 3 values copy 6
    /// bytes and return destination plus 6; gll, glp, glw and gly compute the same.
    /// </summary>
    internal unsafe static ushort* gkw(ushort* _First, ushort* _Last, ushort* _Dest, std.rz* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, byteCount);
        return (ushort*)((byte*)_Dest + byteCount);
    }

    internal unsafe static int gkx(ushort** _First, ushort** _Last)
    {
        return *(int*)_Last - *(int*)_First >> 1;
    }

    internal unsafe static std.ry* gky(std.ry* valueData, std.rz* _Al)
    {
        *(int*)valueData = 0;
        *(int*)((byte*)valueData + 4) = 0;
        *(int*)((byte*)valueData + 8) = 0;
        return valueData;
    }

    internal unsafe static ushort* gkz(std.rv* values, ushort* _First, ushort* _Last, ushort* _Dest)
    {
        return glp(_First, _Last, _Dest, (std.rz*)values);
    }

    /// <summary>
    /// Destroys one entry in place by handing its values triple to gip; the entry's own 16 bytes
    /// are not released here.
    /// </summary>
    internal unsafe static void gla(std.rx* allocator, TmAam.RingerC.PatternC* _Ptr)
    {
        gip((std.rv*)((byte*)_Ptr + 4));
    }

    internal unsafe static TmAam.RingerC.PatternC* glb(TmAam.RingerC.PatternC* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static int glc(TmAam.RingerC.PatternC** _First, TmAam.RingerC.PatternC** _Last, std.random_access_iterator_tag tag)
    {
        return *(int*)_Last - *(int*)_First >> 4;
    }

    internal unsafe static TmAam.RingerC.PatternC* gld(TmAam.RingerC.PatternC* _Src, int tag)
    {
        return _Src;
    }

    internal unsafe static void glg(TmAam.RingerC.PatternC** _It, TmAam.RingerC.PatternC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal unsafe static ushort* glh(ushort* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static int gli(ushort** _First, ushort** _Last, std.random_access_iterator_tag tag)
    {
        return *(int*)_Last - *(int*)_First >> 1;
    }

    internal unsafe static ushort* glj(ushort* _Src, int tag)
    {
        return _Src;
    }

    internal unsafe static std._Really_trivial_ptr_iterator_tag* glk(std._Really_trivial_ptr_iterator_tag* category, ushort** first, ushort** last)
    {
        return category;
    }

    internal unsafe static ushort* gll(ushort* _First, ushort* _Last, ushort* _Dest, std.rz* allocator, std._Really_trivial_ptr_iterator_tag category, std.cg tag)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, byteCount);
        return (ushort*)((byte*)_Dest + byteCount);
    }

    internal unsafe static void glm(ushort** _It, ushort* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal unsafe static std.rz* gln(std.rz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.sc* glo(std.sc* pair, std._One_then_variadic_args_t tag, std.rz* _Val1)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        *(int*)((byte*)pair + 8) = 0;
        return pair;
    }

    internal unsafe static ushort* glp(ushort* _First, ushort* _Last, ushort* _Dest, std.rz* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, byteCount);
        return (ushort*)((byte*)_Dest + byteCount);
    }

    /// <summary>
    /// Tears down one entry: gip runs on its values triple, and only when bit 0 of the flags is set
    /// is the 16-byte entry released with delete. The entry's address is returned either way.
    /// </summary>
    internal unsafe static void* glq(TmAam.RingerC.PatternC* pattern, uint flags)
    {
        gip((std.rv*)((byte*)pattern + 4));
        if ((flags & 1u) != 0u)
        {
            delete(pattern, 16u);
        }
        return pattern;
    }

    /// <summary>
    /// Commits the guard by moving start up to the current position and returning it, so a later
    /// gls call covers an empty range and tears down nothing.
    /// </summary>
    internal unsafe static TmAam.RingerC.PatternC* glr(std.sg* guard)
    {
        int current = *(int*)((byte*)guard + 4);
        *(int*)guard = current;
        return (TmAam.RingerC.PatternC*)current;
    }

    /// <summary>
    /// Tears down the entries built so far, from the start int at offset 0 to the current int at
    /// offset 4, through gjr with the allocator pointer stored at offset 8.
    /// </summary>
    internal unsafe static void gls(std.sg* guard)
    {
        gjr((TmAam.RingerC.PatternC*)(*(int*)guard), (TmAam.RingerC.PatternC*)(*(int*)((byte*)guard + 4)), (std.rx*)(*(int*)((byte*)guard + 8)));
    }

    /// <summary>
    /// Starts a guard with start and current both at the destination, so its teardown range is
    /// empty until glv builds entries.
    /// </summary>
    internal unsafe static std.sg* glt(std.sg* guard, TmAam.RingerC.PatternC* _Dest, std.rx* _Al_)
    {
        *(int*)guard = (int)_Dest;
        *(int*)((byte*)guard + 4) = (int)_Dest;
        *(int*)((byte*)guard + 8) = (int)_Al_;
        return guard;
    }

    internal unsafe static TmAam.RingerC.PatternC* glu(TmAam.RingerC.PatternC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds an entry at the guard's current position by copying the id and moving the source's
    /// values triple into it through myr. It then advances current by 16, so the new entry falls
    /// inside the teardown range.
    /// </summary>
    internal unsafe static void glv(std.sg* guard, TmAam.RingerC.PatternC* pattern)
    {
        TmAam.RingerC.PatternC* last = (TmAam.RingerC.PatternC*)(*(int*)((byte*)guard + 4));
        *(ushort*)last = *(ushort*)pattern;
        myr((std.rv*)((byte*)last + 4), (std.rv*)((byte*)pattern + 4));
        *(int*)((byte*)guard + 4) += 16;
    }

    internal unsafe static ushort* glw(ushort* _First, ushort* _Last, ushort* _Dest)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, byteCount);
        return (ushort*)((byte*)_Dest + byteCount);
    }

    internal unsafe static std._Really_trivial_ptr_iterator_tag* glx(std._Really_trivial_ptr_iterator_tag* category, ushort** first, ushort** last)
    {
        return category;
    }

    internal unsafe static ushort* gly(ushort* _First, ushort* _Last, ushort* _Dest, std.rz* allocator, std._Really_trivial_ptr_iterator_tag category, std.cg tag)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, byteCount);
        return (ushort*)((byte*)_Dest + byteCount);
    }

    internal unsafe static TmAam.RingerC.PatternC* glz(TmAam.RingerC.PatternC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Move-constructs an entry by copying the id and taking over the source's values triple, which
    /// leaves the source's triple zeroed; myq does the same and returns the target.
    /// </summary>
    internal unsafe static void gma(std.rx* allocator, TmAam.RingerC.PatternC* _Ptr, TmAam.RingerC.PatternC* source)
    {
        *(ushort*)_Ptr = *(ushort*)source;
        myr((std.rv*)((byte*)_Ptr + 4), (std.rv*)((byte*)source + 4));
    }

    internal unsafe static TmAam.RingerC.PatternC* myq(TmAam.RingerC.PatternC* pattern, TmAam.RingerC.PatternC* source)
    {
        *(ushort*)pattern = *(ushort*)source;
        myr((std.rv*)((byte*)pattern + 4), (std.rv*)((byte*)source + 4));
        return pattern;
    }

    /// <summary>
    /// Moves a values triple: the target takes the source's begin, end and capacity-end, then the
    /// source is zeroed so it is empty and no longer refers to the buffer. gmb performs the same
    /// move without returning the target.
    /// </summary>
    internal unsafe static std.rv* myr(std.rv* values, std.rv* _Right)
    {
        *(int*)values = *(int*)_Right;
        *(int*)((byte*)values + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)values + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return values;
    }

    internal unsafe static void gmb(std.rv* values, std.rv* _Right, std.cg tag)
    {
        *(int*)values = *(int*)_Right;
        *(int*)((byte*)values + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)values + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    internal unsafe static void gmc(std.ry* valueData, std.ry* _Right)
    {
    }

    internal unsafe static std.rz* gmd(std.rz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.rv* gme(std.rv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the byte widened to the 32-bit id field.
    /// </summary>
    internal unsafe static void gmf(TmAam.SymbolIdC* symbolId, byte value)
    {
        *(int*)symbolId = value;
    }

    /// <summary>
    /// These state helpers all work on the 32-bit int at the target. gmg stores an enum value and
    /// returns the target, gmh reads back only the low byte, gmi stores a byte widened to int, and
    /// gmj and gmk compare for equality and inequality.
    /// </summary>
    internal unsafe static TmAam.SymbolC.StateC* gmg(TmAam.SymbolC.StateC* target, TmAam.SymbolC.StateC.Value state)
    {
        *(int*)target = (int)state;
        return target;
    }

    internal unsafe static byte gmh(TmAam.SymbolC.StateC* target)
    {
        return (byte)(*(int*)target);
    }

    internal unsafe static void gmi(TmAam.SymbolC.StateC* target, byte value)
    {
        *(int*)target = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gmj(TmAam.SymbolC.StateC* target, TmAam.SymbolC.StateC.Value value)
    {
        return *(int*)target == (int)value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gmk(TmAam.SymbolC.StateC* target, TmAam.SymbolC.StateC.Value value)
    {
        return *(int*)target != (int)value;
    }
}
