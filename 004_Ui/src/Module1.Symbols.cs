/*
 * Implements the raw-memory operations behind the symbol store on 32-bit vectors. Each vector has
 * three int fields: first, last and end of storage, at offsets 0, 4 and 8. Element sizes are 16
 * bytes for positions and symbols, 20 bytes for symbol bitmaps and 4 bytes for image-data uints. A
 * SymbolsC is read as a SymbolBarC at offset 0, a bitmap vector at offset 32 and a symbol vector
 * at offset 44; lookups scan these vectors linearly and return gtt's or gms's result when nothing
 * matches. gva marshals pending content and then empties the bitmap vector, while gvc resets the
 * bar and both vectors. Move helpers copy the pointer fields and zero the source, and growth
 * helpers compute capacities and allocate raw blocks.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Moves a position to the end of the position vector.
    /// </summary>
    internal unsafe static void gsw(std.su* positions, TmAam.SymbolBarC.PositionC* position)
    {
        TmAam.SymbolBarC.PositionC* positionC;
        // The vector's last pointer (offset 4) is the slot to fill, and no capacity check is made
        // here, so the caller must already have room at last.
        positionC = (TmAam.SymbolBarC.PositionC*)(*(int*)((nint)positions + 4));
        *(ushort*)positionC = *(ushort*)position;
        *(ushort*)((nint)positionC + 2) = *(ushort*)((nint)position + 2);
        // The two ushorts are copied and the 12-byte member at offset 4 is moved by mzj, which
        // zeroes it in the source. Last then advances by 16, the size of one position.
        mzj((std.si*)((nint)positionC + 4), (std.si*)((nint)position + 4));
        *(int*)((nint)positions + 4) = *(int*)((nint)positions + 4) + 16;
    }

    /// <summary>
    /// Returns the tag unchanged; the range arguments are not read.
    /// </summary>
    internal unsafe static std._Trivially_copyable_ptr_iterator_tag* gsy(std._Trivially_copyable_ptr_iterator_tag* tag, TmAam.SymbolIdC** first, TmAam.SymbolIdC** last)
    {
        return tag;
    }

    internal unsafe static TmAam.SymbolBarC.PositionC* gta(TmAam.SymbolBarC.PositionC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Constructs a position in place by moving another position into it.
    /// </summary>
    internal unsafe static void gtb(std.sk* allocator, TmAam.SymbolBarC.PositionC* _Ptr, TmAam.SymbolBarC.PositionC* source)
    {
        *(ushort*)_Ptr = *(ushort*)source;
        *(ushort*)((nint)_Ptr + 2) = *(ushort*)((nint)source + 2);
        // Same move as in gsw and mzi, but into caller-supplied memory; the allocator is not used
        // and no vector pointer is advanced.
        mzj((std.si*)((nint)_Ptr + 4), (std.si*)((nint)source + 4));
    }

    internal unsafe static TmAam.SymbolIdC* gtc(TmAam.SymbolIdC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves a position into another position.
    /// </summary>
    internal unsafe static TmAam.SymbolBarC.PositionC* mzi(TmAam.SymbolBarC.PositionC* target, TmAam.SymbolBarC.PositionC* source)
    {
        *(ushort*)target = *(ushort*)source;
        *(ushort*)((nint)target + 2) = *(ushort*)((nint)source + 2);
        // Because mzj zeroes the moved member in source, source is left holding an empty member
        // while its two ushorts keep their values.
        mzj((std.si*)((nint)target + 4), (std.si*)((nint)source + 4));
        return target;
    }

    /// <summary>
    /// Moves a three-word object by copying each 32-bit word and then zeroing the source words.
    /// Target's previous contents are overwritten without being released, so target must be empty
    /// or not yet constructed.
    /// </summary>
    internal unsafe static std.si* mzj(std.si* target, std.si* _Right)
    {
        *(int*)target = *(int*)_Right;
        *(int*)((nint)target + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
        return target;
    }

    /// <summary>
    /// Same copy-then-zero move as mzj; the tag only selects this overload and nothing is returned.
    /// </summary>
    internal unsafe static void gtf(std.si* target, std.si* _Right, std.cg tag)
    {
        *(int*)target = *(int*)_Right;
        *(int*)((nint)target + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Has no body; neither argument is read.
    /// </summary>
    internal unsafe static void gtg(std.sl* left, std.sl* _Right)
    {
    }

    internal unsafe static TmAam.SymbolIdC* gth(TmAam.SymbolIdC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.sm* gtj(std.sm* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.si* gtk(std.si* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Initialises a bitmap in place. gun sets the id to Undefined, the bytes at offsets 4 and 5
    /// (read back by gtr and gtq) are cleared, and the uint vector at offset 8 gets all three
    /// pointers zero. That makes 4 + 1 + 1 + 2 spare + 12 = 20 bytes, the stride the bitmap vector
    /// uses.
    /// </summary>
    internal unsafe static TmAam.SymbolBitMapC* gtl(TmAam.SymbolBitMapC* bitMap)
    {
        gun((TmAam.SymbolIdC*)bitMap, TmAam.SymbolIdC.Value.Undefined);
        *(sbyte*)((nint)bitMap + 4) = 0;
        *(sbyte*)((nint)bitMap + 5) = 0;
        std.os* imageData;
        imageData = (std.os*)((nint)bitMap + 8);
        *(int*)imageData = 0;
        *(int*)((nint)imageData + 4) = 0;
        *(int*)((nint)imageData + 8) = 0;
        return bitMap;
    }

    /// <summary>
    /// Releases only the image-data vector at offset 8 through eot; the id and the two flag bytes
    /// keep their values.
    /// </summary>
    internal unsafe static void gto(TmAam.SymbolBitMapC* bitMap)
    {
        eot((std.os*)((nint)bitMap + 8));
    }

    /// <summary>
    /// The id sits at offset 0, so the bitmap address doubles as its id address.
    /// </summary>
    internal unsafe static TmAam.SymbolIdC* gtp(TmAam.SymbolBitMapC* bitMap)
    {
        return (TmAam.SymbolIdC*)bitMap;
    }

    /// <summary>
    /// Byte at offset 5; gtr reads the one at offset 4, and gtl clears both.
    /// </summary>
    internal unsafe static byte gtq(TmAam.SymbolBitMapC* bitMap)
    {
        return *(byte*)((nint)bitMap + 5);
    }

    internal unsafe static byte gtr(TmAam.SymbolBitMapC* bitMap)
    {
        return *(byte*)((nint)bitMap + 4);
    }

    /// <summary>
    /// Element address is first + _Pos * 4 with no range check, so _Pos must be below the count;
    /// for example _Pos 3 gives first + 12.
    /// </summary>
    internal unsafe static uint* mua(std.os* vector, uint _Pos)
    {
        return (uint*)((int)(_Pos * 4) + *(int*)vector);
    }

    internal unsafe static void mub(std.os* vector, uint* _Val)
    {
        gtz(vector, _Val);
    }

    /// <summary>
    /// Move-assigns a vector, releasing the storage it held before.
    /// </summary>
    internal unsafe static std.os* gub(std.os* vector, std.os* _Right)
    {
        // Self-assignment is skipped because releasing first would free the very storage that is
        // about to be taken over.
        if (vector != _Right)
        {
            // Current storage is released before the three pointers are taken from _Right.
            // _Right's fields are then zeroed so that only vector refers to the block.
            eot(vector);
            *(int*)vector = *(int*)_Right;
            *(int*)((nint)vector + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)vector + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
        return vector;
    }

    internal unsafe static void guc(std.ox* storage, std.oy* _Al)
    {
    }

    /// <summary>
    /// Moves without releasing vector's old storage, so vector must be empty or unconstructed; gue
    /// does exactly the same.
    /// </summary>
    internal unsafe static void gud(std.os* vector, std.os* _Right, std.cg tag)
    {
        *(int*)vector = *(int*)_Right;
        *(int*)((nint)vector + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)vector + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    internal unsafe static void gue(std.os* vector, std.os* _Right, std.cg tag)
    {
        *(int*)vector = *(int*)_Right;
        *(int*)((nint)vector + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)vector + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    internal unsafe static void guf(std.ox* storage, std.ox* _Right)
    {
    }

    internal unsafe static uint* gug(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Constructs one uint at _Ptr by a 32-bit copy; the allocator is not used.
    /// </summary>
    internal unsafe static void guh(std.oy* allocator, uint* _Ptr, uint* value)
    {
        *(int*)_Ptr = *(int*)value;
    }

    internal unsafe static std.os* guj(std.os* _Val)
    {
        return _Val;
    }

    internal unsafe static std.os* guk(std.os* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void gul(std.oy* _Left, std.oy* _Right)
    {
    }

    internal unsafe static void gul(std.oy* _Left, std.oy* _Right, std.cg tag)
    {
    }

    internal unsafe static std.oy* gum(std.oy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the enum value as the id's 32-bit int and returns the same pointer so calls can be
    /// chained.
    /// </summary>
    internal unsafe static TmAam.SymbolIdC* gun(TmAam.SymbolIdC* symbolId, TmAam.SymbolIdC.Value id)
    {
        *(int*)symbolId = (int)id;
        return symbolId;
    }

    /// <summary>
    /// Only the low byte of the 32-bit id is returned, so ids that differ above bit 7 give the same
    /// result; 261 and 5 both yield 5.
    /// </summary>
    internal unsafe static byte guo(TmAam.SymbolIdC* symbolId)
    {
        return (byte)(*(int*)symbolId);
    }

    /// <summary>
    /// Checks whether the symbol id equals the value
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gup(TmAam.SymbolIdC* symbolId, TmAam.SymbolIdC.Value value)
    {
        return (byte)((*(int*)symbolId == (int)value) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Inverse of gup: true when the stored id is not equal to value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool guq(TmAam.SymbolIdC* symbolId, TmAam.SymbolIdC.Value value)
    {
        int differs;
        if (*(int*)symbolId == (int)value)
        {
            differs = 0;
        }
        else
        {
            differs = 1;
        }
        return (byte)differs != 0;
    }

    /// <summary>
    /// Overload comparing two stored ids by their full 32-bit values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gup(TmAam.SymbolIdC* symbolId, TmAam.SymbolIdC* id)
    {
        return (byte)((*(int*)symbolId == *(int*)id) ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool guq(TmAam.SymbolIdC* symbolId, TmAam.SymbolIdC* id)
    {
        int differs;
        if (*(int*)symbolId == *(int*)id)
        {
            differs = 0;
        }
        else
        {
            differs = 1;
        }
        return (byte)differs != 0;
    }

    /// <summary>
    /// Finds the symbol bitmap with the given id
    /// </summary>
    internal unsafe static TmAam.SymbolBitMapC* guu(TmAam.SymbolsC* symbols, TmAam.SymbolIdC* id)
    {
        std.sw* bitMaps;
        ushort index;
        TmAam.SymbolsC* symbolsC;
        index = 0;
        symbolsC = (TmAam.SymbolsC*)((nint)symbols + 32);
        bitMaps = (std.sw*)symbolsC;
        // Count is (last - first) / 20, the bitmap size, so a 60-byte span holds 3 bitmaps. The
        // scan returns the first match, so among duplicate ids only the earliest is found; index
        // is a ushort.
        while (index < (uint)((*(int*)((nint)bitMaps + 4) - *(int*)bitMaps) / 20))
        {
            if (gup(gtp((TmAam.SymbolBitMapC*)(index * 20 + *(int*)symbolsC)), id))
            {
                return (TmAam.SymbolBitMapC*)(index * 20 + *(int*)symbolsC);
            }
            index = (ushort)(index + 1);
        }
        // Reached when no bitmap has the id, which includes an empty vector; gtt's result is
        // returned instead of a pointer into the vector.
        return gtt();
    }

    internal unsafe static ushort guv(TmAam.SymbolsC* symbols)
    {
        // The bitmap count is cast to ushort, so counts above 65535 wrap; 70000 would come back as
        // 4464.
        return (ushort)((*(int*)((nint)symbols + 32 + 4) - *(int*)((nint)symbols + 32)) / 20);
    }

    /// <summary>
    /// Range-checked index access: an index at or past the count returns gtt's result rather than
    /// reading beyond last.
    /// </summary>
    internal unsafe static TmAam.SymbolBitMapC* guu(TmAam.SymbolsC* symbols, ushort index)
    {
        std.sw* bitMaps;
        TmAam.SymbolsC* symbolsC;
        symbolsC = (TmAam.SymbolsC*)((nint)symbols + 32);
        bitMaps = (std.sw*)symbolsC;
        if (index < (uint)((*(int*)((nint)bitMaps + 4) - *(int*)bitMaps) / 20))
        {
            return (TmAam.SymbolBitMapC*)(index * 20 + *(int*)symbolsC);
        }
        return gtt();
    }

    /// <summary>
    /// The bar is the leading part of SymbolsC at offset 0, so the same address is reinterpreted;
    /// mzm is identical.
    /// </summary>
    internal unsafe static TmAam.SymbolBarC* guw(TmAam.SymbolsC* symbols)
    {
        return (TmAam.SymbolBarC*)symbols;
    }

    internal unsafe static TmAam.SymbolBarC* mzm(TmAam.SymbolsC* symbols)
    {
        return (TmAam.SymbolBarC*)symbols;
    }

    /// <summary>
    /// Finds the symbol with the given id
    /// </summary>
    internal unsafe static TmAam.SymbolC* guy(TmAam.SymbolsC* symbols, TmAam.SymbolIdC* id)
    {
        std.sv* sv2;
        ushort index;
        TmAam.SymbolsC* symbolsC;
        index = 0;
        symbolsC = (TmAam.SymbolsC*)((nint)symbols + 44);
        sv2 = (std.sv*)symbolsC;
        // Symbols are 16 bytes, so the count is the byte span shifted right by 4; a 48-byte span
        // gives 3. Each symbol's id comes from gmn and is compared with gup.
        while (index < (uint)(*(int*)((nint)sv2 + 4) - *(int*)sv2 >> 4))
        {
            if (gup(gmn((TmAam.SymbolC*)(index * 16 + *(int*)symbolsC)), id))
            {
                return (TmAam.SymbolC*)(index * 16 + *(int*)symbolsC);
            }
            index = (ushort)(index + 1);
        }
        // No symbol matched, or the vector is empty: gms's result is returned.
        return gms();
    }

    /// <summary>
    /// Same first-match scan as guy, returning gms's result when nothing matches.
    /// </summary>
    internal unsafe static TmAam.SymbolC* mzn(TmAam.SymbolsC* symbols, TmAam.SymbolIdC* id)
    {
        std.sv* sv2;
        ushort index;
        TmAam.SymbolsC* symbolsC;
        index = 0;
        symbolsC = (TmAam.SymbolsC*)((nint)symbols + 44);
        sv2 = (std.sv*)symbolsC;
        while (index < (uint)(*(int*)((nint)sv2 + 4) - *(int*)sv2 >> 4))
        {
            if (gup(gmn((TmAam.SymbolC*)(index * 16 + *(int*)symbolsC)), id))
            {
                return (TmAam.SymbolC*)(index * 16 + *(int*)symbolsC);
            }
            index = (ushort)(index + 1);
        }
        return gms();
    }

    internal unsafe static ushort guz(TmAam.SymbolsC* symbols)
    {
        // The symbol count is truncated to ushort, as in guv.
        return (ushort)(*(int*)((nint)symbols + 44 + 4) - *(int*)((nint)symbols + 44) >> 4);
    }

    /// <summary>
    /// Range-checked index access into the symbol vector; out-of-range indexes return gms's result.
    /// </summary>
    internal unsafe static TmAam.SymbolC* guy(TmAam.SymbolsC* symbols, ushort index)
    {
        std.sv* sv2;
        TmAam.SymbolsC* symbolsC;
        symbolsC = (TmAam.SymbolsC*)((nint)symbols + 44);
        sv2 = (std.sv*)symbolsC;
        if (index < (uint)(*(int*)((nint)sv2 + 4) - *(int*)sv2 >> 4))
        {
            return (TmAam.SymbolC*)(index * 16 + *(int*)symbolsC);
        }
        return gms();
    }

    /// <summary>
    /// Marshals all items when forced or when anything is pending
    /// </summary>
    internal unsafe static void gva(TmAam.SymbolsC* symbols, TmAam.Marshal.MarshallerC* marshaller, [MarshalAs(UnmanagedType.U1)] bool force)
    {
        // Nothing is done unless forced or gvd reports pending work: the bar, any queued bitmap,
        // or any symbol for which gmx is true.
        if (force || gvd(symbols))
        {
            std.sw* bitMaps;
            ushort symbolIndex;
            ushort bitMapIndex;
            uint symbolCount;
            uint bitMapCount;
            std.sv* sv2;
            TmAam.SymbolsC* symbolsC;
            bitMaps = (std.sw*)((nint)symbols + 32);
            // Bitmaps are marshalled one at a time through gtw, in vector order, before anything
            // else.
            bitMapCount = (uint)((*(int*)((nint)bitMaps + 4) - *(int*)bitMaps) / 20);
            if (bitMapCount > 0)
            {
                bitMapIndex = 0;
                do
                {
                    gtw((TmAam.SymbolBitMapC*)(bitMapIndex * 20 + *(int*)((nint)symbols + 32)), marshaller);
                    bitMapIndex = (ushort)(bitMapIndex + 1);
                }
                while (bitMapIndex < bitMapCount);
                // The bitmap vector address is read again from symbols + 32 after the gtw loop and
                // before the bitmaps are destroyed.
                bitMaps = (std.sw*)((nint)symbols + 32);
                // Every bitmap's image data is released by gxm, and last is then reset to first.
                // The bitmap vector ends up empty but keeps its capacity, so a bitmap is
                // marshalled by one gva call and then discarded.
                gxm((TmAam.SymbolBitMapC*)(*(int*)bitMaps), (TmAam.SymbolBitMapC*)(*(int*)((nint)bitMaps + 4)), (std.ta*)bitMaps);
                *(int*)((nint)bitMaps + 4) = *(int*)bitMaps;
            }
            // The bar is marshalled after the bitmaps and before the symbols, with the same force
            // flag.
            gog((TmAam.SymbolBarC*)symbols, marshaller, force);
            symbolsC = (TmAam.SymbolsC*)((nint)symbols + 44);
            sv2 = (std.sv*)symbolsC;
            // The symbol count is read only after gog returns. Each symbol goes to gmu with force
            // and, unlike the bitmaps, stays in the vector afterwards.
            symbolCount = (uint)(*(int*)((nint)sv2 + 4) - *(int*)sv2 >> 4);
            symbolIndex = 0;
            if (symbolCount > 0)
            {
                do
                {
                    gmu((TmAam.SymbolC*)(symbolIndex * 16 + *(int*)symbolsC), marshaller, force);
                    symbolIndex = (ushort)(symbolIndex + 1);
                }
                while (symbolIndex < symbolCount);
            }
        }
    }

    /// <summary>
    /// Resets the store. goi is called on the bar, each bitmap's image data is released, and the
    /// bitmap vector is emptied. The symbol vector is emptied by setting last to first with no
    /// per-symbol cleanup, and both vectors keep their storage.
    /// </summary>
    internal unsafe static void gvc(TmAam.SymbolsC* symbols)
    {
        std.sw* bitMaps;
        goi((TmAam.SymbolBarC*)symbols);
        bitMaps = (std.sw*)((nint)symbols + 32);
        gxm((TmAam.SymbolBitMapC*)(*(int*)bitMaps), (TmAam.SymbolBitMapC*)(*(int*)((nint)bitMaps + 4)), (std.ta*)bitMaps);
        *(int*)((nint)bitMaps + 4) = *(int*)bitMaps;
        *(int*)((nint)symbols + 44 + 4) = *(int*)((nint)symbols + 44);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gvd(TmAam.SymbolsC* symbols)
    {
        std.sv* sv2;
        ushort index;
        TmAam.SymbolsC* symbolsC;
        // Checks run from cheapest to costliest and stop at the first that reports pending work.
        if (goj((TmAam.SymbolBarC*)symbols))
        {
            return true;
        }
        // Any bitmap still in the vector counts as pending, since gva removes bitmaps once they
        // have been marshalled.
        if ((uint)((*(int*)((nint)symbols + 32 + 4) - *(int*)((nint)symbols + 32)) / 20) > 0)
        {
            return true;
        }
        index = 0;
        symbolsC = (TmAam.SymbolsC*)((nint)symbols + 44);
        sv2 = (std.sv*)symbolsC;
        // Stops at the first symbol that gmx flags; an empty symbol vector falls through to false.
        while (index < (uint)(*(int*)((nint)sv2 + 4) - *(int*)sv2 >> 4))
        {
            if (gmx((TmAam.SymbolC*)(index * 16 + *(int*)symbolsC)))
            {
                return true;
            }
            index = (ushort)(index + 1);
        }
        return false;
    }

    /// <summary>
    /// Unchecked index into the symbol vector at first + _Pos * 16; mzo is identical. _Pos 2 gives
    /// first + 32.
    /// </summary>
    internal unsafe static TmAam.SymbolC* gve(std.sv* symbolVector, uint _Pos)
    {
        return (TmAam.SymbolC*)((int)(_Pos * 16) + *(int*)symbolVector);
    }

    /// <summary>
    /// Indexed access to the symbol vector
    /// </summary>
    internal unsafe static TmAam.SymbolC* mzo(std.sv* symbolVector, uint _Pos)
    {
        return (TmAam.SymbolC*)((int)(_Pos * 16) + *(int*)symbolVector);
    }

    /// <summary>
    /// Get the number of symbols
    /// </summary>
    internal unsafe static uint gvf(std.sv* symbolVector)
    {
        return (uint)(*(int*)((nint)symbolVector + 4) - *(int*)symbolVector >> 4);
    }

    /// <summary>
    /// Empties the symbol vector by moving last back to first; elements are not destroyed and
    /// capacity is kept.
    /// </summary>
    internal unsafe static void gvg(std.sv* symbolVector)
    {
        *(int*)((nint)symbolVector + 4) = *(int*)symbolVector;
    }

    internal unsafe static void gvh(std.sv* symbolVector, TmAam.SymbolC* _Val)
    {
        gvi(symbolVector, _Val);
    }

    internal unsafe static void gvk(std.sv* symbolVector)
    {
        gwa(symbolVector);
    }

    /// <summary>
    /// Sets all three pointers to zero: an empty vector with no storage.
    /// </summary>
    internal unsafe static std.sv* gvl(std.sv* symbolVector)
    {
        *(int*)symbolVector = 0;
        *(int*)((nint)symbolVector + 4) = 0;
        *(int*)((nint)symbolVector + 8) = 0;
        return symbolVector;
    }

    /// <summary>
    /// Unchecked index with a 20-byte stride, also used by mzp; _Pos 3 gives first + 60.
    /// </summary>
    internal unsafe static TmAam.SymbolBitMapC* gvm(std.sw* bitMapVector, uint _Pos)
    {
        return (TmAam.SymbolBitMapC*)((int)(_Pos * 20) + *(int*)bitMapVector);
    }

    internal unsafe static TmAam.SymbolBitMapC* mzp(std.sw* bitMapVector, uint _Pos)
    {
        return (TmAam.SymbolBitMapC*)((int)(_Pos * 20) + *(int*)bitMapVector);
    }

    internal unsafe static uint gvn(std.sw* bitMapVector)
    {
        return (uint)((*(int*)((nint)bitMapVector + 4) - *(int*)bitMapVector) / 20);
    }

    /// <summary>
    /// Releases every bitmap's image data, then empties the vector while keeping its storage, the
    /// same steps gva and gvc use.
    /// </summary>
    internal unsafe static void gvo(std.sw* bitMapVector)
    {
        gxm((TmAam.SymbolBitMapC*)(*(int*)bitMapVector), (TmAam.SymbolBitMapC*)(*(int*)((nint)bitMapVector + 4)), (std.ta*)bitMapVector);
        *(int*)((nint)bitMapVector + 4) = *(int*)bitMapVector;
    }

    internal unsafe static void gvp(std.sw* bitMapVector, TmAam.SymbolBitMapC* _Val)
    {
        gvq(bitMapVector, _Val);
    }

    /// <summary>
    /// Appends a bitmap. If last differs from end there is room: the element is built at last by
    /// gtl and last moves 20 bytes. When last equals end, which includes a freshly zeroed vector,
    /// gxg is given the vector, the slot and the value.
    /// </summary>
    internal unsafe static void gvq(std.sw* bitMapVector, TmAam.SymbolBitMapC* value)
    {
        uint last;
        int hasRoom;
        last = (uint)(*(int*)((nint)bitMapVector + 4));
        if (*(int*)((nint)bitMapVector + 8) == (int)last)
        {
            hasRoom = 0;
        }
        else
        {
            hasRoom = 1;
        }
        if ((byte)hasRoom != 0)
        {
            gtl((TmAam.SymbolBitMapC*)last, value);
            *(int*)((nint)bitMapVector + 4) = *(int*)((nint)bitMapVector + 4) + 20;
        }
        else
        {
            gxg(bitMapVector, (TmAam.SymbolBitMapC*)last, value);
        }
    }

    internal unsafe static void gvs(std.sw* bitMapVector)
    {
        gwj(bitMapVector);
    }

    internal unsafe static std.sw* gvt(std.sw* bitMapVector)
    {
        *(int*)bitMapVector = 0;
        *(int*)((nint)bitMapVector + 4) = 0;
        *(int*)((nint)bitMapVector + 8) = 0;
        return bitMapVector;
    }

    /// <summary>
    /// Copy-assigns from _Right through gyn over its [first, last) range. _Right is left unchanged,
    /// unlike the move helpers, and self-assignment does nothing.
    /// </summary>
    internal unsafe static std.os* mzl(std.os* vector, std.os* _Right)
    {
        if (vector != _Right)
        {
            gyn(vector, (uint*)(*(int*)_Right), (uint*)(*(int*)((nint)_Right + 4)), default(std.forward_iterator_tag));
        }
        return vector;
    }

    /// <summary>
    /// Address of the last field (offset 4); gvv and mzr give offset 0, and gwo and mzx give offset
    /// 8.
    /// </summary>
    internal unsafe static TmAam.SymbolC** gvu(std.sx* storage)
    {
        return (TmAam.SymbolC**)((nint)storage + 4);
    }

    internal unsafe static TmAam.SymbolC** mzq(std.sx* storage)
    {
        return (TmAam.SymbolC**)((nint)storage + 4);
    }

    internal unsafe static TmAam.SymbolC** gvv(std.sx* storage)
    {
        return (TmAam.SymbolC**)storage;
    }

    internal unsafe static TmAam.SymbolC** mzr(std.sx* storage)
    {
        return (TmAam.SymbolC**)storage;
    }

    internal unsafe static std.sy* gvw(std.sx* storage)
    {
        return (std.sy*)storage;
    }

    internal unsafe static void gvx(std.sx* storage)
    {
    }

    /// <summary>
    /// Zeroes first, last and end, the same empty state that gvl, gvt and gwh produce.
    /// </summary>
    internal unsafe static std.sx* gvy(std.sx* storage)
    {
        *(int*)storage = 0;
        *(int*)((nint)storage + 4) = 0;
        *(int*)((nint)storage + 8) = 0;
        return storage;
    }

    /// <summary>
    /// Has no body, so symbols in the range get no per-element cleanup here.
    /// </summary>
    internal unsafe static void gvz(std.sv* symbolVector, TmAam.SymbolC* first, TmAam.SymbolC* last)
    {
    }

    internal unsafe static void gwb(std.sv* symbolVector, TmAam.SymbolC* _First, TmAam.SymbolC* _Last)
    {
    }

    /// <summary>
    /// True when end differs from last, meaning at least one more symbol fits without reallocating.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gwc(std.sv* symbolVector)
    {
        int hasRoom;
        if (*(int*)((nint)symbolVector + 8) == *(int*)((nint)symbolVector + 4))
        {
            hasRoom = 0;
        }
        else
        {
            hasRoom = 1;
        }
        return (byte)hasRoom != 0;
    }

    /// <summary>
    /// Same field accessors as for symbol storage: offset 4 here and in mzt, offset 0 in gwe and
    /// mzu, offset 8 in gwt and naa.
    /// </summary>
    internal unsafe static TmAam.SymbolBitMapC** gwd(std.sz* storage)
    {
        return (TmAam.SymbolBitMapC**)((nint)storage + 4);
    }

    internal unsafe static TmAam.SymbolBitMapC** mzt(std.sz* storage)
    {
        return (TmAam.SymbolBitMapC**)((nint)storage + 4);
    }

    internal unsafe static TmAam.SymbolBitMapC** gwe(std.sz* storage)
    {
        return (TmAam.SymbolBitMapC**)storage;
    }

    internal unsafe static TmAam.SymbolBitMapC** mzu(std.sz* storage)
    {
        return (TmAam.SymbolBitMapC**)storage;
    }

    internal unsafe static std.ta* gwf(std.sz* storage)
    {
        return (std.ta*)storage;
    }

    internal unsafe static void gwg(std.sz* storage)
    {
    }

    internal unsafe static std.sz* gwh(std.sz* storage)
    {
        *(int*)storage = 0;
        *(int*)((nint)storage + 4) = 0;
        *(int*)((nint)storage + 8) = 0;
        return storage;
    }

    internal unsafe static void gwi(std.sw* bitMapVector, TmAam.SymbolBitMapC* first, TmAam.SymbolBitMapC* last)
    {
    }

    /// <summary>
    /// Destroys the bitmaps in [_First, _Last) through gxm; the vector's pointers are not changed.
    /// </summary>
    internal unsafe static void gwk(std.sw* bitMapVector, TmAam.SymbolBitMapC* _First, TmAam.SymbolBitMapC* _Last)
    {
        gxm(_First, _Last, (std.ta*)bitMapVector);
    }

    /// <summary>
    /// True when end differs from last, meaning at least one more bitmap fits without reallocating.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gwl(std.sw* bitMapVector)
    {
        int hasRoom;
        if (*(int*)((nint)bitMapVector + 8) == *(int*)((nint)bitMapVector + 4))
        {
            hasRoom = 0;
        }
        else
        {
            hasRoom = 1;
        }
        return (byte)hasRoom != 0;
    }

    internal unsafe static void gwm(std.ox* storage, std.oy* _Al)
    {
    }

    internal unsafe static std.sy* gwn(std.tb* storage)
    {
        return (std.sy*)storage;
    }

    internal unsafe static TmAam.SymbolC** gwo(std.sx* storage)
    {
        return (TmAam.SymbolC**)((nint)storage + 8);
    }

    internal unsafe static TmAam.SymbolC** mzx(std.sx* storage)
    {
        return (TmAam.SymbolC**)((nint)storage + 8);
    }

    internal unsafe static std.tc* gwp(std.sx* storage)
    {
        return (std.tc*)storage;
    }

    internal unsafe static std.tc* mzy(std.sx* storage)
    {
        return (std.tc*)storage;
    }

    /// <summary>
    /// Capacity in symbols is (end - first) &gt;&gt; 4; 160 bytes of storage gives 10.
    /// </summary>
    internal unsafe static uint gwq(std.sv* symbolVector)
    {
        return (uint)(*(int*)((nint)symbolVector + 8) - *(int*)symbolVector >> 4);
    }

    internal unsafe static std.ta* gws(std.td* storage)
    {
        return (std.ta*)storage;
    }

    internal unsafe static TmAam.SymbolBitMapC** gwt(std.sz* storage)
    {
        return (TmAam.SymbolBitMapC**)((nint)storage + 8);
    }

    internal unsafe static TmAam.SymbolBitMapC** naa(std.sz* storage)
    {
        return (TmAam.SymbolBitMapC**)((nint)storage + 8);
    }

    internal unsafe static std.te* gwu(std.sz* storage)
    {
        return (std.te*)storage;
    }

    internal unsafe static std.te* nab(std.sz* storage)
    {
        return (std.te*)storage;
    }

    /// <summary>
    /// Capacity in bitmaps is (end - first) / 20; 200 bytes of storage gives 10.
    /// </summary>
    internal unsafe static uint gwv(std.sw* bitMapVector)
    {
        return (uint)((*(int*)((nint)bitMapVector + 8) - *(int*)bitMapVector) / 20);
    }

    internal unsafe static std.tc* gwx(std.tb* storage)
    {
        return (std.tc*)storage;
    }

    internal unsafe static std.tc* nac(std.tb* storage)
    {
        return (std.tc*)storage;
    }

    internal unsafe static std.te* gwy(std.td* storage)
    {
        return (std.te*)storage;
    }

    internal unsafe static std.te* nad(std.td* storage)
    {
        return (std.te*)storage;
    }

    internal unsafe static TmAam.SymbolC* gwz(TmAam.SymbolC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TmAam.SymbolC* gxa(TmAam.SymbolC* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static TmAam.SymbolBitMapC* gxd(TmAam.SymbolBitMapC* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TmAam.SymbolBitMapC* gxe(TmAam.SymbolBitMapC* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.os* gxh(std.os* _Val)
    {
        return _Val;
    }

    internal unsafe static void gxi(std.os* vector, uint* _First, uint* _Last)
    {
        gyn(vector, _First, _Last, default(std.forward_iterator_tag));
    }

    /// <summary>
    /// Zeroes the three pointer fields; the tag only selects this overload, and gxl, gxo and gxx do
    /// the same.
    /// </summary>
    internal unsafe static std.tb* gxj(std.tb* storage, std._Zero_then_variadic_args_t tag)
    {
        *(int*)storage = 0;
        *(int*)((nint)storage + 4) = 0;
        *(int*)((nint)storage + 8) = 0;
        return storage;
    }

    internal unsafe static void gxk(TmAam.SymbolC* _First, TmAam.SymbolC* _Last, std.sy* _Al)
    {
    }

    internal unsafe static std.td* gxl(std.td* storage, std._Zero_then_variadic_args_t tag)
    {
        *(int*)storage = 0;
        *(int*)((nint)storage + 4) = 0;
        *(int*)((nint)storage + 8) = 0;
        return storage;
    }

    /// <summary>
    /// Destroys the bitmaps in [_First, _Last) by releasing each one's image-data vector at offset
    /// 8 with eot, stepping 20 bytes. The bitmaps' own memory is not freed, an empty range does
    /// nothing, and _Last must be reachable from _First in whole 20-byte steps.
    /// </summary>
    internal unsafe static void gxm(TmAam.SymbolBitMapC* _First, TmAam.SymbolBitMapC* _Last, std.ta* _Al)
    {
        TmAam.SymbolBitMapC* bitMap = _First;
        if (_First != _Last)
        {
            do
            {
                eot((std.os*)((nint)bitMap + 8));
                bitMap = (TmAam.SymbolBitMapC*)((nint)bitMap + 20);
            }
            while (bitMap != _Last);
        }
    }

    internal unsafe static void gxn(std.oy* _Left, std.oy* _Right)
    {
    }

    internal unsafe static std.tc* gxo(std.tc* storage)
    {
        *(int*)storage = 0;
        *(int*)((nint)storage + 4) = 0;
        *(int*)((nint)storage + 8) = 0;
        return storage;
    }

    /// <summary>
    /// Proposes a new symbol capacity: grow by half, but never below _Newsize. Capacity 10 gives
    /// half 5 and 15; _Newsize 11 then yields 15, while _Newsize 20 yields 20.
    /// </summary>
    internal unsafe static uint gxr(std.sv* symbolVector, uint _Newsize)
    {
        uint half;
        uint grown;
        uint capacity;
        capacity = (uint)(*(int*)((nint)symbolVector + 8) - *(int*)symbolVector >> 4);
        half = capacity >> 1;
        // If adding half would pass 268435455, the largest count whose byte size (times 16) fits
        // in 32 bits, the requested size is returned unchanged.
        if (capacity > 268435455 - half)
        {
            return _Newsize;
        }
        grown = half + capacity;
        uint result;
        if (grown >= _Newsize)
        {
            result = grown;
        }
        else
        {
            result = _Newsize;
        }
        return result;
    }

    /// <summary>
    /// Relocates [_First, _Last) to _Dest through gyq; gxt is the same but returns the end of the
    /// written range.
    /// </summary>
    internal unsafe static void gxs(std.sv* symbolVector, TmAam.SymbolC* _First, TmAam.SymbolC* _Last, TmAam.SymbolC* _Dest)
    {
        gyq(_First, _Last, _Dest, (std.sy*)symbolVector);
    }

    internal unsafe static TmAam.SymbolC* gxt(std.sv* symbolVector, TmAam.SymbolC* _First, TmAam.SymbolC* _Last, TmAam.SymbolC* _Dest)
    {
        return gyq(_First, _Last, _Dest, (std.sy*)symbolVector);
    }

    /// <summary>
    /// Maximum number of symbols
    /// </summary>
    internal unsafe static uint gxu(std.sv* symbolVector)
    {
        // 268435455 * 16 = 4294967280, the largest multiple of 16 below 2^32.
        return 268435455u;
    }

    internal unsafe static TmAam.SymbolC* gxv(std.sy* allocator, uint _Count)
    {
        uint size;
        void* result;
        size = _Count * 16;
        if (_Count > 268435455)
        {
            size = uint.MaxValue;
        }
        if (size >= 4096)
        {
            result = cwx(size);
        }
        else if (size != 0)
        {
            result = @new(size);
        }
        else
        {
            result = null;
        }
        return (TmAam.SymbolC*)result;
    }

    internal unsafe static std.sy* gxw(std.sy* allocator)
    {
        return allocator;
    }

    internal unsafe static std.te* gxx(std.te* storage)
    {
        *(int*)storage = 0;
        *(int*)((nint)storage + 4) = 0;
        *(int*)((nint)storage + 8) = 0;
        return storage;
    }

    /// <summary>
    /// Same growth rule for bitmaps with limit 214748364, since 214748364 * 20 = 4294967280 fits in
    /// 32 bits. Capacity 4 grows to 6, or to _Newsize if that is larger.
    /// </summary>
    internal unsafe static uint gya(std.sw* bitMapVector, uint _Newsize)
    {
        uint half;
        uint grown;
        uint capacity;
        capacity = (uint)((*(int*)((nint)bitMapVector + 8) - *(int*)bitMapVector) / 20);
        half = capacity >> 1;
        if (capacity > 214748364 - half)
        {
            return _Newsize;
        }
        grown = half + capacity;
        uint result;
        if (grown >= _Newsize)
        {
            result = grown;
        }
        else
        {
            result = _Newsize;
        }
        return result;
    }

    /// <summary>
    /// Relocates bitmaps [_First, _Last) to _Dest through gys; gyc also returns the end of the
    /// written range.
    /// </summary>
    internal unsafe static void gyb(std.sw* bitMapVector, TmAam.SymbolBitMapC* _First, TmAam.SymbolBitMapC* _Last, TmAam.SymbolBitMapC* _Dest)
    {
        gys(_First, _Last, _Dest, (std.ta*)bitMapVector);
    }

    internal unsafe static TmAam.SymbolBitMapC* gyc(std.sw* bitMapVector, TmAam.SymbolBitMapC* _First, TmAam.SymbolBitMapC* _Last, TmAam.SymbolBitMapC* _Dest)
    {
        return gys(_First, _Last, _Dest, (std.ta*)bitMapVector);
    }

    internal unsafe static uint gyd(std.sw* bitMapVector)
    {
        return 214748364u;
    }

    internal unsafe static TmAam.SymbolBitMapC* gye(std.ta* allocator, uint _Count)
    {
        uint size;
        void* result;
        size = _Count * 20;
        if (_Count > 214748364)
        {
            size = uint.MaxValue;
        }
        if (size >= 4096)
        {
            result = cwx(size);
        }
        else if (size != 0)
        {
            result = @new(size);
        }
        else
        {
            result = null;
        }
        return (TmAam.SymbolBitMapC*)result;
    }

    internal unsafe static std.ta* gyf(std.ta* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Same symbol limit as gxu, reported by the allocator side.
    /// </summary>
    internal unsafe static uint gyg(std.sy* allocator)
    {
        return 268435455u;
    }

    internal unsafe static std.sy* mzs(std.sx* storage)
    {
        return (std.sy*)storage;
    }

    internal unsafe static void gyh(std.sv* symbolVector, TmAam.SymbolC* _First, TmAam.SymbolC* _Last, TmAam.SymbolC* _Dest, std.cg tag)
    {
        gyq(_First, _Last, _Dest, (std.sy*)symbolVector);
    }

    /// <summary>
    /// Same bitmap limit as gyd, reported by the allocator side.
    /// </summary>
    internal unsafe static uint gyi(std.ta* allocator)
    {
        return 214748364u;
    }

    internal unsafe static std.ta* mzv(std.sz* storage)
    {
        return (std.ta*)storage;
    }

    /// <summary>
    /// Relocates bitmaps through gys; the tag only selects this overload.
    /// </summary>
    internal unsafe static void gyj(std.sw* bitMapVector, TmAam.SymbolBitMapC* _First, TmAam.SymbolBitMapC* _Last, TmAam.SymbolBitMapC* _Dest, std.cg tag)
    {
        gys(_First, _Last, _Dest, (std.ta*)bitMapVector);
    }

    internal unsafe static std.oy* gyk(std.oy* allocator, std.oy* _Al)
    {
        return allocator;
    }

    /// <summary>
    /// Allocates storage for the given capacity
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool gyl(std.os* vector, uint _Newcapacity)
    {
        // The vector is set empty first, so a false return still leaves a valid vector with no
        // storage; prior storage is not released here, so the vector must own none.
        uint* ptr;
        *(int*)vector = 0;
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        if (_Newcapacity == 0)
        {
            return false;
        }
        // 1073741823 is the largest uint count whose byte size (times 4) fits in 32 bits; larger
        // requests go to esr.
        if (_Newcapacity > 1073741823)
        {
            esr();
        }
        // esx supplies the block: first and last both point at its start and end is start +
        // capacity * 4, so capacity 8 gives a 32-byte span.
        ptr = esx((std.oy*)vector, _Newcapacity);
        *(int*)vector = (int)ptr;
        *(int*)((nint)vector + 4) = (int)ptr;
        *(int*)((nint)vector + 8) = (int)_Newcapacity * 4 + (int)ptr;
        return true;
    }

    internal unsafe static std.sy* mzw(std.tb* storage)
    {
        return (std.sy*)storage;
    }

    internal unsafe static std.ta* mzz(std.td* storage)
    {
        return (std.ta*)storage;
    }

    internal unsafe static void gym(uint** _First, uint** _Last)
    {
    }

    internal unsafe static void gyo(TmAam.SymbolC* first, TmAam.SymbolC* last, std.sy* allocator, std.cg tag)
    {
    }

    /// <summary>
    /// Same destruction loop as gxm, advancing _First itself; the tag only selects this overload.
    /// </summary>
    internal unsafe static void gyp(TmAam.SymbolBitMapC* _First, TmAam.SymbolBitMapC* _Last, std.ta* _Al, std.gs tag)
    {
        if (_First != _Last)
        {
            do
            {
                eot((std.os*)((nint)_First + 8));
                _First = (TmAam.SymbolBitMapC*)((nint)_First + 20);
            }
            while (_First != _Last);
        }
    }

    internal unsafe static void gxn(std.oy* left, std.oy* right, std.gs tag)
    {
    }

    /// <summary>
    /// Forwards the relocation to gzf with general pointer-iterator tags and returns its result.
    /// </summary>
    internal unsafe static TmAam.SymbolC* gyq(TmAam.SymbolC* _First, TmAam.SymbolC* _Last, TmAam.SymbolC* _Dest, std.sy* _Al)
    {
        return gzf(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Unused_parameter));
    }

    /// <summary>
    /// Reads the pointers stored at _First and _Last and counts the 16-byte symbols between them,
    /// so a 64-byte span gives 4.
    /// </summary>
    internal unsafe static int gyr(TmAam.SymbolC** _First, TmAam.SymbolC** _Last)
    {
        return (int)((long) * (int*)_Last - (long) * (int*)_First) >> 4;
    }
}
