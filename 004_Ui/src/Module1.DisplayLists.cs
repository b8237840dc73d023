/*
 * Reads and writes fields of Display, DisplayC, Entry and related records at fixed byte offsets,
 * and manages growable arrays of 32-bit pointers to listeners, entries and menus. Each array is
 * three words: the first element, one past the last element, and the end of storage. Element
 * counts come from (second − first) >> 2 and capacities from (third − first) >> 2, so every
 * element takes four bytes. Single-word cursors (wo, wu, wv, ww, wg) hold one element address and
 * step by 4 or by an offset shifted left by 2. The Display logic builds on these arrays: iia fills
 * a menu list, iih stores the current entry and then runs iin to adjust the view, and iis restarts
 * a timer with a new message.
 */
using System.Runtime.InteropServices;
using AaLib;
using std;
using TmAam;

internal partial class Module1 {
    /// <summary>
    /// Zeroes all three words, giving an empty array with no storage; ien and ieu on the result
    /// give false and 0.
    /// </summary>
    internal static unsafe wj* iek(wj* a) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe void iel(wi* a, DateTimeListener** A_0, DateTimeListener** A_1) { }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ien(wi* a) {
        // True when the end-of-storage word differs from the one-past-last word, meaning at least
        // one free slot remains. For example, first 0x1000, last 0x1008 and end 0x1010 give true,
        // while last 0x1010 gives false.
        return (*(int*)((nint)a + 8) != *(int*)((nint)a + 4)) ? (true) : (false);
    }

    internal static unsafe wk* ieo(wm* a) {
        // Same address with a different type; no offset is added, so the array's first word is
        // also the start of the returned record.
        return (wk*)(a);
    }

    internal static unsafe wl* iep(wm* a) {
        return (wl*)(a);
    }

    internal static unsafe wg* ieq(wg* a) {
        (*(int*)(a)) = (*(int*)(a) + (4));
        return a;
    }

    internal static unsafe wg* ief(wg* a, DateTimeListener** _Parg, _Container_base0* _Pvector) {
        (*(int*)(a)) = ((int)_Parg);
        return a;
    }

    internal static unsafe DateTimeListener*** ier(wj* a) {
        // Returns the address of the end-of-storage word, not its value; ncn gives the same
        // address.
        return (DateTimeListener***)((nint)a + 8);
    }

    internal static unsafe DateTimeListener*** ncn(wj* a) {
        return (DateTimeListener***)((nint)a + 8);
    }

    internal static unsafe wk* ncj(wj* a) {
        return (wk*)(a);
    }

    internal static unsafe void ies(wj* a) { }

    internal static unsafe void iet(wi* a, DateTimeListener** _First, DateTimeListener** _Last) { }

    internal static unsafe uint ieu(wi* a) {
        // Capacity in elements, from the end-of-storage word minus the first word. For example,
        // 0x1000 and 0x1010 give 16 bytes, which is 4 slots.
        return ((uint)((*(int*)((nint)a + 8)) - (*(int*)(a))) >> 2);
    }

    internal static unsafe wk* ncl(wm* a) {
        return (wk*)(a);
    }

    internal static unsafe wk* iew(wk* _Val) {
        return _Val;
    }

    internal static unsafe DateTimeListener** iex(DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest) {
        // Byte length of the source range; an empty range copies nothing and returns _Dest
        // unchanged.
        uint uIL = (uint)((nint)_Last - (nint)_First);
        // memmove is used, so source and destination may overlap.
        memmove(_Dest, _First, uIL);
        // Returns the slot just past the copied data. For example, 3 pointers are 12 bytes, so the
        // result is _Dest + 12.
        return (DateTimeListener**)((nint)(int)uIL + (nint)_Dest);
    }

    internal static unsafe DateTimeListener** iey(DateTimeListener** _Ptr) {
        return _Ptr;
    }

    internal static unsafe void iez(wl* __unnamed000, DateTimeListener** _Ptr) { }

    internal static unsafe DateTimeListener** ifa(DateTimeListener** _Arg) {
        return _Arg;
    }

    internal static unsafe void ifb(wl* __unnamed000, DateTimeListener** _Ptr, DateTimeListener** a) {
        (*(int*)(_Ptr)) = (*(int*)(a));
    }

