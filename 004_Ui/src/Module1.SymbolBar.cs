/*
 * Raw-pointer accessors and list helpers for symbol bar data laid out as 32-bit structures, with
 * every pointer stored as a 32-bit int. SymbolC holds an id at 0, a state int at 4, a data word at
 * 8 and a flag byte at 12. PositionC is 16 bytes: two ushorts, then a begin/end/capacity triple
 * for its list of 4-byte SymbolIdC values. SymbolBarC holds two triples of PositionC at 0 and 12,
 * a layout mode int at 24 and a change flag at 28. Filling a list (gnw, gnz) sets the flag,
 * destroys the current elements with gqo, then appends each input with gop, which copies in place
 * or hands off to gqi when full; storage sizes come from gqu/grd and gqy/grh.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;
using TmAam;
using static TmAam.SymbolBarC;

internal partial class Module1
{
	/// <summary>
	/// Two states are equal when their first four bytes, read as an int, match; gmk below is the
	/// exact negation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gmj(SymbolC.StateC* self, SymbolC.StateC* other)
	{
		return *(int*)self == *(int*)other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gmk(SymbolC.StateC* self, SymbolC.StateC* other)
	{
		return *(int*)self != *(int*)other;
	}

	/// <summary>
	/// Initializes a symbol in place: gun sets the id to the default id value, the state and data
	/// words are zeroed, and the byte at 12 becomes 1, which gmx then reports as true. The same
	/// pointer is returned so the call can be chained.
	/// </summary>
	internal unsafe static SymbolC* gmm(SymbolC* self)
	{
		gun((SymbolIdC*)self, default(SymbolIdC.Value));
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(sbyte*)((nint)self + 12) = 1;
		return self;
	}

	/// <summary>
	/// The id sits at offset 0, so the symbol pointer itself serves as the id pointer.
	/// </summary>
	internal unsafe static SymbolIdC* gmn(SymbolC* symbol)
	{
		return (SymbolIdC*)symbol;
	}

	/// <summary>
	/// Returns an address inside the symbol rather than a value, so writes through it change the
	/// symbol's state.
	/// </summary>
	internal unsafe static SymbolC.StateC* gmp(SymbolC* self)
	{
		return (SymbolC.StateC*)((nint)self + 4);
	}

	/// <summary>
	/// Stores the data word at offset 8; gmr reads the same word back as unsigned.
	/// </summary>
	internal unsafe static void gmq(SymbolC* self, uint data)
	{
		*(int*)((nint)self + 8) = (int)data;
	}

	internal unsafe static uint gmr(SymbolC* self)
	{
		return (uint)*(int*)((nint)self + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gmx(SymbolC* self)
	{
		return *(byte*)((nint)self + 12) != 0;
	}

	/// <summary>
	/// Zeroes all 16 bytes of a position: both ushorts and the begin, end and capacity words at 4,
	/// 8 and 12, leaving an empty id list with no buffer.
	/// </summary>
	internal unsafe static SymbolBarC.PositionC* gmy(SymbolBarC.PositionC* self)
	{
		*(short*)self = 0;
		*(short*)((nint)self + 2) = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
		return self;
	}

	/// <summary>
	/// Number of ids in the position's list is (end - begin) / 4, truncated to ushort; begin 0x1000
	/// and end 0x100C give 12 &gt;&gt; 2 = 3.
	/// </summary>
	internal unsafe static ushort gmz(SymbolBarC.PositionC* self)
	{
		return (ushort)(((uint)*(int*)((nint)self + 8) - (uint)*(int*)((nint)self + 4)) >> 2);
	}

	/// <summary>
	/// gnb reads the ushort at offset 2, and gnc reads the one at offset 0.
	/// </summary>
	internal unsafe static ushort gnb(SymbolBarC.PositionC* self)
	{
		return *(ushort*)((nint)self + 2);
	}

	internal unsafe static ushort gnc(SymbolBarC.PositionC* self)
	{
		return *(ushort*)self;
	}

	/// <summary>
	/// Registers gne to run at process exit through _atexit_m.
	/// </summary>
	internal unsafe static void gnd()
	{
		_atexit_m((delegate*<void>)&gne);
	}

	/// <summary>
	/// Passes only the id list at offset 4 to gpq; the two ushorts are left unchanged.
	/// </summary>
	internal unsafe static void gnf(SymbolBarC.PositionC* self)
	{
		gpq((si*)((nint)self + 4));
	}

	/// <summary>
	/// Resets a position for reuse: both ushorts become 0 and the list's end moves back to its
	/// begin, so the count is 0. The capacity word and buffer stay, and gpq is not called.
	/// </summary>
	internal unsafe static void gnk(SymbolBarC.PositionC* self)
	{
		*(short*)((nint)self + 2) = 0;
		*(short*)self = 0;
		*(int*)((nint)self + 8) = *(int*)((nint)self + 4);
	}

	/// <summary>
	/// The mode is kept as a full int. gno reads only its low byte and gnp widens a byte back to
	/// int, so a mode above 255 does not survive a gno/gnp round trip.
	/// </summary>
	internal unsafe static SymbolBarC.LayoutModeC* gnl(SymbolBarC.LayoutModeC* self, SymbolBarC.LayoutModeC.Value mode)
	{
		*(int*)self = (int)mode;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gnm(SymbolBarC.LayoutModeC* self, SymbolBarC.LayoutModeC.Value mode)
	{
		return *(int*)self == (int)mode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gnn(SymbolBarC.LayoutModeC* self, SymbolBarC.LayoutModeC.Value mode)
	{
		return *(int*)self != (int)mode;
	}

	/// <summary>
	/// Pointer overloads compare two stored modes as ints, matching the value overloads above.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gnm(SymbolBarC.LayoutModeC* self, SymbolBarC.LayoutModeC* mode)
	{
		return *(int*)self == *(int*)mode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gnn(SymbolBarC.LayoutModeC* self, SymbolBarC.LayoutModeC* mode)
	{
		return *(int*)self != *(int*)mode;
	}

	internal unsafe static byte gno(SymbolBarC.LayoutModeC* self)
	{
		return (byte)(*(int*)self);
	}

	internal unsafe static void gnp(SymbolBarC.LayoutModeC* self, byte value)
	{
		*(int*)self = value;
	}

	/// <summary>
	/// Leaves the panel as an empty begin/end/capacity triple with all three words zero.
	/// </summary>
	internal unsafe static SymbolBarC.PanelC* gnq(SymbolBarC.PanelC* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// gqo runs gpq on each element's id list from begin to end, then end is set back to begin; the
	/// capacity is kept.
	/// </summary>
	internal unsafe static void gnt(SymbolBarC.PanelC* self)
	{
		gqo((PositionC*)*(int*)self, (PositionC*)*(int*)((nint)self + 4), (sk*)self);
		*(int*)((nint)self + 4) = *(int*)self;
	}

	internal unsafe static void gnv(SymbolBarC.PanelC* self)
	{
		gph((sh*)self);
	}

	/// <summary>
	/// Replaces the bar's first position list with nrOfPositions copies taken from the positions
	/// array. The flag at 28 is set first, so goj reports a change even when the list ends up
	/// empty.
	/// </summary>
	internal unsafe static void gnw(SymbolBarC* self, SymbolBarC.PositionC* positions, byte nrOfPositions)
	{
		*(sbyte*)((nint)self + 28) = 1;
		int num = *(int*)((nint)self + 4);
		int num2 = *(int*)self;
		// (end - begin) >> 4 is the element count for 16-byte positions; teardown runs only when
		// there is at least one element.
		if ((uint)(num - num2) >> 4 > 0)
		{
			gqo((PositionC*)num2, (PositionC*)num, (sk*)self);
			*(int*)((nint)self + 4) = *(int*)self;
		}
		// A null array leaves the list cleared, and nrOfPositions is then ignored.
		if (0 != (nint)positions)
		{
			ushort num3 = (ushort)0;
			if (0 < nrOfPositions)
			{
				do
				{
					// Source elements are 16 bytes apart, so with nrOfPositions 3 the loop reads
					// offsets 0, 16 and 32. Each one is appended by gop, which goes to gqi when
					// the list is full.
					gop((sh*)self, (PositionC*)(num3 * 16 + (nint)positions));
					num3 = (ushort)(num3 + 1);
				}
				while ((int)num3 < (int)nrOfPositions);
			}
		}
	}

	/// <summary>
	/// Element count of the first list, truncated to ushort.
	/// </summary>
	internal unsafe static ushort gnx(SymbolBarC* self)
	{
		return (ushort)(((uint)*(int*)((nint)self + 4) - (uint)*(int*)self) >> 4);
	}

	/// <summary>
	/// Works like gnw but on the second list, whose triple starts at offset 12 of the bar; it sets
	/// the same flag at 28.
	/// </summary>
	internal unsafe static void gnz(SymbolBarC* self, SymbolBarC.PositionC* positions, byte nrOfPositions)
	{
		*(sbyte*)((nint)self + 28) = 1;
		sh* panel = (sh*)((nint)self + 12);
		if ((uint)(*(int*)((nint)panel + 4) - *(int*)panel) >> 4 > 0)
		{
			gqo((PositionC*)*(int*)panel, (PositionC*)*(int*)((nint)panel + 4), (sk*)panel);
			*(int*)((nint)panel + 4) = *(int*)panel;
		}
		if (0 != (nint)positions)
		{
			ushort num = (ushort)0;
			if (0 < nrOfPositions)
			{
				do
				{
					gop(panel, (PositionC*)(num * 16 + (nint)positions));
					num = (ushort)(num + 1);
				}
				while ((int)num < (int)nrOfPositions);
			}
		}
	}

	/// <summary>
	/// Element count of the second list at offset 12.
	/// </summary>
	internal unsafe static ushort goa(SymbolBarC* self)
	{
		sh* panel = (sh*)((nint)self + 12);
		return (ushort)(((uint)*(int*)((nint)panel + 4) - (uint)*(int*)panel) >> 4);
	}

	/// <summary>
	/// The mode lives at offset 24 and is returned by address, so callers can change it in place.
	/// </summary>
	internal unsafe static SymbolBarC.LayoutModeC* goc(SymbolBarC* self)
	{
		return (LayoutModeC*)((nint)self + 24);
	}

	/// <summary>
	/// Returns true if the flag at 28 is set or the first list is non-empty. The second list is not
	/// checked, and nothing here clears the flag.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool goj(SymbolBarC* self)
	{
		if (*(byte*)((nint)self + 28) != 0)
		{
			return true;
		}
		return *(int*)self != *(int*)((nint)self + 4);
	}

	/// <summary>
	/// Address of element _Pos with no bounds check; _Pos 2 yields begin + 32. gok and mys are
	/// identical.
	/// </summary>
	internal unsafe static SymbolBarC.PositionC* gok(sh* self, uint _Pos)
	{
		return (PositionC*)((int)(_Pos * 16) + *(int*)self);
	}

	internal unsafe static SymbolBarC.PositionC* mys(sh* self, uint _Pos)
	{
		return (PositionC*)((int)(_Pos * 16) + *(int*)self);
	}

	/// <summary>
	/// gol returns the element count, and gom tests begin == end, so an all-zero triple counts as
	/// empty.
	/// </summary>
	internal unsafe static uint gol(sh* self)
	{
		return ((uint)*(int*)((nint)self + 4) - (uint)*(int*)self) >> 4;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gom(sh* self)
	{
		return *(int*)self == *(int*)((nint)self + 4);
	}

	/// <summary>
	/// Same teardown as gnt: destroy each element, then set end to begin.
	/// </summary>
	internal unsafe static void gon(sh* self)
	{
		gqo((PositionC*)*(int*)self, (PositionC*)*(int*)((nint)self + 4), (sk*)self);
		*(int*)((nint)self + 4) = *(int*)self;
	}

	internal unsafe static void goo(sh* self, PositionC* _Val)
	{
		gop(self, _Val);
	}

	/// <summary>
	/// Appends a copy of _Val. While end differs from capacity, the two-pointer gmy builds the copy
	/// at end and end advances 16 bytes. Once end reaches capacity, gqi receives the list, the end
	/// position and the value.
	/// </summary>
	internal unsafe static void gop(sh* self, PositionC* _Val)
	{
		PositionC* last = (PositionC*)*(int*)((nint)self + 4);
		if (*(int*)((nint)self + 8) != (int)last)
		{
			gmy(last, _Val);
			*(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 16;
		}
		else
		{
			gqi(self, last, _Val);
		}
	}

	/// <summary>
	/// Writes the copy at end and advances end without looking at capacity, so callers must already
	/// have room for one more element.
	/// </summary>
	internal unsafe static void goq(sh* self, PositionC* _Val)
	{
		PositionC* last = (PositionC*)*(int*)((nint)self + 4);
		*(short*)last = *(short*)_Val;
		*(short*)((nint)last + 2) = *(short*)((nint)_Val + 2);
		gpa((si*)((nint)last + 4), (si*)((nint)_Val + 4));
		*(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 16;
	}

	internal unsafe static void gor(sh* self)
	{
		gph(self);
	}

	/// <summary>
	/// After this, begin, end and capacity are all zero; gpa, gpf, gpo and the other zeroing
	/// initializers below leave the same state.
	/// </summary>
	internal unsafe static sh* gos(sh* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Id elements are 4 bytes, so index _Pos is begin + _Pos * 4 with no bounds check; got and myt
	/// are identical.
	/// </summary>
	internal unsafe static SymbolIdC* got(si* self, uint _Pos)
	{
		return (SymbolIdC*)((int)(_Pos * 4) + *(int*)self);
	}

	internal unsafe static SymbolIdC* myt(si* self, uint _Pos)
	{
		return (SymbolIdC*)((int)(_Pos * 4) + *(int*)self);
	}

	/// <summary>
	/// gou returns the id count, and gov empties the list by setting end to begin while leaving the
	/// buffer in place.
	/// </summary>
	internal unsafe static uint gou(si* self)
	{
		return ((uint)*(int*)((nint)self + 4) - (uint)*(int*)self) >> 2;
	}

	internal unsafe static void gov(si* self)
	{
		*(int*)((nint)self + 4) = *(int*)self;
	}

	internal unsafe static void gow(si* self, SymbolIdC* _Val)
	{
		gox(self, _Val);
	}

	internal unsafe static void goz(si* self)
	{
		gpq(self);
	}

	internal unsafe static si* gpa(si* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// In an sj triple, offset 4 holds the end word and offset 0 the begin word; the my* variants
	/// return the same addresses.
	/// </summary>
	internal unsafe static PositionC** gpb(sj* self)
	{
		return (PositionC**)((nint)self + 4);
	}

	internal unsafe static PositionC** myu(sj* self)
	{
		return (PositionC**)((nint)self + 4);
	}

	internal unsafe static PositionC** gpc(sj* self)
	{
		return (PositionC**)self;
	}

	internal unsafe static PositionC** myv(sj* self)
	{
		return (PositionC**)self;
	}

	internal unsafe static sk* gpd(sj* self)
	{
		return (sk*)self;
	}

	internal unsafe static void gpe(sj* self)
	{
	}

	internal unsafe static sj* gpf(sj* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	internal unsafe static void gpg(sh* self, PositionC* first, PositionC* last)
	{
	}

	internal unsafe static void gpi(sh* self, PositionC* _First, PositionC* _Last)
	{
		gqo(_First, _Last, (sk*)self);
	}

	/// <summary>
	/// True while end is below capacity, meaning one more element fits without growth; gop makes
	/// the same test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gpj(sh* self)
	{
		return *(int*)((nint)self + 8) != *(int*)((nint)self + 4);
	}

	internal unsafe static SymbolIdC** gpk(sl* self)
	{
		return (SymbolIdC**)((nint)self + 4);
	}

	internal unsafe static SymbolIdC** myx(sl* self)
	{
		return (SymbolIdC**)((nint)self + 4);
	}

	internal unsafe static SymbolIdC** gpl(sl* self)
	{
		return (SymbolIdC**)self;
	}

	internal unsafe static SymbolIdC** myy(sl* self)
	{
		return (SymbolIdC**)self;
	}

	internal unsafe static sm* gpm(sl* self)
	{
		return (sm*)self;
	}

	internal unsafe static void gpn(sl* self)
	{
	}

	internal unsafe static sl* gpo(sl* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	internal unsafe static void gpp(si* self, SymbolIdC* first, SymbolIdC* last)
	{
	}

	internal unsafe static void gpr(si* self, SymbolIdC* _First, SymbolIdC* _Last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool gps(si* self)
	{
		return *(int*)((nint)self + 8) != *(int*)((nint)self + 4);
	}

	internal unsafe static sk* gpt(sn* self)
	{
		return (sk*)self;
	}

	/// <summary>
	/// Offset 8 holds the capacity word.
	/// </summary>
	internal unsafe static PositionC** gpu(sj* self)
	{
		return (PositionC**)((nint)self + 8);
	}

	internal unsafe static PositionC** mzb(sj* self)
	{
		return (PositionC**)((nint)self + 8);
	}

	internal unsafe static so* gpv(sj* self)
	{
		return (so*)self;
	}

	internal unsafe static so* mzc(sj* self)
	{
		return (so*)self;
	}

	/// <summary>
	/// Capacity in elements, computed as (capacity - begin) &gt;&gt; 4; gqb does the same for
	/// 4-byte ids.
	/// </summary>
	internal unsafe static uint gpw(sh* self)
	{
		return ((uint)*(int*)((nint)self + 8) - (uint)*(int*)self) >> 4;
	}

	internal unsafe static sm* gpy(sp* self)
	{
		return (sm*)self;
	}

	internal unsafe static SymbolIdC** gpz(sl* self)
	{
		return (SymbolIdC**)((nint)self + 8);
	}

	internal unsafe static SymbolIdC** mze(sl* self)
	{
		return (SymbolIdC**)((nint)self + 8);
	}

	internal unsafe static sq* gqa(sl* self)
	{
		return (sq*)self;
	}

	internal unsafe static sq* mzf(sl* self)
	{
		return (sq*)self;
	}

	internal unsafe static uint gqb(si* self)
	{
		return ((uint)*(int*)((nint)self + 8) - (uint)*(int*)self) >> 2;
	}

	internal unsafe static so* gqd(sn* self)
	{
		return (so*)self;
	}

	internal unsafe static so* mzg(sn* self)
	{
		return (so*)self;
	}

	internal unsafe static sq* gqe(sp* self)
	{
		return (sq*)self;
	}

	internal unsafe static sq* mzh(sp* self)
	{
		return (sq*)self;
	}

	internal unsafe static PositionC* gqf(PositionC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PositionC* gqg(PositionC* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Builds a copy at _Ptr the same way as gmy: it copies both ushorts and passes both id lists
	/// to the two-argument gpa. The allocator argument is not used.
	/// </summary>
	internal unsafe static void gqh(sk* allocator, PositionC* _Ptr, PositionC* _Val)
	{
		*(short*)_Ptr = *(short*)_Val;
		*(short*)((nint)_Ptr + 2) = *(short*)((nint)_Val + 2);
		gpa((si*)((nint)_Ptr + 4), (si*)((nint)_Val + 4));
	}

	internal unsafe static SymbolIdC* gqj(SymbolIdC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static SymbolIdC* gqk(SymbolIdC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static sn* gqn(sn* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Destroys each position in [_First, _Last) by calling gpq on its id list, stepping 16 bytes;
	/// an empty range does nothing. The positions' own memory is not released here.
	/// </summary>
	internal unsafe static void gqo(PositionC* _First, PositionC* _Last, sk* _Al)
	{
		PositionC* ptr = _First;
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				gpq((si*)((nint)ptr + 4));
				ptr = (PositionC*)((nint)ptr + 16);
			}
			while ((nint)ptr != (nint)_Last);
		}
	}

	internal unsafe static sp* gqp(sp* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	internal unsafe static void gqq(SymbolIdC* _First, SymbolIdC* _Last, sm* _Al)
	{
	}

	/// <summary>
	/// Builds self from source: both ushorts are copied, and the id list at offset 4 goes through
	/// the two-argument gpa.
	/// </summary>
	[SpecialName]
	internal unsafe static PositionC* gmy(PositionC* self, PositionC* source)
	{
		*(short*)self = *(short*)source;
		*(short*)((nint)self + 2) = *(short*)((nint)source + 2);
		gpa((si*)((nint)self + 4), (si*)((nint)source + 4));
		return self;
	}

	internal unsafe static so* gqr(so* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// New capacity is the old capacity plus half of it, or _Newsize if that is larger: capacity 10
	/// with _Newsize 11 gives 15, and capacity 0 with _Newsize 1 gives 1. If old + half would
	/// exceed 0xFFFFFFF, the bound gqx returns, _Newsize is returned unchanged.
	/// </summary>
	internal unsafe static uint gqu(sh* self, uint _Newsize)
	{
		uint num = ((uint)*(int*)((nint)self + 8) - (uint)*(int*)self) >> 4;
		uint half = num >> 1;
		if (num > 0xFFFFFFFu - half)
		{
			return _Newsize;
		}
		uint grown = half + num;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal unsafe static void gqv(sh* self, PositionC* _First, PositionC* _Last, PositionC* _Dest)
	{
		grr(_First, _Last, _Dest, (sk*)self);
	}

	internal unsafe static PositionC* gqw(sh* self, PositionC* _First, PositionC* _Last, PositionC* _Dest)
	{
		return grr(_First, _Last, _Dest, (sk*)self);
	}

	/// <summary>
	/// Largest position count, whose byte size (count * 16) still fits in 32 bits.
	/// </summary>
	internal unsafe static uint gqx(sh* self)
	{
		nint result = 0xFFFFFFF;
		return (uint)result;
	}

	internal unsafe static PositionC* gqy(sk* self, uint _Count)
	{
		uint num = _Count * 16;
		void* ptr;
		if (_Count > 0xFFFFFFFu)
		{
			num = uint.MaxValue;
			ptr = cwx(num);
		}
		else if (num >= 4096)
		{
			ptr = cwx(num);
		}
		else if (num != 0)
		{
			ptr = @new(num);
		}
		else
		{
			ptr = null;
		}
		return (PositionC*)ptr;
	}

	internal unsafe static sk* gqz(sk* self)
	{
		return self;
	}

	internal unsafe static sq* gra(sq* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Same growth rule for id lists, bounded by 0x3FFFFFFF (as in grg) because ids are 4 bytes;
	/// capacity 4 with _Newsize 5 gives 6.
	/// </summary>
	internal unsafe static uint grd(si* self, uint _Newsize)
	{
		uint num = ((uint)*(int*)((nint)self + 8) - (uint)*(int*)self) >> 2;
		uint half = num >> 1;
		if (num > 0x3FFFFFFFu - half)
		{
			return _Newsize;
		}
		uint grown = half + num;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal unsafe static void gre(si* self, SymbolIdC* _First, SymbolIdC* _Last, SymbolIdC* _Dest)
	{
		grt(_First, _Last, _Dest, (sm*)self);
	}

	internal unsafe static SymbolIdC* grf(si* self, SymbolIdC* _First, SymbolIdC* _Last, SymbolIdC* _Dest)
	{
		return grt(_First, _Last, _Dest, (sm*)self);
	}

	internal unsafe static uint grg(si* self)
	{
		nint result = 0x3FFFFFFF;
		return (uint)result;
	}

	/// <summary>
	/// Mirrors gqy for 4-byte ids, so 1024 ids are the first count to reach the 4096-byte threshold
	/// for cwx.
	/// </summary>
	internal unsafe static SymbolIdC* grh(sm* self, uint _Count)
	{
		uint num = _Count << 2;
		void* ptr;
		if (_Count > 0x3FFFFFFFu)
		{
			num = uint.MaxValue;
			ptr = cwx(num);
		}
		else if (num >= 4096)
		{
			ptr = cwx(num);
		}
		else if (num != 0)
		{
			ptr = @new(num);
		}
		else
		{
			ptr = null;
		}
		return (SymbolIdC*)ptr;
	}

	internal unsafe static sm* gri(sm* self)
	{
		return self;
	}

	internal unsafe static uint grj(sk* allocator)
	{
		nint result = 0xFFFFFFF;
		return (uint)result;
	}

	internal unsafe static sk* myw(sj* self)
	{
		return (sk*)self;
	}

	internal unsafe static void grk(sh* self, PositionC* _First, PositionC* _Last, PositionC* _Dest, cg tag)
	{
		grr(_First, _Last, _Dest, (sk*)self);
	}

	internal unsafe static sm* grl(sm* self, sm* _Al)
	{
		return self;
	}

	internal unsafe static uint grm(sm* allocator)
	{
		nint result = 0x3FFFFFFF;
		return (uint)result;
	}

	internal unsafe static sm* myz(sl* self)
	{
		return (sm*)self;
	}

	/// <summary>
	/// Sets up an id list with exactly _Newcapacity slots and no elements. A capacity of zero
	/// returns false with all words zero and nothing allocated, and a count above 0x3FFFFFFF calls
	/// grb before allocating. On success begin and end point at the buffer and capacity is begin +
	/// _Newcapacity * 4; for example, 5 slots put capacity 20 bytes past begin.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool grn(si* self, uint _Newcapacity)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 0x3FFFFFFFu)
		{
			grb();
		}
		nint num = (nint)grh((sm*)self, _Newcapacity);
		*(int*)self = (int)num;
		*(int*)((nint)self + 4) = (int)num;
		*(int*)((nint)self + 8) = (int)(num + (int)_Newcapacity * 4);
		return true;
	}

	internal unsafe static void gro(si* self, SymbolIdC* _First, SymbolIdC* _Last, SymbolIdC* _Dest, cg tag)
	{
		grt(_First, _Last, _Dest, (sm*)self);
	}

	internal unsafe static sk* mza(sn* self)
	{
		return (sk*)self;
	}

	internal unsafe static sm* mzd(sp* self)
	{
		return (sm*)self;
	}

	/// <summary>
	/// Same destroy loop as gqo, but it advances _First itself.
	/// </summary>
	internal unsafe static void grp(PositionC* _First, PositionC* _Last, sk* _Al, gs tag)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				gpq((si*)((nint)_First + 4));
				_First = (PositionC*)((nint)_First + 16);
			}
			while ((nint)_First != (nint)_Last);
		}
	}

	internal unsafe static void grq(SymbolIdC* first, SymbolIdC* last, sm* allocator, cg tag)
	{
	}

	/// <summary>
	/// Signed element distance between two position pointers: subtraction binds tighter than shift,
	/// so this is (last - first) &gt;&gt; 4. gru is the 4-byte form for ids.
	/// </summary>
	internal unsafe static int grs(PositionC** _First, PositionC** _Last)
	{
		return *(int*)_Last - *(int*)_First >> 4;
	}

	/// <summary>
	/// Forwards to gsi with a general pointer iterator tag and an unused-parameter marker; gsm
	/// below does the same with gsz.
	/// </summary>
	internal unsafe static SymbolIdC* grt(SymbolIdC* _First, SymbolIdC* _Last, SymbolIdC* _Dest, sm* _Al)
	{
		_Unused_parameter unused = default(_Unused_parameter);
		std._General_ptr_iterator_tag _UFirst_tag = default(std._General_ptr_iterator_tag);
		return gsi(_First, _Last, _Dest, _Al, _UFirst_tag, unused);
	}

	internal unsafe static int gru(SymbolIdC** _First, SymbolIdC** _Last)
	{
		return *(int*)_Last - *(int*)_First >> 2;
	}

	internal unsafe static sl* grv(sl* self, sm* _Al)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	internal unsafe static SymbolIdC* grw(si* self, SymbolIdC* _First, SymbolIdC* _Last, SymbolIdC* _Dest)
	{
		return gsm(_First, _Last, _Dest, (sm*)self);
	}

	internal unsafe static void grx(sk* allocator, PositionC* _Ptr)
	{
		gpq((si*)((nint)_Ptr + 4));
	}

	internal unsafe static PositionC* gry(PositionC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int grz(PositionC** _First, PositionC** _Last, random_access_iterator_tag tag)
	{
		return *(int*)_Last - *(int*)_First >> 4;
	}

	/// <summary>
	/// The offset is ignored, and _Src is returned unchanged.
	/// </summary>
	internal unsafe static PositionC* gsa(PositionC* _Src, int offset)
	{
		return _Src;
	}

	/// <summary>
	/// Stores the pointer into the iterator slot as a 32-bit int.
	/// </summary>
	internal unsafe static void gsd(PositionC** _It, PositionC* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	internal unsafe static SymbolIdC* gse(SymbolIdC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int gsf(SymbolIdC** _First, SymbolIdC** _Last, random_access_iterator_tag tag)
	{
		return *(int*)_Last - *(int*)_First >> 2;
	}

	internal unsafe static SymbolIdC* gsg(SymbolIdC* _Src, int offset)
	{
		return _Src;
	}

	internal unsafe static _Trivially_copyable_ptr_iterator_tag* gsh(_Trivially_copyable_ptr_iterator_tag* _Strategy, SymbolIdC** first, SymbolIdC** last)
	{
		return _Strategy;
	}

	internal unsafe static void gsj(SymbolIdC** _It, SymbolIdC* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	internal unsafe static sm* gsk(sm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static sp* gsl(sp* self, std._One_then_variadic_args_t tag, sm* _Val1)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	internal unsafe static SymbolIdC* gsm(SymbolIdC* _First, SymbolIdC* _Last, SymbolIdC* _Dest, sm* _Al)
	{
		_Unused_parameter unused = default(_Unused_parameter);
		std._General_ptr_iterator_tag _UFirst_tag = default(std._General_ptr_iterator_tag);
		return gsz(_First, _Last, _Dest, _Al, _UFirst_tag, unused);
	}

	/// <summary>
	/// Destroys the position's id list; when bit 0 of flags is set, the position's 16 bytes are
	/// also freed with delete. The pointer is returned in both cases.
	/// </summary>
	internal unsafe static void* gsn(PositionC* self, uint flags)
	{
		gpq((si*)((nint)self + 4));
		if ((flags & 1) != 0)
		{
			delete((void*)self, 16u);
		}
		return self;
	}

	/// <summary>
	/// st and su hold three words: a start word at 0 and an end word at 4, both set to the
	/// destination at creation, and the allocator at 8. gso copies the end word into the start word
	/// and returns it.
	/// </summary>
	internal unsafe static SymbolIdC* gso(st* self)
	{
		SymbolIdC* result = (SymbolIdC*)*(int*)((nint)self + 4);
		*(int*)self = (int)result;
		return result;
	}

	internal unsafe static void gsp(st* self)
	{
	}

	internal unsafe static st* gsq(st* self, SymbolIdC* _Dest, sm* _Al_)
	{
		*(int*)self = (int)_Dest;
		*(int*)((nint)self + 4) = (int)_Dest;
		*(int*)((nint)self + 8) = (int)_Al_;
		return self;
	}

	internal unsafe static PositionC* gsr(su* self)
	{
		PositionC* result = (PositionC*)*(int*)((nint)self + 4);
		*(int*)self = (int)result;
		return result;
	}

	/// <summary>
	/// Destroys positions from the start word to the end word through gqo, using the stored
	/// allocator; after gsr both words are equal, so this then destroys nothing.
	/// </summary>
	internal unsafe static void gss(su* self)
	{
		gqo((PositionC*)*(int*)self, (PositionC*)*(int*)((nint)self + 4), (sk*)*(int*)((nint)self + 8));
	}

	/// <summary>
	/// Both words start at _Dest, so the tracked range begins empty.
	/// </summary>
	internal unsafe static su* gst(su* self, PositionC* _Dest, sk* _Al_)
	{
		*(int*)self = (int)_Dest;
		*(int*)((nint)self + 4) = (int)_Dest;
		*(int*)((nint)self + 8) = (int)_Al_;
		return self;
	}

	internal unsafe static PositionC* gsu(PositionC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static SymbolIdC* gsv(SymbolIdC* _Arg)
	{
		return _Arg;
	}
}
