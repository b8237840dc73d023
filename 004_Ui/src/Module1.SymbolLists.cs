/*
 * Raw-memory helpers for a text UI's panes and symbol bars, reading fields at fixed byte offsets
 * instead of through typed members. Scroll-pane arithmetic works on a ScrollPane whose short at
 * offset 8 is the current index, short at 10 the first visible index, ushort at 14 the page size,
 * ushort at 16 the item count, byte 18 a wrap flag and byte 19 a scroll-bar flag. Several
 * vector-like structures hold three 32-bit words at offsets 0, 4 and 8: first, last (one past the
 * final element) and end of capacity. Element sizes are 24 bytes for lines, 8 for temporary
 * symbols and layout symbols, and 16 for symbols and positions. Counts are byte gaps shifted or
 * divided by those sizes.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Identity: a raw Line pointer is already its own unwrapped form, so it comes back as it went
	/// in.
	/// </summary>
	internal static unsafe MultEditScrollPane.Line* UnfancyLine(MultEditScrollPane.Line* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Reads the pointer values stored at _First and _Last as 32-bit integers and divides the byte
	/// gap by 24, the Line size; 0x1000 and 0x1048 give 72 / 24 = 3.
	/// </summary>
	internal static unsafe int LineDistance(MultEditScrollPane.Line** _First, MultEditScrollPane.Line** _Last, std.random_access_iterator_tag tag)
	{
		return (*(int*)_Last - *(int*)_First) / 24;
	}

	/// <summary>
	/// offset is not used; the raw source pointer already is the resulting position.
	/// </summary>
	internal static unsafe MultEditScrollPane.Line* RewrapLine(MultEditScrollPane.Line* _Src, int offset)
	{
		return _Src;
	}

	/// <summary>
	/// Writes the raw pointer back into the iterator slot, which is all repositioning means for a
	/// plain pointer.
	/// </summary>
	internal static unsafe void SeekLine(MultEditScrollPane.Line** _It, MultEditScrollPane.Line* _UIt)
	{
		*_It = _UIt;
	}

	internal static unsafe std.aal* ForwardFieldAllocator(std.aal* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Clears the first, last and end words, giving an empty vector that owns no storage; the tag
	/// and _Val1 are not read.
	/// </summary>
	internal static unsafe std.xj* InitFieldVector(std.xj* vector, std._One_then_variadic_args_t tag, std.aal* _Val1)
	{
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		return vector;
	}

	/// <summary>
	/// Copies the byte span between _First and _Last to _Dest and returns the destination end;
	/// _First 0x100 and _Last 0x10C move 12 bytes and return _Dest + 12. The allocator is not used.
	/// </summary>
	internal static unsafe Field** CopyFields(Field** _First, Field** _Last, Field** _Dest, std.aal* _Al)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (Field**)((byte*)_Dest + byteCount);
	}

	/// <summary>
	/// Bit 0 of flags selects whether the 24-byte block is freed after jzd runs on it; with the bit
	/// clear the memory stays in place. The pointer is returned either way.
	/// </summary>
	internal static unsafe void* DeleteLine(MultEditScrollPane.Line* line, uint flags)
	{
		Module1.jzd((std.wx*)line);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)line, 24U);
		}
		return (void*)line;
	}

	/// <summary>
	/// Copies the progress pointer at offset 4 into the start slot at offset 0, so the range
	/// becomes empty and a later DestroyLineBackout on this record walks nothing; returns that
	/// pointer.
	/// </summary>
	internal static unsafe MultEditScrollPane.Line* ReleaseLineBackout(std.ach* backout)
	{
		MultEditScrollPane.Line* ptr = *(MultEditScrollPane.Line**)((byte*)backout + 4);
		*(MultEditScrollPane.Line**)backout = ptr;
		return ptr;
	}

	/// <summary>
	/// Walks from the start pointer to the progress pointer in 24-byte steps, running jzd on each
	/// Line. The gap must be a multiple of 24, or the loop steps past last without meeting it.
	/// </summary>
	internal static unsafe void DestroyLineBackout(std.ach* backout)
	{
		MultEditScrollPane.Line* last = *(MultEditScrollPane.Line**)((byte*)backout + 4);
		MultEditScrollPane.Line* ptr = *(MultEditScrollPane.Line**)backout;
		if (ptr != last)
		{
			do
			{
				Module1.jzd((std.wx*)ptr);
				ptr = (MultEditScrollPane.Line*)((byte*)ptr + 24);
			}
			while (ptr != last);
		}
	}

	/// <summary>
	/// Both the start and progress pointers begin at _Dest, so the range is empty; the allocator
	/// pointer goes in the third word at offset 8.
	/// </summary>
	internal static unsafe std.ach* InitLineBackout(std.ach* backout, MultEditScrollPane.Line* _Dest, std.acd* _Al_)
	{
		*(MultEditScrollPane.Line**)backout = _Dest;
		*(MultEditScrollPane.Line**)((byte*)backout + 4) = _Dest;
		*(std.acd**)((byte*)backout + 8) = _Al_;
		return backout;
	}

	internal static unsafe MultEditScrollPane.Line* ForwardLine(MultEditScrollPane.Line* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The tag object is returned unchanged; first and last are not read.
	/// </summary>
	internal static unsafe std._Really_trivial_ptr_iterator_tag* InitFieldCopyTag(std._Really_trivial_ptr_iterator_tag* tag, Field*** first, Field*** last)
	{
		return tag;
	}

	/// <summary>
	/// Same byte copy as CopyFields: the allocator, tag and category arguments do not change the
	/// result.
	/// </summary>
	internal static unsafe Field** MoveFields(Field** _First, Field** _Last, Field** _Dest, std.aal* allocator, std._Really_trivial_ptr_iterator_tag tag, std.cg category)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, byteCount);
		return (Field**)((byte*)_Dest + byteCount);
	}

	internal static unsafe MultEditScrollPane.Line* ForwardLineArg(MultEditScrollPane.Line* _Arg)
	{
		return _Arg;
	}

	internal static unsafe MultEditScrollPane.Line* ForwardLineValue(MultEditScrollPane.Line* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Runs kvi on the pane, then frees its 8 bytes only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteMenuPane(MenuPane* pane, uint flags)
	{
		Module1.kvi(pane);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)pane, 8U);
		}
		return (void*)pane;
	}

	/// <summary>
	/// Passes the handle stored at offset 8 to lde; PaneLayoutOff passes the same handle to ldf.
	/// </summary>
	internal static unsafe void PaneLayoutOn(Pane* pane)
	{
		Module1.lde(*(IntPtr*)((byte*)pane + 8));
	}

	internal static unsafe void PaneLayoutOff(Pane* pane)
	{
		Module1.ldf(*(IntPtr*)((byte*)pane + 8));
	}

	/// <summary>
	/// Has no body, so calling it on a PaneL1 changes nothing; the two methods after it are
	/// likewise empty.
	/// </summary>
	internal static unsafe void PaneL1Noop(PaneL1* pane)
	{
	}

	internal static unsafe void PaneL1NoopAlt(PaneL1* pane)
	{
	}

	internal static unsafe void MenuPaneL1Noop(MenuPaneL1* pane)
	{
	}

	/// <summary>
	/// Runs kvs on the pane, then frees 8 bytes only when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteMenuPaneL1(MenuPaneL1* pane, uint flags)
	{
		Module1.kvs(pane);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)pane, 8U);
		}
		return (void*)pane;
	}

	/// <summary>
	/// Acts only when the int at offset 8 equals 1, passing the handle at offset 12 to lde; any
	/// other value skips the call. PaneL1LayoutOff applies the same test before ldf.
	/// </summary>
	internal static unsafe void PaneL1LayoutOn(PaneL1* pane)
	{
		if (*(int*)((byte*)pane + 8) == 1)
		{
			Module1.lde(*(IntPtr*)((byte*)pane + 12));
		}
	}

	internal static unsafe void PaneL1LayoutOff(PaneL1* pane)
	{
		if (*(int*)((byte*)pane + 8) == 1)
		{
			Module1.ldf(*(IntPtr*)((byte*)pane + 12));
		}
	}

	/// <summary>
	/// Registers key codes 212 and 213 with act_nop against the layout held at offset 4.
	/// PaneL1DetachKeys passes the same codes to kli, so a change to either list must be made in
	/// both.
	/// </summary>
	internal static unsafe void PaneL1AttachKeys(PaneL1* pane)
	{
		Module1.klj(Module1.lit(Module1.lin()), Module1.ihl(*(DispLayout**)((byte*)pane + 4)), Action.CodeEnu.act_nop, 212);
		Module1.klj(Module1.lit(Module1.lin()), Module1.ihl(*(DispLayout**)((byte*)pane + 4)), Action.CodeEnu.act_nop, 213);
	}

	internal static unsafe void PaneL1DetachKeys(PaneL1* pane)
	{
		Module1.kli(Module1.lit(Module1.lin()), Module1.ihl(*(DispLayout**)((byte*)pane + 4)), Action.CodeEnu.act_nop, 212);
		Module1.kli(Module1.lit(Module1.lin()), Module1.ihl(*(DispLayout**)((byte*)pane + 4)), Action.CodeEnu.act_nop, 213);
	}

	/// <summary>
	/// Calls lcc on the base scroll pane, then lbb, then lbc, in that order; PopupScrollPaneUpdate
	/// runs only the last of these steps.
	/// </summary>
	internal static unsafe void PopupScrollPaneRefresh(PopupScrollPane* popup)
	{
		Module1.lcc((ScrollPane*)popup);
		Module1.lbb(popup);
		Module1.lbc(popup);
	}

	internal static unsafe void PopupScrollPaneUpdate(PopupScrollPane* popup)
	{
		Module1.lbc(popup);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PopupOneLineAccepts(PopupScrollPane1Line* popup, Action* action)
	{
		// Returns true for act_opendisp and act_opt and false for every other action code.
		Action.CodeEnu code = Module1.hzb(action);
		bool result;
		if (code != Action.CodeEnu.act_opendisp)
		{
			result = (code == Action.CodeEnu.act_opt);
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Builds one display element per layout symbol and adds each to dll; a null dll adds nothing.
	/// The symbol vector's first and last words sit at offset 32 and 36 of the popup.
	/// </summary>
	internal static unsafe void PopupOneLineFillLayout(PopupScrollPane1Line* popup, DispLayoutLine* dll)
	{
		if (dll != null)
		{
			int* symbols = (int*)((byte*)popup + 32);
			// Each LayoutSymbol takes 8 bytes, so a 24-byte span gives 3; the count is cut to 16
			// bits and wraps above 65535.
			ushort count = (ushort)(symbols[1] - symbols[0] >> 3);
			ushort index = 0;
			if (count > 0)
			{
				do
				{
					DispLayoutElem* memory = (DispLayoutElem*)Module1.@new(40U);
					DispLayoutElem* elem;
					// Set only after isn returns, so the finally block frees the 40-byte block
					// only when construction threw.
					bool constructed = false;
					try
					{
						if (memory != null)
						{
							// The symbol's 32-bit word and its bytes at +4 and +5, widened to
							// ushort, are the values handed to isn.
							LayoutUtil.LayoutSymbol* symbol = (LayoutUtil.LayoutSymbol*)(index * 8 + symbols[0]);
							elem = Module1.isn(memory, *(uint*)symbol, (ushort)(*((byte*)symbol + 4)), (ushort)(*((byte*)symbol + 5)), false);
						}
						else
						{
							elem = null;
						}
						constructed = true;
					}
					finally
					{
						if (!constructed)
						{
							Module1.delete((void*)memory, 40U);
						}
					}
					// elem is null here when @new returned null, and it is still passed to isv.
					Module1.isv(dll, elem);
					index += 1;
				}
				while (index < count);
			}
		}
	}

	/// <summary>
	/// Copies four module-level values into bytes 0 to 5, then clears byte 6 and the listener slot
	/// at offset 8.
	/// </summary>
	internal static unsafe Ringer* InitRinger(Ringer* ringer)
	{
		*(ushort*)ringer = (ushort)Module1.akp;
		*((byte*)ringer + 2) = (byte)Module1.bbr;
		*((byte*)ringer + 3) = (byte)Module1.bbt;
		*(ushort*)((byte*)ringer + 4) = (ushort)Module1.bbs;
		*((sbyte*)ringer + 6) = 0;
		*(int*)((byte*)ringer + 8) = 0;
		return ringer;
	}

	/// <summary>
	/// There is a single listener slot, so a second call replaces the first listener.
	/// </summary>
	internal static unsafe void RingerAddListener(Ringer* ringer, RingerListener* listener)
	{
		*(RingerListener**)((byte*)ringer + 8) = listener;
	}

	/// <summary>
	/// Clears the slot whatever listener is passed, even one that was never added.
	/// </summary>
	internal static unsafe void RingerRemoveListener(Ringer* ringer, RingerListener* listener)
	{
		*(int*)((byte*)ringer + 8) = 0;
	}

	/// <summary>
	/// Rejects every action; ScrollPaneExecute below does nothing, so a plain ScrollPane handles no
	/// actions.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneAccepts(ScrollPane* pane, Action* action)
	{
		return false;
	}

	internal static unsafe void ScrollPaneExecute(ScrollPane* pane, Action* action)
	{
	}

	/// <summary>
	/// Clears only the int at offset 4; the index, page and count fields keep their values.
	/// </summary>
	internal static unsafe void ScrollPaneReset(ScrollPane* pane)
	{
		*(int*)((byte*)pane + 4) = 0;
	}

	/// <summary>
	/// Writes the page size to dl+12, then count − 1 to dl+14, replaced by 0 when the scroll-bar
	/// flag is clear. The first visible index goes to dl+16 and the last visible index to dl+18.
	/// With count 10, page 4, first 3 and the bar on, dl gets 4, 9, 3 and 6.
	/// </summary>
	internal static unsafe void ScrollPaneFillLayout(ScrollPane* pane, DispLayout* dl)
	{
		*(ushort*)((byte*)dl + 12) = *(ushort*)((byte*)pane + 14);
		*(short*)((byte*)dl + 14) = (short)(*(ushort*)((byte*)pane + 16) - 1);
		*(short*)((byte*)dl + 14) = ((*((byte*)pane + 19) != 0) ? (short)(*(ushort*)((byte*)dl + 14)) : (short)0);
		*(ushort*)((byte*)dl + 16) = (ushort)(*(short*)((byte*)pane + 10));
		*(ushort*)((byte*)dl + 18) = (ushort)Module1.ScrollPaneLastVisible(pane, *(short*)((byte*)pane + 10));
	}

	internal static unsafe ushort ScrollPanePageSize(ScrollPane* pane)
	{
		return *(ushort*)((byte*)pane + 14);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneShowsBar(ScrollPane* pane)
	{
		return *((byte*)pane + 19) != 0;
	}

	internal static unsafe void DestroyHelpItem(g.__l2.HelpItem* item)
	{
		Module1.cwz((HeapStr*)item);
	}

	/// <summary>
	/// Returns min(page size, count) − 1; page 5 with count 3 gives 2. A count of 0 wraps the
	/// ushort result to 65535.
	/// </summary>
	internal static unsafe ushort ScrollPaneLastRowOffset(ScrollPane* pane)
	{
		ushort pageSize = *(ushort*)((byte*)pane + 14);
		ushort count = *(ushort*)((byte*)pane + 16);
		ushort rows;
		if (pageSize >= count)
		{
			rows = count;
		}
		else
		{
			rows = pageSize;
		}
		return (ushort)(rows - 1);
	}

	/// <summary>
	/// Passes −1 through unchanged. Otherwise returns firstIndex + min(page, count) − 1, clamped to
	/// count − 1. With page 5, count 8 and first 6 this gives 10, which is clamped to 7. A count of
	/// 0 gives −1.
	/// </summary>
	internal static unsafe short ScrollPaneLastVisible(ScrollPane* pane, short firstIndex)
	{
		short result;
		if (firstIndex == -1)
		{
			result = -1;
		}
		else
		{
			ushort pageSize = *(ushort*)((byte*)pane + 14);
			ushort count = *(ushort*)((byte*)pane + 16);
			ushort rows;
			if (pageSize >= count)
			{
				rows = count;
			}
			else
			{
				rows = pageSize;
			}
			short last = (short)(firstIndex + rows - 1);
			if (last + 1 > count)
			{
				last = (short)(count - 1);
			}
			result = last;
		}
		return result;
	}

	internal static unsafe short ScrollPaneLastVisibleIndex(ScrollPane* pane)
	{
		return Module1.ScrollPaneLastVisible(pane, *(short*)((byte*)pane + 10));
	}

	/// <summary>
	/// Reports the index after the current one without changing the pane: count 5 with current 4
	/// yields 0 and wrap true. The pane's wrap flag is not consulted.
	/// </summary>
	internal static unsafe void ScrollPaneNextIndex(ScrollPane* pane, ushort* nextIdx, bool* wrap)
	{
		int next = (int)(*(short*)((byte*)pane + 8) + 1);
		if (next < (int)(*(ushort*)((byte*)pane + 16)))
		{
			*(short*)nextIdx = (short)next;
			*wrap = false;
		}
		else
		{
			*nextIdx = 0;
			*wrap = true;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneMoveNext(ScrollPane* pane)
	{
		bool result = true;
		// Scrolls one row before moving when the current index has reached the row just above the
		// last visible one. Take count 10, page 4, first 0 and current 2: first becomes 1 and
		// current 3, so one row below stays in view. ScrollPaneScrollDown refuses once the last
		// item is showing.
		if ((int)(*(short*)((byte*)pane + 8)) >= (int)(Module1.ScrollPaneLastVisible(pane, *(short*)((byte*)pane + 10)) - 1))
		{
			Module1.ScrollPaneScrollDown(pane);
		}
		else
		{
			short last = Module1.ScrollPaneLastVisible(pane, *(short*)((byte*)pane + 10));
			if ((int)(*(short*)((byte*)pane + 8)) >= (int)last)
			{
				Module1.ScrollPaneScrollDown(pane);
			}
		}
		// Past the last item, the wrap flag at byte 18 decides between jumping to the top, with
		// current and first both 0, and reporting failure.
		int next = (int)(*(short*)((byte*)pane + 8) + 1);
		if (next < (int)(*(ushort*)((byte*)pane + 16)))
		{
			*(short*)((byte*)pane + 8) = (short)next;
		}
		else if (*((byte*)pane + 18) != 0)
		{
			*(short*)((byte*)pane + 8) = 0;
			*(short*)((byte*)pane + 10) = 0;
		}
		else
		{
			// Failure leaves the current index and window unchanged at the final item.
			result = false;
		}
		return result;
	}

	/// <summary>
	/// At index 0 this passes the item count as a first index to ScrollPaneLastVisible, whose clamp
	/// yields count − 1. Count 5 with page 3 gives 7, clamped to 4. With count 0 the −1 result is
	/// stored as 65535.
	/// </summary>
	internal static unsafe void ScrollPanePreviousIndex(ScrollPane* pane, ushort* previousIdx, bool* wrap)
	{
		short current = *(short*)((byte*)pane + 8);
		if (current > 0)
		{
			*(short*)previousIdx = (short)(current - 1);
			*wrap = false;
		}
		else
		{
			*previousIdx = (ushort)Module1.ScrollPaneLastVisible(pane, (short)(*(ushort*)((byte*)pane + 16)));
			*wrap = true;
		}
	}

	/// <summary>
	/// Calls ldb when the current index is at or one above the first visible row, before moving up.
	/// At index 0 with wrap set, it jumps to the last item and puts it on the bottom row: count 10
	/// and page 4 give current 9 and first 6.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneMovePrevious(ScrollPane* pane)
	{
		bool result = true;
		short first = *(short*)((byte*)pane + 10);
		short current = *(short*)((byte*)pane + 8);
		if (current <= first + 1)
		{
			Module1.ldb(pane);
		}
		else if (current <= first)
		{
			Module1.ldb(pane);
		}
		short index = *(short*)((byte*)pane + 8);
		if (index > 0)
		{
			*(short*)((byte*)pane + 8) = (short)(index - 1);
		}
		else if (*((byte*)pane + 18) != 0)
		{
			*(short*)((byte*)pane + 8) = Module1.ScrollPaneLastVisible(pane, (short)(*(ushort*)((byte*)pane + 16)));
			int offset = (int)Module1.ScrollPaneLastRowOffset(pane);
			*(short*)((byte*)pane + 10) = (short)(*(short*)((byte*)pane + 8) - offset);
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Moves the window up one row; it fails only when the first visible index is already 0 or
	/// negative.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneScrollUp(ScrollPane* pane)
	{
		short first = *(short*)((byte*)pane + 10);
		if (first > 0)
		{
			*(short*)((byte*)pane + 10) = (short)(first - 1);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Moves the window down one row only while an item lies beyond the last visible one. Count 10,
	/// page 4 and first 6 show items 6 to 9, so 10 &lt; 10 fails.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneScrollDown(ScrollPane* pane)
	{
		short last = Module1.ScrollPaneLastVisible(pane, *(short*)((byte*)pane + 10));
		if ((int)(last + 1) < (int)(*(ushort*)((byte*)pane + 16)))
		{
			*(short*)((byte*)pane + 10) = (short)(*(short*)((byte*)pane + 10) + 1);
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ScrollPaneStepDown(ScrollPane* pane)
	{
		return Module1.ScrollPaneScrollDown(pane);
	}

	internal static unsafe void ScrollPaneNoop(ScrollPane* pane)
	{
	}

	/// <summary>
	/// Shifts the first visible index so the current item sits at the top, middle or bottom row.
	/// With page 5 and current 10, Start gives 10, Middle gives 10 − 4/2 = 8 and End gives 6.
	/// Nothing is clamped, so current 1 with End gives −3. Unknown positions leave the window
	/// unchanged.
	/// </summary>
	internal static unsafe void ScrollPaneAlign(ScrollPane* pane, ScrollPane.Position position)
	{
		if (position != ScrollPane.Position.Start)
		{
			if (position != ScrollPane.Position.Middle)
			{
				if (position == ScrollPane.Position.End)
				{
					int offset = (int)Module1.ScrollPaneLastRowOffset(pane);
					*(short*)((byte*)pane + 10) = (short)(*(short*)((byte*)pane + 8) - offset);
				}
			}
			else
			{
				int half = (int)((uint)Module1.ScrollPaneLastRowOffset(pane) >> 1);
				*(short*)((byte*)pane + 10) = (short)(*(short*)((byte*)pane + 8) - half);
			}
		}
		else
		{
			*(short*)((byte*)pane + 10) = *(short*)((byte*)pane + 8);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEntryListEmpty(std.ws* list)
	{
		// Empty when the first and last words are equal.
		return *(int*)list == *(int*)((byte*)list + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SymbolLocate(Symbol* symbol, TmAam.SymbolIdC* symbolId, ushort* xOffset, ushort* yOffset, TmAam.SymbolC.StateC* state)
	{
		bool result;
		// The layout mode of the symbol bar at offset 12 selects ldq for Horizontal and ldr for
		// any other mode; both get the same arguments.
		if (Module1.gnm(Module1.goc((TmAam.SymbolBarC*)((byte*)symbol + 12)), TmAam.SymbolBarC.LayoutModeC.Value.Horizontal))
		{
			result = Module1.ldq(symbol, symbolId, xOffset, yOffset, state);
		}
		else
		{
			result = Module1.ldr(symbol, symbolId, xOffset, yOffset, state);
		}
		return result;
	}

	/// <summary>
	/// Records are 16 bytes, so a 48-byte span holds 3. An index at or past the count returns the
	/// result of gms() instead of null.
	/// </summary>
	internal static unsafe TmAam.SymbolC* SymbolAt(Symbol* symbol, ushort* index)
	{
		int first = *(int*)symbol;
		ushort position = *index;
		if ((uint)position < (uint)(*(int*)((byte*)symbol + 4) - first >> 4))
		{
			return (TmAam.SymbolC*)((int)position * 16 + first);
		}
		return Module1.gms();
	}

	/// <summary>
	/// The count is cut to 16 bits.
	/// </summary>
	internal static unsafe ushort SymbolCount(Symbol* symbol)
	{
		return (ushort)(*(int*)((byte*)symbol + 4) - *(int*)symbol >> 4);
	}

	internal static unsafe TmAam.SymbolBarC.PanelC* AssignPanel(TmAam.SymbolBarC.PanelC* panel, TmAam.SymbolBarC.PanelC* other)
	{
		Module1.AssignPositions((std.sh*)panel, (std.sh*)other);
		return panel;
	}

	/// <summary>
	/// Linear scan returning the first record whose id matches, or null. The start pointer is
	/// reread on each pass, and the returned address is built from the value stored at that moment.
	/// </summary>
	internal static unsafe TmAam.SymbolC* SymbolFind(Symbol* symbol, TmAam.SymbolIdC* id)
	{
		ushort index = 0;
		int first = *(int*)symbol;
		if (0U < (uint)(*(int*)((byte*)symbol + 4) - first >> 4))
		{
			do
			{
				if (Module1.gup(Module1.gmn((TmAam.SymbolC*)((int)index * 16 + first)), id))
				{
					return (TmAam.SymbolC*)((int)index * 16 + *(int*)symbol);
				}
				index = (ushort)(index + 1);
				first = *(int*)symbol;
			}
			while ((uint)index < (uint)(*(int*)((byte*)symbol + 4) - first >> 4));
		}
		return null;
	}

	/// <summary>
	/// Points 8 bytes before last at the final element; an empty list gives an address before the
	/// storage.
	/// </summary>
	internal static unsafe Symbol.TmpSym* TmpSymBack(std.acl* list)
	{
		return (Symbol.TmpSym*)(*(int*)((byte*)list + 4) - 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TmpSymEmpty(std.acl* list)
	{
		return *(int*)list == *(int*)((byte*)list + 4);
	}

	/// <summary>
	/// Moves last back to first, freeing nothing, so the capacity stays allocated.
	/// </summary>
	internal static unsafe void TmpSymClear(std.acl* list)
	{
		*(int*)((byte*)list + 4) = *(int*)list;
	}

	/// <summary>
	/// Steps last back one 8-byte element without checking for an empty list.
	/// </summary>
	internal static unsafe void TmpSymPopBack(std.acl* list)
	{
		*(int*)((byte*)list + 4) = *(int*)((byte*)list + 4) + -8;
	}

	internal static unsafe void TmpSymPushBack(std.acl* list, Symbol.TmpSym* _Val)
	{
		Module1.leg(list, _Val);
	}

	internal static unsafe void TmpSymTidy(std.acl* list)
	{
		Module1.les(list);
	}

	internal static unsafe std.acl* TmpSymInit(std.acl* list)
	{
		*(int*)list = 0;
		*(int*)((byte*)list + 4) = 0;
		*(int*)((byte*)list + 8) = 0;
		return list;
	}

	/// <summary>
	/// Assigning a vector to itself is skipped; otherwise lgb receives the source's first and last
	/// pointers.
	/// </summary>
	internal static unsafe std.sh* AssignPositions(std.sh* positions, std.sh* _Right)
	{
		if (positions != _Right)
		{
			std.forward_iterator_tag tag = default(std.forward_iterator_tag);
			Module1.lgb(positions, *(TmAam.SymbolBarC.PositionC**)_Right, *(TmAam.SymbolBarC.PositionC**)((byte*)_Right + 4), tag);
		}
		return positions;
	}

	/// <summary>
	/// The word at offset 4 is last, one past the final element; TmpSymFirstRef returns offset 0
	/// and TmpSymEndRef offset 8.
	/// </summary>
	internal static unsafe Symbol.TmpSym** TmpSymLastRef(std.acm* storage)
	{
		return (Symbol.TmpSym**)((byte*)storage + 4);
	}

	internal static unsafe Symbol.TmpSym** TmpSymLastRefConst(std.acm* storage)
	{
		return (Symbol.TmpSym**)((byte*)storage + 4);
	}

	internal static unsafe Symbol.TmpSym** TmpSymFirstRef(std.acm* storage)
	{
		return (Symbol.TmpSym**)storage;
	}

	internal static unsafe Symbol.TmpSym** TmpSymFirstRefConst(std.acm* storage)
	{
		return (Symbol.TmpSym**)storage;
	}

	internal static unsafe std.acn* TmpSymStorageAllocator(std.acm* storage)
	{
		return (std.acn*)storage;
	}

	internal static unsafe void TmpSymStorageDestroy(std.acm* storage)
	{
	}

	internal static unsafe std.acm* TmpSymStorageInit(std.acm* storage)
	{
		*(int*)storage = 0;
		*(int*)((byte*)storage + 4) = 0;
		*(int*)((byte*)storage + 8) = 0;
		return storage;
	}

	internal static unsafe void TmpSymOrphanRange(std.acl* list, Symbol.TmpSym* first, Symbol.TmpSym* last)
	{
	}

	internal static unsafe void TmpSymDestroyRange(std.acl* list, Symbol.TmpSym* _First, Symbol.TmpSym* _Last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TmpSymHasSpare(std.acl* list)
	{
		// True when unused capacity remains, meaning the end of capacity differs from last.
		return *(int*)((byte*)list + 8) != *(int*)((byte*)list + 4);
	}

	internal static unsafe void PositionStorageInit(std.sj* storage, std.sk* _Al)
	{
	}

	internal static unsafe std.acn* TmpSymPairAllocator(std.aco* pair)
	{
		return (std.acn*)pair;
	}

	internal static unsafe Symbol.TmpSym** TmpSymEndRef(std.acm* storage)
	{
		return (Symbol.TmpSym**)((byte*)storage + 8);
	}

	internal static unsafe Symbol.TmpSym** TmpSymEndRefConst(std.acm* storage)
	{
		return (Symbol.TmpSym**)((byte*)storage + 8);
	}

	internal static unsafe std.acp* TmpSymStorageData(std.acm* storage)
	{
		return (std.acp*)storage;
	}

	internal static unsafe std.acp* TmpSymStorageDataConst(std.acm* storage)
	{
		return (std.acp*)storage;
	}

	internal static unsafe uint TmpSymCapacity(std.acl* list)
	{
		// 64 bytes between first and the end of capacity give 8 elements.
		return (uint)(*(int*)((byte*)list + 8) - *(int*)list >> 3);
	}

	internal static unsafe std.acp* TmpSymPairData(std.aco* pair)
	{
		return (std.acp*)pair;
	}

	internal static unsafe std.acp* TmpSymPairDataConst(std.aco* pair)
	{
		return (std.acp*)pair;
	}

	internal static unsafe Symbol.TmpSym* UnfancyTmpSym(Symbol.TmpSym* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyTmpSym(std.acn* allocator, Symbol.TmpSym* _Ptr)
	{
	}

	internal static unsafe Symbol.TmpSym* ForwardTmpSym(Symbol.TmpSym* _Arg)
	{
		return _Arg;
	}

	internal static unsafe Symbol.TmpSym* ForwardTmpSymArg(Symbol.TmpSym* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.sh* ForwardPositions(std.sh* _Val)
	{
		return _Val;
	}

	internal static unsafe void AssignPositionRange(std.sh* positions, TmAam.SymbolBarC.PositionC* _First, TmAam.SymbolBarC.PositionC* _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		Module1.lgb(positions, _First, _Last, tag);
	}

	internal static unsafe std.aco* InitTmpSymPair(std.aco* pair, std._Zero_then_variadic_args_t tag)
	{
		*(int*)pair = 0;
		*(int*)((byte*)pair + 4) = 0;
		*(int*)((byte*)pair + 8) = 0;
		return pair;
	}

	internal static unsafe void DestroyTmpSymRange(Symbol.TmpSym* _First, Symbol.TmpSym* _Last, std.acn* _Al)
	{
	}

	internal static unsafe void PositionAllocatorSwap(std.sk* _Left, std.sk* _Right)
	{
	}

	internal static unsafe std.acp* InitTmpSymData(std.acp* data)
	{
		*(int*)data = 0;
		*(int*)((byte*)data + 4) = 0;
		*(int*)((byte*)data + 8) = 0;
		return data;
	}

	internal static unsafe uint TmpSymGrowCapacity(std.acl* list, uint _Newsize)
	{
		// Grows by half again, unless that would pass the maximum of 536870911. Capacity 10 with a
		// request for 11 returns 15, and a request for 20 returns 20. Capacity 0 grows to 0, so
		// the request is returned.
		uint capacity = (uint)(*(int*)((byte*)list + 8) - *(int*)list >> 3);
		uint result;
		if (capacity > 536870911U - (capacity >> 1))
		{
			result = _Newsize;
		}
		else
		{
			uint geometric = capacity + (capacity >> 1);
			if (geometric >= _Newsize)
			{
				result = geometric;
			}
			else
			{
				result = _Newsize;
			}
		}
		return result;
	}

	internal static unsafe void TmpSymMoveRange(std.acl* list, Symbol.TmpSym* _First, Symbol.TmpSym* _Last, Symbol.TmpSym* _Dest)
	{
		Module1.UninitializedMoveTmpSyms(_First, _Last, _Dest, (std.acn*)list);
	}

	internal static unsafe Symbol.TmpSym* TmpSymMoveRangeResult(std.acl* list, Symbol.TmpSym* _First, Symbol.TmpSym* _Last, Symbol.TmpSym* _Dest)
	{
		return Module1.UninitializedMoveTmpSyms(_First, _Last, _Dest, (std.acn*)list);
	}

	internal static unsafe uint TmpSymMaxSize(std.acl* list)
	{
		// 536870911 is the largest count whose byte size, at 8 bytes each, still fits in 32 bits.
		return 536870911U;
	}

	internal static unsafe uint TmpSymSize(std.acl* list)
	{
		return (uint)(*(int*)((byte*)list + 4) - *(int*)list >> 3);
	}

	internal static unsafe Symbol.TmpSym* AllocateTmpSyms(std.acn* allocator, uint _Count)
	{
		// Counts above the maximum use uint.MaxValue as the byte size, because 0x20000000 × 8
		// would wrap to 0. Requests of 4096 bytes or more go to cwx, smaller ones to @new, and
		// zero yields null.
		uint byteCount = _Count << 3;
		if (536870911U < _Count)
		{
			byteCount = uint.MaxValue;
		}
		void* ptr;
		if (byteCount >= 4096U)
		{
			ptr = Module1.cwx(byteCount);
		}
		else if (byteCount != 0U)
		{
			ptr = Module1.@new(byteCount);
		}
		else
		{
			ptr = null;
		}
		return (Symbol.TmpSym*)ptr;
	}

	internal static unsafe std.acn* ForwardTmpSymAllocator(std.acn* allocator)
	{
		return allocator;
	}

	internal static unsafe uint TmpSymAllocatorMaxSize(std.acn* allocator)
	{
		return 536870911U;
	}

	internal static unsafe std.acn* TmpSymStorageAllocatorConst(std.acm* storage)
	{
		return (std.acn*)storage;
	}

	internal static unsafe void TmpSymMoveRangeTagged(std.acl* list, Symbol.TmpSym* _First, Symbol.TmpSym* _Last, Symbol.TmpSym* _Dest, std.cg category)
	{
		Module1.UninitializedMoveTmpSyms(_First, _Last, _Dest, (std.acn*)list);
	}

	internal static unsafe std.acn* TmpSymPairAllocatorConst(std.aco* pair)
	{
		return (std.acn*)pair;
	}

	internal static unsafe void VerifyPositionRange(TmAam.SymbolBarC.PositionC** _First, TmAam.SymbolBarC.PositionC** _Last)
	{
	}

	internal static unsafe void DestroyTmpSymRangeTagged(Symbol.TmpSym* first, Symbol.TmpSym* last, std.acn* allocator, std.cg category)
	{
	}

	internal static unsafe void PositionAllocatorSwap(std.sk* left, std.sk* right, std.gs tag)
	{
	}

	/// <summary>
	/// Delegates to lgp with a general pointer tag; the unused-parameter marker and allocator ride
	/// along.
	/// </summary>
	internal static unsafe Symbol.TmpSym* UninitializedMoveTmpSyms(Symbol.TmpSym* _First, Symbol.TmpSym* _Last, Symbol.TmpSym* _Dest, std.acn* _Al)
	{
		std._Unused_parameter unused = default(std._Unused_parameter);
		std._General_ptr_iterator_tag tag = default(std._General_ptr_iterator_tag);
		return Module1.lgp(_First, _Last, _Dest, _Al, tag, unused);
	}

	internal static unsafe int TmpSymRefDistance(Symbol.TmpSym** _First, Symbol.TmpSym** _Last)
	{
		// Byte gap between the two stored pointers divided by the 8-byte element size.
		return *(int*)_Last - *(int*)_First >> 3;
	}

	/// <summary>
	/// Resets all three pointers first, so a zero capacity leaves an empty vector and returns
	/// false. Capacities above 268435455, the most 16-byte positions whose size fits in 32 bits,
	/// call gqs before allocating. Capacity 4 sets first and last to the block and end 64 bytes
	/// past it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PositionBuy(std.sh* positions, uint _Newcapacity)
	{
		*(int*)positions = 0;
		*(int*)((byte*)positions + 4) = 0;
		*(int*)((byte*)positions + 8) = 0;
		if (_Newcapacity == 0U)
		{
			return false;
		}
		if (_Newcapacity > 268435455U)
		{
			Module1.gqs();
		}
		TmAam.SymbolBarC.PositionC* ptr = Module1.gqy((std.sk*)positions, _Newcapacity);
		*(TmAam.SymbolBarC.PositionC**)positions = ptr;
		*(TmAam.SymbolBarC.PositionC**)((byte*)positions + 4) = ptr;
		*(TmAam.SymbolBarC.PositionC**)((byte*)positions + 8) = (TmAam.SymbolBarC.PositionC*)((byte*)ptr + _Newcapacity * 16);
		return true;
	}

	internal static unsafe void VerifyPositionRangeTagged(TmAam.SymbolBarC.PositionC** first, TmAam.SymbolBarC.PositionC** last, std.gs tag)
	{
	}

	internal static unsafe int PositionDistance(TmAam.SymbolBarC.PositionC* _First, TmAam.SymbolBarC.PositionC* _Last)
	{
		// Byte gap divided by the 16-byte position size.
		return (int)(((byte*)_Last - (byte*)_First) >> 4);
	}

	internal static unsafe TmAam.SymbolBarC.PositionC* PositionCopyRange(std.sh* positions, TmAam.SymbolBarC.PositionC* _First, TmAam.SymbolBarC.PositionC* _Last, TmAam.SymbolBarC.PositionC* _Dest)
	{
		return Module1.lgv(_First, _Last, _Dest, (std.sk*)positions);
	}

	internal static unsafe TmAam.SymbolBarC.PositionC* PositionAdvance(TmAam.SymbolBarC.PositionC* _First, int _Off)
	{
		// Advances by _Off whole 16-byte positions.
		return (TmAam.SymbolBarC.PositionC*)((byte*)_First + _Off * 16);
	}

	internal static unsafe TmAam.SymbolBarC.PositionC* PositionCopy(TmAam.SymbolBarC.PositionC* _First, TmAam.SymbolBarC.PositionC* _Last, TmAam.SymbolBarC.PositionC* _Dest)
	{
		TmAam.SymbolBarC.PositionC* result = _Dest;
		if (_First != _Last)
		{
			// result + offset equals _First, so the second ushort is read from the source: with
			// _First 0x200 and _Dest 0x100, offset 0x100 makes result + 0x102 read 0x202.
			int offset = (int)((byte*)_First - (byte*)_Dest);
			for (;;)
			{
				*(ushort*)result = *(ushort*)_First;
				*(ushort*)((byte*)result + 2) = *(ushort*)((byte*)result + offset + 2);
				// The sub-list at offset 4 is assigned through AssignSubList, which skips
				// self-assignment.
				Module1.AssignSubList((std.si*)((byte*)result + 4), (std.si*)((byte*)_First + 4));
				result = (TmAam.SymbolBarC.PositionC*)((byte*)result + 16);
				_First = (TmAam.SymbolBarC.PositionC*)((byte*)_First + 16);
				if (_First == _Last)
				{
					break;
				}
			}
		}
		return result;
	}

	internal static unsafe Symbol.TmpSym* UnwrapTmpSym(Symbol.TmpSym* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe int TmpSymIteratorDistance(Symbol.TmpSym** _First, Symbol.TmpSym** _Last, std.random_access_iterator_tag tag)
	{
		return *(int*)_Last - *(int*)_First >> 3;
	}

	internal static unsafe Symbol.TmpSym* RewrapTmpSym(Symbol.TmpSym* _Src, int offset)
	{
		return _Src;
	}

	internal static unsafe std._Trivially_copyable_ptr_iterator_tag* InitTmpSymCopyTag(std._Trivially_copyable_ptr_iterator_tag* tag, Symbol.TmpSym** first, Symbol.TmpSym** last)
	{
		return tag;
	}

	internal static unsafe void SeekTmpSym(Symbol.TmpSym** _It, Symbol.TmpSym* _UIt)
	{
		*_It = _UIt;
	}

	internal static unsafe Symbol.TmpSym* ReleaseTmpSymBackout(std.acr* backout)
	{
		Symbol.TmpSym* ptr = *(Symbol.TmpSym**)((byte*)backout + 4);
		*(Symbol.TmpSym**)backout = ptr;
		return ptr;
	}

	internal static unsafe void DestroyTmpSymBackout(std.acr* backout)
	{
	}

	internal static unsafe std.acr* InitTmpSymBackout(std.acr* backout, Symbol.TmpSym* _Dest, std.acn* _Al_)
	{
		*(Symbol.TmpSym**)backout = _Dest;
		*(Symbol.TmpSym**)((byte*)backout + 4) = _Dest;
		*(std.acn**)((byte*)backout + 8) = _Al_;
		return backout;
	}

	internal static unsafe int PositionIteratorDistance(TmAam.SymbolBarC.PositionC* _First, TmAam.SymbolBarC.PositionC* _Last, std.random_access_iterator_tag tag)
	{
		return (int)(((byte*)_Last - (byte*)_First) >> 4);
	}

	internal static unsafe void AdvancePositionIterator(TmAam.SymbolBarC.PositionC** _Where, int _Off)
	{
		*_Where = (TmAam.SymbolBarC.PositionC*)((byte*)*_Where + _Off * 16);
	}

	internal static unsafe TmAam.SymbolBarC.PositionC* PositionCopyTagged(TmAam.SymbolBarC.PositionC* _First, TmAam.SymbolBarC.PositionC* _Last, TmAam.SymbolBarC.PositionC* _Dest, std._General_ptr_iterator_tag tag)
	{
		if (_First != _Last)
		{
			do
			{
				*(ushort*)_Dest = *(ushort*)_First;
				// next − 2 is _First + 2, so the second ushort comes from the source position.
				TmAam.SymbolBarC.PositionC* next = (TmAam.SymbolBarC.PositionC*)((byte*)_First + 4);
				*(ushort*)((byte*)_Dest + 2) = *(ushort*)((byte*)next - 2);
				Module1.AssignSubList((std.si*)((byte*)_Dest + 4), (std.si*)next);
				_Dest = (TmAam.SymbolBarC.PositionC*)((byte*)_Dest + 16);
				_First = (TmAam.SymbolBarC.PositionC*)((byte*)_First + 16);
			}
			while (_First != _Last);
		}
		return _Dest;
	}

	/// <summary>
	/// Copies both ushorts, then assigns the sub-list at offset 4, and returns the destination.
	/// </summary>
	internal static unsafe TmAam.SymbolBarC.PositionC* CopyPosition(TmAam.SymbolBarC.PositionC* position, TmAam.SymbolBarC.PositionC* other)
	{
		*(ushort*)position = *(ushort*)other;
		*(ushort*)((byte*)position + 2) = *(ushort*)((byte*)other + 2);
		Module1.AssignSubList((std.si*)((byte*)position + 4), (std.si*)((byte*)other + 4));
		return position;
	}

	/// <summary>
	/// Self-assignment is skipped; otherwise lhk receives the source's first and last words.
	/// </summary>
	internal static unsafe std.si* AssignSubList(std.si* list, std.si* _Right)
	{
		if (list != _Right)
		{
			std.forward_iterator_tag tag = default(std.forward_iterator_tag);
			Module1.lhk(list, *(int*)_Right, *(int*)((byte*)_Right + 4), tag);
		}
		return list;
	}

	internal static unsafe void InitSubListStorage(std.sl* storage, std.sm* _Al)
	{
	}

	/// <summary>
	/// Same 16-byte step as AdvancePositionIterator; the random-access tag does not change the
	/// result.
	/// </summary>
	internal static unsafe void AdvancePositionIteratorTagged(TmAam.SymbolBarC.PositionC** _Where, int _Off, std.random_access_iterator_tag tag)
	{
		*_Where = (TmAam.SymbolBarC.PositionC*)((byte*)*_Where + _Off * 16);
	}

	internal static unsafe std.si* ForwardSubList(std.si* _Val)
	{
		return _Val;
	}
}
