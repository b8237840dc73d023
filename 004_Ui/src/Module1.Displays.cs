/*
 * Provides raw pointer accessors over fixed byte layouts: a date-time record, an operations
 * bit-set, a layout value, a property bit-set, a selection record, and a display record that holds
 * an embedded entry, an id and several arrays. Setters for the date-time, property and selection
 * records compare before writing, and they raise that record's changed byte only when a stored
 * value really differs. Display accessors index contiguous arrays of 28-byte entries at offset 44,
 * 28-byte menus at offset 68 and 24-byte keys at offset 80. Lookups that miss return 65535 or the
 * result of fil, gfq or fnp. ekb combines the change word at 124, the changed bytes and the
 * per-item checks into one answer, and the DummyMarshallerC overloads do nothing.
 */
using System;
using System.Runtime.InteropServices;
using TmAam;
using TmAam.Marshal;
using std;

internal partial class Module1
{
	/// <summary>
	/// memmove copies the byte range from _First up to _Last to _Dest, and overlapping ranges are
	/// allowed. The result is _Dest advanced by the same byte count, which is just past the last
	/// copied slot. If _First and _Last are 12 bytes apart, 12 bytes move and _Dest plus 12 bytes
	/// is returned. The alloc, tag and category arguments are not read.
	/// </summary>
	internal static unsafe DisplayC** efp(DisplayC** _First, DisplayC** _Last, DisplayC** _Dest, og* alloc, _Really_trivial_ptr_iterator_tag tag, cg category)
	{
		var byteCount = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, byteCount);
		return (DisplayC**)((int)byteCount + (byte*)_Dest);
	}

	/// <summary>
	/// Stores _UIt into the slot that _It points to, so the caller's pointer variable now refers to
	/// _UIt.
	/// </summary>
	internal static unsafe void efq(DisplayC*** _It, DisplayC** _UIt)
	{
		*_It = _UIt;
	}

	/// <summary>
	/// Same copy-and-advance as efp, without the unused extra arguments.
	/// </summary>
	internal static unsafe DisplayC** efr(DisplayC** _First, DisplayC** _Last, DisplayC** _Dest)
	{
		var byteCount = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, byteCount);
		return (DisplayC**)((int)byteCount + (byte*)_Dest);
	}

	/// <summary>
	/// Layout used by every efs overload: day byte at 0, 16-bit year at 2, month at 4, byte 5
	/// (written by egc), four 32-bit text slots at 8 to 20, hours at 24, minutes at 25, the flag
	/// read by egp at 26, and a changed byte at 27. The defaults are year 1900, all other fields
	/// zero, and bytes 26 and 27 set to 1, so a new record reports changed.
	/// </summary>
	internal static unsafe DateTimeC* efs(DateTimeC* dateTime)
	{
		*(sbyte*)dateTime = 0;
		*(short*)((nint)dateTime + 2L) = 1900;
		*(sbyte*)((nint)dateTime + 4L) = 0;
		*(sbyte*)((nint)dateTime + 5L) = 0;
		*(int*)((nint)dateTime + 8L) = 0;
		*(int*)((nint)dateTime + 12L) = 0;
		*(int*)((nint)dateTime + 16L) = 0;
		*(int*)((nint)dateTime + 20L) = 0;
		*(sbyte*)((nint)dateTime + 24L) = 0;
		*(sbyte*)((nint)dateTime + 25L) = 0;
		*(sbyte*)((nint)dateTime + 26L) = 1;
		*(sbyte*)((nint)dateTime + 27L) = 1;
		return (DateTimeC*)dateTime;
	}

	/// <summary>
	/// Same defaults as the parameterless efs, except that hours and minutes come from the
	/// arguments.
	/// </summary>
	internal static unsafe DateTimeC* efs(DateTimeC* dateTime, byte hours, byte minutes)
	{
		*(sbyte*)dateTime = 0;
		*(short*)((nint)dateTime + 2L) = 1900;
		*(sbyte*)((nint)dateTime + 4L) = 0;
		*(sbyte*)((nint)dateTime + 5L) = 0;
		*(int*)((nint)dateTime + 8L) = 0;
		*(int*)((nint)dateTime + 12L) = 0;
		*(int*)((nint)dateTime + 16L) = 0;
		*(int*)((nint)dateTime + 20L) = 0;
		*(byte*)((nint)dateTime + 24L) = hours;
		*(byte*)((nint)dateTime + 25L) = minutes;
		*(sbyte*)((nint)dateTime + 26L) = 1;
		*(sbyte*)((nint)dateTime + 27L) = 1;
		return (DateTimeC*)dateTime;
	}

	/// <summary>
	/// Fills day, month, year, hours and minutes from the arguments. Byte 5 and the four text slots
	/// stay zero, and bytes 26 and 27 are set to 1 as in the other overloads.
	/// </summary>
	internal static unsafe DateTimeC* efs(DateTimeC* dateTime, byte hours, byte minutes, byte day, byte month, ushort year)
	{
		*(byte*)dateTime = day;
		*(ushort*)((nint)dateTime + 2L) = year;
		*(byte*)((nint)dateTime + 4L) = month;
		*(sbyte*)((nint)dateTime + 5L) = 0;
		*(int*)((nint)dateTime + 8L) = 0;
		*(int*)((nint)dateTime + 12L) = 0;
		*(int*)((nint)dateTime + 16L) = 0;
		*(int*)((nint)dateTime + 20L) = 0;
		*(byte*)((nint)dateTime + 24L) = hours;
		*(byte*)((nint)dateTime + 25L) = minutes;
		*(sbyte*)((nint)dateTime + 26L) = 1;
		*(sbyte*)((nint)dateTime + 27L) = 1;
		return (DateTimeC*)dateTime;
	}

	internal static unsafe void efu(DateTimeC* dateTime)
	{
		// Delegates all work to egt.
		Module1.egt(dateTime);
	}

	internal static unsafe byte efv(DateTimeC* dateTime)
	{
		return *(byte*)dateTime;
	}

	internal static unsafe void efw(DateTimeC* dateTime, byte day)
	{
		// Writing the value already stored leaves byte 27 untouched, so repeated identical writes
		// do not mark the record changed. No method here clears byte 27.
		if (*(byte*)dateTime != day)
		{
			*(byte*)dateTime = day;
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	internal static unsafe ushort efx(DateTimeC* dateTime)
	{
		// Reads the 16-bit year at offset 2, which is 1900 after the shorter efs overloads.
		return *(ushort*)((nint)dateTime + 2L);
	}

	internal static unsafe void efy(DateTimeC* dateTime, ushort year)
	{
		// Same compare-then-flag pattern as efw, applied to the 16-bit year.
		if (*(ushort*)((nint)dateTime + 2L) != year)
		{
			*(ushort*)((nint)dateTime + 2L) = year;
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	internal static unsafe byte efz(DateTimeC* dateTime)
	{
		// Reads the month byte at offset 4.
		return *(byte*)((nint)dateTime + 4L);
	}

	internal static unsafe void ega(DateTimeC* dateTime, byte month)
	{
		// Same compare-then-flag pattern as efw, applied to the month byte.
		if (*(byte*)((nint)dateTime + 4L) != month)
		{
			*(byte*)((nint)dateTime + 4L) = month;
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	internal static unsafe byte egb(DateTimeC* dateTime)
	{
		// Reads byte 5, the field egc writes.
		return *(byte*)((nint)dateTime + 5L);
	}

	internal static unsafe void egc(DateTimeC* dateTime, byte week)
	{
		// Same compare-then-flag pattern as efw, applied to byte 5.
		if (*(byte*)((nint)dateTime + 5L) != week)
		{
			*(byte*)((nint)dateTime + 5L) = week;
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	internal static unsafe TextC* egd(DateTimeC* dateTime)
	{
		// Turns the 32-bit value at offset 8 into a TextC pointer. Every efs overload zeroes it,
		// so it reads as null until other code fills it; egf, egh and egj do the same for offsets
		// 12, 16 and 20.
		return (TextC*)(*(int*)((nint)dateTime + 8L));
	}

	internal static unsafe TextC* egf(DateTimeC* dateTime)
	{
		return (TextC*)(*(int*)((nint)dateTime + 12L));
	}

	internal static unsafe TextC* egh(DateTimeC* dateTime)
	{
		return (TextC*)(*(int*)((nint)dateTime + 16L));
	}

	internal static unsafe TextC* egj(DateTimeC* dateTime)
	{
		return (TextC*)(*(int*)((nint)dateTime + 20L));
	}

	internal static unsafe byte egl(DateTimeC* dateTime)
	{
		// Reads the hours byte at offset 24.
		return *(byte*)((nint)dateTime + 24L);
	}

	internal static unsafe void egm(DateTimeC* dateTime, byte hours)
	{
		// Same compare-then-flag pattern as efw, applied to hours.
		if (*(byte*)((nint)dateTime + 24L) != hours)
		{
			*(byte*)((nint)dateTime + 24L) = hours;
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	internal static unsafe byte egn(DateTimeC* dateTime)
	{
		// Reads the minutes byte at offset 25.
		return *(byte*)((nint)dateTime + 25L);
	}

	internal static unsafe void ego(DateTimeC* dateTime, byte minutes)
	{
		// Same compare-then-flag pattern as efw, applied to minutes.
		if (*(byte*)((nint)dateTime + 25L) != minutes)
		{
			*(byte*)((nint)dateTime + 25L) = minutes;
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool egp(DateTimeC* dateTime)
	{
		// Byte 26 as a bool; every efs overload starts it at 1, so it reads true.
		return *(byte*)((nint)dateTime + 26L) != 0;
	}

	internal static unsafe void egq(DateTimeC* dateTime, [MarshalAs(UnmanagedType.U1)] bool mode)
	{
		// The stored byte is compared with 1 or 0 for mode, and a differing byte is rewritten to
		// exactly 1 or 0 and raises byte 27.
		if (*(byte*)((nint)dateTime + 26L) != ((!mode) ? 0 : 1))
		{
			*(sbyte*)((nint)dateTime + 26L) = (sbyte)(mode ? 1 : 0);
			*(sbyte*)((nint)dateTime + 27L) = 1;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool egu(ChangeSupportC* changeSupport, uint element)
	{
		int result;
		// Tests bit element of the first 32-bit word. Element 2 uses mask 4, the bit eir and eiu
		// OR into the display's change word at offset 124. C# masks the shift count to 5 bits, so
		// element 32 tests bit 0.
		if ((1 << (int)element & *(int*)((byte*)changeSupport)) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Starts the operations bit-set empty and returns the same pointer.
	/// </summary>
	internal static unsafe DisplayC.Operations* egv(DisplayC.Operations* operations)
	{
		*(sbyte*)operations = 0;
		return operations;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool egw(DisplayC.Operations* operations, DisplayC.Operations.Value value)
	{
		int result;
		// Only bits 0 to 7 fit in the stored byte, so any value of 8 or more tests false.
		if ((1 << (int)value & *(byte*)operations) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// The result is cut to one byte, so a value of 8 or more adds no bit and leaves the set
	/// unchanged.
	/// </summary>
	internal static unsafe void egx(DisplayC.Operations* operations, DisplayC.Operations.Value value)
	{
		*(sbyte*)operations = (sbyte)(1 << (int)value | *(byte*)operations);
	}

	/// <summary>
	/// Clears every operation bit at once.
	/// </summary>
	internal static unsafe void egy(DisplayC.Operations* operations)
	{
		*(sbyte*)operations = 0;
	}

	/// <summary>
	/// egz and eha read and write the whole bit byte directly, without per-bit masking.
	/// </summary>
	internal static unsafe void egz(DisplayC.Operations* operations, byte values)
	{
		*(byte*)operations = values;
	}

	internal static unsafe byte eha(DisplayC.Operations* operations)
	{
		return *(byte*)operations;
	}

	/// <summary>
	/// Every DummyMarshallerC method in this run ignores its arguments. The readers return false,
	/// zero or null regardless of the default value passed.
	/// </summary>
	internal static unsafe void ehd(DummyMarshallerC* marshaller, MarshallerC.ElementType type)
	{
	}

	internal static unsafe void ehe(DummyMarshallerC* marshaller)
	{
	}

	internal static unsafe void ehf(DummyMarshallerC* marshaller, sbyte* propertyName, byte value, byte defaultValue)
	{
	}

	internal static unsafe void ehf(DummyMarshallerC* marshaller, sbyte* propertyName, byte value)
	{
	}

	internal static unsafe void ehf(DummyMarshallerC* marshaller, sbyte* propertyName, ushort value, ushort defaultValue)
	{
	}

	internal static unsafe void ehf(DummyMarshallerC* marshaller, sbyte* propertyName, ushort value)
	{
	}

	internal static unsafe void ehf(DummyMarshallerC* marshaller, sbyte* propertyName, uint value, uint defaultValue)
	{
	}

	internal static unsafe void ehf(DummyMarshallerC* marshaller, sbyte* propertyName, uint value)
	{
	}

	internal static unsafe void ehg(DummyMarshallerC* marshaller, sbyte* propertyName, HeapStr* value, HeapStr* defaultValue)
	{
	}

	internal static unsafe void ehg(DummyMarshallerC* marshaller, sbyte* propertyName, HeapStr* value)
	{
	}

	internal static unsafe void ehh(DummyMarshallerC* marshaller, sbyte* propertyName, TextC* value, HeapStr* defaultValue)
	{
	}

	internal static unsafe void ehh(DummyMarshallerC* marshaller, sbyte* propertyName, TextC* value)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehi(DummyMarshallerC* marshaller, MarshallerC.ElementType elemType)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehj(DummyMarshallerC* marshaller)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehk(DummyMarshallerC* marshaller, MarshallerC.ElementType elemType)
	{
		return false;
	}

	internal static unsafe uint ehm(DummyMarshallerC* marshaller, sbyte* propertyName, uint defaultValue)
	{
		return 0u;
	}

	internal static unsafe ushort ehm(DummyMarshallerC* marshaller, sbyte* propertyName, ushort defaultValue)
	{
		return 0;
	}

	internal static unsafe byte ehm(DummyMarshallerC* marshaller, sbyte* propertyName, byte defaultValue)
	{
		return 0;
	}

	internal static unsafe TextC* ehn(DummyMarshallerC* marshaller, sbyte* propertyName, HeapStr* defaultValue)
	{
		return null;
	}

	/// <summary>
	/// Stores the layout value as a 32-bit int and returns the same pointer so the caller can
	/// chain.
	/// </summary>
	internal static unsafe DisplayC.LayoutC* ehr(DisplayC.LayoutC* current, DisplayC.LayoutC.Value layout)
	{
		*(int*)current = (int)layout;
		return current;
	}

	internal static unsafe byte ehs(DisplayC.LayoutC* current)
	{
		// Only the low 8 bits of the stored int are returned.
		return (byte)(*(int*)current);
	}

	/// <summary>
	/// Stores the byte widened to 32 bits, the reverse of ehs.
	/// </summary>
	internal static unsafe void eht(DisplayC.LayoutC* current, byte layout)
	{
		*(int*)current = layout;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehu(DisplayC.LayoutC* current, DisplayC.LayoutC.Value value)
	{
		// Compares the stored int with the given value; ehv returns the opposite result.
		return (byte)((((uint)(*(int*)current) == (uint)value) ? 1u : 0u)) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehv(DisplayC.LayoutC* current, DisplayC.LayoutC.Value value)
	{
		int result;
		if (*(int*)current == (int)value)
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
	internal static unsafe bool ehu(DisplayC.LayoutC* current, DisplayC.LayoutC* layout)
	{
		// Compares two stored layouts as whole 32-bit ints.
		return (byte)((((uint)(*(int*)current) == (uint)(*(int*)layout)) ? 1u : 0u)) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehv(DisplayC.LayoutC* current, DisplayC.LayoutC* layout)
	{
		int result;
		if (*(int*)current == *(int*)layout)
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
	/// Byte 0 is a property bit-set and byte 1 a changed byte. A new record has no properties set
	/// and is marked changed.
	/// </summary>
	internal static unsafe DisplayC.PropertiesC* ehw(DisplayC.PropertiesC* properties)
	{
		*(sbyte*)properties = 0;
		*(sbyte*)((nint)properties + 1L) = 1;
		return properties;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ehx(DisplayC.PropertiesC* properties, DisplayC.PropertiesC.Property property)
	{
		int result;
		// Tests the bit for property; values of 8 or more cannot be set in the byte and test
		// false.
		if ((1 << (int)property & *(byte*)properties) != 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal static unsafe void ehy(DisplayC.PropertiesC* properties, DisplayC.PropertiesC.Property property)
	{
		// The changed byte is raised only when the bit was clear. With current 0x02, property 0
		// gives 0x03 and raises it, while property 1 leaves 0x02 and does not.
		byte current = *(byte*)properties;
		uint mask = (uint)(1 << (int)property);
		var previous = current;
		current = (byte)(mask | current);
		*(byte*)properties = current;
		if (previous != current)
		{
			*(sbyte*)((nint)properties + 1L) = 1;
		}
	}

	internal static unsafe void ehz(DisplayC.PropertiesC* properties, DisplayC.PropertiesC.Property property)
	{
		// Clears the bit; the changed byte is raised only if the bit was set. With 0x03, property
		// 0 gives 0x02 and raises it.
		byte current = *(byte*)properties;
		var previous = current;
		var mask = (uint)(1 << (int)property);
		var updated = (byte)((~mask) & (uint)current);
		*(byte*)properties = updated;
		if (previous != updated)
		{
			*(sbyte*)((nint)properties + 1L) = 1;
		}
	}

	internal static unsafe void eia(DisplayC.PropertiesC* properties)
	{
		// The changed byte is raised only when some bit was set, so clearing an empty set is not a
		// change.
		if (*(byte*)properties != 0)
		{
			*(sbyte*)((nint)properties + 1L) = 1;
		}
		*(sbyte*)properties = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eib(DisplayC.PropertiesC* properties)
	{
		// True when no property bit is set.
		return (byte)((*(byte*)properties == 0) ? 1 : 0) != 0;
	}

	internal static unsafe byte eic(DisplayC.PropertiesC* properties)
	{
		return *(byte*)properties;
	}

	/// <summary>
	/// Raw write of all bits, without touching the changed byte at offset 1.
	/// </summary>
	internal static unsafe void eid(DisplayC.PropertiesC* properties, byte value)
	{
		*(byte*)properties = value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eie(DisplayC.PropertiesC* properties)
	{
		// Reads the changed byte at offset 1; inside a display this is byte 97, which ekb checks.
		return *(byte*)((nint)properties + 1L) != 0;
	}

	/// <summary>
	/// Type int at 0, entry id at 4 and changed byte at 8. A new selection has type 0 and is marked
	/// changed.
	/// </summary>
	internal static unsafe DisplayC.SelectionC* eif(DisplayC.SelectionC* current, uint entryId)
	{
		*(int*)current = 0;
		*(int*)((nint)current + 4L) = (int)entryId;
		*(sbyte*)((nint)current + 8L) = 1;
		return current;
	}

	internal static unsafe byte eig(DisplayC.SelectionC* current)
	{
		// Returns the low 8 bits of the type int.
		return (byte)(*(int*)current);
	}

	internal static unsafe void eih(DisplayC.SelectionC* current, byte type)
	{
		// The changed byte rises only on a differing type, but the type is written in either case.
		if (*(int*)current != type)
		{
			*(sbyte*)((nint)current + 8L) = 1;
		}
		*(int*)current = type;
	}

	internal static unsafe uint eii(DisplayC.SelectionC* current)
	{
		return (uint)(*(int*)((nint)current + 4L));
	}

	internal static unsafe void eij(DisplayC.SelectionC* current, uint entryId)
	{
		// After storing the id, any id other than Module1.amr also drops type 1 back to 0. With
		// type 1 and id 5 (not amr) the result is type 0 and a raised changed byte, while setting
		// amr keeps type 1.
		if (*(int*)((nint)current + 4L) != (int)entryId)
		{
			*(int*)((nint)current + 4L) = (int)entryId;
			*(sbyte*)((nint)current + 8L) = 1;
		}
		if (entryId != Module1.amr)
		{
			if (*(int*)current == 1)
			{
				*(int*)current = 0;
				*(sbyte*)((nint)current + 8L) = 1;
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eik(DisplayC.SelectionC* current, DisplayC.SelectionC* selecion)
	{
		int result;
		// Equality uses type and id only and ignores the changed byte; eil returns the opposite.
		if (*(int*)current == *(int*)selecion && *(int*)((nint)current + 4L) == *(int*)((nint)selecion + 4L))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eil(DisplayC.SelectionC* current, DisplayC.SelectionC* selection)
	{
		int result;
		if (*(int*)current == *(int*)selection && *(int*)((nint)current + 4L) == *(int*)((nint)selection + 4L))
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
	internal static unsafe bool eim(DisplayC.SelectionC* current)
	{
		// Reads the changed byte at offset 8; inside a display this is byte 108, checked by ekb.
		return *(byte*)((nint)current + 8L) != 0;
	}

	internal static unsafe EntryC* eiq(DisplayC* display)
	{
		// The display embeds one entry at offset 16; eiq and mtr return the same address.
		return (EntryC*)((nint)display + 16L);
	}

	internal static unsafe EntryC* mtr(DisplayC* display)
	{
		return (EntryC*)((nint)display + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eir(DisplayC* display, EntryC* entry)
	{
		*(sbyte*)((nint)entry + 24L) = 1;
		// Sets byte 24 of the entry before handing it to emo with the entry array at offset 44. It
		// then ORs 4 into the change word at 124 and always returns true.
		Module1.emo((cm*)((nint)display + 44L), entry);
		*(int*)((nint)display + 124L) = *(int*)((nint)display + 124L) | 4;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eit(DisplayC* display, uint entryId)
	{
		// eiy returns 65535 when no entry matches, and eis receives that value unchanged.
		return Module1.eis(display, Module1.eiy(display, entryId));
	}

	internal static unsafe void eiu(DisplayC* display)
	{
		cm* ptr = (cm*)((nint)display + 44L);
		// An empty entry array (begin equals end) is left alone, and the change word is not
		// touched in that case.
		if ((byte)((*(int*)((byte*)ptr) == *(int*)((byte*)ptr + 4L)) ? 1u : 0u) == 0)
		{
			*(int*)((nint)display + 124L) = *(int*)((nint)display + 124L) | 4;
			Module1.emk((cm*)((nint)display + 44L));
		}
	}

	internal static unsafe EntryC* eiv(DisplayC* display, ushort index)
	{
		// The count is (end − begin) / 28, and the address is base plus index × 28, so index 2
		// gives base + 56. Both 65535 and an out-of-range index fall back to fil.
		if ((int)index != 65535)
		{
			cm* ptr = (cm*)((nint)display + 44L);
			if ((uint)index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
			{
				return (EntryC*)((uint)index * 28u + *(int*)((nint)display + 44L));
			}
		}
		return Module1.fil();
	}

	/// <summary>
	/// Same lookup as eiv.
	/// </summary>
	internal static unsafe EntryC* mts(DisplayC* display, ushort index)
	{
		if ((int)index != 65535)
		{
			cm* ptr = (cm*)((nint)display + 44L);
			if ((uint)index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
			{
				return (EntryC*)((uint)index * 28u + *(int*)((nint)display + 44L));
			}
		}
		return Module1.fil();
	}

	internal static unsafe ushort eix(DisplayC* display)
	{
		// Entry count, cut to 16 bits.
		return (ushort)((*(int*)((nint)display + 44L + 4L) - *(int*)((nint)display + 44L)) / 28);
	}

	internal static unsafe ushort eiy(DisplayC* display, uint entryId)
	{
		cm* ptr = (cm*)((nint)display + 44L);
		ushort index = 0;
		// Linear scan that returns the first entry whose fig value equals entryId, or 65535 when
		// none does.
		while (index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
		{
			if (Module1.fig((EntryC*)((uint)index * 28u + *(int*)((nint)display + 44L))) == entryId)
			{
				return index;
			}
			index += 1;
		}
		return 65535;
	}

	internal static unsafe ushort eiz(DisplayC* display, MenuC* menu)
	{
		op* ptr = (op*)((nint)display + 68L);
		// Holds at most 16 menus: a full array returns 65535 and leaves the display unchanged.
		// Otherwise it ORs 8 into the change word, appends with els and returns the new last
		// index, so 3 menus become 4 and 3 is returned.
		if ((uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28) >= 16u)
		{
			return 65535;
		}
		*(int*)((nint)display + 124L) = *(int*)((nint)display + 124L) | 8;
		Module1.els((op*)((nint)display + 68L), menu);
		op* ptr2 = (op*)((nint)display + 68L);
		return (ushort)((*(int*)((byte*)ptr2 + 4L) - *(int*)((byte*)ptr2)) / 28 - 1);
	}

	internal static unsafe MenuC* eja(DisplayC* display, ushort index)
	{
		// Same bounds check as eiv, over 28-byte menus at offset 68, with gfq as the fallback.
		if ((int)index != 65535)
		{
			op* ptr = (op*)((nint)display + 68L);
			if ((uint)index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
			{
				return (MenuC*)((uint)index * 28u + *(int*)((nint)display + 68L));
			}
		}
		return Module1.gfq();
	}

	internal static unsafe MenuC* mtt(DisplayC* display, ushort index)
	{
		if ((int)index != 65535)
		{
			op* ptr = (op*)((nint)display + 68L);
			if ((uint)index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
			{
				return (MenuC*)((uint)index * 28u + *(int*)((nint)display + 68L));
			}
		}
		return Module1.gfq();
	}

	internal static unsafe ushort ejb(DisplayC* display)
	{
		// Menu count, cut to 16 bits.
		return (ushort)((*(int*)((nint)display + 68L + 4L) - *(int*)((nint)display + 68L)) / 28);
	}

	internal static unsafe ushort ejc(DisplayC* display, uint applicationData)
	{
		op* ptr = (op*)((nint)display + 68L);
		ushort index = 0;
		// Returns the first menu whose gfi value equals applicationData, or 65535 when none does.
		while (index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
		{
			if (Module1.gfi((MenuC*)((uint)index * 28u + *(int*)((nint)display + 68L))) == applicationData)
			{
				return index;
			}
			index += 1;
		}
		return 65535;
	}

	internal static unsafe ushort ejd(DisplayC* display, uint code)
	{
		op* ptr = (op*)((nint)display + 68L);
		ushort index = 0;
		// For each menu, walks its gfo key slots and compares daj of each gfp key with code. The
		// first menu containing a match wins.
		while (index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 28))
		{
			MenuC* menu = (MenuC*)((uint)index * 28u + *(int*)((nint)display + 68L));
			for (ushort keyIndex = 0; keyIndex < Module1.gfo(menu); keyIndex++)
			{
				if (Module1.daj(Module1.gfp(menu, keyIndex)) == code)
				{
					return index;
				}
			}
			index += 1;
		}
		return 65535;
	}

	internal static unsafe void eje(DisplayC* display, ushort index)
	{
		// eje, ejf, ejg and ejh pass the record at offset 112 to fhn, fho, fhp and fhq unchanged.
		Module1.fhn((EntryC.MenuExcludesC*)((nint)display + 112L), index);
	}

	internal static unsafe void ejf(DisplayC* display, ushort index)
	{
		Module1.fho((EntryC.MenuExcludesC*)((nint)display + 112L), index);
	}

	internal static unsafe void ejg(DisplayC* display)
	{
		Module1.fhp((EntryC.MenuExcludesC*)((nint)display + 112L));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ejh(DisplayC* display, ushort index)
	{
		return Module1.fhq((EntryC.MenuExcludesC*)((nint)display + 112L), index);
	}

	internal static unsafe void eji(DisplayC* display, ushort timeout)
	{
		// gdg gets the change word at 124, element 8, and both the old and the new timeout. The
		// store comes after the call so gdg still sees the old value at offset 116.
		Module1.gdg((ChangeSupportC*)((nint)display + 124L), 8u, (uint)(*(ushort*)((nint)display + 116L)), (uint)timeout);
		*(ushort*)((nint)display + 116L) = timeout;
	}

	internal static unsafe ushort ejj(DisplayC* display)
	{
		// Reads the 16-bit timeout stored at offset 116 by eji.
		return *(ushort*)((nint)display + 116L);
	}

	internal static unsafe KeyC* ejl(DisplayC* display, ushort index)
	{
		// Keys use a 24-byte stride, so index 3 gives base + 72; a miss falls back to fnp.
		if ((int)index != 65535)
		{
			cl* ptr = (cl*)((nint)display + 80L);
			if ((uint)index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 24))
			{
				return (KeyC*)((uint)index * 24u + *(int*)((nint)display + 80L));
			}
		}
		return Module1.fnp();
	}

	internal static unsafe KeyC* mtu(DisplayC* display, ushort index)
	{
		if ((int)index != 65535)
		{
			cl* ptr = (cl*)((nint)display + 80L);
			if ((uint)index < (uint)((*(int*)((byte*)ptr + 4L) - *(int*)((byte*)ptr)) / 24))
			{
				return (KeyC*)((uint)index * 24u + *(int*)((nint)display + 80L));
			}
		}
		return Module1.fnp();
	}

	internal static unsafe ushort ejm(DisplayC* display)
	{
		// Key count: (end − begin) / 24, cut to 16 bits.
		return (ushort)((*(int*)((nint)display + 80L + 4L) - *(int*)((nint)display + 80L)) / 24);
	}

	internal static unsafe DisplayC.LayoutC* ejn(DisplayC* display)
	{
		// The layout value sits at display offset 92.
		return (DisplayC.LayoutC*)((nint)display + 92L);
	}

	internal static unsafe DisplayC.PropertiesC* ejp(DisplayC* display)
	{
		// Properties sit at offset 96; their changed byte is display byte 97.
		return (DisplayC.PropertiesC*)((nint)display + 96L);
	}

	internal static unsafe DisplayC.PropertiesC* mtv(DisplayC* display)
	{
		return (DisplayC.PropertiesC*)((nint)display + 96L);
	}

	internal static unsafe DisplayC.SelectionC* ejq(DisplayC* display)
	{
		// Selection sits at offset 100; its changed byte is display byte 108.
		return (DisplayC.SelectionC*)((nint)display + 100L);
	}

	internal static unsafe DisplayC.SelectionC* mtw(DisplayC* display)
	{
		return (DisplayC.SelectionC*)((nint)display + 100L);
	}

	internal static unsafe void ejs(DisplayC* display, uint data)
	{
		*(int*)((nint)display + 120L) = (int)data;
	}

	internal static unsafe uint ejt(DisplayC* display)
	{
		return (uint)(*(int*)((nint)display + 120L));
	}

	internal static unsafe DisplayIdC* ejw(DisplayC* display)
	{
		// The display id sits at offset 4; ejw and mtx return the same address.
		return (DisplayIdC*)((nint)display + 4L);
	}

	internal static unsafe DisplayIdC* mtx(DisplayC* display)
	{
		return (DisplayIdC*)((nint)display + 4L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ekb(DisplayC* display)
	{
		int result;
		// Checks in order: any bit in the change word at 124, eyw on the id, fiq on the embedded
		// entry, the property and selection changed bytes, fhr on offset 112, and a non-empty
		// array at 56. Any hit returns true at once.
		if (*(int*)((nint)display + 124L) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		if ((byte)result != 0)
		{
			return true;
		}
		if (Module1.eyw((DisplayIdC*)((nint)display + 4L)))
		{
			return true;
		}
		if (Module1.fiq((EntryC*)((nint)display + 16L)))
		{
			return true;
		}
		if (*(byte*)((nint)display + 97L) != 0)
		{
			return true;
		}
		if (*(byte*)((nint)display + 108L) != 0)
		{
			return true;
		}
		if (Module1.fhr((EntryC.MenuExcludesC*)((nint)display + 112L)))
		{
			return true;
		}
		if ((byte)((*(int*)((nint)display + 56L) == *(int*)((nint)display + 56L + 4L)) ? 1u : 0u) == 0)
		{
			return true;
		}
		// The item scans run only when both ids at 140 and 144 equal Module1.amr and bytes 148 and
		// 149 are zero. Otherwise ekb returns true.
		if (*(int*)((nint)display + 140L) == (int)Module1.amr && *(int*)((nint)display + 144L) == (int)Module1.amr)
		{
			if (*(byte*)((nint)display + 148L) == 0 && *(byte*)((nint)display + 149L) == 0)
			{
				// Walks raw addresses from begin to end with the element size as the step: 28 for
				// entries and menus, 24 for keys.
				int entry = *(int*)((nint)display + 44L);
				DisplayC* entriesEnd = (DisplayC*)((nint)display + 48L);
				while ((byte)((entry != *(int*)entriesEnd) ? 1u : 0u) != 0)
				{
					if (Module1.fiq((EntryC*)entry))
					{
						return true;
					}
					entry += 28;
				}
				int menu = *(int*)((nint)display + 68L);
				DisplayC* menusEnd = (DisplayC*)((nint)display + 72L);
				while ((byte)((menu != *(int*)menusEnd) ? 1u : 0u) != 0)
				{
					if (Module1.gfv((MenuC*)menu))
					{
						return true;
					}
					menu += 28;
				}
				int key = *(int*)((nint)display + 80L);
				DisplayC* keysEnd = (DisplayC*)((nint)display + 84L);
				while ((byte)((key != *(int*)keysEnd) ? 1u : 0u) != 0)
				{
					if (Module1.fnu((KeyC*)key))
					{
						return true;
					}
					key += 24;
				}
				// Reached only when every check above found nothing.
				return false;
			}
			return true;
		}
		return true;
	}

	internal static unsafe void ekd(DisplayC* display, uint entryId)
	{
		*(int*)((nint)display + 144L) = (int)entryId;
	}

	internal static unsafe void eke(DisplayC* display, uint entryId)
	{
		*(int*)((nint)display + 140L) = (int)entryId;
	}

	internal static unsafe void ekf(DisplayC* display)
	{
		*(sbyte*)((nint)display + 148L) = 1;
	}

	internal static unsafe void ekg(DisplayC* display)
	{
		*(sbyte*)((nint)display + 149L) = 1;
	}
}
