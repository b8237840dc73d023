/*
 * Provides raw-offset accessors for the edit-property, field, key and character-definition
 * records, plus a growable array of 60-byte ActionC records behind each key. Values are read and
 * written at fixed byte offsets, and pointers are stored as 32-bit words. Setters on
 * EditPropertiesC and FieldC raise a per-record changed byte when the new value differs; fmz
 * clears the FieldC one. A KeyC holds its id at offset 0 and an action array at offset 4, laid out
 * as three words: first element, end of used elements, end of storage. Appending goes through foc,
 * which either fills spare room or hands off to fpk.
 */
using System.Runtime.InteropServices;
using std;
using TmAam;
using static TmAam.FieldC;
using static TmAam.KeyCharDefC;
using TmAam.Marshal;

internal partial class Module1
{
	/// <summary>
	/// Stores the position at offset 24 and sets the byte at offset 26 only when the value actually
	/// changes. For example, writing 5 over 5 leaves the flag alone, while writing 7 over 5 sets it
	/// to 1. Nothing here clears that byte again.
	/// </summary>
	internal unsafe static void flg(EditPropertiesC* self, ushort pos)
	{
		if (*(ushort*)((long)self + 24) != pos)
		{
			*(sbyte*)((long)self + 26) = 1;
		}
		*(ushort*)((long)self + 24) = pos;
	}

	internal unsafe static ushort flh(EditPropertiesC* self)
	{
		return *(ushort*)(((long)self + 24));
	}

	/// <summary>
	/// Reports the changed byte that flg raises.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flm(EditPropertiesC* self)
	{
		return *(sbyte*)((long)self + 26) != 0;
	}

