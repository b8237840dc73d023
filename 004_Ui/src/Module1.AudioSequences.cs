/*
 * Provides vector machinery for audio sequence data held as raw memory. There are three kinds of
 * vector: a vector of 20-byte AudioSequenceC records, a vector of 16-byte CompoundToneC records
 * stored at offset 4 of each AudioSequenceC, and a vector of 4-byte ToneC pointers stored at
 * offset 4 of each CompoundToneC. Each vector is three 32-bit address slots: first, last and end.
 * The helpers derive size and capacity from those slots, allocate buffers under a per-type maximum
 * count, grow capacity by half again, copy-assign or move vectors, and walk ranges to copy or
 * release the nested vectors. The ne, nk and nm guards hold a destination start, a running end and
 * an allocator while a range is being built.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Chooses the new capacity for an AudioSequenceC vector that must hold at least _Newsize
    /// elements. Normal growth is the current capacity plus half of it: a capacity of 10 becomes
    /// 15, and a request for 20 raises that to 20. When adding the half would pass 214748364, the
    /// request itself is returned instead.
    /// </summary>
    internal unsafe static uint dmi(std.mr* self, uint _Newsize)
    {
        // Capacity is the byte span from first (offset 0) to end (offset 8) divided by the 20-byte
        // record size.
        uint capacity = (uint)((*(int*)((nint)self + 8) - *(int*)self) / 20);
        uint growth;
        // The check subtracts from the limit, so it cannot overflow before capacity plus growth is
        // formed.
        if (capacity <= 214748364 - (growth = capacity >> 1))
        {
            if ((capacity = growth + capacity) < _Newsize)
            {
                capacity = _Newsize;
            }

            return capacity;
        }
        else
        {
            return _Newsize;
        }
    }

    /// <summary>
    /// dmj, dmk and dmq all pass the range and this vector, used as the allocator, to dnd; only dmk
    /// returns dnd's result.
    /// </summary>
    internal unsafe static void dmj(std.mr* self, TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, TmAam.AudioSequenceC* _Dest)
        => dnd(_First, _Last, _Dest, unchecked((std.mu*)self));
    internal unsafe static TmAam.AudioSequenceC* dmk(std.mr* self, TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, TmAam.AudioSequenceC* _Dest)
        => dnd(_First, _Last, _Dest, unchecked((std.mu*)self));

    /// <summary>
    /// 214748364 is 4294967295 divided by 20 and rounded down, so that many records times 20 bytes
    /// still fits in a uint.
    /// </summary>
    internal unsafe static uint dml(std.mr* self) => 214748364;

    internal unsafe static TmAam.AudioSequenceC* dmm(std.mu* self, uint _Count)
    {
        // For oversized counts this product can wrap, but then the limit test picks the first
        // branch and the product is not used.
        uint size = _Count * 20;
        return unchecked((TmAam.AudioSequenceC*)((_Count > 214748364) ? cwx(uint.MaxValue)
            : (size < 4096) ? ((size != 0) ? @new(size) : default(void*)) : cwx(size)));
    }

    internal unsafe static std.mu* dmn(std.mu* self) => self;

    internal unsafe static uint dmp(std.mu* allocator) => 214748364;

    internal unsafe static void dmq(std.mr* self, TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, TmAam.AudioSequenceC* _Dest, std.cg tag)
        => dnd(_First, _Last, _Dest, unchecked((std.mu*)self));

    internal unsafe static std.my* dmr(std.my* self, std.my* _Al) => self;

    internal unsafe static TmAam.AudioSequenceC.CompoundToneC** mrz(std.mx* self)
        => unchecked((TmAam.AudioSequenceC.CompoundToneC**)((nint)self + 4));

    internal unsafe static std.my* msb(std.mx* self) => (std.my*)self;

    /// <summary>
    /// Resets the CompoundToneC vector to empty and, for a nonzero capacity, gives it a fresh
    /// buffer with first and last at its start. It returns false only for a zero capacity. The
    /// three slots are overwritten without releasing what they held, so the vector must not own a
    /// buffer on entry.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dms(std.ms* self, uint _Newcapacity)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        // A zero request leaves all three slots null and allocates nothing.
        if (_Newcapacity == 0)
        {
            return false;
        }

        // Counts above 268435455, the largest whose 16-byte total fits in 32 bits, go to dmu
        // before allocation.
        if (_Newcapacity > 268435455)
        {
            dmu();
        }

        void* buffer = (void*)dmw(unchecked((std.my*)self), _Newcapacity);
        *(int*)self = (int)buffer;
        *(int*)((nint)self + 4) = (int)buffer;
        *(int*)((nint)self + 8) = (int)((void*)((int)_Newcapacity * 16 + (nint)buffer));
        return true;
    }

    internal unsafe static uint dmt(std.ms* self)
    {
        // Size, unlike capacity, uses the last slot at offset 4; shifting right by 4 divides by
        // the 16-byte CompoundToneC size.
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 4);
    }

    internal unsafe static std.my* msd(std.mz* self) => (std.my*)self;

    internal unsafe static uint dmv(std.ms* self) { return 268435455; }

    /// <summary>
    /// Same allocation rule as dmm, with 16-byte elements and a limit of 268435455.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dmw(std.my* self, uint _Count)
    {
        uint size = _Count * 16;
        return unchecked((TmAam.AudioSequenceC.CompoundToneC*)((_Count > 268435455) ? cwx(uint.MaxValue)
            : (size < 4096) ? ((size != 0) ? @new(size) : default(void*)) : cwx(size)));
    }

    internal unsafe static uint dmx(std.my* allocator) => 268435455;

    internal unsafe static void dmy(TmAam.AudioSequenceC** _First, TmAam.AudioSequenceC** _Last) { }

    internal unsafe static TmAam.AudioSequenceC* dmz(TmAam.AudioSequenceC* _Ptr) => _Ptr;

    internal unsafe static void dma(std.mu* left, std.mu* right, std.gs tag) { }

    /// <summary>
    /// Releases the nested CompoundToneC vector at offset 4 of every AudioSequenceC in [_First,
    /// _Last) through dla; the records' own storage is not freed. An empty range does nothing.
    /// </summary>
    internal unsafe static void dnb(TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, std.mu* _Al, std.gs tag)
    {
        if (_First != _Last)
        {
            // The loop ends on equality, so _Last must lie a whole number of 20-byte steps after
            // _First.
            do
            {
                dla(unchecked((std.ms*)((nint)_First + 4)));
                _First = unchecked((TmAam.AudioSequenceC*)unchecked((long)_First + 20));
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// CompoundToneC counterpart of dnb: doi releases the ToneC pointer vector at offset 4 of each
    /// 16-byte record.
    /// </summary>
    internal unsafe static void dnc(TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last, std.my* _Al, std.gs tag)
    {
        if (_First != _Last)
        {
            do
            {
                doi(unchecked((std.nf*)((nint)_First + 4)));
                _First = unchecked((TmAam.AudioSequenceC.CompoundToneC*)unchecked((long)_First + 16));
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Both arguments point at iterator slots. The addresses stored there are read and their byte
    /// distance is divided by 20, so addresses 100 and 160 give 3.
    /// </summary>
    internal unsafe static int dne(TmAam.AudioSequenceC** _First, TmAam.AudioSequenceC** _Last)
        => (*(int*)_Last - *(int*)_First) / 20;

    /// <summary>
    /// Returns the byte size of _Count AudioSequenceC records, saturating at uint.MaxValue once the
    /// count exceeds 214748364. A count of 3 gives 60, while 300000000 gives 4294967295.
    /// </summary>
    internal static uint dnf(uint _Count)
    {
        uint size = _Count * 20;
        uint result;
        if (214748364 >= _Count)
        {
            result = size;
        }
        else
        {
            { result = uint.MaxValue; }
        }

        size = result;
        return size;
    }

    /// <summary>
    /// Produces an empty vector by zeroing first, last and end; the allocator argument is not
    /// stored.
    /// </summary>
    internal unsafe static std.mx* dng(std.mx* self, std.my* _Al)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Copies CompoundToneC records into a destination through dny, passing this vector as the
    /// allocator.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dnh(std.ms* self, TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last, TmAam.AudioSequenceC.CompoundToneC* _Dest)
        => dny(_First, _Last, _Dest, unchecked((std.my*)self));

    /// <summary>
    /// AudioSequenceC version of dms: the same reset and the same false result for zero. The check
    /// is against 214748364, dmg is called when it fails, and end is placed 20 bytes per element
    /// past the buffer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dni(std.mr* self, uint _Newcapacity)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        if (_Newcapacity == 0)
        {
            return false;
        }

        if (_Newcapacity > 214748364)
        {
            dmg();
        }

        void* buffer = (void*)dmm(unchecked((std.mu*)self), _Newcapacity);
        *(int*)self = (int)buffer;
        *(int*)((nint)self + 4) = (int)buffer;
        *(int*)((nint)self + 8) = (int)((void*)((int)_Newcapacity * 20 + (nint)buffer));
        return true;
    }

    internal static unsafe void dnj(TmAam.AudioSequenceC** first, TmAam.AudioSequenceC** last, std.gs tag) { }

    /// <summary>
    /// Number of whole 20-byte records between two raw AudioSequenceC pointers.
    /// </summary>
    internal unsafe static int dnk(TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last)
        => (int)(((nint)_Last - (nint)_First) / 20);

    internal unsafe static TmAam.AudioSequenceC* dnl(std.mr* self, TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, TmAam.AudioSequenceC* _Dest)
        => dow(_First, _Last, _Dest, unchecked((std.mu*)self));

    /// <summary>
    /// Steps by _Off whole records; a negative offset moves back, so -2 subtracts 40 bytes.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC* dnm(TmAam.AudioSequenceC* _First, int _Off)
        => unchecked((TmAam.AudioSequenceC*)((long)_Off * 20 + (nint)_First));

    /// <summary>
    /// Copy-assigns records from [_First, _Last) onto records already constructed at _Dest. Each
    /// record gets the 16-bit value at offset 0, the nested vector at offset 4 through dpm, and the
    /// byte at offset 16. Returns the position just past the last record written, which is _Dest
    /// itself for an empty range.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC* dnn(TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, TmAam.AudioSequenceC* _Dest)
    {
        TmAam.AudioSequenceC* dest = _Dest;
        TmAam.AudioSequenceC* source = _First;
        if (_First != _Last)
        {
            // dest and source advance by the same 20 bytes, so dest plus this fixed difference
            // always addresses the current source record; the nested source vector is reached that
            // way.
            int offset = (int)((nint)_First - (nint)_Dest);
            do
            {
                *(ushort*)dest = *(ushort*)source;
                dpm(unchecked((std.ms*)((nint)dest + 4)), unchecked((std.ms*)((nint)dest + offset + 4)));
                *(sbyte*)((nint)dest + 16) = *(sbyte*)((nint)source + 16);
                dest = unchecked((TmAam.AudioSequenceC*)unchecked((long)dest + 20));
                source = unchecked((TmAam.AudioSequenceC*)unchecked((long)source + 20));
            }
            while (source != _Last);
        }

        return dest;
    }

    /// <summary>
    /// Destroys one record in place by releasing its nested vector; the allocator argument is not
    /// used.
    /// </summary>
    internal unsafe static void dno(std.mu* allocator, TmAam.AudioSequenceC* _Ptr)
        => dla(unchecked((std.ms*)((nint)_Ptr + 4)));

    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dnp(TmAam.AudioSequenceC.CompoundToneC* _Ptr) => _Ptr;

    /// <summary>
    /// Destroys one CompoundToneC in place by releasing its ToneC pointer vector.
    /// </summary>
    internal unsafe static void dnq(std.my* allocator, TmAam.AudioSequenceC.CompoundToneC* _Ptr)
        => doi(unchecked((std.nf*)((nint)_Ptr + 4)));

    internal unsafe static int dnr(TmAam.AudioSequenceC** _First, TmAam.AudioSequenceC** _Last, std.random_access_iterator_tag tag)
        => (*(int*)_Last - *(int*)_First) / 20;

    internal unsafe static TmAam.AudioSequenceC* dns(TmAam.AudioSequenceC* _Src, int unused) => _Src;

    /// <summary>
    /// Writes a raw pointer back into an iterator slot as a 32-bit address.
    /// </summary>
    internal unsafe static void dnv(TmAam.AudioSequenceC** _It, TmAam.AudioSequenceC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal unsafe static std.my* dnw(std.my* _Arg) => _Arg;

    /// <summary>
    /// Builds an empty CompoundToneC vector holder; only the three address slots are written, so
    /// the allocator value is not kept.
    /// </summary>
    internal unsafe static std.mz* dnx(std.mz* self, std._One_then_variadic_args_t tag, std.my* _Val1)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Shifting right by 4 divides the byte distance between the two stored addresses by 16.
    /// </summary>
    internal unsafe static int dnz(TmAam.AudioSequenceC.CompoundToneC** _First, TmAam.AudioSequenceC.CompoundToneC** _Last)
        => (*(int*)_Last - *(int*)_First) >> 4;

    /// <summary>
    /// Destructor entry for one AudioSequenceC: the nested vector is always released, and when bit
    /// 0 of flags is set the 20-byte record is deleted as well. The pointer is returned in both
    /// cases.
    /// </summary>
    internal unsafe static void* doa(TmAam.AudioSequenceC* self, uint flags)
    {
        dla(unchecked((std.ms*)((nint)self + 4)));
        if ((flags & 1) != 0)
        {
            delete(self, 20);
        }

        return self;
    }

    /// <summary>
    /// Same pattern as doa for a 16-byte CompoundToneC.
    /// </summary>
    internal unsafe static void* dob(TmAam.AudioSequenceC.CompoundToneC* self, uint flags)
    {
        doi(unchecked((std.nf*)((nint)self + 4)));
        if ((flags & 1) != 0)
        {
            delete(self, 16);
        }

        return self;
    }

    internal unsafe static void doc(TmAam.AudioSequenceC.CompoundToneC* _Ptr)
        => doi(unchecked((std.nf*)((nint)_Ptr + 4)));

    /// <summary>
    /// Copies the running end into the start slot and returns it. Afterwards the two slots are
    /// equal, so the recorded span is empty when doe later passes the slots to dmc.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC* dod(std.ne* self)
    {
        int last = *(int*)((nint)self + 4);
        *(int*)self = last;
        return (TmAam.AudioSequenceC*)last;
    }

    internal unsafe static void doe(std.ne* self)
    {
        // Passes start, running end and allocator, in that order, to dmc.
        dmc(*(int*)self, *(int*)((nint)self + 4), *(int*)((nint)self + 8));
    }

    /// <summary>
    /// Prepares the guard for construction at _Dest: start and running end both equal _Dest, and
    /// the allocator pointer goes in the third slot.
    /// </summary>
    internal unsafe static std.ne* dof(std.ne* self, TmAam.AudioSequenceC* _Dest, std.mu* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((nint)self + 4) = (int)_Dest;
        *(int*)((nint)self + 8) = (int)_Al_;
        return self;
    }

    internal unsafe static std.na* dog(std.na* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal unsafe static void doh(std.nf* self) => doi(self);

    /// <summary>
    /// Slot accessors for a ToneC pointer vector: offset 8 is end, offset 4 is last and offset 0 is
    /// first. msi, msj and msk return the same three addresses.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.ToneC** doj(std.ng* self) => (TmAam.AudioSequenceC.ToneC**)((nint)self + 8);

    internal unsafe static TmAam.AudioSequenceC.ToneC** dok(std.ng* self) => (TmAam.AudioSequenceC.ToneC**)((nint)self + 4);

    internal unsafe static TmAam.AudioSequenceC.ToneC** dol(std.ng* self) => (TmAam.AudioSequenceC.ToneC**)(self);

    internal unsafe static std.nh* dom(std.ng* self) => (std.nh*)self;

    internal unsafe static void don(std.ng* self) { }

    internal unsafe static void doo(std.nf* self, TmAam.AudioSequenceC.ToneC* _First, TmAam.AudioSequenceC.ToneC* _Last) { }

    /// <summary>
    /// Capacity of a ToneC pointer vector: end minus first, divided by the 4-byte pointer size.
    /// </summary>
    internal unsafe static uint dop(std.nf* self) => (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);

    internal unsafe static std.nh* dor(std.ni* self) => (std.nh*)self;

    internal unsafe static TmAam.AudioSequenceC.ToneC** msi(std.ng* self) => (TmAam.AudioSequenceC.ToneC**)((nint)self + 8);

    internal unsafe static TmAam.AudioSequenceC.ToneC** msk(std.ng* self) => (TmAam.AudioSequenceC.ToneC**)(self);

    internal unsafe static std.nj* dos(std.ng* self) => (std.nj*)self;

    internal unsafe static std.nj* dot(std.ni* self) => (std.nj*)self;

    internal unsafe static std.nj* msn(std.ng* self) => (std.nj*)self;

    internal unsafe static std.nj* mso(std.ni* self) => (std.nj*)self;

    internal unsafe static TmAam.AudioSequenceC* dou(TmAam.AudioSequenceC* _Arg) => _Arg;

    /// <summary>
    /// Same distance as dnk, chosen through the random-access tag.
    /// </summary>
    internal unsafe static int dov(TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, std.random_access_iterator_tag tag)
        => (int)(((nint)_Last - (nint)_First) / 20);

    /// <summary>
    /// Moves the iterator stored at _Where by _Off records, 20 bytes each.
    /// </summary>
    internal unsafe static void dox(TmAam.AudioSequenceC** _Where, int _Off)
    {
        *(int*)_Where = (int)((int)_Off * 20 + (nint)(*(int*)_Where));
    }

    /// <summary>
    /// Same copy-assignment as dnn, but it addresses the source record directly: _First + 16 - 12
    /// is simply offset 4 of the source. Returns the end of the destination range.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC* doz(TmAam.AudioSequenceC* _First, TmAam.AudioSequenceC* _Last, TmAam.AudioSequenceC* _Dest, std._General_ptr_iterator_tag tag)
    {
        if (_First != _Last)
        {
            do
            {
                *(ushort*)_Dest = *(ushort*)_First;
                dpm(unchecked((std.ms*)((nint)_Dest + 4)), unchecked((std.ms*)((nint)_First + 16 - 12)));
                *(sbyte*)((nint)_Dest + 16) = *(sbyte*)((nint)_First + 16);
                _Dest = unchecked((TmAam.AudioSequenceC*)unchecked((long)_Dest + 20));
                _First = unchecked((TmAam.AudioSequenceC*)unchecked((long)_First + 20));
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dpb(TmAam.AudioSequenceC.CompoundToneC* _Ptr) => _Ptr;

    internal unsafe static int dpc(TmAam.AudioSequenceC.CompoundToneC** _First, TmAam.AudioSequenceC.CompoundToneC** _Last, std.random_access_iterator_tag tag)
        => (*(int*)_Last - *(int*)_First) >> 4;

    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dpd(TmAam.AudioSequenceC.CompoundToneC* _Src, int unused) => _Src;

    internal unsafe static void dpg(TmAam.AudioSequenceC.CompoundToneC** _It, TmAam.AudioSequenceC.CompoundToneC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }


    internal unsafe static void dph(TmAam.AudioSequenceC.ToneC* _First, TmAam.AudioSequenceC.ToneC* _Last, std.nh* _Al) { }

    /// <summary>
    /// Copy-assigns one AudioSequenceC: the 16-bit field, the nested vector through dpm, and the
    /// byte at offset 16. Returns self.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC* dpi(TmAam.AudioSequenceC* self, TmAam.AudioSequenceC* source)
    {
        *(ushort*)self = *(ushort*)source;
        dpm(unchecked((std.ms*)((nint)self + 4)), unchecked((std.ms*)((nint)source + 4)));
        *(sbyte*)((nint)self + 16) = *(sbyte*)((nint)source + 16);
        return self;
    }

    /// <summary>
    /// CompoundToneC-guard counterpart of dod: the running end is copied into the start slot and
    /// returned.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dpj(std.nk* self)
    {
        int last = *(int*)((nint)self + 4);
        *(int*)self = last;
        return (TmAam.AudioSequenceC.CompoundToneC*)last;
    }

    internal unsafe static void dpk(std.nk* self)
    {
        // Passes the guard's three slots to dmd.
        dmd(*(int*)self, *(int*)((nint)self + 4), *(int*)((nint)self + 8));
    }

    /// <summary>
    /// Same layout as dof, for the CompoundToneC construction guard.
    /// </summary>
    internal unsafe static std.nk* dpl(std.nk* self, TmAam.AudioSequenceC.CompoundToneC* _Dest, std.my* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((nint)self + 4) = (int)_Dest;
        *(int*)((nint)self + 8) = (int)_Al_;
        return self;
    }

    /// <summary>
    /// Copy-assigns a CompoundToneC vector by giving dqd the first and last addresses of _Right.
    /// Assigning a vector to itself is skipped and leaves it unchanged. Returns self.
    /// </summary>
    internal unsafe static std.ms* dpm(std.ms* self, std.ms* _Right)
    {
        if (self != _Right)
        {
            std.forward_iterator_tag tag = default;
            dqd(self, (TmAam.AudioSequenceC.CompoundToneC*)(*(int*)_Right), (TmAam.AudioSequenceC.CompoundToneC*)(*(int*)((nint)_Right + 4)), tag);
        }

        return self;
    }

    internal unsafe static void dpn(std.mx* self, std.my* _Al) { }

    /// <summary>
    /// Same step as dox, selected through the random-access tag.
    /// </summary>
    internal unsafe static void dpp(TmAam.AudioSequenceC** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *(int*)_Where = (int)((int)_Off * 20 + (nint)(*(int*)_Where));
    }

    internal unsafe static TmAam.AudioSequenceC* dpq(TmAam.AudioSequenceC* _Arg) => _Arg;

    /// <summary>
    /// Constructs one CompoundToneC at the guard's running end: the 16-bit field is copied and the
    /// ToneC vector is copy-built through dqi. The running end then moves forward 16 bytes. Because
    /// it advances only after dqi returns, the guard's span covers only finished records.
    /// </summary>
    internal unsafe static void dps(std.nk* self, TmAam.AudioSequenceC.CompoundToneC* source)
    {
        TmAam.AudioSequenceC.CompoundToneC* target = (TmAam.AudioSequenceC.CompoundToneC*)(*(int*)((nint)self + 4));
        *(ushort*)target = *(ushort*)source;
        dqi(unchecked((std.nf*)((nint)target + 4)), unchecked((std.nf*)((nint)source + 4)));
        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 16;
    }

    internal unsafe static void dpt(TmAam.AudioSequenceC.ToneC* first, TmAam.AudioSequenceC.ToneC* last, std.nh* allocator, std.cg tag) { }

    internal unsafe static std.ms* dpu(std.ms* _Val) => _Val;

    /// <summary>
    /// Replaces the contents with [_First, _Last) through dqd, without the self-assignment check
    /// that dpm has.
    /// </summary>
    internal unsafe static void dpv(std.ms* self, TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last)
    {
        std.forward_iterator_tag tag = default;
        dqd(self, _First, _Last, tag);
    }

    internal unsafe static void dpw(std.my* _Left, std.my* _Right) { }

    /// <summary>
    /// Moves a vector: all three slots are copied to self and then zeroed in _Right, leaving _Right
    /// empty and self holding the buffer. Self's previous slots are overwritten, so self should own
    /// nothing on entry.
    /// </summary>
    internal unsafe static std.ms* msh(std.ms* self, std.ms* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
        return self;
    }

    /// <summary>
    /// Same slot transfer as msh, but nothing is returned.
    /// </summary>
    internal unsafe static void dpx(std.ms* self, std.ms* _Right, std.cg tag)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    internal unsafe static void dpy(std.mx* self, std.mx* _Right) { }

    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dqa(TmAam.AudioSequenceC.CompoundToneC* _Arg) => _Arg;

    /// <summary>
    /// Copy-constructs a CompoundToneC at _Ptr: the 16-bit field is copied and dqi builds the ToneC
    /// vector at offset 4 from the source's.
    /// </summary>
    internal unsafe static void dqb(std.my* allocator, TmAam.AudioSequenceC.CompoundToneC* _Ptr, TmAam.AudioSequenceC.CompoundToneC* _Src)
    {
        *(ushort*)_Ptr = *(ushort*)_Src;
        dqi(unchecked((std.nf*)((nint)_Ptr + 4)), unchecked((std.nf*)((nint)_Src + 4)));
    }

    internal unsafe static void dqc(TmAam.AudioSequenceC.CompoundToneC** _First, TmAam.AudioSequenceC.CompoundToneC** _Last) { }

    internal unsafe static void dpw(std.my* left, std.my* right, std.gs tag) { }

    internal unsafe static std.my* dqe(std.my* _Arg) => _Arg;

    internal unsafe static std.ms* dqf(std.ms* _Arg) => _Arg;

    /// <summary>
    /// Copies one CompoundToneC through dqi, the same routine dqb and dps use to construct, and
    /// returns self.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dqg(TmAam.AudioSequenceC.CompoundToneC* self, TmAam.AudioSequenceC.CompoundToneC* source)
    {
        *(ushort*)self = *(ushort*)source;
        dqi(unchecked((std.nf*)((nint)self + 4)), unchecked((std.nf*)((nint)source + 4)));
        return self;
    }

    /// <summary>
    /// Capacity growth for CompoundToneC vectors, matching dmi with 16-byte elements. A capacity of
    /// 8 grows to 12 unless the request is larger; once growth would pass 268435455, the request is
    /// returned.
    /// </summary>
    internal unsafe static uint dqh(std.ms* self, uint _Newsize)
    {
        uint capacity = (uint)(*(int*)((nint)self + 8) - *(int*)self >> 4);
        uint growth;
        if (capacity <= 268435455 - (growth = capacity >> 1))
        {
            if ((capacity = growth + capacity) < _Newsize)
            {
                capacity = _Newsize;
            }

            return capacity;
        }
        else
        {
            return _Newsize;
        }
    }

    internal unsafe static std.nh* dqj(std.nh* self, std.nh* _Al) { return self; }

    internal unsafe static TmAam.AudioSequenceC.ToneC** msj(std.ng* self) => (TmAam.AudioSequenceC.ToneC**)((nint)self + 4);

    internal unsafe static std.nh* msl(std.ng* self) => (std.nh*)self;

    /// <summary>
    /// ToneC pointer-vector counterpart of dms: 4-byte slots, a limit of 0x3fffffff, dqm for
    /// oversized requests, and end at the buffer plus 4 bytes per pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dqk(std.nf* self, uint _Newcapacity)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        if (_Newcapacity == 0)
        {
            return false;
        }

        if (_Newcapacity > 0x3fffffff)
        {
            dqm();
        }

        void* buffer = (void*)dqo(unchecked((std.nh*)self), _Newcapacity);
        *(int*)self = (int)buffer;
        *(int*)((nint)self + 4) = (int)buffer;
        *(int*)((nint)self + 8) = (int)((void*)((int)_Newcapacity * 4 + (nint)buffer));
        return true;
    }

    internal unsafe static uint dql(std.nf* self) => (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);

    internal unsafe static std.nh* msm(std.ni* self) => (std.nh*)self;

    internal unsafe static uint dqn(std.nf* self) => 0x3fffffff;

    internal unsafe static TmAam.AudioSequenceC.ToneC* dqo(std.nh* self, uint _Count)
    {
        uint size = _Count << 2;
        return unchecked((TmAam.AudioSequenceC.ToneC*)((_Count > 0x3fffffff) ? cwx(uint.MaxValue)
            : (size < 0x1000) ? ((size != 0) ? @new(size) : default(void*)) : cwx(size)));
    }

    internal unsafe static uint dqp(std.nh* allocator) => 0x3fffffff;

    internal unsafe static TmAam.AudioSequenceC* dqq(TmAam.AudioSequenceC* _Arg) => _Arg;

    internal unsafe static void dqs(TmAam.AudioSequenceC.CompoundToneC** first, TmAam.AudioSequenceC.CompoundToneC** last, std.gs tag) { }

    internal unsafe static int dqt(TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last)
        => (int)((nint)_Last - (nint)_First >> 4);

    /// <summary>
    /// Steps by _Off CompoundToneC records, 16 bytes each.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dqu(TmAam.AudioSequenceC.CompoundToneC* _First, int _Off)
        => unchecked((TmAam.AudioSequenceC.CompoundToneC*)((long)_Off * 16 + (nint)_First));

    /// <summary>
    /// CompoundToneC version of dnn: the 16-bit field is copied and nested ToneC vectors are
    /// assigned through dri. The fixed offset again locates the source record.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* dqv(TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last, TmAam.AudioSequenceC.CompoundToneC* _Dest)
    {
        TmAam.AudioSequenceC.CompoundToneC* dest = _Dest;
        TmAam.AudioSequenceC.CompoundToneC* source = _First;
        if (_First != _Last)
        {
            int offset = (int)((nint)_First - (nint)_Dest);
            do
            {
                *(ushort*)dest = *(ushort*)source;
                dri(unchecked((std.nf*)((nint)dest + 4)), unchecked((std.nf*)((nint)dest + offset + 4)));
                dest = unchecked((TmAam.AudioSequenceC.CompoundToneC*)unchecked((long)dest + 16));
                source = unchecked((TmAam.AudioSequenceC.CompoundToneC*)unchecked((long)source + 16));
            }
            while (source != _Last);
        }

        return dest;
    }

    internal unsafe static std.ng* dqw(std.ng* self, std.nh* _Al)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal unsafe static TmAam.AudioSequenceC.ToneC* dqx(std.nf* self, TmAam.AudioSequenceC.ToneC* _First, TmAam.AudioSequenceC.ToneC* _Last, TmAam.AudioSequenceC.ToneC* _Dest)
        => dre(_First, _Last, _Dest, unchecked((std.nh*)self));

    /// <summary>
    /// Byte size of _Count pointers, saturating above 0x3fffffff: 5 gives 20, while 0x40000000
    /// gives uint.MaxValue.
    /// </summary>
    internal static uint dqy(uint _Count)
    {
        uint size = _Count << 2;
        uint result;
        if (0x3fffffff >= _Count)
        {
            result = size;
        }
        else
        {
            { result = uint.MaxValue; }
        }

        size = result;
        return size;
    }

    internal unsafe static int dqz(TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last, std.random_access_iterator_tag tag)
        => (int)((nint)_Last - (nint)_First >> 4);

    /// <summary>
    /// Moves the stored iterator by _Off records of 16 bytes; an offset of 3 adds 48.
    /// </summary>
    internal unsafe static void dra(TmAam.AudioSequenceC.CompoundToneC** _Where, int _Off)
    {
        *(int*)_Where = (int)((int)_Off * 16 + (nint)(*(int*)_Where));
    }

    /// <summary>
    /// Copy-assigns CompoundToneC records pairwise through dri and returns the destination end.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* drb(TmAam.AudioSequenceC.CompoundToneC* _First, TmAam.AudioSequenceC.CompoundToneC* _Last, TmAam.AudioSequenceC.CompoundToneC* _Dest, std._General_ptr_iterator_tag tag)
    {
        if (_First != _Last)
        {
            do
            {
                *(ushort*)_Dest = *(ushort*)_First;
                dri(unchecked((std.nf*)((nint)_Dest + 4)), unchecked((std.nf*)((nint)_First + 4)));
                _Dest = unchecked((TmAam.AudioSequenceC.CompoundToneC*)unchecked((long)_Dest + 16));
                _First = unchecked((TmAam.AudioSequenceC.CompoundToneC*)unchecked((long)_First + 16));
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal unsafe static std.nh* drc(std.nh* _Arg) => _Arg;

    internal unsafe static std.ni* drd(std.ni* self, std._One_then_variadic_args_t tag, std.nh* _Val1)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Forwards to drp with a general pointer-iterator tag and an unused placeholder.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.ToneC* dre(TmAam.AudioSequenceC.ToneC* _First, TmAam.AudioSequenceC.ToneC* _Last, TmAam.AudioSequenceC.ToneC* _Dest, std.nh* _Al)
    {
        std._Unused_parameter _Unused = default;
        std._General_ptr_iterator_tag _Iter_cat = default;
        return drp(_First, _Last, _Dest, _Al, _Iter_cat, _Unused);
    }

    internal unsafe static int drf(TmAam.AudioSequenceC.ToneC** _First, TmAam.AudioSequenceC.ToneC** _Last)
        => (*(int*)_Last - *(int*)_First) >> 2;

    /// <summary>
    /// Assignment counterpart of dqg: the ToneC vector goes through dri rather than dqi.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.CompoundToneC* drg(TmAam.AudioSequenceC.CompoundToneC* self, TmAam.AudioSequenceC.CompoundToneC* source)
    {
        *(ushort*)self = *(ushort*)source;
        dri(unchecked((std.nf*)((nint)self + 4)), unchecked((std.nf*)((nint)source + 4)));
        return self;
    }

    /// <summary>
    /// Zeroes the three slots, giving an empty holder.
    /// </summary>
    internal unsafe static std.nj* drh(std.nj* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Assigns a ToneC pointer vector from _Right's [first, last) through drz, skipping
    /// self-assignment, and returns self.
    /// </summary>
    internal unsafe static std.nf* dri(std.nf* self, std.nf* _Right)
    {
        if (self != _Right)
        {
            std.forward_iterator_tag tag = default;
            drz(self, (TmAam.AudioSequenceC.ToneC*)(*(int*)_Right), (TmAam.AudioSequenceC.ToneC*)(*(int*)((nint)_Right + 4)), tag);
        }

        return self;
    }

    internal unsafe static void drj(std.ng* self, std.nh* _Al) { }

    internal unsafe static void drk(TmAam.AudioSequenceC.CompoundToneC** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *(int*)_Where = (int)((int)_Off * 16 + (nint)(*(int*)_Where));
    }

    internal unsafe static TmAam.AudioSequenceC.ToneC* drl(TmAam.AudioSequenceC.ToneC* _Ptr) => _Ptr;

    internal unsafe static int drm(TmAam.AudioSequenceC.ToneC** _First, TmAam.AudioSequenceC.ToneC** _Last, std.random_access_iterator_tag tag)
        => (*(int*)_Last - *(int*)_First) >> 2;

    internal unsafe static TmAam.AudioSequenceC.ToneC* drn(TmAam.AudioSequenceC.ToneC* _Src, int unused) => _Src;

    internal unsafe static std._Trivially_copyable_ptr_iterator_tag* dro(std._Trivially_copyable_ptr_iterator_tag* self, TmAam.AudioSequenceC.ToneC** first, TmAam.AudioSequenceC.ToneC** last) => self;

    internal unsafe static void drq(TmAam.AudioSequenceC.ToneC** _It, TmAam.AudioSequenceC.ToneC* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }

    internal unsafe static std.nf* drr(std.nf* _Val) => _Val;

    /// <summary>
    /// Replaces the pointer vector's contents with [_First, _Last) through drz, with no self check.
    /// </summary>
    internal unsafe static void drs(std.nf* self, TmAam.AudioSequenceC.ToneC* _First, TmAam.AudioSequenceC.ToneC* _Last)
    {
        std.forward_iterator_tag tag = default;
        drz(self, _First, _Last, tag);
    }

    internal unsafe static void drt(std.nh* _Left, std.nh* _Right) { }

    /// <summary>
    /// ToneC-guard counterpart of dod: start takes the running end, which is returned.
    /// </summary>
    internal unsafe static TmAam.AudioSequenceC.ToneC* dru(std.nm* self)
    {
        int last = *(int*)((nint)self + 4);
        *(int*)self = last;
        return (TmAam.AudioSequenceC.ToneC*)last;
    }

    /// <summary>
    /// Empty: nothing is released for a ToneC pointer guard, unlike doe and dpk.
    /// </summary>
    internal unsafe static void drv(std.nm* self) { }

    /// <summary>
    /// Prepares the ToneC guard like dof: start and running end at _Dest, and the allocator pointer
    /// in the third slot.
    /// </summary>
    internal unsafe static std.nm* drw(std.nm* self, TmAam.AudioSequenceC.ToneC* _Dest, std.nh* _Al_)
    {
        *(int*)self = (int)_Dest;
        *(int*)((nint)self + 4) = (int)_Dest;
        *(int*)((nint)self + 8) = (int)_Al_;
        return self;
    }
}
