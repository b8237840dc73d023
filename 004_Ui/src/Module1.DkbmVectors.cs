/*
 * Low-level helpers for the Module1 partial class that read and write native memory at fixed byte
 * offsets. Most treat a structure as three 32-bit pointers (first element, last element, end of
 * storage) and get sizes, capacities and element addresses from pointer differences divided by the
 * element size of 4, 8, 16, 20 or 28 bytes. A second group handles packed bit sequences. In those,
 * a position is a word pointer plus a bit index from 0 to 31, and the moving helpers renormalise
 * it. A few higher-level routines map numeric ids to page and location values, or merge DKBMC
 * entries into a Dkbm by finding or creating the matching Key first. None of the helpers checks
 * pointers for null, and only jch and jcj check an index.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using AaLib;
using GuiLib;
using TmAam;
using std;

internal partial class Module1
{
    /// <summary>
    /// Passes the address 32 bytes into the DisplaySettings block to huv, so huv works on that
    /// embedded TimerId in place.
    /// </summary>
    internal unsafe static void jbu(DisplaySettings* a)
    {
        huv((TimerId*)((nint)a + 32));
    }

    /// <summary>
    /// Copies the static bdq into the static bkf; only shared static state is involved.
    /// </summary>
    internal unsafe static void jbw()
    {
        bkf = bdq;
    }

    /// <summary>
    /// Zeroes the first 32-bit field and returns the same pointer, so a caller can initialise and
    /// use the object in one expression.
    /// </summary>
    internal unsafe static DisplaySpec* jbx(DisplaySpec* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static void jby(DisplaySpec* a)
    {
    }

    /// <summary>
    /// Returns null whatever iterator is passed in.
    /// </summary>
    internal unsafe static _Container_base0* jbz(_Iterator_base0* a)
    {
        return (_Container_base0*)(void*)0;
    }

    /// <summary>
    /// Reads the byte at offset 5 of the LedC block; any nonzero value counts as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jca(LedC* a)
    {
        return *(byte*)((nint)a + 5) != 0;
    }

    /// <summary>
    /// Sets the leading signed byte to 1 and the 32-bit field at offset 4 to 0, then returns the
    /// same pointer.
    /// </summary>
    internal unsafe static Dkbm.EntryWrapper* jcc(Dkbm.EntryWrapper* a)
    {
        *(sbyte*)a = 1;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    /// <summary>
    /// Ignores its argument and returns the static byte bjb; jce below does the same with bje.
    /// </summary>
    internal unsafe static byte jcd(DisplaySpec* a)
    {
        return bjb;
    }

    internal unsafe static byte jce(DisplaySpec* a)
    {
        return bje;
    }

    /// <summary>
    /// Counts 16-byte elements in the range stored at offset 16: end (at +20) minus begin (at +16),
    /// shifted right by 4. Begin 0x1000 and end 0x1040 give 4. The result is cut to 16 bits.
    /// </summary>
    internal unsafe static ushort jcg(DKBMC* a)
    {
        return (ushort)(*(int*)((nint)a + 16 + 4) - *(int*)((nint)a + 16) >> 4);
    }

    /// <summary>
    /// Returns the 16-byte element at index from the range at offset 16. If index is 65535 or not
    /// below the element count, it returns whatever ftc() supplies. With 4 elements, index 3 gives
    /// begin + 48, and index 4 falls through to ftc().
    /// </summary>
    internal unsafe static LedC* jch(DKBMC* a, ushort index)
    {
        // 65535 acts as a "no index" marker and is rejected before the range check.
        if (index != 65535)
        {
            cq* c;
            var d = (DKBMC*)((nint)a + 16);
            c = (cq*)d;
            if (index < (uint)(*(int*)((nint)c + 4) - *(int*)c >> 4))
            {
                return (LedC*)(index * 16 + *(int*)d);
            }
        }

        return ftc();
    }

    /// <summary>
    /// Counts 28-byte elements in the range at offset 28 (end at +32 minus begin at +28). It
    /// divides because 28 is not a power of two, so 280 bytes give 10.
    /// </summary>
    internal unsafe static ushort jci(DKBMC* a)
    {
        return (ushort)((*(int*)((nint)a + 28 + 4) - *(int*)((nint)a + 28)) / 28);
    }

    /// <summary>
    /// Same lookup as jch, but over the 28-byte range at offset 28, with fil() supplying the result
    /// for bad indices; index 2 yields begin + 56.
    /// </summary>
    internal unsafe static EntryC* jcj(DKBMC* a, ushort index)
    {
        if (index != 65535)
        {
            cm* c;
            var d = (DKBMC*)((nint)a + 28);
            c = (cm*)d;
            if (index < (uint)((*(int*)((nint)c + 4) - *(int*)c) / 28))
            {
                return (EntryC*)(index * 28 + *(int*)d);
            }
        }

        return fil();
    }

    internal unsafe static ushort jck(DKBMC* a)
    {
        return *(ushort*)((nint)a + 40);
    }

    /// <summary>
    /// Stores the new location at offset 38 before calling jdg, so jdg sees the updated value.
    /// </summary>
    internal unsafe static void jcn(Dkbm* a, ushort location)
    {
        *(ushort*)((nint)a + 38) = location;
        jdg(a);
    }

    /// <summary>
    /// Runs kcs on the Key, then frees its 36 bytes only when bit 0 of A_0 is set. The pointer is
    /// returned either way, but after a flagged call it no longer refers to live memory.
    /// </summary>
    internal unsafe static void* jcp(Key* a, uint A_0)
    {
        kcs(a);
        if ((A_0 & 1u) != 0)
        {
            delete(a, 36u);
        }

        return (void*)a;
    }

    /// <summary>
    /// Merges every entry of dkbm into a, in index order from 0. For each entry it looks up a Key
    /// with jcq using fsa(fnm(entry)), creates one with jdd when the lookup gives null, and passes
    /// the entry to kdn. Returns false only when jcf reports no entries.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jcz(Dkbm* a, DKBMC* dkbm)
    {
        // The do-while runs its body before testing, so this guard stops an empty source from
        // processing index 0; the count is fetched again at every loop test.
        if (0u < jcf(dkbm))
        {
            ushort c = 0;
            do
            {
                Key* d;
                var e = faa(dkbm, c);
                d = jcq(a, fsa(fnm(e)));
                if (d == null)
                {
                    d = jdd(a, fnm(e));
                }

                kdn(d, e);
                c++;
            }
            while (c < (uint)jcf(dkbm));
        }

        return jcf(dkbm) != 0;
    }

    /// <summary>
    /// Does the same find-or-create step as jcz for a single key, then kdi records displayId with
    /// that key, and jda runs last on the whole Dkbm.
    /// </summary>
    internal unsafe static void jdb(Dkbm* a, DisplayIdC* displayId, KeyC* newKey)
    {
        var c = jcq(a, fsa(fnm(newKey)));
        if (c == null)
        {
            c = jdd(a, fnm(newKey));
        }

        kdi(c, displayId, newKey);
        jda(a);
    }

    /// <summary>
    /// Maps an id to a page and a location. Each block of 15 ids is one page, and there are three
    /// pages per hundred; the hundreds block (1000, 1100, 1200) picks the location. Both outputs
    /// start at 255 and stay there when no block matches and false is returned. Example: 1120 falls
    /// in 1116–1130, giving page 1 and location 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jdh(uint id, byte* page, byte* location)
    {
        var a = true;
        *page = 255;
        *location = 255;
        // The subtraction is unsigned, so an id below the block start wraps to a huge value and
        // fails the <= 14 test; each test therefore accepts exactly 15 ids, here 1001 to 1015.
        if (id - 1001 <= 14u)
        {
            *page = 0;
            *location = 0;
        }
        else if (id - 1016 <= 14u)
        {
            *page = 1;
            *location = 0;
        }
        else if (id - 1031 <= 14u)
        {
            *page = 2;
            *location = 0;
        }
        else if (id - 1101 <= 14u)
        {
            *page = 0;
            *location = 1;
        }
        else if (id - 1116 <= 14u)
        {
            *page = 1;
            *location = 1;
        }
        else if (id - 1131 <= 14u)
        {
            *page = 2;
            *location = 1;
        }
        else if (id - 1201 <= 14u)
        {
            *page = 0;
            *location = 2;
        }
        else if (id - 1216 <= 14u)
        {
            *page = 1;
            *location = 2;
        }
        else if (id - 1231 <= 14u)
        {
            *page = 2;
            *location = 2;
        }
        else
        {
            a = false;
        }

        return a;
    }

    /// <summary>
    /// Splits an id into location and item number for the bands 1000–1045, 1100–1145 and 1200–1245;
    /// any other id leaves both outputs unchanged. Inside a band the item number is id minus (base
    /// + 1), and the base id itself maps to 15. So 1107 gives location 1, item 6, and 1200 gives
    /// location 2, item 15.
    /// </summary>
    internal unsafe static void jdk(uint id, ushort* itemNr, ushort* location)
    {
        // Unsigned wrap-around limits this test to 1000 through 1045.
        if (id - 1000 <= 45u)
        {
            *location = 0;
            *itemNr = (ushort)(id - 1001);
            if (id == 1000)
            {
                *itemNr = 15;
            }
        }
        else if (id - 1100 <= 45u)
        {
            *location = 1;
            *itemNr = (ushort)(id - 1101);
            if (id == 1100)
            {
                *itemNr = 15;
            }
        }
        else if (id - 1200 <= 45u)
        {
            *location = 2;
            *itemNr = (ushort)(id - 1201);
            *itemNr = (ushort)((id != 1200) ? *itemNr : 15);
        }
    }

    /// <summary>
    /// Grows capacity for 16-byte elements only when _Newcapacity exceeds the current capacity,
    /// which is end of storage (+8) minus begin, shifted by 4.
    /// </summary>
    internal unsafe static void jdn(cq* a, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)(*(int*)((nint)a + 8) - *(int*)a >> 4))
        {
            // 268435455 is the largest count whose size in bytes (count × 16) fits in 32 bits.
            // Larger requests reach fcd before jfl is asked to allocate.
            if (_Newcapacity > 268435455)
            {
                fcd();
            }

            jfl(a, _Newcapacity);
        }
    }

    /// <summary>
    /// Address of slot _Pos in an array of 4-byte entries (begin + 4 × _Pos); _Pos is not checked
    /// against the size.
    /// </summary>
    internal unsafe static Field** ncq(wx* a, uint _Pos)
    {
        return (Field**)((int)(_Pos * 4u) + *(int*)a);
    }

    internal unsafe static uint jdo(wx* a)
    {
        return (uint)(*(int*)((nint)a + 4) - *(int*)a >> 2);
    }

    /// <summary>
    /// Turns a bit position into a word pointer and a bit index inside that word. Example: _Off 70
    /// gives word 2 (byte offset 8) and bit 6.
    /// </summary>
    internal unsafe static yi* jdr(yh* a, yi* c, uint _Off)
    {
        var num = *(int*)a;
        *(int*)c = ((int)_Off >>> 5) * 4 + num;
        *(int*)((nint)c + 4) = (int)_Off & 31;
        return c;
    }

    /// <summary>
    /// Reserves enough 32-bit words for _Count bits, rounding up: 33 bits need 2 words, 32 need 1.
    /// </summary>
    internal unsafe static void jds(yh* a, uint _Count)
    {
        jfh((yr*)a, _Count + 31 >> 5);
    }

    internal unsafe static void jdt(yh* a)
    {
        jiw((yr*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jdv(yj* a, yj* _Right)
    {
        return (*(int*)a != *(int*)_Right) ? true : false;
    }

    internal unsafe static Dkbm.EntryWrapper* jdx(yk* a)
    {
        return (Dkbm.EntryWrapper*)(*(int*)a);
    }

    internal unsafe static Dkbm.EntryWrapper* jdy(Dkbm.EntryWrapper* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static yk* jdz(yk* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Address of element _Pos among 8-byte entries, unchecked; jeb below gives the count as (last
    /// − first) &gt;&gt; 3.
    /// </summary>
    internal unsafe static Dkbm.EntryWrapper* jea(yl* a, uint _Pos)
    {
        return (Dkbm.EntryWrapper*)((int)(_Pos * 8u) + *(int*)a);
    }

    internal unsafe static uint jeb(yl* a)
    {
        return (uint)(*(int*)((nint)a + 4) - *(int*)a >> 3);
    }

    /// <summary>
    /// Fills c with the last pointer, one past the final element; jed fills it with the first
    /// pointer instead.
    /// </summary>
    internal unsafe static yk* jec(yl* a, yk* c)
    {
        *(int*)c = *(int*)((nint)a + 4);
        return c;
    }

    internal unsafe static yk* jed(yl* a, yk* c)
    {
        *(int*)c = *(int*)a;
        return c;
    }

    /// <summary>
    /// Empties the sequence by moving last back to first. Storage and capacity are kept, and
    /// nothing is called on the dropped elements; jeq does the same for Key entries.
    /// </summary>
    internal unsafe static void jee(yl* a)
    {
        *(int*)((nint)a + 4) = *(int*)a;
    }

    internal unsafe static void jef(yl* a, Dkbm.EntryWrapper* _Val)
    {
        jeg(a, _Val);
    }

    internal unsafe static void jei(yl* a)
    {
        jgb(a);
    }

    /// <summary>
    /// Zeroes first, last and end of storage, giving an empty sequence with no storage; jev, jfc,
    /// jfz, jgm, jgu, jhj and jiu do the same for their types.
    /// </summary>
    internal unsafe static yl* jej(yl* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jek(ym* a, ym* _Right)
    {
        return (*(int*)a != *(int*)_Right) ? true : false;
    }

    internal unsafe static Key** jem(yn* a)
    {
        return (Key**)(*(int*)a);
    }

    internal unsafe static yn* jen(yn* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static yn* jeo(yo* a, yn* c)
    {
        *(int*)c = *(int*)((nint)a + 4);
        return c;
    }

    internal unsafe static yn* jep(yo* a, yn* c)
    {
        *(int*)c = *(int*)a;
        return c;
    }

    internal unsafe static void jeq(yo* a)
    {
        *(int*)((nint)a + 4) = *(int*)a;
    }

    internal unsafe static void jer(yo* a, Key** _Val)
    {
        jes(a, _Val);
    }

    internal unsafe static void jeu(yo* a)
    {
        jgo(a);
    }

    internal unsafe static yo* jev(yo* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Element _Pos in an array of 20-byte entries; ndw is identical. jex divides by 20, so 100
    /// bytes hold 5 entries.
    /// </summary>
    internal unsafe static Dkbm.LedWrapper* jew(yp* a, uint _Pos)
    {
        return (Dkbm.LedWrapper*)((int)(_Pos * 20u) + *(int*)a);
    }

    internal unsafe static Dkbm.LedWrapper* ndw(yp* a, uint _Pos)
    {
        return (Dkbm.LedWrapper*)((int)(_Pos * 20u) + *(int*)a);
    }

    internal unsafe static uint jex(yp* a)
    {
        return (uint)((*(int*)((nint)a + 4) - *(int*)a) / 20);
    }

    internal unsafe static void jey(yp* a, Dkbm.LedWrapper* _Val)
    {
        jez(a, _Val);
    }

    internal unsafe static void jfb(yp* a)
    {
        jgw(a);
    }

    internal unsafe static yp* jfc(yp* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Moves a bit iterator forward by _Off bits. The combined bit count is split into whole words,
    /// added to the pointer at 4 bytes each, and a remainder from 0 to 31. Example: bit 30 plus 5
    /// is 35, so the pointer moves one word and the bit becomes 3.
    /// </summary>
    internal unsafe static void jfd(yq* a, uint _Off)
    {
        var num = (uint)(*(int*)((nint)a + 4)) + _Off;
        *(int*)a = *(int*)a + ((int)num >>> 5 << 2);
        *(int*)((nint)a + 4) = (int)num & 31;
    }

    internal unsafe static yi* jfe(ye* a, yi* c)
    {
        *(int*)c = *(int*)a;
        *(int*)((nint)c + 4) = *(int*)((nint)a + 4);
        return c;
    }

    /// <summary>
    /// Single-bit mask for the iterator's position; bit 6 gives 64.
    /// </summary>
    internal unsafe static uint jff(yi* a)
    {
        return 1u << *(int*)((nint)a + 4);
    }

    internal unsafe static uint* jfg(yi* a)
    {
        return (uint*)(*(int*)a);
    }

    /// <summary>
    /// Reserve for 4-byte words, like jdn. 1073741823 is the largest count whose byte size fits in
    /// 32 bits, and requests above it go to jhd first.
    /// </summary>
    internal unsafe static void jfh(yr* a, uint _Newcapacity)
    {
        if (_Newcapacity > (uint)(*(int*)((nint)a + 8) - *(int*)a >> 2))
        {
            if (_Newcapacity > 1073741823)
            {
                jhd();
            }

            jhh(a, _Newcapacity);
        }
    }

    /// <summary>
    /// Word count for _Count bits, rounded up as in jds: 0 gives 0, 31 gives 1, 64 gives 2.
    /// </summary>
    internal static uint jfi(uint _Count)
    {
        return _Count + 31 >> 5;
    }

    internal unsafe static void jfj(ys* a)
    {
        jiw((yr*)a);
    }

    internal unsafe static Field*** jfm(xc* a)
    {
        return (Field***)((nint)a + 4);
    }

    internal unsafe static Field*** ncv(xc* a)
    {
        return (Field***)a;
    }

    /// <summary>
    /// Inserts one copy of *_Val at _Where through jhn, which writes the resulting position into c.
    /// </summary>
    internal unsafe static ye* jfo(yh* a, ye* c, yd _Where, bool* _Val)
    {
        jhn(a, c, _Where, 1u, _Val);
        return c;
    }

    /// <summary>
    /// Start position of the bit sequence: the first word, bit 0.
    /// </summary>
    internal unsafe static ye* jfq(yh* a, ye* c)
    {
        *(int*)c = *(int*)a;
        *(int*)((nint)c + 4) = 0;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jfr(yj* a, yj* _Right)
    {
        return (*(int*)a == *(int*)_Right) ? true : false;
    }

    internal unsafe static Dkbm.EntryWrapper* jfs(yj* a)
    {
        return (Dkbm.EntryWrapper*)(*(int*)a);
    }

    internal unsafe static yj* jft(yj* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Advances by one 8-byte entry; jel and jhz advance by 4 bytes.
    /// </summary>
    internal unsafe static yk* jdw(yk* a)
    {
        *(int*)a = *(int*)a + 8;
        return a;
    }

    internal unsafe static yk* jdz(yk* a, Dkbm.EntryWrapper* _Parg, _Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static Dkbm.EntryWrapper** jfu(yt* a)
    {
        return (Dkbm.EntryWrapper**)((nint)a + 4);
    }

    internal unsafe static Dkbm.EntryWrapper** ndy(yt* a)
    {
        return (Dkbm.EntryWrapper**)((nint)a + 4);
    }

    internal unsafe static Dkbm.EntryWrapper** jfv(yt* a)
    {
        return (Dkbm.EntryWrapper**)a;
    }

    internal unsafe static Dkbm.EntryWrapper** ndz(yt* a)
    {
        return (Dkbm.EntryWrapper**)a;
    }

    internal unsafe static yu* jfw(yt* a)
    {
        return (yu*)a;
    }

    internal unsafe static yv* jfx(yt* a)
    {
        return (yv*)a;
    }

    internal unsafe static void jfy(yt* a)
    {
    }

    internal unsafe static yt* jfz(yt* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal unsafe static void jga(yl* a, Dkbm.EntryWrapper* A_0, Dkbm.EntryWrapper* A_1)
    {
    }

    internal unsafe static void jgc(yl* a, Dkbm.EntryWrapper* _First, Dkbm.EntryWrapper* _Last)
    {
    }

    /// <summary>
    /// True while spare capacity remains, i.e. end of storage differs from last; jgq and jgx make
    /// the same test.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jgd(yl* a)
    {
        return (*(int*)((nint)a + 8) != *(int*)((nint)a + 4)) ? true : false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jge(ym* a, ym* _Right)
    {
        return (*(int*)a == *(int*)_Right) ? true : false;
    }

    internal unsafe static Key** jgf(ym* a)
    {
        return (Key**)(*(int*)a);
    }

    internal unsafe static ym* jgg(ym* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static yn* jel(yn* a)
    {
        *(int*)a = *(int*)a + 4;
        return a;
    }

    internal unsafe static yn* jen(yn* a, Key** _Parg, _Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static Key*** jgh(yw* a)
    {
        return (Key***)((nint)a + 4);
    }

    internal unsafe static Key*** jgi(yw* a)
    {
        return (Key***)a;
    }

    internal unsafe static yx* jgj(yw* a)
    {
        return (yx*)a;
    }

    internal unsafe static yy* jgk(yw* a)
    {
        return (yy*)a;
    }

    internal unsafe static void jgl(yw* a)
    {
    }

    internal unsafe static yw* jgm(yw* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal unsafe static void jgn(yo* a, Key** A_0, Key** A_1)
    {
    }

    internal unsafe static void jgp(yo* a, Key** _First, Key** _Last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jgq(yo* a)
    {
        return (*(int*)((nint)a + 8) != *(int*)((nint)a + 4)) ? true : false;
    }

    internal unsafe static Dkbm.LedWrapper** jgr(yz* a)
    {
        return (Dkbm.LedWrapper**)((nint)a + 4);
    }

    internal unsafe static Dkbm.LedWrapper** neg(yz* a)
    {
        return (Dkbm.LedWrapper**)((nint)a + 4);
    }

    internal unsafe static Dkbm.LedWrapper** jgs(yz* a)
    {
        return (Dkbm.LedWrapper**)a;
    }

    internal unsafe static Dkbm.LedWrapper** neh(yz* a)
    {
        return (Dkbm.LedWrapper**)a;
    }

    internal unsafe static za* jgt(yz* a)
    {
        return (za*)a;
    }

    internal unsafe static yz* jgu(yz* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal unsafe static void jgv(yp* a, Dkbm.LedWrapper* A_0, Dkbm.LedWrapper* A_1)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jgx(yp* a)
    {
        return (*(int*)((nint)a + 8) != *(int*)((nint)a + 4)) ? true : false;
    }

    /// <summary>
    /// Two bit positions differ when either the word pointer or the bit index differs; jil returns
    /// the opposite result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jgy(yd* a, yd* _Right)
    {
        return (*(int*)a == *(int*)_Right && *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4)) ? false : true;
    }

    /// <summary>
    /// Distance in bits between two positions. The word gap in bytes is divided by 4 and multiplied
    /// by 32, then the bit gap is added. Example: word 2, bit 3 against word 0, bit 30 gives 64 −
    /// 27 = 37.
    /// </summary>
    internal unsafe static int jgz(ye* a, yd* _Right)
    {
        int a2 = ((*(int*)a - *(int*)_Right) >> 2) << 5;
        return *(int*)((nint)a + 4) - *(int*)((nint)_Right + 4) + a2;
    }

    internal unsafe static ye* jhb(ye* a, uint* _Ptr, _Container_base0* _Mypvbool)
    {
        *(int*)a = (int)_Ptr;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    /// <summary>
    /// Copies pointer and bit index as they are, with no renormalisation.
    /// </summary>
    internal unsafe static yi* jhc(yi* a, yq* _Right)
    {
        *(int*)a = *(int*)_Right;
        *(int*)((nint)a + 4) = *(int*)((nint)_Right + 4);
        return a;
    }

    /// <summary>
    /// Capacity in 4-byte words: end of storage minus first, shifted right by 2.
    /// </summary>
    internal unsafe static uint jhe(yr* a)
    {
        return (uint)(*(int*)((nint)a + 8) - *(int*)a >> 2);
    }

    /// <summary>
    /// Reports a fixed maximum word count whatever a points to; jiv gives the same limit.
    /// </summary>
    internal unsafe static uint jhf(yr* a)
    {
        return 1073741823u;
    }

    internal unsafe static uint* jhg(yr* a)
    {
        return (uint*)(*(int*)a);
    }

    internal unsafe static void jhi(yr* a)
    {
        jiw(a);
    }

    internal unsafe static yr* jhj(yr* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal unsafe static void jhk(ys* a)
    {
    }

    internal unsafe static void jhl(ys* a)
    {
    }

    internal unsafe static xh* ndd(xc* a)
    {
        return (xh*)a;
    }

    internal unsafe static yu* jhp(zb* a)
    {
        return (yu*)a;
    }

    internal unsafe static yv* jhq(zb* a)
    {
        return (yv*)a;
    }

    internal unsafe static void jhr(yj* a, yj* _Right)
    {
    }

    internal unsafe static yj* jhs(yj* a)
    {
        *(int*)a = *(int*)a + 8;
        return a;
    }

    internal unsafe static yj* jft(yj* a, Dkbm.EntryWrapper* _Parg, _Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static Dkbm.EntryWrapper** jht(yt* a)
    {
        return (Dkbm.EntryWrapper**)((nint)a + 8);
    }

    internal unsafe static Dkbm.EntryWrapper** nel(yt* a)
    {
        return (Dkbm.EntryWrapper**)((nint)a + 8);
    }

    internal unsafe static yu* nea(yt* a)
    {
        return (yu*)a;
    }

    internal unsafe static uint jhu(yl* a)
    {
        return (uint)(*(int*)((nint)a + 8) - *(int*)a >> 3);
    }

    internal unsafe static yx* jhw(zc* a)
    {
        return (yx*)a;
    }

    internal unsafe static yy* jhx(zc* a)
    {
        return (yy*)a;
    }

    internal unsafe static void jhy(ym* a, ym* _Right)
    {
    }

    internal unsafe static ym* jhz(ym* a)
    {
        *(int*)a = *(int*)a + 4;
        return a;
    }

    internal unsafe static ym* jgg(ym* a, Key** _Parg, _Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static Key*** jia(yw* a)
    {
        return (Key***)((nint)a + 8);
    }

    internal unsafe static Key*** neo(yw* a)
    {
        return (Key***)((nint)a + 8);
    }

    internal unsafe static Key*** nec(yw* a)
    {
        return (Key***)((nint)a + 4);
    }

    internal unsafe static uint jib(yo* a)
    {
        return (uint)(*(int*)((nint)a + 8) - *(int*)a >> 2);
    }

    internal unsafe static za* jid(zd* a)
    {
        return (za*)a;
    }

    internal unsafe static Dkbm.LedWrapper** jie(yz* a)
    {
        return (Dkbm.LedWrapper**)((nint)a + 8);
    }

    internal unsafe static Dkbm.LedWrapper** neq(yz* a)
    {
        return (Dkbm.LedWrapper**)((nint)a + 8);
    }

    internal unsafe static ze* jif(yz* a)
    {
        return (ze*)a;
    }

    internal unsafe static ze* ner(yz* a)
    {
        return (ze*)a;
    }

    internal unsafe static void jig(yz* a)
    {
    }

    internal unsafe static void jih(yp* a, Dkbm.LedWrapper* _First, Dkbm.LedWrapper* _Last)
    {
    }

    internal unsafe static uint jii(yp* a)
    {
        return (uint)((*(int*)((nint)a + 8) - *(int*)a) / 20);
    }

    /// <summary>
    /// Stores the pointer and bit offset without splitting _Off into words, so an offset of 32 or
    /// more is kept as it is.
    /// </summary>
    internal unsafe static yq* jik(yq* a, uint* _Ptr, uint _Off, _Container_base0* _Mypvbool)
    {
        *(int*)a = (int)_Ptr;
        *(int*)((nint)a + 4) = (int)_Off;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jil(yd* a, yd* _Right)
    {
        return (*(int*)a == *(int*)_Right && *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4)) ? true : false;
    }

    internal unsafe static int jim(yd* a, yd* _Right)
    {
        int a2 = ((*(int*)a - *(int*)_Right) >> 2) << 5;
        return *(int*)((nint)a + 4) - *(int*)((nint)_Right + 4) + a2;
    }

    internal unsafe static yd* jin(yd* a, uint* _Ptr, _Container_base0* _Mypvbool)
    {
        *(int*)a = (int)_Ptr;
        *(int*)((nint)a + 4) = 0;
        return a;
    }

    internal unsafe static ye* jio(ye* a, int _Off)
    {
        jjl((yd*)a, _Off);
        return a;
    }

    internal unsafe static uint** jiq(zg* a)
    {
        return (uint**)((nint)a + 8);
    }

    internal unsafe static uint** jir(zg* a)
    {
        return (uint**)((nint)a + 4);
    }

    internal unsafe static uint** jis(zg* a)
    {
        return (uint**)a;
    }

    internal unsafe static uint** neu(zg* a)
    {
        return (uint**)a;
    }

    internal unsafe static zh* jit(zg* a)
    {
        return (zh*)a;
    }

    internal unsafe static zh* nev(zg* a)
    {
        return (zh*)a;
    }

    internal unsafe static zg* jiu(zg* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }

    internal unsafe static uint jiv(zh* A_0)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Copies the words from _First up to _Last into _Dest through jlh, passing this container
    /// viewed as zh.
    /// </summary>
    internal unsafe static void jiy(yr* a, uint* _First, uint* _Last, uint* _Dest)
    {
        jlh(_First, _Last, _Dest, (zh*)a);
    }

    internal unsafe static uint* jiz(yr* a, uint _Pos)
    {
        return (uint*)((int)(_Pos * 4u) + *(int*)a);
    }

    internal unsafe static uint jja(yr* a)
    {
        return (uint)(*(int*)((nint)a + 4) - *(int*)a >> 2);
    }

    internal unsafe static zf* jjb(yr* a, zf* c)
    {
        *(int*)c = *(int*)((nint)a + 4);
        return c;
    }

    internal unsafe static zf* jjc(yr* a, zf* c)
    {
        *(int*)c = *(int*)a;
        return c;
    }

    internal unsafe static uint* jje(zh* a, uint _Count)
    {
        uint num = 4u * _Count;
        void* result = ((_Count > 1073741823) ? cwx(uint.MaxValue) : ((num < 4096) ? ((num != 0) ? @new(num) : null) : cwx(num)));
        return (uint*)result;
    }

    internal unsafe static xh* ndh(xj* a)
    {
        return (xh*)a;
    }

    /// <summary>
    /// Fixed upper limit for the bit sequence, independent of a.
    /// </summary>
    internal unsafe static uint jji(yh* a)
    {
        return 2147483647u;
    }

    internal unsafe static yu* nej(zb* a)
    {
        return (yu*)a;
    }

    internal unsafe static Key*** ned(yw* a)
    {
        return (Key***)a;
    }

    internal unsafe static yx* nee(yw* a)
    {
        return (yx*)a;
    }

    internal unsafe static ze* jjj(zd* a)
    {
        return (ze*)a;
    }

    internal unsafe static ze* nex(zd* a)
    {
        return (ze*)a;
    }

    internal unsafe static void jjk(yd* a, yd* _Right)
    {
    }

    /// <summary>
    /// Moves a bit position by a signed offset. A negative offset larger than the current bit index
    /// crosses into earlier words and needs its own rounding. Every other offset is added to the
    /// bit index, and the sum is split into whole words and a remainder.
    /// </summary>
    internal unsafe static yd* jjl(yd* a, int _Off)
    {
        if (_Off < 0)
        {
            var num = (uint)(*(int*)((nint)a + 4));
            if (num < (uint)(-_Off))
            {
                // num2 is negative here. The pointer goes back one word, plus one more for each
                // further 32 bits, and the bit becomes num2 & 31. Bit 3 with offset −5 gives num2
                // −2, one word back, bit 30; bit 0 with offset −33 gives two words back, bit 31.
                var num2 = _Off + (int)num;
                *(int*)a = *(int*)a + (-4 - ((-1 - num2) >>> 5 << 2));
                *(int*)((nint)a + 4) = num2 & 31;
                return a;
            }
        }

        // The sum here is never negative, so the shift gives the words to skip: bit 20 plus 50 is
        // 70, two words ahead at bit 6.
        var num3 = _Off + *(int*)((nint)a + 4);
        *(int*)a = *(int*)a + (num3 >>> 5 << 2);
        *(int*)((nint)a + 4) = num3 & 31;
        return a;
    }

    internal unsafe static zh* jjm(zj* a)
    {
        return (zh*)a;
    }

    internal unsafe static zh* ney(zj* a)
    {
        return (zh*)a;
    }

    /// <summary>
    /// Moves a word iterator by _Off elements of 4 bytes; a negative offset moves back. jka does
    /// the same.
    /// </summary>
    internal unsafe static zf* jjn(zf* a, int _Off)
    {
        *(int*)a = *(int*)a + (_Off << 2);
        return a;
    }

    internal unsafe static zf* jjo(zf* a, uint* _Parg, _Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static uint** nes(zg* a)
    {
        return (uint**)((nint)a + 8);
    }

    internal unsafe static uint** net(zg* a)
    {
        return (uint**)((nint)a + 4);
    }

    internal unsafe static zk* jjp(zg* a)
    {
        return (zk*)a;
    }

    internal unsafe static zk* nez(zg* a)
    {
        return (zk*)a;
    }

    internal unsafe static void jjq(zg* a)
    {
    }

    internal unsafe static void jjr(yr* a, uint* A_0, uint* A_1)
    {
    }

    internal unsafe static void jjs(yr* a, uint* _First, uint* _Last)
    {
    }

    internal unsafe static void jjt(yr* a, uint* _First, uint* _Last, uint* _Dest, cg __unnamed003)
    {
        jlh(_First, _Last, _Dest, (zh*)a);
    }

    internal unsafe static ai.__l2.yg* jjw(ai.__l2.yg* a, yr* _This, uint* c)
    {
        *(int*)a = (int)_This;
        *(int*)((nint)a + 4) = (int)c;
        return a;
    }

    /// <summary>
    /// Empty when the 32-bit count at offset 12 is zero; jjy returns that same count.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jjx(yh* a)
    {
        return (*(int*)((nint)a + 12) == 0) ? true : false;
    }

    internal unsafe static uint jjy(yh* a)
    {
        return (uint)(*(int*)((nint)a + 12));
    }

    internal unsafe static yx* nem(zc* a)
    {
        return (yx*)a;
    }

    internal unsafe static zk* jjz(zj* a)
    {
        return (zk*)a;
    }

    internal unsafe static zk* nfa(zj* a)
    {
        return (zk*)a;
    }

    internal unsafe static yf* jka(yf* a, int _Off)
    {
        *(int*)a = *(int*)a + (_Off << 2);
        return a;
    }

    internal unsafe static yf* jkb(yf* a, uint* _Parg, _Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static void jkd(yf* a, int _Off)
    {
    }

    internal unsafe static yu* jke(yu* _Val)
    {
        return _Val;
    }

    internal unsafe static Dkbm.EntryWrapper* jkf(Dkbm.EntryWrapper* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Dkbm.EntryWrapper* jkg(Dkbm.EntryWrapper* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static yx* jkj(yx* _Val)
    {
        return _Val;
    }

    internal unsafe static Key** jkk(Key** _Arg)
    {
        return _Arg;
    }

    internal unsafe static Key** jkl(Key** _Ptr)
    {
        return _Ptr;
    }
}