	/// <summary>
	/// Overwrites the 4-byte alignment word with the enum value and returns the same pointer, so
	/// calls can be chained.
	/// </summary>
	internal unsafe static AlignmentC* fln(AlignmentC* self, AlignmentC.Value alignment)
	{
		*(int*)self = *(int*)(&alignment);
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flo(AlignmentC* self, AlignmentC.Value alignment)
	{
		return (byte)((*(int*)self == *(int*)(&alignment)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Negation of flo: true only when the stored word differs from the given value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flp(AlignmentC* self, AlignmentC.Value alignment)
	{
		int result; if (*(int*)self == *(int*)(&alignment))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flo(AlignmentC* self, AlignmentC* alignment)
	{
		return (byte)((*(int*)self == *(int*)alignment) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flp(AlignmentC* self, AlignmentC* alignment)
	{
		int result; if (*(int*)self == *(int*)alignment)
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
	/// Narrows the stored 32-bit word to its low byte, so values above 255 lose their upper bits.
	/// </summary>
	internal unsafe static byte flq(AlignmentC* self)
	{
		return (byte)(*(int*)(self));
	}

	/// <summary>
	/// Widens the byte back into the full 32-bit word, which clears any upper bits left there
	/// before.
	/// </summary>
	internal unsafe static void flr(AlignmentC* self, byte alignment)
	{
		*(int*)(self) = alignment;
	}

	internal unsafe static TruncationC* fls(TruncationC* self, TruncationC.Value truncation)
	{
		*(int*)self = *(int*)(&truncation);
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flt(TruncationC* self, TruncationC.Value truncation)
	{
		return (byte)((*(int*)self == *(int*)(&truncation)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Negation of flt: true only when the stored truncation word differs from the argument.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flu(TruncationC* self, TruncationC.Value truncation)
	{
		int result; if (*(int*)self == *(int*)(&truncation))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flt(TruncationC* self, TruncationC* truncation)
	{
		return (byte)((*(int*)self == *(int*)truncation) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool flu(TruncationC* self, TruncationC* truncation)
	{
		int result; if (*(int*)self == *(int*)truncation)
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
	/// Narrows to the low byte, in the same way flq does for alignment.
	/// </summary>
	internal unsafe static byte flv(TruncationC* self)
	{
		return (byte)(*(int*)(self));
	}

	internal unsafe static void flw(TruncationC* self, byte truncation)
	{
		*(int*)(self) = truncation;
	}

	/// <summary>
	/// Constraints are a bit set in one byte, with bit n standing for constraint value n; this
	/// empties the set.
	/// </summary>
	internal unsafe static ConstraintsC* flx(ConstraintsC* self)
	{
		*(sbyte*)self = 0;
		return self;
	}

	/// <summary>
	/// Tests bit n in the byte. For example, constraint 2 gives mask 4, and a byte of 0b0101
	/// returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fly(ConstraintsC* self, ConstraintsC.Constraint constraint)
	{
		int result; if ((1 << unchecked((int)((uint)constraint)) & (uint)(*(byte*)(self))) == 0)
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
	/// ORs in bit n; bits already set stay set, so the call can be repeated safely.
	/// </summary>
	internal unsafe static void flz(ConstraintsC* self, ConstraintsC.Constraint constraint)
	{
		*(sbyte*)(self) = (sbyte)(1 << unchecked((int)((uint)constraint)) | (uint)(*(byte*)(self)));
	}

	/// <summary>
	/// Clears bit n with (byte | mask) ^ mask, which works whether or not the bit was set. For
	/// example, 0b0110 with mask 4 gives 0b0110 | 4 = 0b0110, then 0b0110 ^ 4 = 0b0010.
	/// </summary>
	internal unsafe static void fma(ConstraintsC* self, ConstraintsC.Constraint constraint)
	{
		uint mask = 1U << unchecked((int)((uint)constraint));
		*(sbyte*)(self) = (sbyte)(((int)(*(byte*)(self)) | (int)mask) ^ (int)mask);
	}

	internal unsafe static void fmb(ConstraintsC* self)
	{
		*(sbyte*)(self) = 0;
	}

	/// <summary>
	/// True when no constraint bit is set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fmc(ConstraintsC* self)
	{
		return (byte)((*(byte*)(self) == 0) ? 1 : 0) != 0;
	}

	internal unsafe static byte fmd(ConstraintsC* self)
	{
		return *(byte*)(self);
	}

	internal unsafe static void fme(ConstraintsC* self, byte constraints)
	{
		*(byte*)(self) = constraints;
	}

	/// <summary>
	/// FieldC layout as these accessors use it: sequence number byte at 0, alignment at 4,
	/// truncation at 8, constraints at 12, edit properties at 16, a byte at 42, a value word at 44,
	/// user data at 48 and a changed byte at 52.
	/// </summary>
	internal unsafe static AlignmentC* fmi(FieldC* self)
	{
		return (AlignmentC*)((long)self + 4);
	}

	internal unsafe static TruncationC* fmk(FieldC* self)
	{
		return (TruncationC*)((long)self + 8);
	}

	internal unsafe static ConstraintsC* fmm(FieldC* self)
	{
		return (ConstraintsC*)((long)self + 12);
	}

	internal unsafe static byte fmo(FieldC* self)
	{
		return *(byte*)self;
	}

	/// <summary>
	/// Raises the changed byte at offset 52 only when the sequence number differs, mirroring flg.
	/// </summary>
	internal unsafe static void fmp(FieldC* self, byte sequenceNr)
	{
		if (*(byte*)self != *(byte*)(&sequenceNr))
		{
			*(sbyte*)((long)self + 52) = 1;
		}
		*(byte*)(self) = *(byte*)(&sequenceNr);
	}

	internal unsafe static EditPropertiesC* fmq(FieldC* self)
	{
		return (EditPropertiesC*)((long)self + 16);
	}

	/// <summary>
	/// Same address as fmq; both return the embedded edit properties at offset 16.
	/// </summary>
	internal unsafe static EditPropertiesC* mwo(FieldC* self)
	{
		return (EditPropertiesC*)((long)self + 16);
	}

	/// <summary>
	/// Turns the 32-bit word at offset 44 back into a pointer; zero yields a null ValueC pointer.
	/// </summary>
	internal unsafe static ValueC* fmr(FieldC* self)
	{
		return (ValueC*)(*(int*)((long)self + 44));
	}

	internal unsafe static void fmu(FieldC* self, uint data)
	{
		*(int*)((long)self + 48) = (int)data;
	}

	internal unsafe static uint fmv(FieldC* self)
	{
		return (uint)(*(int*)((long)self + 48));
	}

	/// <summary>
	/// Clears the changed byte at 52 and the byte at 42. It then passes the word at 44 to hkt only
	/// when that word is nonzero, so a field with no value skips the call.
	/// </summary>
	internal unsafe static void fmz(FieldC* self)
	{
		*(sbyte*)((long)self + 52) = 0;
		*(sbyte*)((long)self + 42) = 0;
		uint value = (uint)(*(int*)((long)self + 44));
		if (value != 0U)
		{
			hkt(value);
		}
	}

	/// <summary>
	/// Does nothing for a null value; otherwise forwards value, marshaller and flag to hkr.
	/// </summary>
	internal unsafe static void fna(ValueC* value, MarshallerC* marshaller, [MarshalAs(UnmanagedType.U1)] bool skipLayout)
	{
		if (value != (ValueC*)0)
		{
			hkr(value, marshaller, skipLayout);
		}
	}

	internal unsafe static ValueC* fnb(MarshallerC* marshaller)
	{
		return hkq(marshaller);
	}

	/// <summary>
	/// Marks the key as changed at offset 20, appends the action to the array at offset 4 through
	/// foc, and returns the new element's index as count minus one. For example, if the array had 2
	/// actions, the new one is index 2.
	/// </summary>
	internal unsafe static ushort fnj(KeyC* self, ActionC* action)
	{
		*(sbyte*)((long)self + 20) = 1;
		qh* vector;
		KeyC* actions = (KeyC*)((long)self + 4);
		foc((qh*)actions, action);
		vector = (qh*)actions;
		return (ushort)((*(int*)((long)vector + 4) - *(int*)vector) / 60 - 1);
	}

	/// <summary>
	/// Action count is (end − first) / 60, reading the two array words at offsets 4 and 8 of the
	/// key.
	/// </summary>
	internal unsafe static ushort fnk(KeyC* self)
	{
		return (ushort)((*(int*)((long)self + 4 + 4) - *(int*)((long)self + 4)) / 60);
	}

	/// <summary>
	/// Returns the action at first + index × 60. Index 65535 and any index at or beyond the count
	/// fall back to daz(). With 3 actions, index 2 gives first + 120 and index 3 goes to daz().
	/// </summary>
	internal unsafe static ActionC* fnl(KeyC* self, ushort index)
	{
		if (index != 65535)
		{
			qh* vector;
			KeyC* actions = (KeyC*)((long)self + 4);
			vector = (qh*)actions;
			if (index < (uint)((*(int*)((long)vector + 4) - *(int*)vector) / 60))
			{
				return (ActionC*)(index * 60 + *(int*)(actions));
			}

		}
		return daz();
	}

	/// <summary>
	/// Same lookup as fnl.
	/// </summary>
	internal unsafe static ActionC* mwp(KeyC* self, ushort index)
	{
		if (index != 65535)
		{
			qh* vector;
			KeyC* actions = (KeyC*)((long)self + 4);
			vector = (qh*)actions;
			if (index < (uint)((*(int*)((long)vector + 4) - *(int*)vector) / 60))
			{
				return (ActionC*)(index * 60 + *(int*)(actions));
			}

		}
		return daz();
	}

	internal unsafe static KeyIdC* fnm(KeyC* self)
	{
		return (KeyIdC*)(self);
	}

	/// <summary>
	/// Stores caller data as a 32-bit word at offset 16 of the key; fno reads it back unchanged.
	/// </summary>
	internal unsafe static void fnn(KeyC* self, uint data)
	{
		*(int*)((long)self + 16) = (int)data;
	}

	internal unsafe static uint fno(KeyC* self)
	{
		return (uint)(*(int*)((long)self + 16));
	}

	/// <summary>
	/// A key counts as changed if its own byte at offset 20 is set or if dbg reports true for any
	/// of its actions. The scan stops at the first such action, and a key with no actions and a
	/// clear flag returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fnu(KeyC* self)
	{
		if (*(byte*)((long)self + 20) != 0)
		{
			return true;
		}
		qh* vector;
		ushort index = 0;
		KeyC* actions = (KeyC*)((long)self + 4);
		vector = (qh*)actions;
		if (0U < (uint)((*(int*)((long)vector + 4) - *(int*)vector) / 60))
		{
			do
			{
				if (dbg((ActionC*)(index * 60 + *(int*)(actions))))
				{
					return true;
				}

				index = (ushort)(index + 1U);
				vector = (qh*)actions;
			}
			while (index < (uint)((*(int*)((long)vector + 4) - *(int*)vector) / 60));
		}
		return false;
	}

	/// <summary>
	/// Raw element address first + pos × 60 with no bounds check.
	/// </summary>
	internal unsafe static ActionC* fnv(qh* self, uint _Pos)
	{
		return (ActionC*)((int)(_Pos * 60U) + *(int*)(self));
	}

	internal unsafe static ActionC* mwq(qh* self, uint _Pos)
	{
		return (ActionC*)((int)(_Pos * 60U) + *(int*)(self));
	}

	/// <summary>
	/// Used element count: (end − first) / 60.
	/// </summary>
	internal unsafe static uint fnw(qh* self)
	{
		return (uint)((*(int*)((long)self + 4) - *(int*)self) / 60);
	}

	/// <summary>
	/// Empty when first equals end.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fnx(qh* self)
	{
		return (byte)((*(int*)self == *(int*)((long)self + 4)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Passes the whole used range [first, end) to fpn, then moves end back to first. The storage
	/// and its capacity end are kept, so later appends reuse them.
	/// </summary>
	internal unsafe static void fny(qh* self)
	{
		fpn((ActionC*)(*(int*)(self)), (ActionC*)(*(int*)((long)self + 4)), (qj*)self);
		*(int*)((long)self + 4) = *(int*)(self);
	}

	/// <summary>
	/// Grows only when the request exceeds the current capacity of (storage end − first) / 60.
	/// Requests above 71582788 call fon first, because 71582788 × 60 = 4294967280 is the largest
	/// multiple of 60 that fits in 32 bits.
	/// </summary>
	internal unsafe static void fnz(qh* self, uint _Newcapacity)
	{
		if (_Newcapacity > (uint)((*(int*)((long)self + 8) - *(int*)self) / 60))
		{
			if (_Newcapacity > 71582788U)
			{
				fon();
			}

			fou(self, _Newcapacity);
		}
	}

	/// <summary>
	/// Skips self-assignment; otherwise assigns _Right's [first, end) range through fpz.
	/// </summary>
	internal unsafe static qh* foa(qh* self, qh* _Right)
	{
		if (self != _Right)
		{
			forward_iterator_tag tag = new forward_iterator_tag();
			fpz(self, (ActionC*)(*(int*)_Right), (ActionC*)(*(int*)((long)_Right + 4)), tag);
		}
		return self;
	}

	internal unsafe static void fob(qh* self, ActionC* _Val)
	{
		foc(self, _Val);
	}

	/// <summary>
	/// When end has not reached the storage end, builds the action in place at end via dac and
	/// advances end by 60 bytes. When the storage is full, fpk handles the insert at end.
	/// </summary>
	internal unsafe static void foc(qh* self, ActionC* action)
	{
		uint end = (uint)(*(int*)((long)self + 4));
		int hasRoom; if (*(int*)((long)self + 8) == *(int*)(&end))
		{
			hasRoom = 0;
		}
		else
		{
			hasRoom = 1;
		}
		if ((byte)hasRoom != 0)
		{
			dac((ActionC*)end, action);
			*(int*)((long)self + 4) = *(int*)((long)self + 4) + 60;
		}
		else
		{
			fpk(self, (ActionC*)end, action);
		}
	}

	/// <summary>
	/// Appends with no capacity check, so the caller must already know there is spare room, for
	/// example after fnz.
	/// </summary>
	internal unsafe static void fod(qh* self, ActionC* action)
	{
		dac((ActionC*)(*(int*)((long)self + 4)), action);
		*(int*)((long)self + 4) = *(int*)((long)self + 4) + 60;
	}

	internal unsafe static void foe(qh* self)
	{
		foo(self);
	}

	/// <summary>
	/// Sets all three array words to zero, giving an empty array with no storage.
	/// </summary>
	internal unsafe static qh* fof(qh* self)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	internal unsafe static ActionC** fog(qi* self)
	{
		return (ActionC**)((long)self + 4);
	}

	internal unsafe static ActionC** mwr(qi* self)
	{
		return (ActionC**)((long)self + 4);
	}

	internal unsafe static ActionC** foh(qi* self)
	{
		return (ActionC**)(self);
	}

	internal unsafe static ActionC** mws(qi* self)
	{
		return (ActionC**)(self);
	}

	internal unsafe static qj* foi(qi* self)
	{
		return (qj*)(self);
	}

	internal unsafe static qj* mwt(qi* self)
	{
		return (qj*)(self);
	}

	internal unsafe static void foj(qi* self)
	{
	}

	internal unsafe static void fok(qi* self, qj* _Al)
	{
	}

	/// <summary>
	/// Same zeroing as fof: first, end and storage end all become 0.
	/// </summary>
	internal unsafe static qi* fol(qi* self)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	internal unsafe static void fom(qh* self, ActionC* first, ActionC* last)
	{
	}

	internal unsafe static void fop(qh* self, ActionC* _First, ActionC* _Last)
	{
		fpn(_First, _Last, (qj*)self);
	}

	/// <summary>
	/// True while spare capacity remains, that is, while end differs from storage end.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool foq(qh* self)
	{
		int result; if (*(int*)((long)self + 8) == *(int*)((long)self + 4))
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
	/// Capacity in elements, measured from first to storage end.
	/// </summary>
	internal unsafe static uint fos(qh* self)
	{
		return (uint)((*(int*)((long)self + 8) - *(int*)self) / 60);
	}

	internal unsafe static uint fot(qh* self)
	{
		return 71582788U;
	}

	internal unsafe static qj* fov(qk* self)
	{
		return (qj*)(self);
	}

	internal unsafe static qj* mwu(qk* self)
	{
		return (qj*)(self);
	}

	internal unsafe static uint fow(qj* allocator)
	{
		return 71582788U;
	}

	internal unsafe static ActionC** fox(qi* self)
	{
		return (ActionC**)((long)self + 8);
	}

	internal unsafe static ActionC** mwv(qi* self)
	{
		return (ActionC**)((long)self + 8);
	}

	internal unsafe static qm* foy(qi* self)
	{
		return (qm*)(self);
	}

	internal unsafe static qm* mww(qi* self)
	{
		return (qm*)(self);
	}

	internal unsafe static void fpa(qh* self, ActionC* _First, ActionC* _Last, ActionC* _Dest)
	{
		fpp(_First, _Last, _Dest, (qj*)self);
	}

	internal unsafe static ActionC* fpb(qj* self, uint _Count)
	{
		uint size = _Count * 60U;
		if (71582788U < _Count)
		{
			size = uint.MaxValue;
		}

		void* memory;
		if (size >= 4096U)
		{
			memory = cwx(size);
		}
		else if (size != 0U)
		{
			memory = @new(size);
		}
		else
		{
			memory = null;
		}
		return (ActionC*)(memory);
	}

	internal unsafe static qm* fpd(qk* self)
	{
		return (qm*)(self);
	}

	internal unsafe static qm* mwx(qk* self)
	{
		return (qm*)(self);
	}

	internal unsafe static void fpe(qh* self, ActionC* _First, ActionC* _Last, ActionC* _Dest, cg tag)
	{
		fpp(_First, _Last, _Dest, (qj*)self);
	}

	internal unsafe static qh* fpf(qh* _Val)
	{
		return _Val;
	}

	internal unsafe static void fpg(qh* self, ActionC* _First, ActionC* _Last)
	{
		forward_iterator_tag tag = new forward_iterator_tag();
		fpz(self, _First, _Last, tag);
	}

	internal unsafe static ActionC* fph(ActionC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ActionC* fpi(ActionC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void fpj(qj* allocator, ActionC* _Ptr, ActionC* source)
	{
		dac(_Ptr, source);
	}

	internal unsafe static void fpl(qj* _Left, qj* _Right)
	{
	}

	internal unsafe static qk* fpm(qk* self, _Zero_then_variadic_args_t tag)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Same saturating byte size as fpb, without allocating: 3 gives 180, while 71582789 gives
	/// uint.MaxValue.
	/// </summary>
	internal static uint fpo(uint _Count)
	{
		uint size = _Count * 60U;
		uint result;
		if (71582788U >= _Count)
		{
			result = size;
		}
		else
		{
			result = uint.MaxValue;
		}
		size = result;
		return size;
	}

	internal unsafe static int fpq(ActionC** _First, ActionC** _Last)
	{
		return (*(int*)(_Last) - *(int*)(_First)) / 60;
	}

	internal unsafe static qm* fpr(qm* self)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Picks a new capacity of 1.5 × the current one, or the requested size if that is larger. With
	/// capacity 10: a request of 12 gives 15, and a request of 20 gives 20. When growing by half
	/// would pass 71582788, the requested size is returned unchanged.
	/// </summary>
	internal unsafe static uint fps(qh* self, uint _Newsize)
	{
		uint capacity = (uint)((*(int*)((long)self + 8) - *(int*)self) / 60);
		uint grown;
		uint half = capacity >> 1;
		if (capacity > 71582788U - half)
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

	internal unsafe static ActionC* fpt(qh* self, ActionC* _First, ActionC* _Last, ActionC* _Dest)
	{
		return fpp(_First, _Last, _Dest, (qj*)self);
	}

	internal unsafe static qj* fpu(qj* self)
	{
		return self;
	}

	internal unsafe static mj* fpv(mj* self, mj* _Al)
	{
		return self;
	}

	internal unsafe static mk* fpw(mk* self, mk* _Al)
	{
		return self;
	}

	internal unsafe static void fpx(ActionC** _First, ActionC** _Last)
	{
	}

	internal unsafe static ActionC* fpy(ActionC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void fpl(qj* left, qj* right, gs tag)
	{
	}

	internal unsafe static int fqb(ActionC** _First, ActionC** _Last, random_access_iterator_tag tag)
	{
		return (*(int*)(_Last) - *(int*)(_First)) / 60;
	}

	internal unsafe static ActionC* fqc(ActionC* _Src, int tag)
	{
		return _Src;
	}

	internal unsafe static void fqf(ActionC** _It, ActionC* _UIt)
	{
		*(int*)(_It) = (int)_UIt;
	}

	internal unsafe static mi* fqg(mi* self, mj* _Al)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	internal unsafe static cy* fqh(cy* self, mk* _Al)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Sets first equal to last and returns that address, so a later fqj on this record covers an
	/// empty range.
	/// </summary>
	internal unsafe static ActionC* fqi(qn* self)
	{
		int last = *(int*)((long)self + 4);
		*(int*)(self) = last;
		return (ActionC*)last;
	}

	/// <summary>
	/// Passes the range built so far [first, last) to fpn, along with the allocator stored at
	/// offset 8.
	/// </summary>
	internal unsafe static void fqj(qn* self)
	{
		fpn((ActionC*)(*(int*)(self)), (ActionC*)(*(int*)((long)self + 4)), (qj*)(*(int*)((long)self + 8)));
	}

	/// <summary>
	/// Starts with first and last both at _Dest and remembers the allocator; fqt and fri then build
	/// elements at last and advance it 60 bytes each.
	/// </summary>
	internal unsafe static qn* fqk(qn* self, ActionC* _Dest, qj* _Al_)
	{
		*(int*)(self) = (int)_Dest;
		*(int*)((long)self + 4) = (int)_Dest;
		*(int*)((long)self + 8) = (int)_Al_;
		return self;
	}

	/// <summary>
	/// Resets to empty first, so a zero request returns false with no storage. Otherwise it calls
	/// fon when the request exceeds the maximum, allocates through fpb, and sets first and end to
	/// the block and storage end to block + n × 60.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fql(qh* self, uint _Newcapacity)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		if (_Newcapacity == 0U)
		{
			return false;
		}

		if (_Newcapacity > 71582788U)
		{
			fon();
		}

		ActionC* memory = fpb((qj*)(self), _Newcapacity);
		*(int*)(self) = (int)memory;
		*(int*)((long)self + 4) = (int)memory;
		*(int*)((long)self + 8) = (int)((int)_Newcapacity * 60 + (long)memory);
		return true;
	}

	internal unsafe static ActionC* fqm(ActionC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void fqn(ActionC** first, ActionC** last, gs tag)
	{
	}

	/// <summary>
	/// Element distance between two action pointers, using the 60-byte stride.
	/// </summary>
	internal unsafe static int fqo(ActionC* _First, ActionC* _Last)
	{
		return (int)(((long)_Last - (long)_First) / 60);
	}

	internal unsafe static ActionC* fqp(qh* self, ActionC* _First, ActionC* _Last, ActionC* _Dest)
	{
		return fra(_First, _Last, _Dest, (qj*)self);
	}

	internal unsafe static ActionC* fqq(ActionC* _First, int _Off)
	{
		return (ActionC*)(_Off * 60 + (long)_First);
	}

	/// <summary>
	/// Walks the source range one 60-byte step at a time, handing each destination/source pair to
	/// mqx. It returns the destination just past the last element; three elements move the
	/// destination by 180 bytes. An empty range returns _Dest untouched.
	/// </summary>
	internal unsafe static ActionC* fqr(ActionC* _First, ActionC* _Last, ActionC* _Dest)
	{
		ActionC* target = _Dest;
		ActionC* source;
		source = _First;
		if (_First != _Last)
		{
			do
			{
				mqx(target, source);
				target = (ActionC*)((long)target + 60);
				source = (ActionC*)((long)source + 60);
			}
			while (source != _Last);
		}
		return target;
	}

	internal unsafe static void fqt(qn* self, ActionC* action)
	{
		mwy((ActionC*)(*(int*)((long)self + 4)), action);
		*(int*)((long)self + 4) = *(int*)((long)self + 4) + 60;
	}

	internal unsafe static mj* fqu(mj* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ml* fqv(ml* self, _One_then_variadic_args_t tag, mj* _Val1)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	internal unsafe static mk* fqw(mk* _Arg)
	{
		return _Arg;
	}

	internal unsafe static du* fqx(du* self, _One_then_variadic_args_t tag, mk* _Val1)
	{
		*(int*)(self) = 0;
		*(int*)((long)self + 4) = 0;
		*(int*)((long)self + 8) = 0;
		return self;
	}

	internal unsafe static int fqz(ActionC* _First, ActionC* _Last, random_access_iterator_tag tag)
	{
		return (int)(((long)_Last - (long)_First) / 60);
	}

	internal unsafe static void frb(ActionC** _Where, int _Off)
	{
		*(int*)(_Where) = *(int*)(_Where) + _Off * 60;
	}

	/// <summary>
	/// Same walk as fqr, advancing _Dest and _First in step.
	/// </summary>
	internal unsafe static ActionC* frd(ActionC* _First, ActionC* _Last, ActionC* _Dest, _General_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				mqx(_Dest, _First);
				_Dest = (ActionC*)((long)_Dest + 60);
				_First = (ActionC*)((long)_First + 60);
			}
			while (_First != _Last);
		}
		return _Dest;
	}

	internal unsafe static ActionC* fre(ActionC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void frf(qj* allocator, ActionC* _Ptr, ActionC* source)
	{
		mwy(_Ptr, source);
	}

	/// <summary>
	/// Takes over the three words from _Right and then zeroes _Right, so only self refers to that
	/// storage afterwards.
	/// </summary>
	internal unsafe static mh* mwz(mh* self, mh* _Right)
	{
		*(int*)(self) = *(int*)(_Right);
		*(int*)((long)self + 4) = *(int*)((long)_Right + 4);
		*(int*)((long)self + 8) = *(int*)((long)_Right + 8);
		*(int*)(_Right) = 0;
		*(int*)((long)_Right + 4) = 0;
		*(int*)((long)_Right + 8) = 0;
		return self;
	}

	/// <summary>
	/// Same three-word takeover as mwz, for cn.
	/// </summary>
	internal unsafe static cn* mxa(cn* self, cn* _Right)
	{
		*(int*)(self) = *(int*)(_Right);
		*(int*)((long)self + 4) = *(int*)((long)_Right + 4);
		*(int*)((long)self + 8) = *(int*)((long)_Right + 8);
		*(int*)(_Right) = 0;
		*(int*)((long)_Right + 4) = 0;
		*(int*)((long)_Right + 8) = 0;
		return self;
	}

	/// <summary>
	/// Moves the stored pointer by _Off whole elements; a negative offset moves it backwards.
	/// </summary>
	internal unsafe static void frh(ActionC** _Where, int _Off, random_access_iterator_tag tag)
	{
		*(int*)(_Where) = *(int*)(_Where) + _Off * 60;
	}

	internal unsafe static void fri(qn* self, ActionC* action)
	{
		dac((ActionC*)(*(int*)((long)self + 4)), action);
		*(int*)((long)self + 4) = *(int*)((long)self + 4) + 60;
	}

	internal unsafe static ActionC* frj(ActionC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void frk(qj* allocator, ActionC* _Ptr, ActionC* source)
	{
		dac(_Ptr, source);
	}

	/// <summary>
	/// The modifier value lives in a 32-bit word; frm and frn narrow it to 16 bits and widen it
	/// back.
	/// </summary>
	internal unsafe static ModifierC* frl(ModifierC* self, ModifierC.Value modifier)
	{
		*(int*)self = *(int*)(&modifier);
		return self;
	}

	internal unsafe static ushort frm(ModifierC* self)
	{
		return (ushort)(*(int*)(self));
	}

	internal unsafe static void frn(ModifierC* self, ushort modifier)
	{
		*(int*)(self) = modifier;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fro(ModifierC* self, ModifierC.Value modifier)
	{
		return (byte)((*(int*)self == *(int*)(&modifier)) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Negation of fro: true only when the stored modifier differs from the given value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool frp(ModifierC* self, ModifierC.Value modifier)
	{
		int result; if (*(int*)self == *(int*)(&modifier))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fro(ModifierC* self, ModifierC* modifier)
	{
		return (byte)((*(int*)self == *(int*)modifier) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool frp(ModifierC* self, ModifierC* modifier)
	{
		int result; if (*(int*)self == *(int*)modifier)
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
	/// KeyCharDefC holds the modifier word at 0 and a 12-byte HeapStr at 4. Both are zeroed here:
	/// the first word, the two 16-bit halves and the last word of the string.
	/// </summary>
	internal unsafe static KeyCharDefC* dej(KeyCharDefC* self)
	{
		*(int*)(self) = 0;
		HeapStr* text = (HeapStr*)((long)self + 4);
		*(int*)(text) = 0;
		*(short*)((long)text + 4) = 0;
		*(short*)((long)text + 6) = 0;
		*(int*)((long)text + 8) = 0;
		return self;
	}

	internal unsafe static HeapStr* frs(KeyCharDefC* self)
	{
		return (HeapStr*)((long)self + 4);
	}

	internal unsafe static ModifierC* frt(KeyCharDefC* self)
	{
		return (ModifierC*)(self);
	}

	internal unsafe static KeyIdC* frz(KeyIdC* self, KeyIdC.Value id)
	{
		*(int*)self = *(int*)(&id);
		return self;
	}

	/// <summary>
	/// Narrows the 32-bit id word to 16 bits; fsb widens it back.
	/// </summary>
	internal unsafe static ushort fsa(KeyIdC* self)
	{
		return (ushort)(*(int*)(self));
	}

	internal unsafe static void fsb(KeyIdC* self, ushort id)
	{
		*(int*)(self) = id;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fsc(KeyIdC* self, KeyIdC.Value value)
	{
		return (byte)((*(int*)self == *(int*)(&value)) ? 1 : 0) != 0;
	}
}
