/*
 * Reads and writes fields of native structures through raw pointers, each field being a 32-bit
 * word, 16-bit half or byte at a fixed offset, with pointers stored as 32-bit ints. One group
 * handles LED cycles (a 16-bit duration and a color bitmask byte) and arrays of 4-byte cycles,
 * deriving counts from pointer differences and element addresses from a base plus index times 4.
 * Another group writes properties into a binary buffer: each call bumps a property counter and,
 * unless the value equals its default, emits that counter and the value through gae. The rest
 * covers 12-byte list nodes, menus holding 60-byte action entries with a modified flag, and ringer
 * patterns.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#pragma warning disable RCS1018
#pragma warning disable RCS1163

internal unsafe partial class Module1
{
    /// <summary>
    /// Stores _Dest in both the first and second word and the _Al_ pointer in the third, then
    /// returns self so the call can be chained.
    /// </summary>
    internal static unsafe std.rb* fxp(std.rb* self, TmAam.LedSequenceC.CycleC* _Dest, std.qv* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((IntPtr)self + 4) = (int)_Dest;
        *(int*)((IntPtr)self + 8) = (int)_Al_;
        return self;
    }

    internal static unsafe TmAam.LedSequenceC* fxq(TmAam.LedSequenceC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies all three words of _Right into self and then zeroes _Right, so afterwards only self
    /// holds those pointers and _Right reads as an all-zero triple.
    /// </summary>
    internal static unsafe std.qp* mxs(std.qp* self, std.qp* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((IntPtr)self + 4) = *(int*)((IntPtr)_Right + 4);
        *(int*)((IntPtr)self + 8) = *(int*)((IntPtr)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((IntPtr)_Right + 4) = 0;
        *(int*)((IntPtr)_Right + 8) = 0;
        return self;
    }

    /// <summary>
    /// Does the same three-word copy-then-zero as mxs, but returns nothing; the tag argument is not
    /// read and only picks this overload.
    /// </summary>
    internal static unsafe void fxt(std.qp* self, std.qp* _Right, std.cg tag)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((IntPtr)self + 4) = *(int*)((IntPtr)_Right + 4);
        *(int*)((IntPtr)self + 8) = *(int*)((IntPtr)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((IntPtr)_Right + 4) = 0;
        *(int*)((IntPtr)_Right + 8) = 0;
    }

    internal static unsafe void fxu(std.qu* self, std.qu* _Right)
    {
    }

    internal static unsafe TmAam.LedSequenceC.CycleC* fxv(TmAam.LedSequenceC.CycleC* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe TmAam.LedSequenceC.CycleC* fxw(TmAam.LedSequenceC.CycleC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.qv* fxy(std.qv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.qp* fxz(std.qp* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes the 16-bit duration at offset 0 and the color mask byte at offset 2; byte 3 is left
    /// as it was.
    /// </summary>
    internal static unsafe TmAam.LedSequenceC.CycleC* fya(TmAam.LedSequenceC.CycleC* self)
    {
        *(short*)self = 0;
        *((byte*)self + 2) = 0;
        return self;
    }

    /// <summary>
    /// Sets the duration, then rebuilds the mask from scratch: it is first cleared, and bits are
    /// added only when colors is non-null and nrOfColors is above zero, so a null list or a zero
    /// count gives an empty mask.
    /// </summary>
    internal static unsafe TmAam.LedSequenceC.CycleC* fya(TmAam.LedSequenceC.CycleC* self, ushort duration, TmAam.LedSequenceC.CycleC.Color* colors, byte nrOfColors)
    {
        *(ushort*)self = duration;
        *((byte*)self + 2) = 0;
        if (colors != null)
        {
            ushort colorCount = nrOfColors;
            if (0u < colorCount)
            {
                byte colorMask = 0;
                for (ushort index = 0; index < colorCount; index++)
                {
                    // Colors are read as 4-byte values, and each one sets bit 1 << value. For
                    // colors {0, 2} the mask goes 0 -> 1 -> 5. Only values 0 through 7 get their
                    // own bit once the result is cut to a byte.
                    colorMask = (byte)((1u << *(int*)((IntPtr)colors + index * 4)) | colorMask);
                }

                *((byte*)self + 2) = colorMask;
            }
        }

        return self;
    }

    /// <summary>
    /// ORs the color's bit into the mask byte at offset 2 and leaves every other bit and the
    /// duration as they were; setting a bit that is already set changes nothing.
    /// </summary>
    internal static unsafe void fyb(TmAam.LedSequenceC.CycleC* self, TmAam.LedSequenceC.CycleC.Color color)
    {
        *((byte*)self + 2) = (byte)((1 << (int)color) | *((byte*)self + 2));
    }

    internal static unsafe void fyc(TmAam.LedSequenceC.CycleC* self, TmAam.LedSequenceC.CycleC.Color color)
    {
        // ORing the bit in and then XORing it out clears it whatever its prior state. With mask 5
        // and color 2 (bit 4): 5 | 4 = 5, then 5 ^ 4 = 1.
        uint bit = 1u << (int)color;
        *((byte*)self + 2) = (byte)((*((byte*)self + 2) | bit) ^ bit);
    }

    /// <summary>
    /// Reports whether the color's bit is set in the mask byte, the same bit that fyb sets and fyc
    /// clears.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fyd(TmAam.LedSequenceC.CycleC* self, TmAam.LedSequenceC.CycleC.Color color)
    {
        return (*((byte*)self + 2) & (1 << (int)color)) != 0;
    }

    /// <summary>
    /// Overwrites only the 16-bit duration; the color mask at offset 2 is kept.
    /// </summary>
    internal static unsafe void fye(TmAam.LedSequenceC.CycleC* self, ushort millis)
    {
        *(ushort*)self = millis;
    }

    internal static unsafe ushort fyf(TmAam.LedSequenceC.CycleC* self)
    {
        return *(ushort*)self;
    }

    /// <summary>
    /// Clears duration and mask exactly as the one-argument fya does, but returns nothing.
    /// </summary>
    internal static unsafe void fyk(TmAam.LedSequenceC.CycleC* self)
    {
        *(short*)self = 0;
        *((byte*)self + 2) = 0;
    }

    internal static unsafe byte fyp(TmAam.LedSequenceC* self)
    {
        return *(byte*)self;
    }

    /// <summary>
    /// Counts cycles as the byte distance between the words at offsets 8 and 4, shifted right by 2
    /// because each cycle takes 4 bytes. A 12-byte span gives 3. The result is cut to 16 bits.
    /// </summary>
    internal static unsafe ushort fyq(TmAam.LedSequenceC* self)
    {
        return (ushort)((*(int*)((IntPtr)self + 8) - *(int*)((IntPtr)self + 4)) >> 2);
    }

    /// <summary>
    /// The flag byte at offset 16 is written as a bool here and read back as a nonzero test by fyt.
    /// </summary>
    internal static unsafe void fys(TmAam.LedSequenceC* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(bool*)((IntPtr)self + 16) = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fyt(TmAam.LedSequenceC* self)
    {
        return *(byte*)((IntPtr)self + 16) != 0;
    }

    /// <summary>
    /// Resets the sequence: byte 0 becomes 255, the flag at 16 is cleared, and the end word is set
    /// equal to the begin word so fyq then returns 0. The storage the begin word points at is
    /// neither freed nor cleared.
    /// </summary>
    internal static unsafe void fyw(TmAam.LedSequenceC* self)
    {
        *(byte*)self = 255;
        *(byte*)((IntPtr)self + 16) = 0;
        *(int*)((IntPtr)self + 8) = *(int*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Returns the address of entry _Pos as the begin word plus _Pos * 4 (position 3 is begin +
    /// 12), without checking _Pos against the count.
    /// </summary>
    internal static unsafe TmAam.LedSequenceC.CycleC* fyx(std.qp* self, uint _Pos)
    {
        return (TmAam.LedSequenceC.CycleC*)((int)(_Pos * 4u) + *(int*)self);
    }

    /// <summary>
    /// Same address computation as fyx, with the same lack of a bounds check.
    /// </summary>
    internal static unsafe TmAam.LedSequenceC.CycleC* mxt(std.qp* self, uint _Pos)
    {
        return (TmAam.LedSequenceC.CycleC*)((int)(_Pos * 4u) + *(int*)self);
    }

    /// <summary>
    /// Sets the second word to the first, so the span between them becomes zero, while the third
    /// word is kept.
    /// </summary>
    internal static unsafe void fyy(std.qp* self)
    {
        *(int*)((IntPtr)self + 4) = *(int*)self;
    }

    internal static unsafe void fyz(std.qp* self, TmAam.LedSequenceC.CycleC* _Val)
    {
        fza(self, _Val);
    }

    /// <summary>
    /// Zeroes all three words and returns self; fzc does the same for a std.qu.
    /// </summary>
    internal static unsafe std.qp* fvz(std.qp* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    internal static unsafe std.qu* fzc(std.qu* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    internal static unsafe void fzd(std.qp* self, TmAam.LedSequenceC.CycleC* first, TmAam.LedSequenceC.CycleC* last)
    {
    }

    /// <summary>
    /// Returns true while the third word differs from the second. Read against fzk, which treats
    /// third minus first as capacity, this means space is left beyond the used end.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fze(std.qp* self)
    {
        return *(int*)((IntPtr)self + 8) != *(int*)((IntPtr)self + 4);
    }

    internal static unsafe TmAam.LedSequenceC.CycleC* fzf(TmAam.LedSequenceC.CycleC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.qw* fzi(std.qw* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Picks a new element count for growth. Capacity is (third word - first word) / 4 and the
    /// proposal is capacity plus half of it. Capacity 4 with _Newsize 5 gives 4 + 2 = 6. Capacity 0
    /// with _Newsize 1 gives 0, so 1 is returned.
    /// </summary>
    internal static unsafe uint fzk(std.qp* self, uint _Newsize)
    {
        uint oldCapacity = (uint)((*(int*)((IntPtr)self + 8) - *(int*)self) >> 2);
        uint half = oldCapacity >> 1;
        // When capacity + half would pass 1073741823, _Newsize is returned unchanged instead of
        // the larger geometric size.
        if (oldCapacity > 1073741823u - half)
        {
            return _Newsize;
        }

        uint geometric = half + oldCapacity;
        // _Newsize acts as a floor: the geometric size is used only when it already reaches that
        // floor.
        if (geometric >= _Newsize)
        {
            return geometric;
        }

        return _Newsize;
    }

    /// <summary>
    /// fzl, fzm and fzo all pass self, recast as a std.qv*, to fzp; only fzm returns the pointer
    /// that fzp produces.
    /// </summary>
    internal static unsafe void fzl(std.qp* self, TmAam.LedSequenceC.CycleC* _First, TmAam.LedSequenceC.CycleC* _Last, TmAam.LedSequenceC.CycleC* _Dest)
    {
        fzp(_First, _Last, _Dest, (std.qv*)self);
    }

    internal static unsafe TmAam.LedSequenceC.CycleC* fzm(std.qp* self, TmAam.LedSequenceC.CycleC* _First, TmAam.LedSequenceC.CycleC* _Last, TmAam.LedSequenceC.CycleC* _Dest)
    {
        return fzp(_First, _Last, _Dest, (std.qv*)self);
    }

    internal static unsafe std.qv* fzn(std.qv* self)
    {
        return self;
    }

    internal static unsafe void fzo(std.qp* self, TmAam.LedSequenceC.CycleC* _First, TmAam.LedSequenceC.CycleC* _Last, TmAam.LedSequenceC.CycleC* _Dest, std.cg tag)
    {
        fzp(_First, _Last, _Dest, (std.qv*)self);
    }

    /// <summary>
    /// Supplies default-constructed tag values so that the call resolves to the matching fzr
    /// overload, and passes fzr's result back.
    /// </summary>
    internal static unsafe TmAam.LedSequenceC.CycleC* fzp(TmAam.LedSequenceC.CycleC* _First, TmAam.LedSequenceC.CycleC* _Last, TmAam.LedSequenceC.CycleC* _Dest, std.qv* _Al)
    {
        std._Unused_parameter unusedParameter = default(std._Unused_parameter);
        std._General_ptr_iterator_tag iteratorTag = default(std._General_ptr_iterator_tag);
        return fzr(_First, _Last, _Dest, _Al, iteratorTag, unusedParameter);
    }

    internal static unsafe std._Trivially_copyable_ptr_iterator_tag* fzq(std._Trivially_copyable_ptr_iterator_tag* self, TmAam.LedSequenceC.CycleC** first, TmAam.LedSequenceC.CycleC** last)
    {
        return self;
    }

    internal static unsafe TmAam.LedSequenceC.CycleC* fzs(TmAam.LedSequenceC.CycleC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe TmAam.LedSequenceC.CycleC* fzu(TmAam.LedSequenceC.CycleC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the 16-bit field at offset 4 of the String.
    /// </summary>
    internal static unsafe ushort gab(String* self)
    {
        return *(ushort*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Widens the byte to ushort and goes through the ushort overload of cxt, so byte and ushort
    /// values take the same path.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cxt(String* self, sbyte* fmt, byte val)
    {
        return cxt(self, fmt, (ushort)val);
    }

    /// <summary>
    /// Zeroes the 16-byte buffer record: the pointer words at 0 and 8 and the 16-bit fields at 4,
    /// 6, 12 and 14.
    /// </summary>
    internal static unsafe TmAam.Marshal.BinaryMarshallerC.BufferC* gac(TmAam.Marshal.BinaryMarshallerC.BufferC* self)
    {
        *(int*)self = 0;
        *(short*)((IntPtr)self + 4) = 0;
        *(short*)((IntPtr)self + 6) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        *(short*)((IntPtr)self + 12) = 0;
        *(short*)((IntPtr)self + 14) = 0;
        return self;
    }

    /// <summary>
    /// Passes a non-null pointer at offset 0 to mmp and then zeroes the word, so a second call does
    /// not hand it to mmp again. The word at offset 8 is always zeroed, but nothing is done with
    /// what it pointed at.
    /// </summary>
    internal static unsafe void gad(TmAam.Marshal.BinaryMarshallerC.BufferC* self)
    {
        uint data = (uint)*(int*)self;
        if (data != 0u)
        {
            mmp((void*)data);
            *(int*)self = 0;
        }

        *(int*)((IntPtr)self + 8) = 0;
    }

    internal static unsafe byte* gaf(TmAam.Marshal.BinaryMarshallerC.BufferC* self)
    {
        return (byte*)*(int*)self;
    }

    internal static unsafe ushort gag(TmAam.Marshal.BinaryMarshallerC.BufferC* self)
    {
        return *(ushort*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Attaches an outside stream: its pointer goes into the word at offset 8 and its length into
    /// the 16-bit field at 14. The block owned at offset 0 is left as it is.
    /// </summary>
    internal static unsafe void gai(TmAam.Marshal.BinaryMarshallerC.BufferC* self, byte* stream, ushort length)
    {
        *(int*)((IntPtr)self + 8) = (int)stream;
        *(ushort*)((IntPtr)self + 14) = length;
    }

    /// <summary>
    /// Returns true without calling gao only when the 16-bit field at 4 plus bytesToAdd stays
    /// strictly below the field at 6. With 10, 6 and 16, the sum 16 is not below 16, so gao
    /// decides.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gan(TmAam.Marshal.BinaryMarshallerC.BufferC* self, ushort bytesToAdd)
    {
        if (*(ushort*)((IntPtr)self + 4) + bytesToAdd < *(ushort*)((IntPtr)self + 6))
        {
            return true;
        }

        return gao(self);
    }

    /// <summary>
    /// The counter at offset 28 is bumped before the default check, so a skipped property still
    /// uses up its index. From counter 2, a default value moves it to 3 and writes nothing, and the
    /// next property is written with index 4. The byte wraps from 255 to 0.
    /// </summary>
    internal static unsafe void gau(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, byte value, byte defaultValue)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        if (value != defaultValue)
        {
            TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
            gae(buffer, propertyIndex);
            gae(buffer, value);
        }
    }

    /// <summary>
    /// Overloads without a default always write the index and then the value into the buffer at
    /// offset 4.
    /// </summary>
    internal static unsafe void gau(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, byte value)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
        gae(buffer, propertyIndex);
        gae(buffer, value);
    }

    /// <summary>
    /// Same rule as the byte overload, for 16-bit values: the index is used up either way, and
    /// output happens only on a differing value.
    /// </summary>
    internal static unsafe void gau(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, ushort value, ushort defaultValue)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        if (value != defaultValue)
        {
            TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
            gae(buffer, propertyIndex);
            gae(buffer, value);
        }
    }

    internal static unsafe void gau(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, ushort value)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
        gae(buffer, propertyIndex);
        gae(buffer, value);
    }

    /// <summary>
    /// 32-bit form of the same rule; gae receives the full uint.
    /// </summary>
    internal static unsafe void gau(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, uint value, uint defaultValue)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        if (value != defaultValue)
        {
            TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
            gae(buffer, propertyIndex);
            gae(buffer, value);
        }
    }

    internal static unsafe void gau(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, uint value)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
        gae(buffer, propertyIndex);
        gae(buffer, value);
    }

    /// <summary>
    /// The counter is bumped first and then read back from offset 28 for the write, so the index
    /// written matches that of the other overloads. The string is written only when fkh returns
    /// true for the value/default pair.
    /// </summary>
    internal static unsafe void gav(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, HeapStr* value, HeapStr* defaultValue)
    {
        *(byte*)((IntPtr)self + 28) = (byte)(*(byte*)((IntPtr)self + 28) + 1);
        if (fkh((String*)value, (String*)defaultValue))
        {
            TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
            gae(buffer, *(byte*)((IntPtr)self + 28));
            gae(buffer, value);
        }
    }

    internal static unsafe void gav(TmAam.Marshal.BinaryMarshallerC* self, sbyte* propertyName, HeapStr* value)
    {
        byte propertyIndex = (byte)(*(byte*)((IntPtr)self + 28) + 1u);
        *(byte*)((IntPtr)self + 28) = propertyIndex;
        TmAam.Marshal.BinaryMarshallerC.BufferC* buffer = (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
        gae(buffer, propertyIndex);
        gae(buffer, value);
    }

    /// <summary>
    /// The binary buffer is embedded at offset 4 of the marshaller, the same address the gau and
    /// gav overloads write through.
    /// </summary>
    internal static unsafe TmAam.Marshal.BinaryMarshallerC.BufferC* gax(TmAam.Marshal.BinaryMarshallerC* self)
    {
        return (TmAam.Marshal.BinaryMarshallerC.BufferC*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Tests only whether the second word is zero; the first word is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gbg(std.rh* self)
    {
        return *(int*)((IntPtr)self + 4) == 0;
    }

    /// <summary>
    /// Clears both words and then sets the first to the node that gci returns for the arguments 0,
    /// 0; gbm and gbx do the same for their types.
    /// </summary>
    internal static unsafe std.rh* gbi(std.rh* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)self = (int)gci((std.rj*)self, 0, 0);
        return self;
    }

    internal static unsafe void gbj(std.ri* self)
    {
        gbl((std.rj*)self);
    }

    internal static unsafe uint* gbk(std.rj* self)
    {
        return (uint*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Releases the node held in the first word with a size of 12, matching the 12 bytes per node
    /// in gcj.
    /// </summary>
    internal static unsafe void gbl(std.rj* self)
    {
        delete((void*)*(int*)self, 12u);
    }

    internal static unsafe std.ri* gbm(std.ri* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)self = (int)gci((std.rj*)self, 0, 0);
        return self;
    }

    internal static unsafe void gbn(std.rh* self)
    {
        gbz(self);
    }

    /// <summary>
    /// Stores only the node pointer; _Plist is ignored. gbt, gcd and gce do the same for their
    /// types.
    /// </summary>
    internal static unsafe std.rl* gbr(std.rl* self, std.rm* _Pnode, std.rn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.rk* gbt(std.rk* self, std.rm* _Pnode, std.rn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.rm** gbu(std.rj* self)
    {
        return (std.rm**)self;
    }

    internal static unsafe std.rn* gbv(std.rj* self)
    {
        return (std.rn*)self;
    }

    internal static unsafe std.rn* mxv(std.rj* self)
    {
        return (std.rn*)self;
    }

    internal static unsafe void gbw(std.rj* self, std.rm* _Pnode)
    {
        delete((void*)_Pnode, 12u);
    }

    internal static unsafe std.rj* gbx(std.rj* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)self = (int)gci(self, 0, 0);
        return self;
    }

    internal static unsafe void gby(std.ri* self, std.rm* _Pnode)
    {
        delete((void*)_Pnode, 12u);
    }

    internal static unsafe std.rn* gcc(std.ro* self)
    {
        return (std.rn*)self;
    }

    internal static unsafe std.rn* mxw(std.ro* self)
    {
        return (std.rn*)self;
    }

    internal static unsafe std.rf* gcd(std.rf* self, std.rm* _Pnode, std.rn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.re* gce(std.re* self, std.rm* _Pnode, std.rn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe uint* mxu(std.rj* self)
    {
        return (uint*)((IntPtr)self + 4);
    }

    internal static unsafe std.rp* gcf(std.rj* self)
    {
        return (std.rp*)self;
    }

    internal static unsafe std.rm* gcg(std.rj* self)
    {
        return gci(self, 0, 0);
    }

    internal static unsafe std.rp* gch(std.ro* self)
    {
        return (std.rp*)self;
    }

    internal static unsafe std.rm* gcj(std.rp* self, uint _Count)
    {
        uint byteCount = _Count * 12u;
        void* memory;
        // 357913941 * 12 = 4294967292 still fits in a uint but one more element does not, so
        // larger counts request uint.MaxValue bytes in place of a wrapped product.
        if (357913941u < _Count)
        {
            byteCount = uint.MaxValue;
            memory = cwx(byteCount);
        }
        else if (byteCount >= 4096u)
        {
            memory = cwx(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }

        return (std.rm*)memory;
    }

    internal static unsafe std.rn* gcm(std.rn* _Val)
    {
        return _Val;
    }

    internal static unsafe void gcn(std.rp* _Al, std.rm* _Ptr)
    {
        delete((void*)_Ptr, 12u);
    }

    /// <summary>
    /// Zeroes both words; the tag argument only picks this overload.
    /// </summary>
    internal static unsafe std.ro* gco(std.ro* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        return self;
    }

    internal static unsafe TmAam.Marshal.MarshallerC.ElementType* gcp(TmAam.Marshal.MarshallerC.ElementType* _Val)
    {
        return _Val;
    }

    internal static unsafe void gcq(std.rp* allocator, TmAam.Marshal.MarshallerC.ElementType* _Ptr)
    {
    }

    internal static unsafe std.rn* gcr(std.rn* _Val)
    {
        return _Val;
    }

    internal static unsafe std.rm** gcs(std.rm** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies a single 32-bit pointer from source into the slot; gde does the same for an element
    /// value.
    /// </summary>
    internal static unsafe void gct(std.rp* allocator, std.rm** _Ptr, std.rm** source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    internal static unsafe std.rn* gcu(std.rn* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        return self;
    }

    internal static unsafe std.rp* gcw(std.rp* self)
    {
        return self;
    }

    /// <summary>
    /// Returns the largest node count that gcj can size without overflow; gcz returns the same
    /// limit.
    /// </summary>
    internal static unsafe uint gcy(std.rh* self)
    {
        return 357913941u;
    }

    internal static unsafe uint gcz(std.rp* allocator)
    {
        return 357913941u;
    }

    internal static unsafe std.rp* mxx(std.rj* self)
    {
        return (std.rp*)self;
    }

    internal static unsafe std.rp* mxy(std.ro* self)
    {
        return (std.rp*)self;
    }

    internal static unsafe TmAam.Marshal.MarshallerC.ElementType* gda(TmAam.Marshal.MarshallerC.ElementType* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void gdc(std.rp* allocator, std.rm** _Ptr)
    {
    }

    internal static unsafe std.rm** gdd(std.rm** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void gde(std.rp* allocator, TmAam.Marshal.MarshallerC.ElementType* _Ptr, TmAam.Marshal.MarshallerC.ElementType* source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    /// <summary>
    /// Starts the change mask with every bit set, so each element counts as changed until the word
    /// is overwritten.
    /// </summary>
    internal static unsafe TmAam.Marshal.ChangeSupportC* gdf(TmAam.Marshal.ChangeSupportC* self)
    {
        *(int*)self = -1;
        return self;
    }

    /// <summary>
    /// ORs in bit 1 &lt;&lt; element when the values differ. Element 3 adds 8. Bits are only ever
    /// added here, never cleared.
    /// </summary>
    internal static unsafe void gdg(TmAam.Marshal.ChangeSupportC* self, uint element, uint value1, uint value2)
    {
        if (value1 != value2)
        {
            *(int*)self = *(int*)self | (1 << (int)element);
        }
    }

    /// <summary>
    /// String form: the element's bit is set when fkh returns true for the two values, the same
    /// test gav applies.
    /// </summary>
    internal static unsafe void gdg(TmAam.Marshal.ChangeSupportC* self, uint element, HeapStr* value1, HeapStr* value2)
    {
        if (fkh((String*)value1, (String*)value2))
        {
            *(int*)self = *(int*)self | (1 << (int)element);
        }
    }

    internal static unsafe void gdh(TmAam.Marshal.PrintMarshallerC* self, TmAam.Marshal.MarshallerC.ElementType type)
    {
    }

    internal static unsafe void gdi(TmAam.Marshal.PrintMarshallerC* self)
    {
    }

    internal static unsafe void gdj(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, byte value, byte defaultValue)
    {
    }

    internal static unsafe void gdj(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, byte value)
    {
    }

    internal static unsafe void gdj(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, ushort value, ushort defaultValue)
    {
    }

    internal static unsafe void gdj(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, ushort value)
    {
    }

    internal static unsafe void gdj(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, uint value, uint defaultValue)
    {
    }

    internal static unsafe void gdj(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, uint value)
    {
    }

    internal static unsafe void gdk(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, HeapStr* value, HeapStr* defaultValue)
    {
    }

    internal static unsafe void gdk(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, HeapStr* value)
    {
    }

    internal static unsafe void gdl(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, TmAam.TextC* value, HeapStr* defaultValue)
    {
    }

    internal static unsafe void gdl(TmAam.Marshal.PrintMarshallerC* self, sbyte* propertyName, TmAam.TextC* value)
    {
    }

    /// <summary>
    /// Zeroes the pointer at offset 0 and the 16-bit fields at 4 and 6. This layout is smaller than
    /// the binary buffer's.
    /// </summary>
    internal static unsafe TmAam.Marshal.PrintMarshallerC.BufferC* gdm(TmAam.Marshal.PrintMarshallerC.BufferC* self)
    {
        *(int*)self = 0;
        *(short*)((IntPtr)self + 4) = 0;
        *(short*)((IntPtr)self + 6) = 0;
        return self;
    }

    /// <summary>
    /// Unlike gai, the stream pointer goes to offset 0 and its length to offset 6, because the
    /// print buffer's fields sit at different offsets.
    /// </summary>
    internal static unsafe void gdn(TmAam.Marshal.PrintMarshallerC.BufferC* self, byte* stream, ushort length)
    {
        *(int*)self = (int)stream;
        *(ushort*)((IntPtr)self + 6) = length;
    }

    /// <summary>
    /// The print marshaller's string lies at offset 24, while the XML marshaller's, returned by
    /// gev, lies at offset 4.
    /// </summary>
    internal static unsafe HeapStr* gdv(TmAam.Marshal.PrintMarshallerC* self)
    {
        return (HeapStr*)((IntPtr)self + 24);
    }

    internal static unsafe uint geh(std.rh* self)
    {
        return (uint)(*(int*)((IntPtr)self + 4));
    }

    /// <summary>
    /// The element is read at offset 8 inside the 12-byte node that the first word points to; gej
    /// reads the same offset.
    /// </summary>
    internal static unsafe TmAam.Marshal.MarshallerC.ElementType* gei(std.rk* self)
    {
        return (TmAam.Marshal.MarshallerC.ElementType*)(*(int*)self + 8);
    }

    internal static unsafe TmAam.Marshal.MarshallerC.ElementType* gej(std.re* self)
    {
        return (TmAam.Marshal.MarshallerC.ElementType*)(*(int*)self + 8);
    }

    /// <summary>
    /// Converts the HeapStr through cxp and then calls the other gep overload; ges takes the same
    /// path, and gek passes its uint straight through.
    /// </summary>
    internal static unsafe void gep(TmAam.Marshal.XMLMarshallerC* self, sbyte* name, HeapStr* value)
    {
        gep(self, name, cxp((String*)value));
    }

    internal static unsafe void gek(TmAam.Marshal.XMLMarshallerC* self, sbyte* propertyName, uint value)
    {
        gep(self, propertyName, value);
    }

    internal static unsafe void ges(TmAam.Marshal.XMLMarshallerC* self, sbyte* propertyName, HeapStr* value)
    {
        gep(self, propertyName, cxp((String*)value));
    }

    internal static unsafe HeapStr* gev(TmAam.Marshal.XMLMarshallerC* self)
    {
        return (HeapStr*)((IntPtr)self + 4);
    }

    internal static unsafe void gfh(TmAam.MenuC* self, uint data)
    {
        *(int*)((IntPtr)self + 8) = (int)data;
    }

    internal static unsafe uint gfi(TmAam.MenuC* self)
    {
        return (uint)(*(int*)((IntPtr)self + 8));
    }

    internal static unsafe TmAam.ValueC* gfj(TmAam.MenuC* self)
    {
        return (TmAam.ValueC*)*(int*)self;
    }

    /// <summary>
    /// Raises the modified byte at offset 24 only when the selection actually changes, and then
    /// stores the new state; setting the same value twice does not mark the menu modified.
    /// </summary>
    internal static unsafe void gfl(TmAam.MenuC* self, [MarshalAs(UnmanagedType.U1)] bool selected)
    {
        if (*(byte*)((IntPtr)self + 4) != (selected ? 1 : 0))
        {
            *(byte*)((IntPtr)self + 24) = 1;
        }

        *(bool*)((IntPtr)self + 4) = selected;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gfm(TmAam.MenuC* self)
    {
        return *(byte*)((IntPtr)self + 4) != 0;
    }

    /// <summary>
    /// Marks the menu modified, appends the action through foc to the list at offset 12, and
    /// returns the index of the new entry: the count of 60-byte entries minus one. A 180-byte span
    /// gives 3 entries, so the result is 2.
    /// </summary>
    internal static unsafe ushort gfn(TmAam.MenuC* self, TmAam.ActionC* action)
    {
        *(byte*)((IntPtr)self + 24) = 1;
        std.qh* actions = (std.qh*)((IntPtr)self + 12);
        foc(actions, action);
        return (ushort)((*(int*)((IntPtr)actions + 4) - *(int*)actions) / 60 - 1);
    }

    /// <summary>
    /// The entry count is the span between the words at offsets 16 and 12, divided by the 60-byte
    /// entry size.
    /// </summary>
    internal static unsafe ushort gfo(TmAam.MenuC* self)
    {
        return (ushort)((*(int*)((IntPtr)self + 16) - *(int*)((IntPtr)self + 12)) / 60);
    }

    /// <summary>
    /// Index 65535 and any index at or past the count both fall through to daz(); otherwise the
    /// entry's address is begin + index * 60. mxz does the same.
    /// </summary>
    internal static unsafe TmAam.ActionC* gfp(TmAam.MenuC* self, ushort index)
    {
        if (index != 65535)
        {
            std.qh* actions = (std.qh*)((IntPtr)self + 12);
            if (index < (uint)((*(int*)((IntPtr)actions + 4) - *(int*)actions) / 60))
            {
                return (TmAam.ActionC*)(index * 60 + *(int*)actions);
            }
        }

        return daz();
    }

    internal static unsafe TmAam.ActionC* mxz(TmAam.MenuC* self, ushort index)
    {
        if (index != 65535)
        {
            std.qh* actions = (std.qh*)((IntPtr)self + 12);
            if (index < (uint)((*(int*)((IntPtr)actions + 4) - *(int*)actions) / 60))
            {
                return (TmAam.ActionC*)(index * 60 + *(int*)actions);
            }
        }

        return daz();
    }

    /// <summary>
    /// Returns true at once when the menu's own modified byte is set; otherwise it asks dbg about
    /// each action in order and stops at the first that reports true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gfv(TmAam.MenuC* self)
    {
        if (*(byte*)((IntPtr)self + 24) != 0)
        {
            return true;
        }

        std.qh* actions = (std.qh*)((IntPtr)self + 12);
        for (ushort index = 0; index < (uint)((*(int*)((IntPtr)actions + 4) - *(int*)actions) / 60); index++)
        {
            if (dbg((TmAam.ActionC*)(index * 60 + *(int*)actions)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Registers gfx to be run through _atexit_m.
    /// </summary>
    internal static unsafe void gfw()
    {
        _atexit_m(&gfx);
    }

    internal static unsafe void gfy(TmAam.RingerC.PatternC* self)
    {
        gip((std.rv*)((IntPtr)self + 4));
    }

    /// <summary>
    /// Sets the 16-bit field to 65535 and zeroes the three words of the tone storage at offset 4;
    /// ggh later restores the same 65535 value.
    /// </summary>
    internal static unsafe TmAam.RingerC.PatternC* gfz(TmAam.RingerC.PatternC* self)
    {
        *(ushort*)self = 65535;
        std.rv* tones = (std.rv*)((IntPtr)self + 4);
        *(int*)tones = 0;
        *(int*)((IntPtr)tones + 4) = 0;
        *(int*)((IntPtr)tones + 8) = 0;
        return self;
    }

    internal static unsafe ushort gga(TmAam.RingerC.PatternC* self)
    {
        return *(ushort*)self;
    }

    /// <summary>
    /// Counts 2-byte tones as the span between the words at 8 and 4 shifted right by 1. The result
    /// is cut to a byte, so 300 tones would read as 44.
    /// </summary>
    internal static unsafe byte ggb(TmAam.RingerC.PatternC* self)
    {
        return (byte)((*(int*)((IntPtr)self + 8) - *(int*)((IntPtr)self + 4)) >> 1);
    }

    /// <summary>
    /// Resets to 65535 and empties the tone list by setting end equal to begin, without freeing the
    /// storage the pointer holds.
    /// </summary>
    internal static unsafe void ggh(TmAam.RingerC.PatternC* self)
    {
        *(ushort*)self = 65535;
        *(int*)((IntPtr)self + 8) = *(int*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Passes the ringer, recast as a std.mr*, to dkl together with the sequence.
    /// </summary>
    internal static unsafe void ggj(TmAam.RingerC* self, TmAam.AudioSequenceC* sequence)
    {
        dkl((std.mr*)self, sequence);
    }
}