    internal static unsafe wm* ifd(wm* a, _Zero_then_variadic_args_t A_0) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe void ife(DateTimeListener** _First, DateTimeListener** _Last, wl* _Al) { }

    internal static unsafe wk* iff(wk* a) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe uint ifi(wi* a, uint _Newsize) {
        // Grows by half the current capacity; the element count (ieu) is not used here.
        uint capacity = ((uint)((*(int*)((nint)a + 8)) - (*(int*)(a))) >> 2);
        uint half = (capacity >> 1);
        // Guard against going past the element limit 1073741823. When capacity plus half would
        // exceed it, the requested size is returned instead.
        if (capacity > (uint)(1073741823U - half))
            return _Newsize;
        uint grown = (half + capacity);
        // Example: capacity 10 gives half 5 and grown 15. A request of 12 returns 15, a request of
        // 20 returns 20. With capacity 0, grown is 0, so the request itself is returned.
        return (grown >= _Newsize) ? grown : _Newsize;
    }

    internal static unsafe void ifj(wi* a, DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest) {
        ift(_First, _Last, _Dest, (wl*)(a));
    }

    internal static unsafe DateTimeListener** ifk(wi* a, DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest) {
        return ift(_First, _Last, _Dest, (wl*)(a));
    }

    internal static unsafe uint ifl(wi* a) {
        // Largest element count whose byte size (count × 4) still fits in 32 bits; ifo, ilq and
        // imc return the same limit.
        return 1073741823U;
    }

    internal static unsafe DateTimeListener** ifm(wl* a, uint _Count) {
        // Byte size of the block; the shift drops high bits once the count is over the limit,
        // which is why the limit is checked first.
        uint size = (_Count << 2);
        void* block;
        // Counts over the limit pass uint.MaxValue to cwx. Blocks of 4096 bytes or more also go to
        // cwx, smaller ones go to @new, and a count of 0 yields null. For example, 1024 pointers
        // (4096 bytes) use cwx and 10 pointers (40 bytes) use @new.
        if (1073741823U < _Count)
            block = cwx(uint.MaxValue);
        else if (size >= 4096U)
            block = cwx(size);
        else if (size != 0U)
            block = @new(size);
        else
            block = null;
        return (DateTimeListener**)(block);
    }

    internal static unsafe wl* ifn(wl* a) {
        return a;
    }

    internal static unsafe uint ifo(wl* A_0) {
        return 1073741823U;
    }

    internal static unsafe wl* nck(wj* a) {
        return (wl*)(a);
    }

    internal static unsafe void ifp(wi* a, DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest, cg __unnamed003) {
        ift(_First, _Last, _Dest, (wl*)(a));
    }

    internal static unsafe wl* ncm(wm* a) {
        return (wl*)(a);
    }

    internal static unsafe _Really_trivial_ptr_iterator_tag* ifq(_Really_trivial_ptr_iterator_tag* a, DateTimeListener*** A_0, DateTimeListener*** A_1) {
        return a;
    }

    internal static unsafe DateTimeListener** ifr(DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest, _Trivially_copyable_ptr_iterator_tag __unnamed003) {
        // Same copy as iex: moves the whole range by bytes and returns _Dest plus the byte length.
        uint uIL = (uint)((nint)_Last - (nint)_First);
        memmove(_Dest, _First, uIL);
        return (DateTimeListener**)((nint)(int)uIL + (nint)_Dest);
    }

    internal static unsafe void ifs(DateTimeListener** A_0, DateTimeListener** A_1, wl* A_2, cg A_3) { }

    internal static unsafe DateTimeListener** ift(DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest, wl* _Al) {
        // The allocator argument is not read; ifj, ifk and ifp all route their copies through this
        // memmove.
        uint uIL = (uint)((nint)_Last - (nint)_First);
        memmove(_Dest, _First, uIL);
        return (DateTimeListener**)((nint)(int)uIL + (nint)_Dest);
    }

    internal static unsafe int ifu(DateTimeListener*** _First, DateTimeListener*** _Last) {
        // Signed distance in elements between the two stored addresses. It is negative when _Last
        // lies before _First; for example, 0x1000 and 0x100C give 3.
        return ((*(int*)(_Last)) - (*(int*)(_First))) >> 2;
    }

    internal static unsafe DateTimeListener** ifv(DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest) {
        uint uIL = (uint)((nint)_Last - (nint)_First);
        memmove(_Dest, _First, uIL);
        return (DateTimeListener**)((nint)(int)uIL + (nint)_Dest);
    }

