/*
 * Reads and writes fields at fixed byte offsets inside native display-settings, DKBM and DKBMs
 * records through raw pointers. It also provides growable-array helpers for 16-byte LED records
 * and 44-byte DKBM records. Each array is three 32-bit addresses: first element, one past the last
 * element, and one past the reserved storage. Sizes and capacities are therefore address
 * differences divided by the element size. The contrast, intensity and timeout setters raise a
 * flag byte only when the stored value really changes, and the IsModified checks combine such
 * flags with per-element checks over the keys, LEDs and entries in each DKBM. Growth picks about
 * one and a half times the old capacity, capped so the byte count fits in 32 bits, and allocation
 * is then routed by size to cwx or @new.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.Management;

using System.Security;

using static System.Math;
using System.Windows.Forms;

using __std = std;
using __tmaam = TmAam;
using NLog;

internal partial class Module1
{

	/// <summary>
	/// Only the byte at offset 5 decides the result, and any nonzero value counts as set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DisplayIdIsSet(__tmaam.DisplayIdC* a)
	{
		return *(sbyte*)((long)a + (long)5) != 0;
	}

	/// <summary>
	/// Keeps only the low 8 bits of the 32-bit mode, so a stored 0x105 comes back as 5;
	/// BacklightModeFromByte widens the byte back into the whole int.
	/// </summary>
	internal static unsafe byte BacklightModeToByte(__tmaam.DisplaySettingsC.BacklightModeC* a)
	{
		return (byte)((uint)(*(int*)a));
	}

	/// <summary>
	/// Overwrites all four bytes, so any bits above the low byte are cleared. No change flag is
	/// raised here, unlike the DisplaySettings setters.
	/// </summary>
	internal static unsafe void BacklightModeFromByte(__tmaam.DisplaySettingsC.BacklightModeC* a, byte mode)
	{
		*(int*)a = (int)mode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BacklightModeNotEquals(__tmaam.DisplaySettingsC.BacklightModeC* a, __tmaam.DisplaySettingsC.BacklightModeC* mode)
	{
		bool result;
		// Compares the whole 32-bit values, so 0x105 and 0x005 are unequal here even though
		// BacklightModeToByte gives 5 for both.
		if (*(int*)a != *(int*)mode)
		{
			result = true;
		}
		else
			result = false;
		return result;
	}

	/// <summary>
	/// Truncates the same way as BacklightModeToByte, keeping only the low byte of the stored int.
	/// </summary>
	internal static unsafe byte ScreenSaverModeToByte(__tmaam.DisplaySettingsC.ScreenSaverModeC* a)
	{
		return (byte)((uint)(*(int*)a));
	}

	internal static unsafe void ScreenSaverModeFromByte(__tmaam.DisplaySettingsC.ScreenSaverModeC* a, byte mode)
	{
		*(int*)a = (int)mode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScreenSaverModeNotEquals(__tmaam.DisplaySettingsC.ScreenSaverModeC* a, __tmaam.DisplaySettingsC.ScreenSaverModeC* mode)
	{
		bool result;
		if (*(int*)a != *(int*)mode)
		{
			result = true;
		}
		else
			result = false;
		return result;
	}

	/// <summary>
	/// Returns the same pointer it was given, so initialisation can be used as an expression by the
	/// caller.
	/// </summary>
	internal static unsafe __tmaam.DisplaySettingsC.BacklightModeC* BacklightModeInit(__tmaam.DisplaySettingsC.BacklightModeC* a, __tmaam.DisplaySettingsC.BacklightModeC.Value mode)
	{
		*(int*)a = (int)mode;
		return a;
	}

	internal static unsafe __tmaam.DisplaySettingsC.ScreenSaverModeC* ScreenSaverModeInit(__tmaam.DisplaySettingsC.ScreenSaverModeC* a, __tmaam.DisplaySettingsC.ScreenSaverModeC.Value mode)
	{
		*(int*)a = (int)mode;
		return a;
	}

	/// <summary>
	/// Record layout: contrast byte at 0 and intensity byte at 1 (both start at 100), backlight
	/// mode int at 4, backlight timeout short at 8 (0), screen saver mode int at 12, screen saver
	/// timeout int at 16 (600), and change byte at 20.
	/// </summary>
	internal static unsafe __tmaam.DisplaySettingsC* DisplaySettingsInit(__tmaam.DisplaySettingsC* a)
	{
		*(sbyte*)((long)a + (long)0) = (sbyte)(unchecked((byte)100));
		*(sbyte*)((long)a + (long)1) = (sbyte)(unchecked((byte)100));
		*(int*)((long)a + (long)4) = (int)default(__tmaam.DisplaySettingsC.BacklightModeC.Value);
		*(short*)((long)a + (long)8) = (short)0;
		*(int*)((long)a + (long)12) = (int)default(__tmaam.DisplaySettingsC.ScreenSaverModeC.Value);
		*(int*)((long)a + (long)16) = (int)((uint)600);
		*(sbyte*)((long)a + (long)20) = (sbyte)(unchecked((byte)1));
		// The change byte starts at 1, so a fresh record is already in the state a setter leaves
		// after a real change.
		return a;
	}

	internal static unsafe byte DisplaySettingsGetContrast(__tmaam.DisplaySettingsC* a)
	{
		return *(byte*)((long)a + (long)0);
	}

	internal static unsafe void DisplaySettingsSetContrast(__tmaam.DisplaySettingsC* a, byte contrast)
	{
		// Both sides are cast to sbyte from the same bits, so the comparison matches a plain byte
		// comparison. A stored 200 against a new 200 is equal and leaves byte 20 untouched, and
		// only a different value writes and raises it.
		if (*(sbyte*)((long)a + (long)0) != (sbyte)contrast)
		{
			*(sbyte*)((long)a + (long)0) = (sbyte)unchecked((byte)contrast);
			*(sbyte*)((long)a + (long)20) = (sbyte)(unchecked((byte)1));
		}
	}

	internal static unsafe byte DisplaySettingsGetIntensity(__tmaam.DisplaySettingsC* a)
	{
		return *(byte*)((long)a + (long)1);
	}

	/// <summary>
	/// Same pattern as the contrast setter, but on the intensity byte at offset 1. Repeating the
	/// current value does not raise byte 20.
	/// </summary>
	internal static unsafe void DisplaySettingsSetIntensity(__tmaam.DisplaySettingsC* a, byte intensity)
	{
		if (*(sbyte*)((long)a + (long)1) != (sbyte)intensity)
		{
			*(sbyte*)((long)a + (long)1) = (sbyte)unchecked((byte)intensity);
			*(sbyte*)((long)a + (long)20) = (sbyte)(unchecked((byte)1));
		}
	}

	/// <summary>
	/// Returns a pointer into the record at offset 4. Writes through it, for example with
	/// BacklightModeFromByte, do not raise the change byte at 20.
	/// </summary>
	internal static unsafe __tmaam.DisplaySettingsC.BacklightModeC* DisplaySettingsGetBacklightMode(__tmaam.DisplaySettingsC* a)
	{
		return (__tmaam.DisplaySettingsC.BacklightModeC*)((long)a + (long)4);
	}

	internal static unsafe ushort DisplaySettingsGetBacklightTimeout(__tmaam.DisplaySettingsC* a)
	{
		// The short is reinterpreted as unsigned, so a stored bit pattern 0xFFFF reads back as
		// 65535 rather than -1.
		return (ushort)((uint)(*(short*)((long)a + (long)8)));
	}

	internal static unsafe void DisplaySettingsSetBacklightTimeout(__tmaam.DisplaySettingsC* a, ushort timeout)
	{
		// Compares 16-bit patterns, so only the low 16 bits of timeout matter; a real change
		// writes the short and raises byte 20.
		if (*(short*)((long)a + (long)8) != (short)timeout)
		{
			*(short*)((long)a + (long)8) = (short)unchecked((ushort)timeout);
			*(sbyte*)((long)a + (long)20) = (sbyte)(unchecked((byte)1));
		}
	}

	/// <summary>
	/// Points at offset 12. As with the backlight mode, changes made through this pointer bypass
	/// the change byte.
	/// </summary>
	internal static unsafe __tmaam.DisplaySettingsC.ScreenSaverModeC* DisplaySettingsGetScreenSaverMode(__tmaam.DisplaySettingsC* a)
	{
		return (__tmaam.DisplaySettingsC.ScreenSaverModeC*)((long)a + (long)12);
	}

	internal static unsafe uint DisplaySettingsGetScreenSaverTimeout(__tmaam.DisplaySettingsC* a)
	{
		// Reads the 32-bit timeout at offset 16, which DisplaySettingsInit sets to 600.
		return (uint)(*(int*)((long)a + (long)16));
	}

	internal static unsafe void DisplaySettingsSetScreenSaverTimeout(__tmaam.DisplaySettingsC* a, uint timeout)
	{
		// A real change writes the full 32 bits and raises byte 20; an equal value leaves the
		// record untouched.
		if (*(int*)((long)a + (long)16) != (int)timeout)
		{
			*(int*)((long)a + (long)16) = (int)unchecked((uint)timeout);
			*(sbyte*)((long)a + (long)20) = (sbyte)(unchecked((byte)1));
		}
	}

	/// <summary>
	/// Replaces an existing key with a matching fnm result, or appends the key when none matches.
	/// Keys are 24-byte records held between the addresses at offsets 4 and 8.
	/// </summary>
	internal static unsafe void DkbmSetKey(__tmaam.DKBMC* a, __tmaam.KeyC* key)
	{
		// _Ptr starts at the first key address and steps 24 bytes at a time until it reaches the
		// one-past-last address at offset 8.
		int _Ptr = *(int*)((long)a + (long)4);
		__std.cl* _Keys = (__std.cl*)((long)a + (long)4);
		while (_Ptr != *(int*)((long)a + (long)8))
		{
			// Only the first match is passed to fnh. The method then returns at once, so later
			// duplicates are never updated.
			if (Module1.fsc(Module1.fnm((__tmaam.KeyC*)_Ptr), Module1.fnm(key)))
			{
				Module1.fnh((__tmaam.KeyC*)_Ptr, key);
				return;
			}
			_Ptr += 24;
		}
		// Reached only when no key matched, including when the key range is empty. The block at
		// offset 4 is handed to elh together with the new key.
		Module1.elh(_Keys, key);
	}

	/// <summary>
	/// Scans 16-byte LED records from the address at offset 16 to the one at offset 20. The first
	/// record whose fsv result satisfies ftk against ledId is returned.
	/// </summary>
	internal static unsafe __tmaam.LedC* DkbmFindLed(__tmaam.DKBMC* a, __tmaam.LedIdC* ledId)
	{
		__tmaam.LedC* result = (__tmaam.LedC*)(*(int*)((long)a + (long)16));
		int* _Last = (int*)((long)a + (long)20);
		while (result != (__tmaam.LedC*)(*_Last))
		{
			if (Module1.ftk(Module1.fsv(result), ledId))
			{
				return result;
			}
			result = (__tmaam.LedC*)((long)result + (long)16);
		}
		// On a miss, the result of ftc() is returned rather than the end address, so callers must
		// compare against that value.
		return (__tmaam.LedC*)Module1.ftc();
	}

	/// <summary>
	/// Same scan as DkbmFindLed, with the same first-match and miss behaviour.
	/// </summary>
	internal static unsafe __tmaam.LedC* DkbmFindLedConst(__tmaam.DKBMC* a, __tmaam.LedIdC* ledId)
	{
		__tmaam.LedC* result = (__tmaam.LedC*)(*(int*)((long)a + (long)16));
		int* _Last = (int*)((long)a + (long)20);
		while (result != (__tmaam.LedC*)(*_Last))
		{
			if (Module1.ftk(Module1.fsv(result), ledId))
			{
				return result;
			}
			result = (__tmaam.LedC*)((long)result + (long)16);
		}
		return (__tmaam.LedC*)Module1.ftc();
	}

	/// <summary>
	/// Scans 28-byte entry records between offsets 28 and 32. It returns the first one whose fig
	/// value equals entryId, so duplicate ids resolve to the earliest entry.
	/// </summary>
	internal static unsafe __tmaam.EntryC* DkbmFindEntry(__tmaam.DKBMC* a, uint entryId)
	{
		__tmaam.EntryC* result = (__tmaam.EntryC*)(*(int*)((long)a + (long)28));
		int* _Last = (int*)((long)a + (long)32);
		while (result != (__tmaam.EntryC*)(*_Last))
		{
			if (Module1.fig(result) == entryId)
			{
				return result;
			}
			result = (__tmaam.EntryC*)((long)result + (long)28);
		}
		// On a miss, fil() is returned instead of the end address.
		return (__tmaam.EntryC*)Module1.fil();
	}

	internal static unsafe __tmaam.EntryC* DkbmFindEntryConst(__tmaam.DKBMC* a, uint entryId)
	{
		__tmaam.EntryC* result = (__tmaam.EntryC*)(*(int*)((long)a + (long)28));
		int* _Last = (int*)((long)a + (long)32);
		while (result != (__tmaam.EntryC*)(*_Last))
		{
			if (Module1.fig(result) == entryId)
			{
				return result;
			}
			result = (__tmaam.EntryC*)((long)result + (long)28);
		}
		return (__tmaam.EntryC*)Module1.fil();
	}

	/// <summary>
	/// A nonzero int at offset 0 answers true immediately. Otherwise keys (fnu), then LEDs (fth),
	/// then entries (fiq) are checked, and the first element reporting true stops the search.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DkbmIsModified(__tmaam.DKBMC* a)
	{
		if (*(int*)a != 0)
		{
			return true;
		}
		int* _Keys = (int*)((long)a + (long)4);
		// The count is the byte span divided by 24, so 72 bytes give 3 keys checked at offsets 0,
		// 24 and 48.
		for (ushort num = 0; num < (uint)((_Keys[1] - _Keys[0]) / 24); num++)
		{
			if (Module1.fnu((__tmaam.KeyC*)(num * 24 + _Keys[0])))
			{
				return true;
			}
		}
		int* _Leds = (int*)((long)a + (long)16);
		// Shifting by 4 divides by the 16-byte LED size, so 48 bytes give 3 LEDs.
		for (ushort num2 = 0; num2 < (uint)((_Leds[1] - _Leds[0]) >> 4); num2++)
		{
			if (Module1.fth((__tmaam.LedC*)(num2 * 16 + _Leds[0])))
			{
				return true;
			}
		}
		int* _Entries = (int*)((long)a + (long)28);
		// Entries are 28 bytes each, so a 56-byte span gives 2 checks.
		for (ushort num3 = 0; num3 < (uint)((_Entries[1] - _Entries[0]) / 28); num3++)
		{
			if (Module1.fiq((__tmaam.EntryC*)(num3 * 28 + _Entries[0])))
			{
				return true;
			}
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LedIteratorNotEquals(__std.pz* a, __std.pz* _Right)
	{
		// The iterator is a single 32-bit address, so two iterators differ exactly when their
		// stored addresses differ.
		return ((*(int*)a == *(int*)_Right) ? (byte)1 : (byte)0) == 0;
	}

	/// <summary>
	/// Advances by one 16-byte LED record in place and returns the same iterator for chaining.
	/// </summary>
	internal static unsafe __std.pz* LedIteratorIncrement(__std.pz* a)
	{
		*(int*)a = *(int*)a + 16;
		return a;
	}

	internal static unsafe __tmaam.LedC* LedIteratorDereference(__std.pz* a)
	{
		return (__tmaam.LedC*)(*(int*)a);
	}

	internal static unsafe __tmaam.LedC* LedIteratorArrow(__std.pz* a)
	{
		return (__tmaam.LedC*)(*(int*)a);
	}

	internal static unsafe __std.qa* LedConstIteratorIncrement(__std.qa* a)
	{
		*(int*)a = *(int*)a + 16;
		return a;
	}

	internal static unsafe __tmaam.LedC* LedConstIteratorDereference(__std.qa* a)
	{
		return (__tmaam.LedC*)(*(int*)a);
	}

	internal static unsafe __tmaam.LedC* LedPointer(__tmaam.LedC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe __tmaam.LedC* LedConstIteratorArrow(__std.qa* a)
	{
		return (__tmaam.LedC*)(*(int*)a);
	}

	/// <summary>
	/// No bounds check is made: position 3 yields the first address plus 48 whether or not that
	/// many LEDs exist.
	/// </summary>
	internal static unsafe __tmaam.LedC* LedVectorAt(__std.cq* a, uint _Pos)
	{
		return (__tmaam.LedC*)((int)(_Pos * 16u) + (long)(*(int*)((long)a + (long)0)));
	}

	internal static unsafe __tmaam.LedC* LedVectorAtConst(__std.cq* a, uint _Pos)
	{
		return (__tmaam.LedC*)((int)(_Pos * 16u) + (long)(*(int*)((long)a + (long)0)));
	}

	internal static unsafe uint LedVectorSize(__std.cq* a)
	{
		// Size is the span from first to last shifted right by 4, so a 48-byte span gives 3.
		return (uint)((long)(int)((long)(int)((long)*(int*)((long)a + (long)(4L)) - *(int*)((long)a + (long)(0L)))) >> 4);
	}

	/// <summary>
	/// Both End overloads copy the last address at offset 4 into the caller's iterator and return
	/// that iterator.
	/// </summary>
	internal static unsafe __std.pz* LedVectorEnd(__std.cq* a, __std.pz* c)
	{
		*(int*)c = *(int*)((long)a + (long)(4L));
		return c;
	}

	internal static unsafe __std.qa* LedVectorEnd(__std.cq* a, __std.qa* c)
	{
		*(int*)c = *(int*)((long)a + (long)(4L));
		return c;
	}

	/// <summary>
	/// Both Begin overloads copy the first address at offset 0 into the caller's iterator.
	/// </summary>
	internal static unsafe __std.pz* LedVectorBegin(__std.cq* a, __std.pz* c)
	{
		*(int*)c = *(int*)((long)a + (long)(0L));
		return c;
	}

	internal static unsafe __std.qa* LedVectorBegin(__std.cq* a, __std.qa* c)
	{
		*(int*)c = *(int*)((long)a + (long)(0L));
		return c;
	}

	/// <summary>
	/// Only moves last back to first; no per-element call is made, unlike DkbmVectorClear, and the
	/// reserved storage stays as it was.
	/// </summary>
	internal static unsafe void LedVectorClear(__std.cq* a)
	{
		*(int*)((long)a + (long)4) = *(int*)((long)a + (long)0);
	}

	internal static unsafe void LedVectorPushBack(__std.cq* a, __tmaam.LedC* _Val)
	{
		// Appending is delegated entirely to fax.
		Module1.fax(a, _Val);
	}

	internal static unsafe void LedVectorDestroy(__std.cq* a)
	{
		Module1.fbl(a);
	}

	/// <summary>
	/// Zeroing all three addresses gives an empty array with no storage, so size and capacity are
	/// both 0.
	/// </summary>
	internal static unsafe __std.cq* LedVectorInit(__std.cq* a)
	{
		*(int*)((long)a + (long)0) = (int)0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LedIteratorEquals(__std.pz* a, __std.pz* _Right)
	{
		return ((*(int*)a == *(int*)_Right) ? (byte)1 : (byte)0) != 0;
	}

	/// <summary>
	/// _Pvector is ignored; the iterator holds nothing but the LED address.
	/// </summary>
	internal static unsafe __std.pz* LedIteratorInit(__std.pz* a, __tmaam.LedC* _Parg, __std._Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static unsafe __std.qa* LedConstIteratorInit(__std.qa* a, __tmaam.LedC* _Parg, __std._Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	/// <summary>
	/// The last address is the second 32-bit field, at offset 4.
	/// </summary>
	internal static unsafe __tmaam.LedC** LedVectorLastField(__std.cv* a)
	{
		return (__tmaam.LedC**)((long)a + (long)(4L));
	}

	internal static unsafe __tmaam.LedC** LedVectorLastFieldConst(__std.cv* a)
	{
		return (__tmaam.LedC**)((long)a + (long)(4L));
	}

	/// <summary>
	/// The first address is at offset 0, so this is the block's own address reinterpreted.
	/// </summary>
	internal static unsafe __tmaam.LedC** LedVectorFirstField(__std.cv* a)
	{
		return (__tmaam.LedC**)a;
	}

	internal static unsafe __tmaam.LedC** LedVectorFirstFieldConst(__std.cv* a)
	{
		return (__tmaam.LedC**)a;
	}

	/// <summary>
	/// The data and allocator views are all the same address reinterpreted, because they share
	/// offset 0.
	/// </summary>
	internal static unsafe __std.de* LedVectorData(__std.cv* a)
	{
		return (__std.de*)a;
	}

	internal static unsafe __std.de* LedVectorDataConst(__std.cv* a)
	{
		return (__std.de*)a;
	}

	internal static unsafe __std.qb* LedVectorAllocator(__std.cv* a)
	{
		return (__std.qb*)a;
	}

	internal static unsafe void LedVectorValDestroy(__std.cv* a)
	{
	}

	internal static unsafe __std.cv* LedVectorValInit(__std.cv* a)
	{
		*(int*)a = 0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	internal static unsafe void LedVectorOrphanRange(__std.cq* a, __tmaam.LedC* A_0, __tmaam.LedC* A_1)
	{
	}

	internal static unsafe void LedVectorDestroyRange(__std.cq* a, __tmaam.LedC* _First, __tmaam.LedC* _Last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LedVectorHasUnusedCapacity(__std.cq* a)
	{
		bool result;
		// Spare room exists exactly when the end-of-storage address at offset 8 differs from the
		// last address at offset 4.
		if ((int)*(uint*)((long)a + 8L) == (int)((uint)*(int*)((long)a + (long)(4L))))
		{
			result = false;
		}
		else
			result = true;
		return result;
	}

	internal static unsafe __std.de* LedCompressedPairSecond(__std.dq* a)
	{
		return (__std.de*)a;
	}

	internal static unsafe __std.de* LedCompressedPairSecondConst(__std.dq* a)
	{
		return (__std.de*)a;
	}

	internal static unsafe __std.qb* LedCompressedPairFirst(__std.dq* a)
	{
		return (__std.qb*)a;
	}

	internal static unsafe void LedIteratorCompat(__std.pz* a, __std.pz* _Right)
	{
	}

	/// <summary>
	/// The end-of-storage address is the third field, at offset 8.
	/// </summary>
	internal static unsafe __tmaam.LedC** LedVectorEndField(__std.cv* a)
	{
		return (__tmaam.LedC**)((long)a + (long)(8L));
	}

	internal static unsafe __tmaam.LedC** LedVectorEndFieldConst(__std.cv* a)
	{
		return (__tmaam.LedC**)((long)a + (long)(8L));
	}

	internal static unsafe uint LedVectorCapacity(__std.cq* a)
	{
		// Capacity uses the end-of-storage address, so 64 reserved bytes give 4 slots even if only
		// 2 are in use.
		return (uint)((long)(int)((long)(int)((long)*(int*)((long)a + (long)(8L)) - *(int*)((long)a + (long)(0L)))) >> 4);
	}

	internal static unsafe __std.de* ForwardLedVectorData(__std.de* _Val)
	{
		return _Val;
	}

	internal static unsafe __std.de* MoveLedVectorData(__std.de* _Val)
	{
		return _Val;
	}

	internal static unsafe __tmaam.LedC* ForwardLed(__tmaam.LedC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe __tmaam.LedC* UnfancyLed(__tmaam.LedC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe __std.dq* LedCompressedPairInit(__std.dq* a, __std._Zero_then_variadic_args_t A_0)
	{
		*(int*)((long)a + (long)0) = (int)0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	/// <summary>
	/// Leaves the range untouched, whereas DestroyDkbmRange passes each 44-byte element to ffc.
	/// </summary>
	internal static unsafe void DestroyLedRange(__tmaam.LedC* _First, __tmaam.LedC* _Last, __std.qb* _Al)
	{
	}

	internal static unsafe __std.de* LedVectorDataInit(__std.de* a)
	{
		*(int*)((long)a + (long)0) = (int)0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	/// <summary>
	/// The new capacity is the old one plus half of it, unless the caller needs more. With capacity
	/// 10 the result is 15, but a requested size of 20 returns 20.
	/// </summary>
	internal static unsafe uint LedVectorCalculateGrowth(__std.cq* a, uint _Newsize)
	{
		uint num = (uint)((long)(int)((long)(int)((long)*(int*)((long)a + (long)(8L)) - *(int*)((long)a + (long)(0L)))) >> 4);
		uint result;
		// The guard keeps capacity plus half capacity from exceeding 268435455. Near that limit,
		// growth falls back to exactly _Newsize.
		if (num <= 268435455u - (num >> 1))
		{
			uint num2 = (num >> 1) + num;
			if (num2 >= _Newsize)
			{
				result = num2;
			}
			else
			{
				result = _Newsize;
			}
		}
		else
			result = _Newsize;
		return result;
	}

	internal static unsafe void LedVectorRelocate(__std.cq* a, __tmaam.LedC* _First, __tmaam.LedC* _Last, __tmaam.LedC* _Dest)
	{
		Module1.UninitializedMoveLeds(_First, _Last, _Dest, (__std.qb*)a);
	}

	internal static unsafe __tmaam.LedC* LedVectorUmove(__std.cq* a, __tmaam.LedC* _First, __tmaam.LedC* _Last, __tmaam.LedC* _Dest)
	{
		return Module1.UninitializedMoveLeds(_First, _Last, _Dest, (__std.qb*)a);
	}

	/// <summary>
	/// 268435455 is the largest LED count whose byte size fits in 32 bits: 268435455 × 16 =
	/// 4294967280.
	/// </summary>
	internal static unsafe uint LedVectorMaxSize(__std.cq* a)
	{
		return 268435455u;
	}

	internal static unsafe __tmaam.LedC* AllocateLeds(__std.qb* a, uint _Count)
	{
		uint num = _Count * 16u;
		void* result;
		// Counts above the limit pass uint.MaxValue instead of the wrapped product; a count of
		// 268435456 would otherwise give a product of 0.
		if (_Count > 268435455u)
		{
			result = (void*)Module1.cwx(uint.MaxValue);
		}
		else if (num >= 4096u)
		{
			result = (void*)Module1.cwx(num);
		}
		else if (num != 0)
		{
			result = (void*)Module1.@new(num);
		}
		else
			result = null;
		return (__tmaam.LedC*)result;
	}

	internal static unsafe __std.qb* LedAllocatorSelect(__std.qb* a)
	{
		return a;
	}

	internal static unsafe uint LedAllocatorMaxSize(__std.qb* A_0)
	{
		return 268435455u;
	}

	internal static unsafe __std.qb* LedVectorAllocatorConst(__std.cv* a)
	{
		return (__std.qb*)a;
	}

	internal static unsafe void LedVectorRelocateTagged(__std.cq* a, __tmaam.LedC* _First, __tmaam.LedC* _Last, __tmaam.LedC* _Dest, __std.cg __unnamed003)
	{
		Module1.UninitializedMoveLeds(_First, _Last, _Dest, (__std.qb*)a);
	}

	internal static unsafe __std.qb* LedCompressedPairFirstConst(__std.dq* a)
	{
		return (__std.qb*)a;
	}

	internal static unsafe void DestroyLedRangeTagged(__tmaam.LedC* A_0, __tmaam.LedC* A_1, __std.qb* A_2, __std.cg A_3)
	{
	}

	/// <summary>
	/// Builds default tag values and forwards the range, destination and allocator to fcu,
	/// returning fcu's result.
	/// </summary>
	internal static unsafe __tmaam.LedC* UninitializedMoveLeds(__tmaam.LedC* _First, __tmaam.LedC* _Last, __tmaam.LedC* _Dest, __std.qb* _Al)
	{
		__std._Unused_parameter A_ = default(__std._Unused_parameter);
		__std._General_ptr_iterator_tag _Iter_cat = default(__std._General_ptr_iterator_tag);
		return Module1.fcu(_First, _Last, _Dest, _Al, _Iter_cat, A_);
	}

	internal static unsafe int LedDistance(__tmaam.LedC** _First, __tmaam.LedC** _Last)
	{
		// Reads both addresses as 32-bit ints and shifts the difference by 4, so addresses 32
		// bytes apart are 2 LEDs apart.
		return (int)((long)(int)((long)*(int*)_Last - *(int*)_First)) >> 4;
	}

	internal static unsafe __tmaam.LedC* LedUnchecked(__tmaam.LedC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe int LedDistanceTagged(__tmaam.LedC** _First, __tmaam.LedC** _Last, __std.random_access_iterator_tag __unnamed002)
	{
		return (int)((long)(int)((long)*(int*)_Last - *(int*)_First)) >> 4;
	}

	internal static unsafe __tmaam.LedC* LedGetUnwrapped(__tmaam.LedC* _Src, int __unnamed001)
	{
		return _Src;
	}

	internal static unsafe __std._Trivially_copyable_ptr_iterator_tag* LedCopyTagInit(__std._Trivially_copyable_ptr_iterator_tag* a, __tmaam.LedC** A_0, __tmaam.LedC** A_1)
	{
		return a;
	}

	/// <summary>
	/// Stores the unwrapped address back into the iterator slot.
	/// </summary>
	internal static unsafe void LedSeekWrapped(__tmaam.LedC** _It, __tmaam.LedC* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	/// <summary>
	/// Copies the current position at offset 4 into offset 0 and returns it, so both fields then
	/// agree on where construction stopped.
	/// </summary>
	internal static unsafe __tmaam.LedC* LedBackoutRelease(__std.qd* a)
	{
		__tmaam.LedC* result = (__tmaam.LedC*)(*(int*)((long)a + (long)4));
		*(int*)a = (int)result;
		return result;
	}

	internal static unsafe void LedBackoutDestroy(__std.qd* a)
	{
	}

	/// <summary>
	/// Both position fields start at _Dest, and the allocator address is kept at offset 8.
	/// </summary>
	internal static unsafe __std.qd* LedBackoutInit(__std.qd* a, __tmaam.LedC* _Dest, __std.qb* _Al_)
	{
		*(int*)a = (int)_Dest;
		*(int*)((long)a + (long)4) = (int)_Dest;
		*(int*)((long)a + (long)8) = (int)_Al_;
		return a;
	}

	internal static unsafe __tmaam.LedC* ForwardLedArg(__tmaam.LedC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe __tmaam.LedC* MoveLedArg(__tmaam.LedC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Lookup is delegated to fdh.
	/// </summary>
	internal static unsafe __tmaam.LedC* DkbmsFindLed(__tmaam.DKBMsC* a, __tmaam.LedIdC* ledId)
	{
		return Module1.fdh(a, ledId);
	}

	/// <summary>
	/// Lookup is delegated to fdi.
	/// </summary>
	internal static unsafe __tmaam.EntryC* DkbmsFindEntry(__tmaam.DKBMsC* a, uint entryId)
	{
		return Module1.fdi(a, entryId);
	}

	internal static unsafe void DkbmsSetContrast(__tmaam.DKBMsC* a, byte contrast)
	{
		// The flag byte at offset 12 is raised only when the contrast at 13 really changes. The
		// value is written either way, which is harmless when equal.
		if (*(sbyte*)((long)a + (long)13) != (sbyte)contrast)
		{
			*(sbyte*)((long)a + (long)12) = (sbyte)(unchecked((byte)1));
		}
		*(sbyte*)((long)a + (long)13) = (sbyte)unchecked((byte)contrast);
	}

	internal static unsafe byte DkbmsGetContrast(__tmaam.DKBMsC* a)
	{
		return *(byte*)((long)a + (long)13);
	}

	internal static unsafe void DkbmsSetIntensity(__tmaam.DKBMsC* a, byte intensity)
	{
		// Same pattern for intensity at offset 14; an equal value leaves the flag at 12 as it was.
		if (*(sbyte*)((long)a + (long)14) != (sbyte)intensity)
		{
			*(sbyte*)((long)a + (long)12) = (sbyte)(unchecked((byte)1));
		}
		*(sbyte*)((long)a + (long)14) = (sbyte)unchecked((byte)intensity);
	}

	internal static unsafe byte DkbmsGetIntensity(__tmaam.DKBMsC* a)
	{
		return *(byte*)((long)a + (long)14);
	}

	/// <summary>
	/// Clears the DKBM array at offset 0 and resets contrast and intensity to 100. The flag at
	/// offset 12 is not touched, so a reset alone neither raises nor lowers it.
	/// </summary>
	internal static unsafe void DkbmsReset(__tmaam.DKBMsC* a)
	{
		Module1.DkbmVectorClear((__std.ck*)a);
		*(sbyte*)((long)a + (long)13) = (sbyte)(unchecked((byte)100));
		*(sbyte*)((long)a + (long)14) = (sbyte)(unchecked((byte)100));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DkbmsIsModified(__tmaam.DKBMsC* a)
	{
		// Walks 44-byte DKBM records from first to last, and the first one DkbmIsModified reports
		// stops the loop with true.
		for (ushort num = 0; num < (uint)((*(int*)((long)a + (long)4) - *(int*)a) / 44); num++)
		{
			if (Module1.DkbmIsModified((__tmaam.DKBMC*)(num * 44 + *(int*)a)))
			{
				return true;
			}
		}
		// Reached only when no DKBM reported a change; the set-level flag at offset 12 then
		// decides.
		return *(sbyte*)((long)a + (long)12) != 0;
	}

	internal static unsafe __tmaam.DKBMC* DkbmVectorAt(__std.ck* a, uint _Pos)
	{
		// No bounds check: position 2 gives the first address plus 88.
		return (__tmaam.DKBMC*)((int)(_Pos * 44u) + (long)(*(int*)((long)a + (long)0)));
	}

	internal static unsafe __tmaam.DKBMC* DkbmVectorAtConst(__std.ck* a, uint _Pos)
	{
		return (__tmaam.DKBMC*)((int)(_Pos * 44u) + (long)(*(int*)((long)a + (long)0)));
	}

	internal static unsafe uint DkbmVectorSize(__std.ck* a)
	{
		// Size divides the byte span by 44, so 132 bytes give 3 DKBMs.
		return (uint)((long)(int)((long)(int)((long)(int)((long)*(int*)((long)a + (long)(4L)) - *(int*)((long)a + (long)(0L)))) / 44L));
	}

	internal static unsafe void DkbmVectorClear(__std.ck* a)
	{
		int _Ptr = *(int*)((long)a + (long)(4L));
		if (*(int*)((long)a + (long)0) != _Ptr)
		{
			int _Ptr2 = *(int*)((long)a + (long)0);
			do
			{
				// Each 44-byte element, from first up to the saved last address, is passed to ffc
				// with 0 before last is moved back to first.
				Module1.ffc((__tmaam.DKBMC*)_Ptr2, 0u);
				_Ptr2 = (int)((long)_Ptr2 + (long)44);
			}
			while (_Ptr2 != _Ptr);
		}
		*(int*)((long)a + (long)4) = *(int*)((long)a + (long)(0L));
	}

	internal static unsafe void DkbmVectorPopBack(__std.ck* a)
	{
		// Requires a non-empty array, since the element 44 bytes before last is passed to ffc and
		// last then steps back over it.
		Module1.ffc((__tmaam.DKBMC*)(*(int*)((long)a + (long)4) - 44), 0u);
		*(int*)((long)a + (long)4) = *(int*)((long)a + (long)4) + -44;
	}

	internal static unsafe void DkbmVectorPushBack(__std.ck* a, __tmaam.DKBMC* _Val)
	{
		Module1.DkbmVectorEmplaceBack(a, _Val);
	}

	internal static unsafe void DkbmVectorEmplaceBack(__std.ck* a, __tmaam.DKBMC* c)
	{
		uint _Ptr = (uint)(*(int*)((long)a + (long)4));
		bool flag;
		// Spare room exists when last differs from the end-of-storage address at offset 8.
		if (*(int*)((long)a + (long)8) == (int)_Ptr)
		{
			flag = false;
		}
		else
			flag = true;
		if (flag)
		{
			// With room, mwi builds the copy at the last address and last advances by 44.
			Module1.mwi((__tmaam.DKBMC*)_Ptr, c);
			*(int*)((long)a + (long)4) = *(int*)((long)a + (long)4) + 44;
		}
		else
		{
			// Without room, the array, the last address and the source all go to few.
			Module1.few(a, (__tmaam.DKBMC*)_Ptr, c);
		}
	}

	/// <summary>
	/// Requires spare capacity: it builds at last and advances without checking end-of-storage.
	/// </summary>
	internal static unsafe void DkbmVectorEmplaceBackWithUnusedCapacity(__std.ck* a, __tmaam.DKBMC* c)
	{
		Module1.mwi((__tmaam.DKBMC*)(*(int*)((long)a + (long)4)), c);
		*(int*)((long)a + (long)4) = *(int*)((long)a + (long)4) + 44;
	}

	internal static unsafe void DkbmVectorPushBackMove(__std.ck* a, __tmaam.DKBMC* _Val)
	{
		Module1.DkbmVectorEmplaceBackMove(a, _Val);
	}

	/// <summary>
	/// Same branching as DkbmVectorEmplaceBack, but building with ezx and falling back to fez.
	/// </summary>
	internal static unsafe void DkbmVectorEmplaceBackMove(__std.ck* a, __tmaam.DKBMC* c)
	{
		uint _Ptr = (uint)(*(int*)((long)a + (long)4));
		bool flag;
		if (*(int*)((long)a + (long)8) == (int)_Ptr)
		{
			flag = false;
		}
		else
			flag = true;
		if (flag)
		{
			Module1.ezx((__tmaam.DKBMC*)_Ptr, c);
			*(int*)((long)a + (long)4) = *(int*)((long)a + (long)4) + 44;
		}
		else
		{
			Module1.fez(a, (__tmaam.DKBMC*)_Ptr, c);
		}
	}

	/// <summary>
	/// Like DkbmVectorEmplaceBackWithUnusedCapacity, this requires last to differ from
	/// end-of-storage before it is called.
	/// </summary>
	internal static unsafe void DkbmVectorEmplaceBackMoveWithUnusedCapacity(__std.ck* a, __tmaam.DKBMC* c)
	{
		Module1.ezx((__tmaam.DKBMC*)(*(int*)((long)a + (long)4)), c);
		*(int*)((long)a + (long)4) = *(int*)((long)a + (long)4) + 44;
	}

	internal static unsafe void DkbmVectorDestroy(__std.ck* a)
	{
		// All teardown is delegated to fei.
		Module1.fei(a);
	}

	internal static unsafe __std.ck* DkbmVectorInit(__std.ck* a)
	{
		*(int*)((long)a + (long)0) = (int)0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	internal static unsafe __tmaam.DKBMC** DkbmVectorLastField(__std.cu* a)
	{
		return (__tmaam.DKBMC**)((long)a + (long)(4L));
	}

	internal static unsafe __tmaam.DKBMC** DkbmVectorLastFieldConst(__std.cu* a)
	{
		return (__tmaam.DKBMC**)((long)a + (long)(4L));
	}

	internal static unsafe __tmaam.DKBMC** DkbmVectorFirstField(__std.cu* a)
	{
		return (__tmaam.DKBMC**)a;
	}

	internal static unsafe __tmaam.DKBMC** DkbmVectorFirstFieldConst(__std.cu* a)
	{
		return (__tmaam.DKBMC**)a;
	}

	internal static unsafe __std.qe* DkbmVectorAllocator(__std.cu* a)
	{
		return (__std.qe*)a;
	}

	internal static unsafe void DkbmVectorValDestroy(__std.cu* a)
	{
	}

	internal static unsafe __std.cu* DkbmVectorValInit(__std.cu* a)
	{
		*(int*)a = 0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	internal static unsafe void DkbmVectorOrphanRange(__std.ck* a, __tmaam.DKBMC* A_0, __tmaam.DKBMC* A_1)
	{
	}

	/// <summary>
	/// Passes each 44-byte element in [_First, _Last) to ffc with 0; an empty range makes no calls.
	/// </summary>
	internal static unsafe void DkbmVectorDestroyRange(__std.ck* a, __tmaam.DKBMC* _First, __tmaam.DKBMC* _Last)
	{
		__tmaam.DKBMC* _Ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.ffc(_Ptr, 0u);
				_Ptr = (__tmaam.DKBMC*)((long)_Ptr + (long)44);
			}
			while (_Ptr != _Last);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DkbmVectorHasUnusedCapacity(__std.ck* a)
	{
		bool result;
		if ((int)*(uint*)((long)a + 8L) == (int)((uint)*(int*)((long)a + (long)(4L))))
		{
			result = false;
		}
		else
			result = true;
		return result;
	}

	internal static unsafe __std.qe* DkbmCompressedPairFirst(__std.dp* a)
	{
		return (__std.qe*)a;
	}

	internal static unsafe __tmaam.DKBMC** DkbmVectorEndField(__std.cu* a)
	{
		return (__tmaam.DKBMC**)((long)a + (long)(8L));
	}

	internal static unsafe __tmaam.DKBMC** DkbmVectorEndFieldConst(__std.cu* a)
	{
		return (__tmaam.DKBMC**)((long)a + (long)(8L));
	}

	internal static unsafe __std.dd* DkbmVectorData(__std.cu* a)
	{
		return (__std.dd*)a;
	}

	internal static unsafe __std.dd* DkbmVectorDataConst(__std.cu* a)
	{
		return (__std.dd*)a;
	}

	internal static unsafe uint DkbmVectorCapacity(__std.ck* a)
	{
		// Capacity is the reserved byte span divided by 44, so 176 bytes give 4 slots.
		return (uint)((long)(int)((long)(int)((long)(int)((long)*(int*)((long)a + (long)(8L)) - *(int*)((long)a + (long)(0L)))) / 44L));
	}

	internal static unsafe __std.dd* DkbmCompressedPairSecond(__std.dp* a)
	{
		return (__std.dd*)a;
	}

	internal static unsafe __std.dd* DkbmCompressedPairSecondConst(__std.dp* a)
	{
		return (__std.dd*)a;
	}

	internal static unsafe __tmaam.DKBMC* UnfancyDkbm(__tmaam.DKBMC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyDkbm(__std.qe* __unnamed000, __tmaam.DKBMC* _Ptr)
	{
		Module1.ffc(_Ptr, 0u);
	}

	internal static unsafe __tmaam.DKBMC* ForwardDkbm(__tmaam.DKBMC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe __tmaam.DKBMC* MoveDkbm(__tmaam.DKBMC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The allocator argument is unused; mwi builds the copy at _Ptr.
	/// </summary>
	internal static unsafe void ConstructDkbmCopy(__std.qe* __unnamed000, __tmaam.DKBMC* _Ptr, __tmaam.DKBMC* a)
	{
		Module1.mwi(_Ptr, a);
	}

	internal static unsafe __tmaam.DKBMC* ForwardDkbmArg(__tmaam.DKBMC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The allocator argument is unused; ezx builds at _Ptr from a.
	/// </summary>
	internal static unsafe void ConstructDkbmMove(__std.qe* __unnamed000, __tmaam.DKBMC* _Ptr, __tmaam.DKBMC* a)
	{
		Module1.ezx(_Ptr, a);
	}

	internal static unsafe __std.dp* DkbmCompressedPairInit(__std.dp* a, __std._Zero_then_variadic_args_t A_0)
	{
		*(int*)((long)a + (long)0) = (int)0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	internal static unsafe void DestroyDkbmRange(__tmaam.DKBMC* _First, __tmaam.DKBMC* _Last, __std.qe* _Al)
	{
		__tmaam.DKBMC* _Ptr = _First;
		if (_First != _Last)
		{
			do
			{
				Module1.ffc(_Ptr, 0u);
				_Ptr = (__tmaam.DKBMC*)((long)_Ptr + (long)44);
			}
			while (_Ptr != _Last);
		}
	}

	internal static unsafe __std.dd* DkbmVectorDataInit(__std.dd* a)
	{
		*(int*)((long)a + (long)0) = (int)0;
		*(int*)((long)a + (long)4) = (int)0;
		*(int*)((long)a + (long)8) = (int)0;
		return a;
	}

	/// <summary>
	/// Same growth rule as the LED version: capacity 4 grows to 6, and a requested size of 7
	/// returns 7.
	/// </summary>
	internal static unsafe uint DkbmVectorCalculateGrowth(__std.ck* a, uint _Newsize)
	{
		uint num = (uint)((long)(int)((long)(int)((long)(int)((long)*(int*)((long)a + (long)(8L)) - *(int*)((long)a + (long)(0L)))) / 44L));
		uint result;
		// The guard keeps the grown capacity within 97612893, since 97612893 × 44 = 4294967292
		// still fits in 32 bits.
		if (num <= 97612893u - (num >> 1))
		{
			uint num2 = (num >> 1) + num;
			if (num2 >= _Newsize)
			{
				result = num2;
			}
			else
			{
				result = _Newsize;
			}
		}
		else
			result = _Newsize;
		return result;
	}

	internal static unsafe void DkbmVectorRelocate(__std.ck* a, __tmaam.DKBMC* _First, __tmaam.DKBMC* _Last, __tmaam.DKBMC* _Dest)
	{
		Module1.fgb(_First, _Last, _Dest, (__std.qe*)a);
	}

	internal static unsafe __tmaam.DKBMC* DkbmVectorUmove(__std.ck* a, __tmaam.DKBMC* _First, __tmaam.DKBMC* _Last, __tmaam.DKBMC* _Dest)
	{
		return Module1.fgb(_First, _Last, _Dest, (__std.qe*)a);
	}

	internal static unsafe uint DkbmVectorMaxSize(__std.ck* a)
	{
		return 97612893u;
	}

	internal static unsafe __tmaam.DKBMC* AllocateDkbms(__std.qe* a, uint _Count)
	{
		uint num = _Count * 44u;
		void* result;
		// Counts above the limit pass uint.MaxValue rather than the wrapped 44-byte product.
		if (_Count > 97612893u)
		{
			result = (void*)Module1.cwx(uint.MaxValue);
		}
		else if (num >= 4096u)
		{
			result = (void*)Module1.cwx(num);
		}
		else if (num != 0)
		{
			result = (void*)Module1.@new(num);
		}
		else
			result = null;
		return (__tmaam.DKBMC*)result;
	}

	internal static unsafe __std.qe* DkbmAllocatorSelect(__std.qe* a)
	{
		return a;
	}
}
