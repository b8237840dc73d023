/*
 * Implements, as flat pointer arithmetic over 32-bit layouts, the accessors, ownership setters and
 * growable-array helpers behind a terminal object, its pending request list and its response.
 * TerminalC is read as a block of words: pointers at offsets 0–20 and 120–132, inline parts at 24,
 * 80, 104 and 136, and a change mask at 148 whose bits the setters raise. Requests are 16-byte
 * elements, a type word plus a 12-byte member at +4, kept in a begin/end/capacity triple. Appends
 * go through hco, which builds in place while spare capacity remains and otherwise hands the end
 * position to hdk. The deleting destructors share one shape: clean up, free only when flag bit 0
 * is set, return self. Pointers are stored as 32-bit ints, so these layouts hold only where
 * pointers are 4 bytes wide.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;
using TmAam;

internal partial class Module1
{
    /// <summary>
    /// Counts 20-byte elements between two iterators by reading each iterator's stored address as
    /// an int; addresses 0x200 and 0x23C are 60 bytes apart, giving 3. gzi has the same body.
    /// </summary>
    internal static unsafe int gyt(SymbolBitMapC** _First, SymbolBitMapC** _Last)
    {
        return (*(int*)_Last - *(int*)_First) / 20;
    }

    /// <summary>
    /// Zeroes the three words of a begin/end/capacity triple, leaving an empty array with no
    /// buffer; the allocator argument is not read.
    /// </summary>
    internal static unsafe ox* gyu(ox* self, oy* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Forwards to gzp with self passed as the allocator, so the bytes of [_First, _Last) are moved
    /// to _Dest.
    /// </summary>
    internal static unsafe uint* gyv(os* self, uint* _First, uint* _Last, uint* _Dest)
    {
        return gzp(_First, _Last, _Dest, (oy*)self);
    }

    internal static unsafe void gyw(uint** first, uint** last, gs tag)
    {
    }

    /// <summary>
    /// Returns the number of 4-byte values in [_First, _Last) by shifting the byte distance right
    /// by 2; a 16-byte distance gives 4. gzz does the same.
    /// </summary>
    internal static unsafe int gyx(uint* _First, uint* _Last)
    {
        return (int)(((byte*)_Last - (byte*)_First) >> 2);
    }

    /// <summary>
    /// Steps _Off values forward by scaling the offset by 4 bytes; a negative _Off steps back.
    /// </summary>
    internal static unsafe uint* gyy(uint* _First, int _Off)
    {
        return (uint*)((byte*)_First + _Off * 4);
    }

    /// <summary>
    /// Copies the raw bytes of [_First, _Last) to _Dest with memmove, so overlapping ranges are
    /// allowed, and returns the position just past the last value written. First 0x100 and last
    /// 0x10C move 12 bytes and return _Dest + 12; an empty range copies nothing and returns _Dest.
    /// gzp, hac and haf repeat this body, and their extra arguments are not read.
    /// </summary>
    internal static unsafe uint* gyz(uint* _First, uint* _Last, uint* _Dest)
    {
        uint num = (uint)(int)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, num);
        return (uint*)((byte*)_Dest + (int)num);
    }

    /// <summary>
    /// Runs eot on the member at offset 8 of one 20-byte element without freeing the element
    /// itself.
    /// </summary>
    internal static unsafe void gza(ta* allocator, SymbolBitMapC* _Ptr)
    {
        eot((os*)((byte*)_Ptr + 8));
    }

    internal static unsafe SymbolC* gzb(SymbolC* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Element count for 16-byte SymbolC entries: the address difference is shifted right by 4, so
    /// a 0x40-byte gap gives 4.
    /// </summary>
    internal static unsafe int gzc(SymbolC** _First, SymbolC** _Last, random_access_iterator_tag tag)
    {
        return *(int*)_Last - *(int*)_First >> 4;
    }

    internal static unsafe SymbolC* gzd(SymbolC* _Src, int count)
    {
        return _Src;
    }

    internal static unsafe _Trivially_copyable_ptr_iterator_tag* gze(_Trivially_copyable_ptr_iterator_tag* self, SymbolC** first, SymbolC** last)
    {
        return self;
    }

    /// <summary>
    /// Stores a raw pointer into an iterator slot as a 32-bit int; gzm and hei do the same for
    /// their element types.
    /// </summary>
    internal static unsafe void gzg(SymbolC** _It, SymbolC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal static unsafe SymbolBitMapC* gzh(SymbolBitMapC* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe int gzi(SymbolBitMapC** _First, SymbolBitMapC** _Last, random_access_iterator_tag tag)
    {
        return (*(int*)_Last - *(int*)_First) / 20;
    }

    internal static unsafe SymbolBitMapC* gzj(SymbolBitMapC* _Src, int count)
    {
        return _Src;
    }

    internal static unsafe void gzm(SymbolBitMapC** _It, SymbolBitMapC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal static unsafe oy* gzn(oy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same zeroing as gyu, here for the ph block; the tag and the value are not read.
    /// </summary>
    internal static unsafe ph* gzo(ph* self, _One_then_variadic_args_t tag, oy* _Val1)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe uint* gzp(uint* _First, uint* _Last, uint* _Dest, oy* _Al)
    {
        uint num = (uint)(int)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, num);
        return (uint*)((byte*)_Dest + (int)num);
    }

    /// <summary>
    /// Deleting destructor for a 20-byte element: eot always runs on the member at offset 8, and
    /// the block is freed only when bit 0 of flags is set. With that bit clear, only the cleanup
    /// runs and the memory is left in place. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* gzq(SymbolBitMapC* self, uint flags)
    {
        eot((os*)((byte*)self + 8));
        if ((flags & 1u) != 0)
        {
            delete(self, 20u);
        }

        return self;
    }

    /// <summary>
    /// Sets the first word to the second and returns it. After this, a later gzs hands gxm first
    /// and second words that are equal.
    /// </summary>
    internal static unsafe SymbolBitMapC* gzr(th* self)
    {
        int num = *(int*)((byte*)self + 4);
        *(int*)self = num;
        return (SymbolBitMapC*)num;
    }

    /// <summary>
    /// Passes the three words of self to gxm as raw pointers, in stored order.
    /// </summary>
    internal static unsafe void gzs(th* self)
    {
        gxm((void*)(*(int*)self), (void*)(*(int*)((byte*)self + 4)), (void*)(*(int*)((byte*)self + 8)));
    }

    /// <summary>
    /// Starts with the first and second words both at _Dest and the third word holding the
    /// allocator, so the range between them is empty until the second word advances.
    /// </summary>
    internal static unsafe th* gzt(th* self, SymbolBitMapC* _Dest, ta* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((byte*)self + 4) = (int)_Dest;
        *(int*)((byte*)self + 8) = (int)_Al_;
        return self;
    }

    /// <summary>
    /// Same collapse as gzr for SymbolC; its partner gzv has an empty body, so nothing is undone
    /// for these elements.
    /// </summary>
    internal static unsafe SymbolC* gzu(tj* self)
    {
        int num = *(int*)((byte*)self + 4);
        *(int*)self = num;
        return (SymbolC*)num;
    }

    internal static unsafe void gzv(tj* self)
    {
    }

    internal static unsafe tj* gzw(tj* self, SymbolC* _Dest, sy* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((byte*)self + 4) = (int)_Dest;
        *(int*)((byte*)self + 8) = (int)_Al_;
        return self;
    }

    internal static unsafe SymbolC* gzx(SymbolC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe SymbolBitMapC* gzy(SymbolBitMapC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int gzz(uint* _First, uint* _Last, random_access_iterator_tag tag)
    {
        return (int)(((byte*)_Last - (byte*)_First) >> 2);
    }

    /// <summary>
    /// Moves the pointer stored at _Where forward by _Off 4-byte values, in place; hag is identical
    /// apart from its tag.
    /// </summary>
    internal static unsafe void haa(uint** _Where, int _Off)
    {
        *(int*)_Where = (int)((uint*)(*(int*)_Where) + _Off);
    }

    internal static unsafe _Really_trivial_ptr_iterator_tag* hab(_Really_trivial_ptr_iterator_tag* self, uint** first, uint** last)
    {
        return self;
    }

    internal static unsafe uint* hac(uint* _First, uint* _Last, uint* _Dest, _Trivially_copyable_ptr_iterator_tag tag)
    {
        uint num = (uint)(int)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, num);
        return (uint*)((byte*)_Dest + (int)num);
    }

    internal static unsafe uint* haf(uint* _First, uint* _Last, uint* _Dest, oy* allocator, _Really_trivial_ptr_iterator_tag tag, cg category)
    {
        uint num = (uint)(int)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, num);
        return (uint*)((byte*)_Dest + (int)num);
    }

    internal static unsafe void hag(uint** _Where, int _Off, random_access_iterator_tag tag)
    {
        *(int*)_Where = (int)((uint*)(*(int*)_Where) + _Off);
    }

    internal static unsafe SymbolC* hah(SymbolC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe SymbolBitMapC* haj(SymbolBitMapC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves a begin/end/capacity triple: the three words are copied into self and then zeroed in
    /// _Right. Afterwards only self refers to the buffer and _Right reads as empty. Zeroing after
    /// the copy is what keeps the two triples from pointing at one buffer.
    /// </summary>
    internal static unsafe os* naf(os* self, os* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return self;
    }

    /// <summary>
    /// Reads the byte flag at offset 128 of the display; ham sets the same byte to 1, and nothing
    /// here clears it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hal(DisplayC* self)
    {
        return *(sbyte*)((byte*)self + 128) != 0;
    }

    internal static unsafe void ham(DisplayC* self)
    {
        *(sbyte*)((byte*)self + 128) = 1;
    }

    /// <summary>
    /// Returns the raw byte at offset 12 of the display.
    /// </summary>
    internal static unsafe byte han(DisplayC* self)
    {
        return *((byte*)self + 12);
    }

    /// <summary>
    /// Stores size as a 16-bit value at offset 156; every ushort fits, so no bits are lost.
    /// </summary>
    internal static unsafe void hao(DisplayC* self, ushort size)
    {
        *(short*)((byte*)self + 156) = (short)size;
    }

    /// <summary>
    /// Reads the event pointer kept at offset 8 of the response; both hew constructors leave it
    /// null.
    /// </summary>
    internal static unsafe EventC* hap(TerminalResponseC* self)
    {
        return (EventC*)(*(int*)((byte*)self + 8));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool haq(DisplaySettingsC* self)
    {
        return *(sbyte*)((byte*)self + 20) != 0;
    }

    /// <summary>
    /// Writes platform, release and subrelease into three consecutive bytes and returns self for
    /// chaining.
    /// </summary>
    internal static unsafe TerminalC.VersionC* har(TerminalC.VersionC* self, byte platform, byte release, byte subrelease)
    {
        *(sbyte*)self = (sbyte)platform;
        *(sbyte*)((byte*)self + 1) = (sbyte)release;
        *(sbyte*)((byte*)self + 2) = (sbyte)subrelease;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool has(DateTimeC* self)
    {
        return *(sbyte*)((byte*)self + 27) != 0;
    }

    internal static unsafe void hax(KeysC* self)
    {
        eod((cl*)self);
    }

    /// <summary>
    /// Reads the display pointer at offset 0; hbb reads the popup pointer at offset 4, which hbc
    /// replaces.
    /// </summary>
    internal static unsafe DisplayC* haz(TerminalC* self)
    {
        return (DisplayC*)(*(int*)self);
    }

    internal static unsafe DisplayC* hbb(TerminalC* self)
    {
        return (DisplayC*)(*(int*)((byte*)self + 4));
    }

    /// <summary>
    /// Replaces the popup pointer at offset 4. The byte at offset 8 becomes 1 only when a non-null
    /// popup is being cleared to null, and 0 in every other case, including popup to popup and null
    /// to null. Bit 2 of the mask at 148 is set unconditionally, even when the same pointer is
    /// stored again. The previous popup is not freed here.
    /// </summary>
    internal static unsafe void hbc(TerminalC* self, DisplayC* popup)
    {
        int value = ((popup == null && (DisplayC*)(*(int*)((byte*)self + 4)) != null) ? 1 : 0);
        *(sbyte*)((byte*)self + 8) = (sbyte)value;
        *(int*)((byte*)self + 148) = *(int*)((byte*)self + 148) | 2;
        *(int*)((byte*)self + 4) = (int)popup;
    }

    /// <summary>
    /// hbd and nag read the same owned audio pointer at offset 12.
    /// </summary>
    internal static unsafe AudioC* hbd(TerminalC* self)
    {
        return (AudioC*)(*(int*)((byte*)self + 12));
    }

    internal static unsafe AudioC* nag(TerminalC* self)
    {
        return (AudioC*)(*(int*)((byte*)self + 12));
    }

    /// <summary>
    /// Installs an owned audio object. Storing the pointer already held returns at once, so an
    /// object is never freed and then reinstalled. A non-null value raises bit 4 of the mask. The
    /// old object, if any, is cleaned by djm and freed as a 36-byte block before the new pointer is
    /// stored. Passing null frees the old object and leaves the mask alone.
    /// </summary>
    internal static unsafe void hbe(TerminalC* self, AudioC* audio)
    {
        uint num = (uint)(*(int*)((byte*)self + 12));
        if ((int)num == (int)audio)
        {
            return;
        }

        if (audio != null)
        {
            *(int*)((byte*)self + 148) = *(int*)((byte*)self + 148) | 4;
        }

        num = (uint)(*(int*)((byte*)self + 12));
        if (num != 0)
        {
            AudioC* ptr = (AudioC*)num;
            djm(ptr);
            delete(ptr, 36u);
        }

        *(int*)((byte*)self + 12) = (int)audio;
    }

    /// <summary>
    /// Deleting destructor for audio: djm always runs, and the 36-byte free happens only when bit 0
    /// of flags is set.
    /// </summary>
    internal static unsafe void* hbf(AudioC* self, uint flags)
    {
        djm(self);
        if ((flags & 1u) != 0)
        {
            delete(self, 36u);
        }

        return self;
    }

    /// <summary>
    /// hbg and nah read the ringer pointer at offset 16.
    /// </summary>
    internal static unsafe RingerC* hbg(TerminalC* self)
    {
        return (RingerC*)(*(int*)((byte*)self + 16));
    }

    internal static unsafe RingerC* nah(TerminalC* self)
    {
        return (RingerC*)(*(int*)((byte*)self + 16));
    }

    /// <summary>
    /// Same ownership rules as hbe, for the pointer at offset 20. An equal pointer is a no-op, a
    /// non-null value raises bit 0x10, and the old block is cleaned by fei and freed as 16 bytes.
    /// </summary>
    internal static unsafe void hbk(TerminalC* self, DKBMsC* dkbms)
    {
        uint num = (uint)(*(int*)((byte*)self + 20));
        if ((int)num == (int)dkbms)
        {
            return;
        }

        if (dkbms != null)
        {
            *(int*)((byte*)self + 148) = *(int*)((byte*)self + 148) | 0x10;
        }

        num = (uint)(*(int*)((byte*)self + 20));
        if (num != 0)
        {
            DKBMsC* ptr2 = (DKBMsC*)num;
            fei((ck*)ptr2);
            delete(ptr2, 16u);
        }

        *(int*)((byte*)self + 20) = (int)dkbms;
    }

    internal static unsafe void* hbl(DKBMsC* self, uint flags)
    {
        fei((ck*)self);
        if ((flags & 1u) != 0)
        {
            delete(self, 16u);
        }

        return self;
    }

    /// <summary>
    /// Runs fei on the block without freeing it, unlike hbl with bit 0 set.
    /// </summary>
    internal static unsafe void hbm(DKBMsC* self)
    {
        fei((ck*)self);
    }

    /// <summary>
    /// Symbols, LEDs and keys live inside the terminal at offsets 24, 80 and 104, so these
    /// accessors return addresses into self rather than loading stored pointers. The pairs hbn/nai,
    /// hbo/naj and hbp/nak are identical.
    /// </summary>
    internal static unsafe SymbolsC* hbn(TerminalC* self)
    {
        return (SymbolsC*)((byte*)self + 24);
    }

    internal static unsafe SymbolsC* nai(TerminalC* self)
    {
        return (SymbolsC*)((byte*)self + 24);
    }

    internal static unsafe LedsC* hbo(TerminalC* self)
    {
        return (LedsC*)((byte*)self + 80);
    }

    internal static unsafe LedsC* naj(TerminalC* self)
    {
        return (LedsC*)((byte*)self + 80);
    }

    internal static unsafe KeysC* hbp(TerminalC* self)
    {
        return (KeysC*)((byte*)self + 104);
    }

    internal static unsafe KeysC* nak(TerminalC* self)
    {
        return (KeysC*)((byte*)self + 104);
    }

    /// <summary>
    /// Unlike hbe, the old date-time object is freed (efu, then a 28-byte delete) before the new
    /// pointer is stored. Bit 0x20 is raised afterwards, and only for a non-null value. Storing the
    /// same pointer again does nothing.
    /// </summary>
    internal static unsafe void hbq(TerminalC* self, DateTimeC* dateTime)
    {
        uint num = (uint)(*(int*)((byte*)self + 120));
        if ((int)dateTime == (int)num)
        {
            return;
        }

        if (num != 0)
        {
            DateTimeC* ptr2 = (DateTimeC*)num;
            efu(ptr2);
            delete(ptr2, 28u);
        }

        *(int*)((byte*)self + 120) = (int)dateTime;
        if (dateTime != null)
        {
            *(int*)((byte*)self + 148) = *(int*)((byte*)self + 148) | 0x20;
        }
    }

    internal static unsafe void* hbr(DateTimeC* self, uint flags)
    {
        efu(self);
        if ((flags & 1u) != 0)
        {
            delete(self, 28u);
        }

        return self;
    }

    internal static unsafe DateTimeC* hbs(TerminalC* self)
    {
        return (DateTimeC*)(*(int*)((byte*)self + 120));
    }

    /// <summary>
    /// Swaps the owned cache configuration at offset 124, freeing the old one with dzw and a
    /// 32-byte delete; no mask bit is raised. hbw does the same with ecw for offset 128.
    /// </summary>
    internal static unsafe void hbt(TerminalC* self, CacheConfigC* cacheConfig)
    {
        uint num = (uint)(*(int*)((byte*)self + 124));
        if ((int)cacheConfig == (int)num)
        {
            return;
        }

        if (num != 0)
        {
            CacheConfigC* ptr2 = (CacheConfigC*)num;
            dzw(ptr2);
            delete(ptr2, 32u);
        }

        *(int*)((byte*)self + 124) = (int)cacheConfig;
    }

    internal static unsafe void* hbu(CacheConfigC* self, uint flags)
    {
        dzw(self);
        if ((flags & 1u) != 0)
        {
            delete(self, 32u);
        }

        return self;
    }

    internal static unsafe CacheConfigC* hbv(TerminalC* self)
    {
        return (CacheConfigC*)(*(int*)((byte*)self + 124));
    }

    internal static unsafe void hbw(TerminalC* self, CacheDisplayConfigC* cacheDisplayConfig)
    {
        uint num = (uint)(*(int*)((byte*)self + 128));
        if ((int)cacheDisplayConfig == (int)num)
        {
            return;
        }

        if (num != 0)
        {
            CacheDisplayConfigC* ptr2 = (CacheDisplayConfigC*)num;
            ecw(ptr2);
            delete(ptr2, 32u);
        }

        *(int*)((byte*)self + 128) = (int)cacheDisplayConfig;
    }

    internal static unsafe void* hbx(CacheDisplayConfigC* self, uint flags)
    {
        ecw(self);
        if ((flags & 1u) != 0)
        {
            delete(self, 32u);
        }

        return self;
    }

    internal static unsafe CacheDisplayConfigC* hby(TerminalC* self)
    {
        return (CacheDisplayConfigC*)(*(int*)((byte*)self + 128));
    }

    /// <summary>
    /// Replaces the settings pointer at offset 132, releasing the old one through delete as a
    /// 24-byte block. Bit 0x40 is raised only for a non-null new value, and only when the pointer
    /// actually changes.
    /// </summary>
    internal static unsafe void hbz(TerminalC* self, DisplaySettingsC* settings)
    {
        uint num = (uint)(*(int*)((byte*)self + 132));
        if ((int)num != (int)settings)
        {
            if (num != 0)
            {
                delete((void*)num, 24u);
            }

            *(int*)((byte*)self + 132) = (int)settings;
            if (settings != null)
            {
                *(int*)((byte*)self + 148) = *(int*)((byte*)self + 148) | 0x40;
            }
        }
    }

    internal static unsafe DisplaySettingsC* hca(TerminalC* self)
    {
        return (DisplaySettingsC*)(*(int*)((byte*)self + 132));
    }

    /// <summary>
    /// Appends request to the list held inline at offset 136, through hco.
    /// </summary>
    internal static unsafe void hcb(TerminalC* self, TerminalRequestC* request)
    {
        hco((cj*)((byte*)self + 136), request);
    }

    /// <summary>
    /// Bounds-checked lookup: the count is (end − begin) &gt;&gt; 4, and an index at or past it
    /// yields null. With begin 0x1000 and end 0x1030 the count is 3, so index 2 returns 0x1020 and
    /// index 3 returns null.
    /// </summary>
    internal static unsafe TerminalRequestC* hcc(TerminalC* self, ushort index)
    {
        cj* ptr = (cj*)((byte*)self + 136);
        if (index < (uint)(*(int*)((byte*)ptr + 4) - *(int*)ptr >> 4))
        {
            return (TerminalRequestC*)(index * 16 + *(int*)ptr);
        }

        return null;
    }

    /// <summary>
    /// Runs dco on the member at offset 4, leaving the type word and the request's own storage
    /// untouched.
    /// </summary>
    internal static unsafe void hcf(TerminalRequestC* self)
    {
        dco((cn*)((byte*)self + 4));
    }

    /// <summary>
    /// Ignores the terminal and forwards the response and the marshaller to hey, returning its
    /// result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hch(TerminalC* self, TerminalResponseC* response, TmAam.Marshal.MarshallerC* marshaller)
    {
        return hey(response, marshaller);
    }

    /// <summary>
    /// Unchecked indexing: returns begin + _Pos·16 even past the end, unlike hcc. nal is identical.
    /// </summary>
    internal static unsafe TerminalRequestC* hck(cj* self, uint _Pos)
    {
        return (TerminalRequestC*)((int)(_Pos * 16u) + *(int*)self);
    }

    internal static unsafe TerminalRequestC* nal(cj* self, uint _Pos)
    {
        return (TerminalRequestC*)((int)(_Pos * 16u) + *(int*)self);
    }

    /// <summary>
    /// Live element count, (end − begin) / 16.
    /// </summary>
    internal static unsafe uint hcl(cj* self)
    {
        return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 4);
    }

    /// <summary>
    /// Clears the list: hdm cleans every element in [begin, end), then end is reset to begin. The
    /// capacity word at offset 8 and the buffer stay as they are, so later appends reuse the
    /// storage.
    /// </summary>
    internal static unsafe void hcm(cj* self)
    {
        hdm((TerminalRequestC*)(*(int*)self), (TerminalRequestC*)(*(int*)((byte*)self + 4)), (tk*)self);
        *(int*)((byte*)self + 4) = *(int*)self;
    }

    internal static unsafe void hcn(cj* self, TerminalRequestC* _Val)
    {
        hco(self, _Val);
    }

    /// <summary>
    /// Append entry point. When end differs from the capacity word there is room, and hcp builds
    /// the element in place. When they are equal the list is full, and hdk takes over with the
    /// current end. An empty list with no buffer has all words zero, so it goes to hdk.
    /// </summary>
    internal static unsafe void hco(cj* self, TerminalRequestC* value)
    {
        uint num = (uint)(*(int*)((byte*)self + 4));
        if (((*(int*)((byte*)self + 8) != (int)num) ? 1 : 0) != 0)
        {
            hcp(self, value);
        }
        else
        {
            hdk(self, num, value);
        }
    }

    /// <summary>
    /// Builds a copy of value at the end slot: the type word is copied directly and the member at
    /// +4 through dbw, then end advances 16 bytes. It writes at end without checking capacity, so
    /// it relies on hco having seen room first.
    /// </summary>
    internal static unsafe void hcp(cj* self, TerminalRequestC* value)
    {
        TerminalRequestC* ptr = (TerminalRequestC*)(*(int*)((byte*)self + 4));
        *(int*)ptr = *(int*)value;
        dbw((cn*)((byte*)ptr + 4), (cn*)((byte*)value + 4));
        *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 16;
    }

    internal static unsafe void hcq(cj* self)
    {
        hcy(self);
    }

    /// <summary>
    /// Empty list: begin, end and capacity are all zero, and there is no buffer.
    /// </summary>
    internal static unsafe cj* hcr(cj* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Views of the triple as TerminalRequestC** slots: offset 0 is begin (hct/nan), 4 is end
    /// (hcs/nam), 8 is capacity (hdc/naq).
    /// </summary>
    internal static unsafe TerminalRequestC** hcs(ct* self)
    {
        return (TerminalRequestC**)((byte*)self + 4);
    }

    internal static unsafe TerminalRequestC** nam(ct* self)
    {
        return (TerminalRequestC**)((byte*)self + 4);
    }

    internal static unsafe TerminalRequestC** hct(ct* self)
    {
        return (TerminalRequestC**)self;
    }

    internal static unsafe TerminalRequestC** nan(ct* self)
    {
        return (TerminalRequestC**)self;
    }

    internal static unsafe tk* hcu(ct* self)
    {
        return (tk*)self;
    }

    internal static unsafe void hcv(ct* self)
    {
    }

    internal static unsafe ct* hcw(ct* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Leaves the range untouched, whereas hcz cleans it through hdm.
    /// </summary>
    internal static unsafe void hcx(cj* self, TerminalRequestC* first, TerminalRequestC* last)
    {
    }

    internal static unsafe void hcz(cj* self, TerminalRequestC* _First, TerminalRequestC* _Last)
    {
        hdm(_First, _Last, (tk*)self);
    }

    /// <summary>
    /// True while end differs from the capacity word, meaning one more element can be built in
    /// place.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hda(cj* self)
    {
        int value = ((*(int*)((byte*)self + 8) != *(int*)((byte*)self + 4)) ? 1 : 0);
        return (byte)value != 0;
    }

    internal static unsafe tk* hdb(dn* self)
    {
        return (tk*)self;
    }

    internal static unsafe TerminalRequestC** hdc(ct* self)
    {
        return (TerminalRequestC**)((byte*)self + 8);
    }

    internal static unsafe TerminalRequestC** naq(ct* self)
    {
        return (TerminalRequestC**)((byte*)self + 8);
    }

    internal static unsafe dc* hdd(ct* self)
    {
        return (dc*)self;
    }

    internal static unsafe dc* nar(ct* self)
    {
        return (dc*)self;
    }

    /// <summary>
    /// Capacity in elements, (capacity − begin) / 16.
    /// </summary>
    internal static unsafe uint hde(cj* self)
    {
        return (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 4);
    }

    internal static unsafe dc* hdg(dn* self)
    {
        return (dc*)self;
    }

    internal static unsafe dc* nas(dn* self)
    {
        return (dc*)self;
    }

    internal static unsafe TerminalRequestC* hdh(TerminalRequestC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe TerminalRequestC* hdi(TerminalRequestC* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Constructs a copy at _Ptr the way hcp does, but moves no end pointer; heq is the variant
    /// that uses mxa for the member.
    /// </summary>
    internal static unsafe void hdj(tk* allocator, TerminalRequestC* _Ptr, TerminalRequestC* source)
    {
        *(int*)_Ptr = *(int*)source;
        dbw((cn*)((byte*)_Ptr + 4), (cn*)((byte*)source + 4));
    }

    internal static unsafe dn* hdl(dn* self, _Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Cleans each 16-byte element in [_First, _Last) by running dco on its member at +4; the type
    /// word is left alone and no memory is freed. An empty range does nothing. _Last must be
    /// reachable from _First in 16-byte steps, or the loop does not stop there. hdz is the same
    /// loop.
    /// </summary>
    internal static unsafe void hdm(TerminalRequestC* _First, TerminalRequestC* _Last, tk* _Al)
    {
        TerminalRequestC* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                dco((cn*)((byte*)ptr + 4));
                ptr = (TerminalRequestC*)((byte*)ptr + 16);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Copy assignment: the type word is copied and the member at +4 goes through dbw; nat does the
    /// same with mxa.
    /// </summary>
    [SpecialName]
    internal static unsafe TerminalRequestC* hdn(TerminalRequestC* self, TerminalRequestC* other)
    {
        *(int*)self = *(int*)other;
        dbw((cn*)((byte*)self + 4), (cn*)((byte*)other + 4));
        return self;
    }

    internal static unsafe dc* hdo(dc* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Next capacity for a growing list. Current capacity grows by half, but if that would pass the
    /// maximum of 268435455 elements, the requested size is returned unchanged. Otherwise the
    /// larger of the grown value and _Newsize wins. Capacity 10 grows to 15, so a request for 11
    /// yields 15 and a request for 20 yields 20; capacity 0 yields exactly _Newsize.
    /// </summary>
    internal static unsafe uint hdr(cj* self, uint _Newsize)
    {
        uint num = (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 4);
        uint num2 = num >> 1;
        if (num > 268435455 - num2)
        {
            return _Newsize;
        }

        uint num3 = num2 + num;
        uint num4 = ((num3 >= _Newsize) ? num3 : _Newsize);
        return num4;
    }

    internal static unsafe void hds(cj* self, TerminalRequestC* _First, TerminalRequestC* _Last, TerminalRequestC* _Dest)
    {
        hea(_First, _Last, _Dest, (tk*)self);
    }

    internal static unsafe TerminalRequestC* hdt(cj* self, TerminalRequestC* _First, TerminalRequestC* _Last, TerminalRequestC* _Dest)
    {
        return hea(_First, _Last, _Dest, (tk*)self);
    }

    /// <summary>
    /// 268435455 is the largest count whose size in 16-byte elements still fits in 32 bits
    /// (268435455 × 16 = 4294967280); hdx returns the same value.
    /// </summary>
    internal static unsafe uint hdu(cj* self)
    {
        return 268435455u;
    }

    internal static unsafe TerminalRequestC* hdv(tk* self, uint _Count)
    {
        uint num = ((_Count <= 268435455) ? (_Count * 16) : uint.MaxValue);
        void* ptr = ((num >= 4096) ? cwx(num) : ((num == 0) ? null : @new(num)));
        return (TerminalRequestC*)ptr;
    }

    internal static unsafe tk* hdw(tk* self)
    {
        return self;
    }

    internal static unsafe uint hdx(tk* allocator)
    {
        return 268435455u;
    }

    internal static unsafe tk* nao(ct* self)
    {
        return (tk*)self;
    }

    internal static unsafe void hdy(cj* self, TerminalRequestC* _First, TerminalRequestC* _Last, TerminalRequestC* _Dest, cg category)
    {
        hea(_First, _Last, _Dest, (tk*)self);
    }

    internal static unsafe tk* nap(dn* self)
    {
        return (tk*)self;
    }

    internal static unsafe void hdz(TerminalRequestC* _First, TerminalRequestC* _Last, tk* _Al, gs tag)
    {
        if (_First != _Last)
        {
            do
            {
                dco((cn*)((byte*)_First + 4));
                _First = (TerminalRequestC*)((byte*)_First + 16);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe int heb(TerminalRequestC** _First, TerminalRequestC** _Last)
    {
        return *(int*)_Last - *(int*)_First >> 4;
    }

    internal static unsafe void hec(tk* allocator, TerminalRequestC* _Ptr)
    {
        dco((cn*)((byte*)_Ptr + 4));
    }

    internal static unsafe TerminalRequestC* hed(TerminalRequestC* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe int hee(TerminalRequestC** _First, TerminalRequestC** _Last, random_access_iterator_tag tag)
    {
        return *(int*)_Last - *(int*)_First >> 4;
    }

    internal static unsafe TerminalRequestC* hef(TerminalRequestC* _Src, int count)
    {
        return _Src;
    }

    internal static unsafe void hei(TerminalRequestC** _It, TerminalRequestC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    /// <summary>
    /// Deleting destructor for a request: dco runs on the member at +4, then the 16-byte block is
    /// freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* hej(TerminalRequestC* self, uint flags)
    {
        dco((cn*)((byte*)self + 4));
        if ((flags & 1u) != 0)
        {
            delete(self, 16u);
        }

        return self;
    }

    /// <summary>
    /// Sets the first word to the second and returns it. After this, hel cleans an empty range, so
    /// the elements built since hem stay intact.
    /// </summary>
    internal static unsafe TerminalRequestC* hek(tn* self)
    {
        int num = *(int*)((byte*)self + 4);
        *(int*)self = num;
        return (TerminalRequestC*)num;
    }

    /// <summary>
    /// Cleans every element between the first and second words with hdm, passing the third word as
    /// the allocator argument.
    /// </summary>
    internal static unsafe void hel(tn* self)
    {
        hdm((TerminalRequestC*)(*(int*)self), (TerminalRequestC*)(*(int*)((byte*)self + 4)), (tk*)(*(int*)((byte*)self + 8)));
    }

    /// <summary>
    /// Records _Dest as both the start and the current position and keeps the allocator in the
    /// third word; heo then builds at the current position.
    /// </summary>
    internal static unsafe tn* hem(tn* self, TerminalRequestC* _Dest, tk* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((byte*)self + 4) = (int)_Dest;
        *(int*)((byte*)self + 8) = (int)_Al_;
        return self;
    }

    internal static unsafe TerminalRequestC* hen(TerminalRequestC* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a copy of value at the current position through mxa, then advances that position by
    /// 16, which widens the range hel would clean.
    /// </summary>
    internal static unsafe void heo(tn* self, TerminalRequestC* value)
    {
        TerminalRequestC* ptr = (TerminalRequestC*)(*(int*)((byte*)self + 4));
        *(int*)ptr = *(int*)value;
        mxa((cn*)((byte*)ptr + 4), (cn*)((byte*)value + 4));
        *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 16;
    }

    internal static unsafe TerminalRequestC* hep(TerminalRequestC* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void heq(tk* allocator, TerminalRequestC* _Ptr, TerminalRequestC* source)
    {
        *(int*)_Ptr = *(int*)source;
        mxa((cn*)((byte*)_Ptr + 4), (cn*)((byte*)source + 4));
    }

    internal static unsafe TerminalRequestC* nat(TerminalRequestC* self, TerminalRequestC* other)
    {
        *(int*)self = *(int*)other;
        mxa((cn*)((byte*)self + 4), (cn*)((byte*)other + 4));
        return self;
    }

    /// <summary>
    /// Default request: type word 0 and an empty member at +4 (three zero words).
    /// </summary>
    internal static unsafe TerminalRequestC* hdn(TerminalRequestC* self)
    {
        *(int*)self = 0;
        cn* ptr = (cn*)((byte*)self + 4);
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        *(int*)((byte*)ptr + 8) = 0;
        return self;
    }

    /// <summary>
    /// Same as the default constructor, but stores type in the first word.
    /// </summary>
    internal static unsafe TerminalRequestC* hdn(TerminalRequestC* self, TerminalRequestC.Type type)
    {
        *(int*)self = (int)type;
        cn* ptr = (cn*)((byte*)self + 4);
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        *(int*)((byte*)ptr + 8) = 0;
        return self;
    }

    /// <summary>
    /// Passes parameter to dbt together with the request's member at +4.
    /// </summary>
    internal static unsafe void hev(TerminalRequestC* self, HeapStr* parameter)
    {
        dbt((cn*)((byte*)self + 4), parameter);
    }

    /// <summary>
    /// Returns element _Pos of a 12-byte-stride array whose begin address is the first word of
    /// self; there is no bounds check.
    /// </summary>
    internal static unsafe HeapStr* mqz(cn* self, uint _Pos)
    {
        return (HeapStr*)((int)(_Pos * 12u) + *(int*)self);
    }

    /// <summary>
    /// Default response: all five words are zero, so the action pointer at 4 and the event pointer
    /// at 8 are null.
    /// </summary>
    internal static unsafe TerminalResponseC* hew(TerminalResponseC* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        return self;
    }

    /// <summary>
    /// Forwards the response to hfa.
    /// </summary>
    internal static unsafe void hex(TerminalResponseC* self)
    {
        hfa(self);
    }

    /// <summary>
    /// Builds a response holding its own copy of action. The first word becomes 1, and the words at
    /// 8–16 are cleared. A 60-byte block is allocated and filled by dac from action. The flag is
    /// set only after dac returns, so if dac throws, the finally block frees the 60 bytes before
    /// the exception leaves. A null allocation stores a null action pointer at offset 4.
    /// </summary>
    internal static unsafe TerminalResponseC* hew(TerminalResponseC* self, ActionC* action)
    {
        *(int*)self = 1;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        ActionC* ptr = (ActionC*)@new(60u);
        ActionC* result;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                result = dac(ptr, action);
            }
            else
            {
                result = null;
            }

            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 60u);
            }
        }

        *(int*)((byte*)self + 4) = (int)result;
        return self;
    }
}