    internal static unsafe DateTimeListener** ifw(DateTimeListener** _Ptr) {
        return _Ptr;
    }

    internal static unsafe int ifx(DateTimeListener*** _First, DateTimeListener*** _Last, random_access_iterator_tag __unnamed002) {
        // Same element distance as ifu.
        return ((*(int*)(_Last)) - (*(int*)(_First))) >> 2;
    }

    internal static unsafe DateTimeListener** ify(DateTimeListener** _Src, int __unnamed001) {
        return _Src;
    }

    internal static unsafe DateTimeListener** ifz(DateTimeListener** _First, DateTimeListener** _Last, DateTimeListener** _Dest, wl* __unnamed003, _Really_trivial_ptr_iterator_tag __unnamed004, cg __unnamed005) {
        uint uIL = (uint)((nint)_Last - (nint)_First);
        memmove(_Dest, _First, uIL);
        return (DateTimeListener**)((nint)(int)uIL + (nint)_Dest);
    }

    internal static unsafe void iga(DateTimeListener*** _It, DateTimeListener** _UIt) {
        (*(int*)(_It)) = ((int)_UIt);
    }

    internal static unsafe void igb(DateTimeListener* a) { }

    internal static unsafe void igc(DateTimeListener* a) { }

    internal static unsafe ushort igd(Entry* a) {
        // 16-bit counter at offset 4 of an Entry.
        return (*(ushort*)((nint)a + 4));
    }

    /// <summary>
    /// Adding 0xFFFF and truncating to 16 bits subtracts one, so 5 becomes 4 and 0 becomes 65535.
    /// </summary>
    internal static unsafe void ige(Entry* a) {
        (*(short*)((nint)a + 4)) = (short)((*(ushort*)((nint)a + 4)) + (ushort.MaxValue));
    }

    internal static unsafe Display.Properties* igf(Display.Properties* a, Display.Properties.PropertiesEnu val) {
        (*(int*)(a)) = ((int)val);
        return a;
    }

    internal static unsafe Display.Properties* igf(Display.Properties* a) {
        return a;
    }

    internal static unsafe void igg(Display.Properties* a) { }

