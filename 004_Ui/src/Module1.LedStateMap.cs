/*
 * Raw-pointer helpers that work at fixed byte offsets, reading and writing pointers as 32-bit
 * ints. They set up, copy and tear down layout lines and symbols, map an LED sequence to a
 * sequence state, and run a binary tree of entries keyed by one unsigned byte with a
 * Leds.LedSequenceState beside it, each in a 24-byte node whose value starts at offset 16. Lookups
 * go through FindLowerBound, inserts build a node with krr and pass its value address to krs, and
 * teardown uses EraseSubtree and FreeNode. The rest reads selection, mode and page fields of list
 * and menu panes, and keeps arrays of 36-byte actions, 24-byte lines and 4-byte field pointers as
 * begin, used-end and capacity-end addresses at offsets 0, 4 and 8.
 */
using System;

internal partial class Module1 {
    /// <summary>
    /// Like the other Forward helpers below, this returns its argument unchanged, so callers can
    /// pass a pointer through without any copy or conversion.
    /// </summary>
    internal static unsafe std.abg* ForwardAbg(std.abg* _Arg) {
        return _Arg;
    }
    internal static unsafe Key** ForwardKey(Key** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Zeroes the int at offset 0, the shorts at 4 and 6 and the int at 8; the byte at offset 12,
    /// which CopyLayoutLine copies, is not written here.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* InitLayoutLine(LayoutUtil.LayoutLine* self) {
        *(int*)self = 0;
        *(short*)((nint)self + 4) = 0;
        *(short*)((nint)self + 6) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// cxa copies the leading HeapStr part of ll into self, and the flag byte at offset 12 is then
    /// copied by hand, since that byte is not part of what is passed to cxa.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutLine* CopyLayoutLine(LayoutUtil.LayoutLine* self, LayoutUtil.LayoutLine* ll) {
        cxa((HeapStr*)self, (HeapStr*)ll);
        *(byte*)((nint)self + 12) = *(byte*)((nint)ll + 12);
        return self;
    }
    /// <summary>
    /// Only the HeapStr part is released through cwz; the remaining fields hold plain values with
    /// nothing to free.
    /// </summary>
    internal static unsafe void DestroyLayoutLine(LayoutUtil.LayoutLine* self) {
        cwz((HeapStr*)self);
    }
    /// <summary>
    /// The layout is the id as an int at offset 0, then the x position at byte 4 and the x size at
    /// byte 5, so both byte fields are limited to 0..255.
    /// </summary>
    internal static unsafe LayoutUtil.LayoutSymbol* InitLayoutSymbol(LayoutUtil.LayoutSymbol* self, uint symbolId, byte xPosition, byte xSize) {
        *(int*)self = (int)symbolId;
        *(byte*)((nint)self + 4) = xPosition;
        *(byte*)((nint)self + 5) = xSize;
        return self;
    }
    internal static unsafe void DestroyLayoutSymbol(LayoutUtil.LayoutSymbol* self) {
    }
    /// <summary>
    /// The separation char and both strings are passed on to kpe, along with the fixed values 65535
    /// and font type 0, so callers cannot choose either of those.
    /// </summary>
    internal static unsafe void SplitLayoutText(String* sourceTxt, sbyte separationChar, String* destTxt) {
        kpe(sourceTxt, separationChar, 65535, (LayoutUtil.FontTypeEnu)0, destTxt);
    }
    /// <summary>
    /// The cast keeps the numeric value, so Leds.LedSequenceState and LedListener.LedState must use
    /// the same numbering for the state to arrive unchanged.
    /// </summary>
    internal static unsafe void SetLedState(TmAam.LedIdC* ledId, Leds.LedSequenceState state) {
        ljm(lin(), ledId, (LedListener.LedState)state);
    }
    /// <summary>
    /// Maps a sequence to a state using fyq(seq) and the first entry fyr(seq, 0). For example, fyq
    /// = 0 gives state 1; fyq = 1 with that entry matching color 0 or 1 gives state 0; fyq = 1 with
    /// any other color stays at 1; fyq = 3 gives state 2.
    /// </summary>
    internal static unsafe Leds.LedSequenceState GetLedSequenceState(TmAam.LedSequenceC* seq) {
        // State 1 is the default, which is also the result when fyq reports 0 or when a single
        // entry matches neither color.
        Leds.LedSequenceState result = (Leds.LedSequenceState)1;
        if (fyq(seq) >= 1u) {
            if (fyq(seq) == 1) {
                // Only entry 0 is examined, and this branch is taken only when fyq reports exactly
                // 1.
                if (fyd(fyr(seq, 0), (TmAam.LedSequenceC.CycleC.Color)1) || fyd(fyr(seq, 0), (TmAam.LedSequenceC.CycleC.Color)0)) {
                    result = (Leds.LedSequenceState)0;
                }
            } else {
                result = (Leds.LedSequenceState)2;
            }
        }
        return result;
    }
    /// <summary>
    /// True when the ints at offset 0 of the two operands differ, meaning they hold different node
    /// addresses; this is the negation of IteratorEqual.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.cf* self, std.cf* _Right) {
        return (byte)((byte)(*(int*)self == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// The int at offset 0 holds a node address, and the value sits 16 bytes into that node, the
    /// same offset NodeKey, EmplaceLedPair and FindLowerBound use.
    /// </summary>
    internal static unsafe std.eb* IteratorArrow(std.cf* self) {
        return (std.eb*)(*(int*)self + 16);
    }
    /// <summary>
    /// Copies the int at offset 0 of self into result, so the returned position is that stored
    /// address; the overload below does the same for the other iterator type.
    /// </summary>
    internal static unsafe std.cf* TreeEnd(std.co* self, std.cf* result) {
        *(int*)result = *(int*)self;
        return result;
    }
    internal static unsafe std.dk* TreeEnd(std.co* self, std.dk* result) {
        *(int*)result = *(int*)self;
        return result;
    }
    internal static unsafe std.eb* ForwardValue(std.eb* _Val) {
        return _Val;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEqual(std.cf* self, std.cf* _Right) {
        return (byte)(*(int*)self == *(int*)_Right ? 1 : 0) != 0;
    }
    internal static unsafe std.eb* IteratorDereference(std.cf* self) {
        return (std.eb*)(*(int*)self + 16);
    }
    /// <summary>
    /// Only the node address is kept; _Plist is accepted but never stored, so iterators built here
    /// carry no link back to their container.
    /// </summary>
    internal static unsafe std.cf* InitIterator(std.cf* self, std.dj* _Pnode, std.di* _Plist) {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe std.dk* InitConstIterator(std.dk* self, std.dj* _Pnode, std.di* _Plist) {
        *(int*)self = (int)_Pnode;
        return self;
    }
    /// <summary>
    /// Indexes off the address stored at offset 0 of self: offset 8 here, 0 for LeftmostNode and 4
    /// for RootNode. FindLowerBound reads the same offset 4 as the root.
    /// </summary>
    internal static unsafe std.dj** RightmostNode(std.di* self) {
        return (std.dj**)(*(int*)self + 8);
    }
    internal static unsafe std.dj** LeftmostNode(std.di* self) {
        return (std.dj**)(*(int*)self);
    }
    internal static unsafe std.dj** RootNode(std.di* self) {
        return (std.dj**)(*(int*)self + 4);
    }
    internal static unsafe std.di* GetTreeData(std.cz* self) {
        return (std.di*)self;
    }
    internal static unsafe std.di* GetTreeDataConst(std.cz* self) {
        return (std.di*)self;
    }
    internal static unsafe std.da* GetTreeCompare(std.cz* self) {
        return (std.da*)self;
    }
    internal static unsafe std.da* GetTreeCompareConst(std.cz* self) {
        return (std.da*)self;
    }
    /// <summary>
    /// A node's key is the first byte of its value at offset 16, which matches ValueKey returning
    /// the start of the value.
    /// </summary>
    internal static unsafe byte* NodeKey(std.co* self, std.dj* _Pnode) {
        return (byte*)((nint)_Pnode + 16);
    }
    /// <summary>
    /// Frees a subtree by recursing into the right child at offset 8 and looping down the left
    /// child at offset 0, so stack depth grows with the right-hand spine. A nonzero byte at offset
    /// 13 marks the sentinel where the walk stops, so passing the sentinel frees nothing.
    /// </summary>
    internal static unsafe void EraseSubtree(std.co* self, std.dj* _Rootnode) {
        std.dj* node = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0) {
            do {
                EraseSubtree(self, (std.dj*)(*(int*)((nint)node + 8)));
                // The left child has to be read before FreeNode releases the current node, because
                // its memory is no longer valid afterward.
                node = (std.dj*)(*(int*)node);
                FreeNode((std.dx*)self, _Rootnode);
                _Rootnode = node;
            } while (*(sbyte*)((nint)node + 13) == 0);
        }
    }
    /// <summary>
    /// The node address from FindLowerBound is written into result's first int, giving a position
    /// in the same form InitIterator produces.
    /// </summary>
    internal static unsafe std.cf* LowerBound(std.co* self, std.cf* result, byte* _Keyval) {
        *(int*)result = (int)FindLowerBound(self, _Keyval);
        return result;
    }
    internal static unsafe std.dk* LowerBound(std.co* self, std.dk* result, byte* _Keyval) {
        *(int*)result = (int)FindLowerBound(self, _Keyval);
        return result;
    }
    /// <summary>
    /// Keys compare as unsigned bytes, so 200 orders after 5; TreeKeyLess and FindLowerBound use
    /// the same rule, and the three must agree or lookups will miss entries that were inserted.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool KeyLess(std.da* self, byte* _Left, byte* _Right) {
        return (byte)((uint)(*_Left) < (uint)(*_Right) ? 1 : 0) != 0;
    }
    internal static unsafe std.dw* GetTreeBase(std.dv* self) {
        return (std.dw*)self;
    }
    internal static unsafe std.dw* GetTreeBaseConst(std.dv* self) {
        return (std.dw*)self;
    }
    internal static unsafe std.da* GetTreeBaseCompare(std.dv* self) {
        return (std.da*)self;
    }
    internal static unsafe std.da* GetTreeBaseCompareConst(std.dv* self) {
        return (std.da*)self;
    }
    internal static unsafe std.di* GetTreeBaseData(std.dw* self) {
        return (std.di*)self;
    }
    internal static unsafe std.di* GetTreeBaseDataConst(std.dw* self) {
        return (std.di*)self;
    }
    internal static unsafe std.ea* InitIteratorBase(std.ea* self, std.dj* _Pnode, std.di* _Plist) {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe std.dx* GetTreeAllocator(std.cz* self) {
        return (std.dx*)self;
    }
    internal static unsafe byte* ValueKey(std.co* self, std.eb* _Val) {
        return (byte*)_Val;
    }
    internal static unsafe std.dx* GetTreeBaseAllocator(std.dw* self) {
        return (std.dx*)self;
    }
    internal static unsafe std.cf* IteratorAdvance(std.cf* self) {
        kqp((std.ea*)self);
        return self;
    }
    internal static unsafe std.dk* EraseAt(std.co* self, std.dk* result, std.dk _Where) {
        std.cf where = _Where;
        kqm(self, result, where);
        return result;
    }
    /// <summary>
    /// The byte key goes to offset 0 and the 4-byte state to offset 4, an 8-byte value that fits at
    /// offset 16 of a 24-byte node; InitLedPairCopy builds the same layout.
    /// </summary>
    internal static unsafe std.abw* InitLedPair(std.abw* self, byte* _Val1, Leds.LedSequenceState* _Val2) {
        *(byte*)self = *_Val1;
        *(int*)((nint)self + 4) = *(int*)_Val2;
        return self;
    }
    /// <summary>
    /// krr builds a node from the pair, and krs receives that node together with its value address
    /// at offset 16 and the flag false; result receives whatever krs fills in.
    /// </summary>
    internal static unsafe std.abx* EmplaceLedPair(std.ci* self, std.abx* result, std.abw* _Val) {
        std.dj* node = krr((std.cz*)self, _Val);
        krs((std.co*)self, result, false, (std.eb*)((nint)node + 16), node);
        return result;
    }
    internal static unsafe std.di* ForwardTreeData(std.di* _Val) {
        return _Val;
    }
    internal static unsafe std.di* ForwardTreeDataAlt(std.di* _Val) {
        return _Val;
    }
    internal static unsafe std.eb* ForwardValueArg(std.eb* _Val) {
        return _Val;
    }
    internal static unsafe std.eb* ForwardValueRef(std.eb* _Val) {
        return _Val;
    }
    internal static unsafe void DestroyValue(std.dx* allocator, std.eb* _Ptr) {
    }
    /// <summary>
    /// Every node is released as a 24-byte block, matching the node layout: links at 0, 4 and 8,
    /// the sentinel byte at 13, and the 8-byte value at 16.
    /// </summary>
    internal static unsafe void FreeNode(std.dx* _Al, std.dj* _Ptr) {
        delete((void*)_Ptr, 24u);
    }
    /// <summary>
    /// Returns the first node whose key is not below *_Keyval, or the header when no such node
    /// exists. For example, with keys 3, 5 and 8, key 5 gives the 5 node, key 6 gives the 8 node,
    /// and key 9 gives the header.
    /// </summary>
    internal static unsafe std.dj* FindLowerBound(std.co* self, byte* _Keyval) {
        std.dj* node;
        // The header address stored at offset 0 of self is the result when the search finds
        // nothing, which stands for the end position.
        std.dj* bound = (std.dj*)(*(int*)self);
        node = (std.dj*)(*(int*)((nint)bound + 4));
        // A nonzero byte at offset 13 of the root means the tree is empty, and the header is
        // returned unchanged.
        if (*(sbyte*)((nint)node + 13) == 0) {
            byte key = *_Keyval;
            do {
                // When the node key is smaller, every key on its left is smaller too, so the
                // search moves right through offset 8.
                if ((byte)((uint)(*(byte*)((nint)node + 16)) < (uint)key ? 1 : 0) != 0) {
                    node = (std.dj*)(*(int*)((nint)node + 8));
                } else {
                    // This node qualifies as a candidate, so the search remembers it and keeps
                    // looking left through offset 0 for a smaller qualifying key.
                    bound = node;
                    node = (std.dj*)(*(int*)node);
                }
            } while (*(sbyte*)((nint)node + 13) == 0);
        }
        return bound;
    }
    internal static unsafe byte* ValueToKey(std.eb* _Val) {
        return (byte*)_Val;
    }
    internal static unsafe std.dj** ForwardNodePointer(std.dj** _Val) {
        return _Val;
    }
    /// <summary>
    /// Only the 32-bit address is copied, and the allocator argument is ignored.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.dx* allocator, std.dj** _Ptr, std.dj** source) {
        *(int*)_Ptr = *(int*)source;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TreeKeyLess(std.co* self, byte* _Left, byte* _Right) {
        return (byte)((uint)(*_Left) < (uint)(*_Right) ? 1 : 0) != 0;
    }
    internal static unsafe Leds.LedSequenceState* ForwardLedState(Leds.LedSequenceState* _Arg) {
        return _Arg;
    }
    internal static unsafe std.abw* InitLedPairCopy(std.abw* self, byte* _Val1, Leds.LedSequenceState* _Val2) {
        *(byte*)self = *_Val1;
        *(int*)((nint)self + 4) = *(int*)_Val2;
        return self;
    }
    internal static unsafe std.abw* ForwardPair(std.abw* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Works the same way as EmplaceLedPair, but takes the tree pointer directly instead of casting
    /// from the outer container type.
    /// </summary>
    internal static unsafe std.abx* EmplaceInTree(std.co* self, std.abx* result, std.abw* pair) {
        std.dj* node = krr((std.cz*)self, pair);
        krs(self, result, false, (std.eb*)((nint)node + 16), node);
        return result;
    }
    internal static unsafe void DestroyNodePointer(std.dx* allocator, std.dj** _Ptr) {
    }
    internal static unsafe std.dj** ForwardNodePointerRef(std.dj** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Steps through kry on the node address at offset 0; IteratorRetreat below uses the same call
    /// for the other iterator type.
    /// </summary>
    internal static unsafe std.dk* ConstIteratorRetreat(std.dk* self) {
        kry((std.ea*)self);
        return self;
    }
    internal static unsafe void FreeTreeNode(std.cz* self, std.dj* _Pnode) {
        FreeNode((std.dx*)self, _Pnode);
    }
    internal static unsafe void FreeNewNode(std.co* self, std.dj* _Newnode) {
        FreeNode((std.dx*)self, _Newnode);
    }
    internal static unsafe std.cf* IteratorRetreat(std.cf* self) {
        kry((std.ea*)self);
        return self;
    }
    /// <summary>
    /// Copies the key byte and the 4-byte state field by field, so bytes 1 to 3 of the destination
    /// keep whatever they held; AssignValue copies in the same way.
    /// </summary>
    internal static unsafe void ConstructValue(std.dx* allocator, std.eb* _Ptr, std.abw* source) {
        *(byte*)_Ptr = *(byte*)source;
        *(int*)((nint)_Ptr + 4) = *(int*)((nint)source + 4);
    }
    internal static unsafe std.eb* ForwardValueMove(std.eb* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// This fixed element limit is returned regardless of the tree's contents; NodeAllocatorMaxSize
    /// returns the same number.
    /// </summary>
    internal static unsafe uint TreeMaxSize(std.co* self) {
        return 178956970u;
    }
    internal static unsafe uint NodeAllocatorMaxSize(std.dx* allocator) {
        return 178956970u;
    }
    internal static unsafe std.dx* GetTreeAllocatorConst(std.cz* self) {
        return (std.dx*)self;
    }
    internal static unsafe std.dx* GetTreeBaseAllocatorConst(std.dw* self) {
        return (std.dx*)self;
    }
    internal static unsafe std.eb* AssignValue(std.eb* self, std.abw* _Right) {
        *(byte*)self = *(byte*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        return self;
    }
    /// <summary>
    /// Returns _Node unchanged; self and value are not used.
    /// </summary>
    internal static unsafe std.dj* ReturnNode(std.co* self, std.dj* _Node, std.eb* value) {
        return _Node;
    }
    internal static unsafe std.dk* ForwardConstIterator(std.dk* _Arg) {
        return _Arg;
    }
    internal static unsafe std.dk* ForwardConstIteratorRef(std.dk* _Arg) {
        return _Arg;
    }
    internal static unsafe Leds.LedSequenceState* ForwardLedStateRef(Leds.LedSequenceState* _Arg) {
        return _Arg;
    }
    internal static unsafe void UpdateLinePopup(LinePopupScrollPane* self) {
        ksq(self);
    }
    /// <summary>
    /// self is ignored, and the result is always the static field bjl.
    /// </summary>
    internal static unsafe sbyte GetDisplayDefault(DisplaySpec* self) {
        return bjl;
    }
    /// <summary>
    /// Refreshes the selection first, then calls ktf with the short at offset 10, the lcv result
    /// and the selected index at offset 8, so ktf sees the selection as just updated.
    /// </summary>
    internal static unsafe void RefreshList(ListScrollPane* self) {
        UpdateListSelection(self);
        ktf(self, (ushort)(*(short*)((nint)self + 10)), (ushort)lcv((ScrollPane*)self), (ushort)(*(short*)((nint)self + 8)));
    }
    /// <summary>
    /// The selected index is a signed short at offset 8, and the item count is the ushort at offset
    /// 16. A negative index calls iig with 0 on the handle at offset 4. An index at or past the
    /// count, for example 7 of 5, does nothing at all.
    /// </summary>
    internal static unsafe void UpdateListSelection(ListScrollPane* self) {
        short selected = *(short*)((nint)self + 8);
        if (selected < 0) {
            iig(*(int*)((nint)self + 4), 0);
        } else if (selected < *(ushort*)((nint)self + 16)) {
            // In mode 1, the value at offset 20, ktk runs only when the index differs from what
            // iic reports for the handle; it runs before iie applies the new index.
            if (*(int*)((nint)self + 20) == 1 && *(short*)((nint)self + 8) != iic(*(int*)((nint)self + 4))) {
                ktk(self);
            }
            iie(*(int*)((nint)self + 4), (ushort)(*(short*)((nint)self + 8)));
        }
    }
    /// <summary>
    /// Mode 0 runs ktl and mode 1 runs ktk, while any other mode value does nothing.
    /// </summary>
    internal static unsafe void ApplyListMode(ListScrollPane* self) {
        if (*(int*)((nint)self + 20) == 0) {
            ktl(self);
        }
        // The mode is read again after ktl, so if ktl leaves the mode at 1, ktk runs as well.
        if (*(int*)((nint)self + 20) == 1) {
            ktk(self);
        }
    }
    /// <summary>
    /// Only the field and the size reach kbj; self and pass are ignored.
    /// </summary>
    internal static unsafe void RemoveFieldText(ListScrollPane* self, Field* @field, byte pass, ushort sizeToRemove) {
        kbj(@field, sizeToRemove);
    }
    /// <summary>
    /// Each of the two scroll directions toggles one action: kbu decides whether kli or klj is
    /// applied to code 3 with id 212, and kbv does the same for code 4 with id 213. Both calls
    /// target ihl of the int at offset 4.
    /// </summary>
    internal static unsafe void UpdateScrollKeys(ListScrollPane1Line* self) {
        ListScrollPane1Line* owner;
        ListScrollPane1Line* scrolling = (ListScrollPane1Line*)((nint)self + 20);
        if (kbu((HorizontalScrolling*)scrolling)) {
            owner = (ListScrollPane1Line*)((nint)self + 4);
            kli(lit(lin()), ihl(*(int*)owner), (Action.CodeEnu)3, (ushort)212);
        } else {
            // owner is set in both branches because the second pair of calls relies on it as well.
            owner = (ListScrollPane1Line*)((nint)self + 4);
            klj(lit(lin()), ihl(*(int*)owner), (Action.CodeEnu)3, (ushort)212);
        }
        if (kbv((HorizontalScrolling*)scrolling)) {
            kli(lit(lin()), ihl(*(int*)owner), (Action.CodeEnu)4, (ushort)213);
        } else {
            klj(lit(lin()), ihl(*(int*)owner), (Action.CodeEnu)4, (ushort)213);
        }
    }
    /// <summary>
    /// Same as UpdateListSelection but with no mode check, so iie always receives an in-range
    /// index, and an index at or past the count at offset 16 is ignored.
    /// </summary>
    internal static unsafe void UpdateLineSelection(ListScrollPane1Line* self) {
        short selected = *(short*)((nint)self + 8);
        if (selected < 0) {
            iig(*(int*)((nint)self + 4), 0);
        } else if (selected < *(ushort*)((nint)self + 16)) {
            iie(*(int*)((nint)self + 4), (ushort)selected);
        }
    }
    /// <summary>
    /// On the first call a 1-byte block is allocated into the static bnz, and every later call
    /// returns that pointer for as long as bnz stays non-null.
    /// </summary>
    internal static unsafe Logger* GetLoggerInstance() {
        if (bnz == null) {
            bnz = (Logger*)@new(1u);
        }
        return bnz;
    }
    internal static unsafe void LogDebug(Logger* self, sbyte* message) {
    }
    /// <summary>
    /// The value returned by cxp is discarded, so nothing is passed on from this overload; the
    /// sbyte overload above has an empty body.
    /// </summary>
    internal static unsafe void LogDebug(Logger* self, String* message) {
        cxp(message);
    }
    internal static unsafe void LogError(Logger* self, String* message) {
        kuh(self, cxp(message));
    }
    internal static unsafe Logger* AsLogger(Logger* self) {
        return self;
    }
    internal static unsafe void ReleaseLogger(Logger* self) {
    }
    internal static unsafe ushort GetMenuId(Menu* self) {
        return *(ushort*)self;
    }
    /// <summary>
    /// kus fills s first; the title stored at offset 4 of self is used only when the ushort at
    /// offset 4 of s is zero afterward.
    /// </summary>
    internal static unsafe void GetMenuText(Menu* self, String* s) {
        kus(self, s);
        if ((byte)(*(ushort*)((nint)s + 4) == 0 ? 1 : 0) != 0) {
            String* title = (String*)((nint)self + 4);
            // The address check stops cyc from copying a string onto itself when the caller passed
            // the menu's own title as s.
            if ((nint)title != (nint)s) {
                cyc(s, title);
            }
        }
    }
    internal static unsafe std.aap* GetMenuActions(Menu* self) {
        return (std.aap*)((nint)self + 16);
    }
    /// <summary>
    /// Returns 0 or 1. It is 1 only when the action array at offset 16 is not empty, its first
    /// 36-byte element has code 5 from hzb, and hze holds for that element. For example, a first
    /// action with a different code gives 0.
    /// </summary>
    internal static unsafe uint GetBackActionCount(Menu* self) {
        Menu* actions;
        uint count = 0u;
        actions = (Menu*)((nint)self + 16);
        std.aap* vector = (std.aap*)actions;
        // The element count is (used end - begin) / 36; checking it first keeps hzb from reading
        // an empty array.
        if ((uint)((*(int*)((nint)vector + 4) - *(int*)vector) / 36) > 0u && hzb(*(int*)actions) == (Action.CodeEnu)5) {
            uint value;
            if (!hze(*(int*)actions)) {
                value = count;
            } else {
                value = 1u;
            }
            count = value;
        }
        return count;
    }
    /// <summary>
    /// At least one element is required: hyw runs on the last 36-byte element, then the used end
    /// moves back by 36. On an empty array the used end would move below the begin address.
    /// </summary>
    internal static unsafe void PopBackAction(std.aap* self) {
        hyw(*(int*)((nint)self + 4) - 36);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + -36;
    }
    internal static unsafe void PushBackAction(std.aap* self, Action* _Val) {
        EmplaceBackAction(self, _Val);
    }
    /// <summary>
    /// When the used end at offset 4 equals the capacity end at offset 8, kvb receives the array,
    /// the end address and the action. Otherwise hyu builds the action in place at the end, and the
    /// end is moved forward 36 bytes.
    /// </summary>
    internal static unsafe void EmplaceBackAction(std.aap* self, Action* action) {
        uint last = (uint)(*(int*)((nint)self + 4));
        int hasRoom;
        if (*(int*)((nint)self + 8) == (int)last) {
            hasRoom = 0;
        } else {
            hasRoom = 1;
        }
        if ((byte)hasRoom != 0) {
            hyu(last, action);
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 36;
        } else {
            kvb(self, last, action);
        }
    }
    /// <summary>
    /// The capacity check is left out, so the caller must already know there is room; without it
    /// the write goes past the capacity end.
    /// </summary>
    internal static unsafe void EmplaceBackActionUnchecked(std.aap* self, Action* action) {
        hyu(*(int*)((nint)self + 4), action);
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 36;
    }
    internal static unsafe Action* ForwardAction(Action* _Arg) {
        return _Arg;
    }
    internal static unsafe void ConstructAction(std.aaw* allocator, Action* _Ptr, Action* source) {
        hyu(_Ptr, source);
    }
    internal static unsafe Menu.Type GetMenuType(Menu* self) {
        return (Menu.Type)(*(int*)((nint)self + 28));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsMenuFlagSet(Menu* self) {
        return *(byte*)((nint)self + 32) != 0;
    }
    internal static unsafe void DestroyMenuPane(MenuPane* self) {
    }
    /// <summary>
    /// Stores the display at offset 0, zeroes the byte at 4 and stores forPopup at 5. ClearMenuPane
    /// later zeroes only the display field.
    /// </summary>
    internal static unsafe MenuPane* InitMenuPane(MenuPane* self, Display* disp, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool forPopup) {
        *(bool*)((nint)self + 5) = forPopup;
        *(int*)self = (int)disp;
        *(sbyte*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Calls kvp and then kvq; UpdateMenuPane runs the same two calls in the same order.
    /// </summary>
    internal static unsafe void RefreshMenuPane(MenuPane* self) {
        kvp(self);
        kvq(self);
    }
    internal static unsafe void ClearMenuPane(MenuPane* self) {
        *(int*)self = 0;
    }
    internal static unsafe void UpdateMenuPane(MenuPane* self) {
        kvp(self);
        kvq(self);
    }
    /// <summary>
    /// Same layout as MenuPane with one more byte at offset 6, the step that HandleMenuPaneL1Action
    /// and AdvanceMenuPaneL1Page add to the byte at 4.
    /// </summary>
    internal static unsafe MenuPaneL1* InitMenuPaneL1(MenuPaneL1* self, Display* disp, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool forPopup) {
        *(int*)self = (int)disp;
        *(sbyte*)((nint)self + 4) = 0;
        *(bool*)((nint)self + 5) = forPopup;
        *(sbyte*)((nint)self + 6) = 0;
        return self;
    }
    internal static unsafe void DestroyMenuPaneL1(MenuPaneL1* self) {
    }
    /// <summary>
    /// The byte at offset 4 is reset to 0 before kvz and kwb run, so both see it at its starting
    /// value.
    /// </summary>
    internal static unsafe void ResetMenuPaneL1(MenuPaneL1* self) {
        *(sbyte*)((nint)self + 4) = 0;
        kvz(self);
        kwb(self);
    }
    internal static unsafe void RefreshMenuPaneL1(MenuPaneL1* self) {
        kvz(self);
        kwb(self);
    }
    /// <summary>
    /// Only action code 2001 adds the step at offset 6 to the byte at offset 4, for example 3 + 4 =
    /// 7; kvz and kwb then run for every action. The sum is truncated to a byte, so 200 + 100
    /// becomes 44.
    /// </summary>
    internal static unsafe void HandleMenuPaneL1Action(MenuPaneL1* self, Action* action) {
        if ((Action.CodeEnu)2001 == hzb(action)) {
            *(sbyte*)((nint)self + 4) = (sbyte)(*(byte*)((nint)self + 6) + *(byte*)((nint)self + 4));
        }
        kvz(self);
        kwb(self);
    }
    /// <summary>
    /// Adds the step byte without calling kvz or kwb. With the step still 0 from InitMenuPaneL1,
    /// the byte at 4 does not change.
    /// </summary>
    internal static unsafe void AdvanceMenuPaneL1Page(MenuPaneL1* self) {
        *(sbyte*)((nint)self + 4) = (sbyte)(*(byte*)((nint)self + 6) + *(byte*)((nint)self + 4));
    }
    internal static unsafe MultEditScrollPane.TitleItems* InitTitleItems(MultEditScrollPane.TitleItems* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Sets the used end back to the begin address without calling jzd on anything, so the
    /// allocated storage stays in place.
    /// </summary>
    internal static unsafe void ClearTitleItems(MultEditScrollPane.TitleItems* self) {
        *(int*)((nint)self + 4) = *(int*)self;
    }
    internal static unsafe void DestroyLine(MultEditScrollPane.Line* self) {
        jzd((std.wx*)self);
    }
    internal static unsafe void DestroyTitleItems(MultEditScrollPane.TitleItems* self) {
        jzd((std.wx*)self);
    }
    /// <summary>
    /// There is no bounds check: the address is begin + pos × 24, so pos must be below LineCount.
    /// </summary>
    internal static unsafe MultEditScrollPane.Line* LineAt(std.acb* self, uint _Pos) {
        return (MultEditScrollPane.Line*)((int)(_Pos * 24u) + *(int*)self);
    }
    /// <summary>
    /// Begin 1000 and used end 1072 give (1072 - 1000) / 24 = 3 lines; LineCapacity measures up to
    /// offset 8 in the same way.
    /// </summary>
    internal static unsafe uint LineCount(std.acb* self) {
        return (uint)((*(int*)((nint)self + 4) - *(int*)self) / 24);
    }
    /// <summary>
    /// Each line from begin to used end goes through jzd, then the used end is reset to begin, so
    /// the count becomes zero and the capacity stays as it was.
    /// </summary>
    internal static unsafe void ClearLines(std.acb* self) {
        MultEditScrollPane.Line* line;
        MultEditScrollPane.Line* last = (MultEditScrollPane.Line*)(*(int*)((nint)self + 4));
        line = (MultEditScrollPane.Line*)(*(int*)self);
        if ((nint)line != (nint)last) {
            do {
                jzd((std.wx*)line);
                line = (MultEditScrollPane.Line*)((nint)line + 24);
            } while ((nint)line != (nint)last);
        }
        *(int*)((nint)self + 4) = *(int*)self;
    }
    internal static unsafe void PushBackLine(std.acb* self, MultEditScrollPane.Line* _Val) {
        EmplaceBackLine(self, _Val);
    }
    /// <summary>
    /// With room left, only kxa runs; with no room, kxv receives the end address as well. Unlike
    /// EmplaceBackAction, the used end is not moved here.
    /// </summary>
    internal static unsafe void EmplaceBackLine(std.acb* self, MultEditScrollPane.Line* line) {
        uint last = (uint)(*(int*)((nint)self + 4));
        int hasRoom;
        if (*(int*)((nint)self + 8) == (int)last) {
            hasRoom = 0;
        } else {
            hasRoom = 1;
        }
        if ((byte)hasRoom != 0) {
            kxa(self, line);
        } else {
            kxv(self, last, line);
        }
    }
    internal static unsafe void DestroyLines(std.acb* self) {
        kxj(self);
    }
    internal static unsafe std.acb* InitLines(std.acb* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Offset 4 is the used-end pointer, offset 0 the begin pointer and offset 8 the capacity end,
    /// following the same layout the count and capacity code divides by 24.
    /// </summary>
    internal static unsafe MultEditScrollPane.Line** LinesLast(std.acc* self) {
        return (MultEditScrollPane.Line**)((nint)self + 4);
    }
    internal static unsafe MultEditScrollPane.Line** LinesLastConst(std.acc* self) {
        return (MultEditScrollPane.Line**)((nint)self + 4);
    }
    internal static unsafe MultEditScrollPane.Line** LinesFirst(std.acc* self) {
        return (MultEditScrollPane.Line**)self;
    }
    internal static unsafe MultEditScrollPane.Line** LinesFirstConst(std.acc* self) {
        return (MultEditScrollPane.Line**)self;
    }
    internal static unsafe std.acd* LinesAllocator(std.acc* self) {
        return (std.acd*)self;
    }
    internal static unsafe void DestroyLineStorage(std.acc* self) {
    }
    internal static unsafe std.acc* InitLineStorage(std.acc* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe void OrphanLines(std.acb* self, MultEditScrollPane.Line* first, MultEditScrollPane.Line* last) {
    }
    /// <summary>
    /// Calls jzd on each 24-byte line in [_First, _Last) and frees no storage; an empty range does
    /// nothing.
    /// </summary>
    internal static unsafe void DestroyLineRange(std.acb* self, MultEditScrollPane.Line* _First, MultEditScrollPane.Line* _Last) {
        MultEditScrollPane.Line* line = _First;
        if ((nint)_First != (nint)_Last) {
            do {
                jzd((std.wx*)line);
                line = (MultEditScrollPane.Line*)((nint)line + 24);
            } while ((nint)line != (nint)_Last);
        }
    }
    /// <summary>
    /// True while the used end at offset 4 has not yet reached the capacity end at offset 8.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasLineCapacity(std.acb* self) {
        int hasRoom;
        if (*(int*)((nint)self + 8) == *(int*)((nint)self + 4)) {
            hasRoom = 0;
        } else {
            hasRoom = 1;
        }
        return (byte)hasRoom != 0;
    }
    internal static unsafe std.acd* LinesPairAllocator(std.ace* self) {
        return (std.acd*)self;
    }
    internal static unsafe MultEditScrollPane.Line** LinesEnd(std.acc* self) {
        return (MultEditScrollPane.Line**)((nint)self + 8);
    }
    internal static unsafe MultEditScrollPane.Line** LinesEndConst(std.acc* self) {
        return (MultEditScrollPane.Line**)((nint)self + 8);
    }
    internal static unsafe std.acf* LinesData(std.acc* self) {
        return (std.acf*)self;
    }
    internal static unsafe std.acf* LinesDataConst(std.acc* self) {
        return (std.acf*)self;
    }
    internal static unsafe uint LineCapacity(std.acb* self) {
        return (uint)((*(int*)((nint)self + 8) - *(int*)self) / 24);
    }
    internal static unsafe std.acf* LinesPairData(std.ace* self) {
        return (std.acf*)self;
    }
    internal static unsafe std.acf* LinesPairDataConst(std.ace* self) {
        return (std.acf*)self;
    }
    internal static unsafe MultEditScrollPane.Line* ForwardLine(MultEditScrollPane.Line* _Arg) {
        return _Arg;
    }
    internal static unsafe MultEditScrollPane.Line* ForwardLinePointer(MultEditScrollPane.Line* _Ptr) {
        return _Ptr;
    }
    internal static unsafe std.ace* InitLinesPair(std.ace* self, std._Zero_then_variadic_args_t tag) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe void DestroyLineRangeWithAllocator(MultEditScrollPane.Line* _First, MultEditScrollPane.Line* _Last, std.acd* _Al) {
        MultEditScrollPane.Line* line = _First;
        if ((nint)_First != (nint)_Last) {
            do {
                jzd((std.wx*)line);
                line = (MultEditScrollPane.Line*)((nint)line + 24);
            } while ((nint)line != (nint)_Last);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe MultEditScrollPane.TitleItems* CopyTitleItems(MultEditScrollPane.TitleItems* self, MultEditScrollPane.TitleItems* source) {
        jyv((std.wx*)self, (std.wx*)source);
        return self;
    }
    internal static unsafe std.acf* InitLinesData(std.acf* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// New capacity is 1.5 × the old one, or _Newsize if that is larger. For example, capacity 10
    /// gives 15: a request of 12 returns 15 and a request of 20 returns 20.
    /// </summary>
    internal static unsafe uint CalculateLineGrowth(std.acb* self, uint _Newsize) {
        uint oldCapacity = (uint)((*(int*)((nint)self + 8) - *(int*)self) / 24);
        uint geometric;
        uint half = oldCapacity >> 1;
        // Near the fixed limit, adding half the capacity could pass it, so _Newsize is returned
        // with no extra growth.
        if (oldCapacity > 178956970u - half) {
            return _Newsize;
        }
        geometric = half + oldCapacity;
        uint result;
        if (geometric >= _Newsize) {
            result = geometric;
        } else {
            result = _Newsize;
        }
        return result;
    }
    /// <summary>
    /// The lines and the array, serving as the allocator, are passed to kyq; CopyLines does the
    /// same with kym and returns its result.
    /// </summary>
    internal static unsafe void MoveLines(std.acb* self, MultEditScrollPane.Line* _First, MultEditScrollPane.Line* _Last, MultEditScrollPane.Line* _Dest) {
        kyq(_First, _Last, _Dest, (std.acd*)self);
    }
    internal static unsafe MultEditScrollPane.Line* CopyLines(std.acb* self, MultEditScrollPane.Line* _First, MultEditScrollPane.Line* _Last, MultEditScrollPane.Line* _Dest) {
        return kym(_First, _Last, _Dest, (std.acd*)self);
    }
    internal static unsafe uint LineMaxSize(std.acb* self) {
        return 178956970u;
    }
    internal static unsafe std.acd* ForwardLineAllocator(std.acd* self) {
        return self;
    }
    internal static unsafe uint LineAllocatorMaxSize(std.acd* allocator) {
        return 178956970u;
    }
    internal static unsafe std.acd* LinesAllocatorConst(std.acc* self) {
        return (std.acd*)self;
    }
    internal static unsafe void MoveLinesTagged(std.acb* self, MultEditScrollPane.Line* _First, MultEditScrollPane.Line* _Last, MultEditScrollPane.Line* _Dest, std.gs tag) {
        kyq(_First, _Last, _Dest, (std.acd*)self);
    }
    internal static unsafe std.aal* CopyFieldAllocator(std.aal* self, std.aal* _Al) {
        return self;
    }
    /// <summary>
    /// All three pointers are zeroed first, so the array is empty even when this returns false for
    /// a capacity of 0. Requests above 1073741823 elements call jzv before any allocation.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool BuyFieldCapacity(std.wx* self, uint _Newcapacity) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        if (_Newcapacity == 0u) {
            return false;
        }
        if (_Newcapacity > 1073741823u) {
            jzv();
        }
        // Begin and used end both take the new block, and the capacity end sits 4 bytes per
        // element past it; for example, 3 fields at 2000 give 2012.
        Field** fields = kab((std.aal*)self, _Newcapacity);
        *(int*)self = (int)fields;
        *(int*)((nint)self + 4) = (int)fields;
        *(int*)((nint)self + 8) = (int)((int)_Newcapacity * 4 + (nint)fields);
        return true;
    }
    internal static unsafe std.acd* LinesPairAllocatorConst(std.ace* self) {
        return (std.acd*)self;
    }
    internal static unsafe void DestroyLineRangeTagged(MultEditScrollPane.Line* _First, MultEditScrollPane.Line* _Last, std.acd* _Al, std.gs tag) {
        if ((nint)_First != (nint)_Last) {
            do {
                jzd((std.wx*)_First);
                _First = (MultEditScrollPane.Line*)((nint)_First + 24);
            } while ((nint)_First != (nint)_Last);
        }
    }
    /// <summary>
    /// Reads the addresses held behind both arguments and divides their difference by the 24-byte
    /// line size.
    /// </summary>
    internal static unsafe int LineDistance(MultEditScrollPane.Line** _First, MultEditScrollPane.Line** _Last) {
        return (*(int*)_Last - *(int*)_First) / 24;
    }
    /// <summary>
    /// The allocator argument is ignored; only the three pointers are zeroed.
    /// </summary>
    internal static unsafe std.xc* InitFieldVector(std.xc* self, std.aal* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// The source range, destination and array, serving as the allocator, are passed to kza, and
    /// its result is returned.
    /// </summary>
    internal static unsafe Field** CopyFields(std.wx* self, Field** _First, Field** _Last, Field** _Dest) {
        return kza(_First, _Last, _Dest, (std.aal*)self);
    }
    /// <summary>
    /// Only jzd runs on the line, and the allocator argument is ignored.
    /// </summary>
    internal static unsafe void DestroyLineAt(std.acd* allocator, MultEditScrollPane.Line* _Ptr) {
        jzd((std.wx*)_Ptr);
    }
}