    internal static unsafe ushort igh(Display* a) {
        // 16-bit value at offset 56; iil and iin use this same value as a limit on the number of
        // entries.
        return (*(ushort*)((nint)a + 56));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool igi(Display* a) {
        return (*(byte*)((nint)a + 58)) != 0;
    }

    internal static unsafe DisplayC.Operations* igm(DisplayC* a) {
        // Address inside the DisplayC record at byte offset 129, not a value read from it.
        return (DisplayC.Operations*)((nint)a + 129);
    }

    internal static unsafe DisplayC.EntryOperation.Value ign(DisplayC* a) {
        return (DisplayC.EntryOperation.Value)((*(int*)((nint)a + 132)));
    }

    internal static unsafe ushort igo(DisplayC* a) {
        return (*(ushort*)((nint)a + 136));
    }

    internal static unsafe ushort igp(DisplayC* a) {
        return (*(ushort*)((nint)a + 150));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool igq(Display.Properties* a, Display.Properties.PropertiesEnu val) {
        // True when the flag word and val share a set bit and the masked result is positive as a
        // signed int.
        bool flag = ((*(int*)(a) & (int)val) > 0) 
            ? (true) 
            : (false);
        return flag;
    }

    /// <summary>
    /// Runs jxw on the Entry, then frees its 36 bytes only when bit 0 of A_0 is set; the pointer is
    /// returned either way.
    /// </summary>
    internal static unsafe void* igs(Entry* a, uint A_0) {
        jxw(a);
        if ((A_0 & 1U) != 0U)
            delete(a, 36U);
        return a;
    }

    internal static unsafe void* igv(Menu* a, uint A_0) {
        // Same pattern for Menu: kum first, then a 36-byte free when bit 0 of A_0 is set.
        kum(a);
        if ((A_0 & 1U) != 0U)
            delete(a, 36U);
        return a;
    }

    internal static unsafe void* ihc(EditField.TmpCharInfo* a, uint A_0) {
        // Only the HeapStr at offset 4 is released; the 24-byte record itself is freed only when
        // bit 0 of A_0 is set. ihd does the release alone.
        cwz((HeapStr*)((nint)a + 4));
        if ((A_0 & 1U) != 0U)
            delete(a, 24U);
        return a;
    }

    internal static unsafe void ihd(EditField.TmpCharInfo* a) {
        cwz((HeapStr*)((nint)a + 4));
    }

    internal static unsafe Entry* ihj(Display* a) {
        // Entry pointer stored at offset 48. This is a different field from the current entry at
        // offset 40 used by iib and iih; ihm tests this one for null.
        return (Entry*)(*(int*)((nint)a + 48));
    }

    internal static unsafe DisplayIdC* ihl(Display* a) {
        return (DisplayIdC*)((nint)a + 60);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ihm(Display* a) {
        return (*(int*)((nint)a + 48)) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ihn(Display* a) {
        // True for every value of the word at offset 32 except 1; iho is true only for 2.
        return !((*(int*)((nint)a + 32)) == 1);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iho(Display* a) {
        return (*(int*)((nint)a + 32)) == 2;
    }

    internal static unsafe ws* ihz(Display* a) {
        // The embedded Entry array at offset 4 of Display; iil and iin count its elements from the
        // words at offsets 4 and 8.
        return (ws*)((nint)a + 4);
    }

    /// <summary>
    /// Sets last to first, emptying menus but keeping its storage, before either branch below fills
    /// it.
    /// </summary>
    internal static unsafe void iia(Display* a, wt* menus) {
        (*(int*)((nint)menus + 4)) = (*(int*)(menus));
        // When a current entry is set, its own menu list replaces the contents. The copy is
        // skipped when both lists are the same object, since copying a list onto itself is not
        // needed.
        Entry* entry = (Entry*)(*(int*)((nint)a + 40));
        if (entry != null) {
            wt* entryMenus = jye(entry);
            if ((nint)menus != (nint)entryMenus)
                imq(menus, (Menu**)(*(int*)(entryMenus)), (Menu**)(*(int*)((nint)entryMenus + 4)));
            return;
        }
        // Otherwise walks the display's menu array at offset 16 and appends each menu not masked
        // out.
        byte b = 0;
        wt* pwO1 = (wt*)((nint)a + 16);
        // The count is recomputed from the array's words on every pass.
        while ((uint)b < (uint)((*(int*)((nint)pwO1 + 4)) - (*(int*)(pwO1))) >> 2) {
            int i = b * 4;
            Menu** m = (Menu**)((*(int*)((nint)a + 16)) + i);
            // A menu is kept only when the bit numbered by kuo is clear in the mask at offset 52.
            // For example, kuo giving 3 with mask 0x08 skips the menu, while mask 0x04 keeps it.
            if ((uint)(1 << kuo(*m) & (*(int*)((nint)a + 52))) <= 0U)
                ijy(menus, m);
            b += 1;
            pwO1 = (wt*)((nint)a + 16);
        }
    }

    internal static unsafe Entry* iib(Display* a) {
        return (Entry*)(*(int*)((nint)a + 40));
    }

    internal static unsafe short iic(Display* a) {
        // Position of the current entry, computed by iid from the pointer word at offset 40.
        return iid(a, (*(int*)((nint)a + 40)));
    }

    internal static unsafe void iih(Display* a, Entry* entry) {
        (*(int*)((nint)a + 40)) = (int)entry;
        iin(a);
    }

    internal static unsafe Display.LayoutEnu iii(Display* a) {
        return (Display.LayoutEnu)((*(int*)(a)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iil(Display* a) {
        // True when the limit at offset 56 is at most the entry count. For example, limit 5 with 8
        // entries gives true, and limit 10 with 8 entries gives false.
        return ((*(ushort*)((nint)a + 56)) <= (uint)((*(int*)((nint)a + 4 + 4)) - (*(int*)((nint)a + 4))) >> 2) 
            ? (true) 
            : (false);
    }

    internal static unsafe void iin(Display* a) {
        // wO is the entry count from the array at offset 4, and wO1 is the limit at offset 56.
        ushort wO = (ushort)(((*(int*)((nint)a + 4 + 4)) - (*(int*)((nint)a + 4))) >> 2);
        ushort wO1 = (*(ushort*)((nint)a + 56));
        // Nothing happens when the limit is zero or all entries already fit within it.
        if (wO1 == 0)   return;
        if (wO <= wO1)   return;
        Display* pEO = (Display*)((nint)a + 36);
        // Also stops when the word at offset 36 equals amr, when no current entry is set, or when
        // the flag byte at offset 80 is nonzero.
        if ((*(int*)(pEO)) == (int)amr)   return;
        if ((*(int*)((nint)a + 40)) == 0)   return;
        if ((*(byte*)((nint)a + 80)) != 0)   return;
        short w = iid(a, (uint*)(pEO));
        short w2 = iid(a, (*(int*)((nint)a + 40)));
        // Both positions must be non-negative for any adjustment.
        if ((int)w < 0)   return;
        if ((int)w2 < 0)   return;
        // Example: 10 entries with w = 5 and current position w2 = 2 runs iiq.
        if ((int)w2 <= 3 && (int)w > 3)
            iiq(a);
        // Example: 10 entries give i = 7, so w2 = 8 with w = 5 runs iir. The two calls never both
        // run: the first needs i ≤ 3, the second needs i ≥ 5.
        int i = wO - 3;
        if ((int)w2 >= i && (int)w < i)
            iir(a);
    }

    internal static unsafe void iis(Display* a) {
        // An interval of 0 at offset 72 leaves the timer untouched.
        if ((*(ushort*)((nint)a + 72)) <= 0U)   return;
        TimerId* timer = (TimerId*)((nint)a + 76);
        // huv runs on the timer at offset 76 before the new message is created and handed to huu.
        huv(timer);
        // An 8-byte message holding 3 and 0. If @new returns null, the fields are skipped but huu
        // is still called.
        AmaMessage* message = (AmaMessage*)(@new(8U));
        if (message != null) {
            (*(int*)(message)) = (3);
            (*(int*)((nint)message + 4)) = (0);
        }
        // The interval is multiplied by 1000, so 5 becomes 5000.
        huu(message, (*(ushort*)((nint)a + 72)) * 1000U, timer);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iiw(wo* a, wo* _Right) {
        // True when the two cursors hold different addresses; ikd and iku give the opposite
        // result.
        return !((*(int*)(a)) == (*(int*)(_Right))) ? (true) : (false);
    }

    internal static unsafe Entry** iiz(wu* a) {
        return (Entry**)(*(int*)(a));
    }

    internal static unsafe wu* ija(wu* a) {
        (*(int*)(a)) = (0);
        return a;
    }

    internal static unsafe Entry** ijb(ws* a, uint _Pos) {
        // No bounds check is made. Position 3 gives first + 12; nco is identical.
        return (Entry**)((nint)((_Pos * 4U)) + (nint)(*(int*)(a)));
    }

    internal static unsafe Entry** nco(ws* a, uint _Pos) {
        return (Entry**)((nint)((_Pos * 4U)) + (nint)(*(int*)(a)));
    }

    internal static unsafe uint ijc(ws* a) {
        // Number of stored entries, from the one-past-last word minus the first word.
        return ((uint)((*(int*)((nint)a + 4)) - (*(int*)(a))) >> 2);
    }

    internal static unsafe wu* ijd(ws* a, wu* c) {
        (*(int*)(c)) = (*(int*)((nint)a + 4));
        return c;
    }

    internal static unsafe wu* ije(ws* a, wu* c) {
        (*(int*)(c)) = (*(int*)(a));
        return c;
    }

    internal static unsafe void ijf(ws* a) {
        (*(int*)((nint)a + 4)) = (*(int*)(a));
    }

    internal static unsafe wu* ijh(ws* a, wu* c, wo _Where, Entry** _Val) {
        // Insertion is done by imi, and the resulting cursor is written to c.
        imi(a, c, _Where, _Val);
        return c;
    }

    internal static unsafe void iji(ws* a, Entry** _Val) {
        ijj(a, _Val);
    }

    internal static unsafe void ijl(ws* a) {
        ikp(a);
    }

    /// <summary>
    /// Empty array with no storage, the same zeroing as ikb, ikn, ild, imm, imv and imy.
    /// </summary>
    internal static unsafe ws* ijm(ws* a) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ijn(wv* a, wv* _Right) {
        return !((*(int*)(a)) == (*(int*)(_Right))) ? (true) : (false);
    }

    internal static unsafe Menu** ijp(ww* a) {
        return (Menu**)(*(int*)(a));
    }

    internal static unsafe ww* ijq(ww* a) {
        (*(int*)(a)) = (0);
        return a;
    }

    internal static unsafe Menu** ijr(wt* a, uint _Pos) {
        // Menu counterpart of ijb, with no bounds check.
        return (Menu**)((nint)((_Pos * 4U)) + (nint)(*(int*)(a)));
    }

    internal static unsafe Menu** ncp(wt* a, uint _Pos) {
        return (Menu**)((nint)((_Pos * 4U)) + (nint)(*(int*)(a)));
    }

    internal static unsafe uint ijs(wt* a) {
        return ((uint)((*(int*)((nint)a + 4)) - (*(int*)(a))) >> 2);
    }

    internal static unsafe ww* ijt(wt* a, ww* c) {
        (*(int*)(c)) = (*(int*)((nint)a + 4));
        return c;
    }

    internal static unsafe ww* iju(wt* a, ww* c) {
        (*(int*)(c)) = (*(int*)(a));
        return c;
    }

    internal static unsafe void ijv(wt* a) {
        (*(int*)((nint)a + 4)) = (*(int*)(a));
    }

    internal static unsafe wt* ijw(wt* a, wt* _Right) {
        // Copies the range from _Right into a through iog, unless both are the same array.
        if ((nint)a != (nint)_Right)
            iog(a, (Menu**)(*(int*)(_Right)), (Menu**)(*(int*)((nint)_Right + 4)), default(forward_iterator_tag));
        return a;
    }

    internal static unsafe void ijx(wt* a, Menu** _Val) {
        ijy(a, _Val);
    }

    internal static unsafe void ika(wt* a) {
        ilf(a);
    }

    internal static unsafe wt* ikb(wt* a) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe Field** ikc(wx* a, uint _Pos) {
        return (Field**)((nint)((_Pos * 4U)) + (nint)(*(int*)(a)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ikd(wo* a, wo* _Right) {
        // True only when both cursors hold the same address.
        return !((*(int*)(a)) == (*(int*)(_Right))) ? (false) : (true);
    }

    internal static unsafe Entry** ike(wo* a) {
        return (Entry**)(*(int*)(a));
    }

    internal static unsafe wo* ikf(wo* a) {
        (*(int*)(a)) = (0);
        return a;
    }

    internal static unsafe wu* ikg(wu* a, int _Off) {
        (*(int*)(a)) = (*(int*)(a) + (_Off << 2));
        return a;
    }

    internal static unsafe wu* iiy(wu* a) {
        (*(int*)(a)) = (*(int*)(a) + (4));
        return a;
    }

    internal static unsafe wu* ija(wu* a, Entry** _Parg, _Container_base0* _Pvector) {
        (*(int*)(a)) = ((int)_Parg);
        return a;
    }

    internal static unsafe wz* ikh(wz* a, wz* _Al) {
        return a;
    }

    internal static unsafe Entry*** iki(xa* a) {
        return (Entry***)((nint)a + 4);
    }

    internal static unsafe Entry*** ncr(xa* a) {
        return (Entry***)((nint)a + 4);
    }

    internal static unsafe Entry*** ikj(xa* a) {
        return (Entry***)(a);
    }

    internal static unsafe Entry*** ncs(xa* a) {
        return (Entry***)(a);
    }

    internal static unsafe xb* ikk(xa* a) {
        return (xb*)(a);
    }

    internal static unsafe wz* ikl(xa* a) {
        return (wz*)(a);
    }

    internal static unsafe wz* ncu(xa* a) {
        return (wz*)(a);
    }

    internal static unsafe void ikm(xa* a) { }

    internal static unsafe xa* ikn(xa* a) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe void iko(ws* a, Entry** A_0, Entry** A_1) { }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ikq(ws* a, uint _Newcapacity) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        if (_Newcapacity == 0U)
            return false;
        // ilo runs before any allocation when the request is over the element limit.
        if (_Newcapacity > 1073741823U)
            ilo();
        // The last word starts equal to first, and end marks full capacity. For example, a
        // capacity of 4 puts end at block + 16.
        Entry** pEO = ilr((wz*)(a), _Newcapacity);
        (*(int*)(a)) = ((int)pEO);
        (*(int*)((nint)a + 4)) = ((int)pEO);
        (*(int*)((nint)a + 8)) = ((int)(((int)(_Newcapacity * 4U) + (nint)pEO)));
        return true;
    }

    internal static unsafe void ikr(ws* a, Entry** _First, Entry** _Last) { }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iks(ws* a) {
        // Entry-array version of ien: true while free slots remain.
        return (*(int*)((nint)a + 8) != *(int*)((nint)a + 4)) ? (true) : (false);
    }

    internal static unsafe Field*** ikt(xc* a) {
        return (Field***)(a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool iku(wv* a, wv* _Right) {
        return !((*(int*)(a)) == (*(int*)(_Right))) ? (false) : (true);
    }

    internal static unsafe Menu** ikv(wv* a) {
        return (Menu**)(*(int*)(a));
    }

    internal static unsafe wv* ikw(wv* a) {
        (*(int*)(a)) = (0);
        return a;
    }

    internal static unsafe ww* ijo(ww* a) {
        (*(int*)(a)) = (*(int*)(a) + (4));
        return a;
    }

    internal static unsafe ww* ijq(ww* a, Menu** _Parg, _Container_base0* _Pvector) {
        (*(int*)(a)) = ((int)_Parg);
        return a;
    }

    internal static unsafe Menu*** ikx(xd* a) {
        return (Menu***)((nint)a + 4);
    }

    internal static unsafe Menu*** ncw(xd* a) {
        return (Menu***)((nint)a + 4);
    }

    internal static unsafe Menu*** iky(xd* a) {
        return (Menu***)(a);
    }

    internal static unsafe Menu*** ncx(xd* a) {
        return (Menu***)(a);
    }

    internal static unsafe xe* ikz(xd* a) {
        return (xe*)(a);
    }

    internal static unsafe xf* ila(xd* a) {
        return (xf*)(a);
    }

    internal static unsafe xf* ncz(xd* a) {
        return (xf*)(a);
    }

    internal static unsafe void ilb(xd* a) { }

    internal static unsafe void ilc(xd* a, xf* _Al) { }

    internal static unsafe xd* ild(xd* a) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe void ile(wt* a, Menu** A_0, Menu** A_1) { }

    internal static unsafe void ilg(wt* a, Menu** _First, Menu** _Last) { }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ilh(wt* a) {
        return (*(int*)((nint)a + 8) != *(int*)((nint)a + 4)) ? (true) : (false);
    }

    internal static unsafe xb* ili(xg* a) {
        return (xb*)(a);
    }

    internal static unsafe wz* ilj(xg* a) {
        return (wz*)(a);
    }

    internal static unsafe wz* ndb(xg* a) {
        return (wz*)(a);
    }

    internal static unsafe void ilk(wo* a, wo* _Right) { }

    internal static unsafe wo* ill(wo* a, int _Off) {
        (*(int*)(a)) = (*(int*)(a) + (_Off << 2));
        return a;
    }

    internal static unsafe wo* ilm(wo* a) {
        (*(int*)(a)) = (*(int*)(a) + (4));
        return a;
    }

    internal static unsafe wo* ikf(wo* a, Entry** _Parg, _Container_base0* _Pvector) {
        (*(int*)(a)) = ((int)_Parg);
        return a;
    }

    internal static unsafe Entry*** iln(xa* a) {
        return (Entry***)((nint)a + 8);
    }

    internal static unsafe Entry*** ndc(xa* a) {
        return (Entry***)((nint)a + 8);
    }

    internal static unsafe xb* nct(xa* a) {
        return (xb*)(a);
    }

    internal static unsafe uint ilp(ws* a) {
        // Capacity of the Entry array in elements, counterpart of ieu.
        return ((uint)((*(int*)((nint)a + 8)) - (*(int*)(a))) >> 2);
    }

    internal static unsafe uint ilq(ws* a) {
        return 1073741823U;
    }

    internal static unsafe Entry** ilr(wz* a, uint _Count) {
        // Same sizing as ifm: over-limit counts use cwx(uint.MaxValue), blocks of 4096 bytes or
        // more use cwx, smaller ones use @new, and a count of 0 yields null.
        uint size = (_Count << 2);
        void* block;
        if (1073741823U < _Count)
            block = cwx(uint.MaxValue);
        else if (size >= 4096U)
            block = cwx(size);
        else if (size != 0U)
            block = @new(size);
        else
            block = null;
        return (Entry**)(block);
    }

    internal static unsafe xh* ilt(xc* a) {
        return (xh*)(a);
    }

    internal static unsafe xe* ilu(xi* a) {
        return (xe*)(a);
    }

    internal static unsafe xf* ilv(xi* a) {
        return (xf*)(a);
    }

    internal static unsafe xf* ndf(xi* a) {
        return (xf*)(a);
    }

    internal static unsafe void ilw(wv* a, wv* _Right) { }

    internal static unsafe wv* ilx(wv* a) {
        (*(int*)(a)) = (*(int*)(a) + (4));
        return a;
    }

    internal static unsafe wv* ikw(wv* a, Menu** _Parg, _Container_base0* _Pvector) {
        (*(int*)(a)) = ((int)_Parg);
        return a;
    }

    internal static unsafe Menu*** ily(xd* a) {
        return (Menu***)((nint)a + 8);
    }

    internal static unsafe Menu*** ndg(xd* a) {
        return (Menu***)((nint)a + 8);
    }

    internal static unsafe xe* ncy(xd* a) {
        return (xe*)(a);
    }

    internal static unsafe uint ilz(wt* a) {
        return ((uint)((*(int*)((nint)a + 8)) - (*(int*)(a))) >> 2);
    }

    internal static unsafe xb* nda(xg* a) {
        return (xb*)(a);
    }

    internal static unsafe void imb(wo* a, int _Off) { }

    internal static unsafe uint imc(wz* A_0) {
        return 1073741823U;
    }

    internal static unsafe xh* imd(xj* a) {
        return (xh*)(a);
    }

    internal static unsafe xe* nde(xi* a) {
        return (xe*)(a);
    }

    internal static unsafe xb* ime(xb* _Val) {
        return _Val;
    }

    internal static unsafe Entry** imf(Entry** _First, Entry** _Last, Entry** _Dest) {
        // Byte copy of an Entry pointer range with overlap allowed; returns the slot after the
        // copy.
        uint uIL = (uint)((nint)_Last - (nint)_First);
        memmove(_Dest, _First, uIL);
        return (Entry**)((nint)(int)uIL + (nint)_Dest);
    }

    internal static unsafe Entry** img(Entry** _Ptr) {
        return _Ptr;
    }

    internal static unsafe void imh(wz* __unnamed000, Entry** _Ptr) { }

    internal static unsafe Entry** imj(Entry** _Arg) {
        return _Arg;
    }

    internal static unsafe void imk(wz* __unnamed000, Entry** _Ptr, Entry** a) {
        (*(int*)(_Ptr)) = (*(int*)(a));
    }

    internal static unsafe xa* imm(xa* a, wz* _Al) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe Entry** imn(ws* a, Entry** _First, Entry** _Last, Entry** _Dest) {
        // ioc receives the array itself as its allocator argument.
        return ioc(_First, _Last, _Dest, (wz*)(a));
    }

    internal static unsafe xe* imo(xe* _Val) {
        return _Val;
    }

    internal static unsafe wt* imp(wt* _Val) {
        return _Val;
    }

    internal static unsafe void imq(wt* a, Menu** _First, Menu** _Last) {
        // Replaces a's contents with the menus from _First up to _Last through iog; iia and ijw
        // rely on this.
        iog(a, _First, _Last, default(forward_iterator_tag));
    }

    internal static unsafe Menu** imr(Menu** _Arg) {
        return _Arg;
    }

    internal static unsafe Menu** ims(Menu** _Ptr) {
        return _Ptr;
    }

    internal static unsafe void imt(xf* __unnamed000, Menu** _Ptr, Menu** a) {
        (*(int*)(_Ptr)) = (*(int*)(a));
    }

    internal static unsafe xg* imv(xg* a, _Zero_then_variadic_args_t A_0) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe void imw(Entry** _First, Entry** _Last, wz* _Al) { }

    internal static unsafe void imx(xf* _Left, xf* _Right) { }

    internal static unsafe xi* imy(xi* a, _Zero_then_variadic_args_t A_0) {
        (*(int*)(a)) = (0);
        (*(int*)((nint)a + 4)) = (0);
        (*(int*)((nint)a + 8)) = (0);
        return a;
    }

    internal static unsafe void imz(Menu** _First, Menu** _Last, xf* _Al) { }
}
