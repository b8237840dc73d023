/*
 * Manipulates three kinds of contiguous element arrays through raw pointer arithmetic: 24-byte
 * records, 16-byte items and 4-byte pointer slots. Each array is reached through three 32-bit
 * words at offsets 0, 4 and 8: the first element, one past the last used element, and one past the
 * allocated end. Counts come from subtracting these words and dividing by the element size. The
 * config accessors read a name string at offset 0, two 16-bit fields at 12 and 14, an item array
 * at 16 and a byte flag at 28 that mutators set to 1. Appends check for spare room before
 * constructing in place, and clears hand each element's string to cwz before pulling the end word
 * back to the start.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;
using NLog;
using System.Management;

internal partial class Module1
{
	/// <summary>
	/// Copies the 24-byte records in [_First, _Last) into consecutive slots from _Dest and returns
	/// one past the last slot written. An empty range returns _Dest untouched. Each record is
	/// copied field by field: a 16-bit value at 0, a 32-bit value at 4, a byte at 8, and a string
	/// at 12.
	/// </summary>
	internal unsafe static TmAam.BluetoothDeviceC* dyo(TmAam.BluetoothDeviceC* _First, TmAam.BluetoothDeviceC* _Last, TmAam.BluetoothDeviceC* _Dest)
	{
		TmAam.BluetoothDeviceC* dest = _Dest;
		TmAam.BluetoothDeviceC* source = _First;
		if ((IntPtr)_First != (IntPtr)_Last)
		{
			// Fixed distance from destination to source; both pointers advance by 24 per step, so
			// dest + offset always equals source. Example: First 0x1000 and Dest 0x2000 give
			// offset -0x1000; after one step dest is 0x2018 and dest + offset is 0x1018, the
			// current source.
			long offset = (byte*)_First - (byte*)_Dest;
			do
			{
				*(short*)dest = *(short*)source;
				*(int*)((byte*)dest + 4) = *(int*)((byte*)dest + offset + 4);
				*(byte*)((byte*)dest + 8) = *(byte*)((byte*)source + 8);
				// The string field goes through cxa rather than a plain word copy, because it is
				// not a single scalar value.
				cxa((HeapStr*)((byte*)dest + 12), (HeapStr*)((byte*)source + 12));
				dest = (TmAam.BluetoothDeviceC*)((byte*)dest + 24);
				source = (TmAam.BluetoothDeviceC*)((byte*)source + 24);
			}
			while ((IntPtr)source != (IntPtr)_Last);
		}
		return dest;
	}

	/// <summary>
	/// Only the string at byte 12 is handed to cwz; the scalar fields at 0, 4 and 8 need no
	/// per-element handling.
	/// </summary>
	internal unsafe static void dyp(std.np* allocator, TmAam.BluetoothDeviceC* _Ptr)
	{
		cwz((HeapStr*)((byte*)_Ptr + 12));
	}

	/// <summary>
	/// Both arguments point at iterator words, so the words are read and their byte difference is
	/// divided by the record size. Example: 0x1030 - 0x1000 = 48 bytes, which is 2 records.
	/// </summary>
	internal unsafe static int dyq(TmAam.BluetoothDeviceC** _First, TmAam.BluetoothDeviceC** _Last, std.random_access_iterator_tag category)
	{
		return (*(int*)_Last - *(int*)_First) / 24;
	}

	internal unsafe static TmAam.BluetoothDeviceC* dyr(TmAam.BluetoothDeviceC* _Src, int count)
	{
		return _Src;
	}

	/// <summary>
	/// Addresses are stored as 32-bit ints here and throughout the file, so every pointer must fit
	/// in 32 bits.
	/// </summary>
	internal unsafe static void dyu(TmAam.BluetoothDeviceC** _It, TmAam.BluetoothDeviceC* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	/// <summary>
	/// Hands the string at byte 12 to cwz. When bit 0 of flags is set, it also releases the 24-byte
	/// record itself through delete. It returns self in both cases.
	/// </summary>
	internal unsafe static void* dyx(TmAam.BluetoothDeviceC* self, uint flags)
	{
		cwz((HeapStr*)((long)self + 12L));
		if ((flags & 1u) != 0)
		{
			delete(self, 24u);
		}
		return (void*)self;
	}

	/// <summary>
	/// The block at self holds a range start, a range end and a third word. Copying the end into
	/// the start makes the range that dyz cleans up empty, so the records built so far are kept.
	/// </summary>
	internal unsafe static TmAam.BluetoothDeviceC* dyy(std.nt* self)
	{
		int last = *(int*)((long)self + 4L);
		*(int*)self = last;
		return (TmAam.BluetoothDeviceC*)last;
	}
	
	internal unsafe static void dyz(std.nt* self)
	{
		// Passes the range [word 0, word 4) and the third word on to dxp.
		dxp((TmAam.BluetoothDeviceC*)*(int*)self, (TmAam.BluetoothDeviceC*)*(int*)((byte*)self + 4), (std.np*)*(int*)((byte*)self + 8));
	}

	/// <summary>
	/// Both range words start at _Dest, so the tracked range is empty until dzf or dzg add records.
	/// </summary>
	internal unsafe static std.nt* dza(std.nt* self, TmAam.BluetoothDeviceC* _Dest, std.np* _Al_)
	{
		*(int*)self = (int)_Dest;
		*(int*)((byte*)self + 4) = (int)_Dest;
		*(int*)((byte*)self + 8) = (int)_Al_;
		return self;
	}

	internal unsafe static TmAam.BluetoothDeviceC* dzb(TmAam.BluetoothDeviceC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static int dzc(TmAam.BluetoothDeviceC* _First, TmAam.BluetoothDeviceC* _Last, std.random_access_iterator_tag category)
	{
		// Byte distance divided by the 24-byte record size. A range of 72 bytes yields 3.
		return (int)(((byte*)_Last - (byte*)_First) / 24);
	}

	/// <summary>
	/// Moves the iterator by whole records. _Off = -2 steps back 48 bytes.
	/// </summary>
	internal unsafe static void dzd(TmAam.BluetoothDeviceC** _Where, int _Off)
	{
		*(int*)_Where = *(int*)_Where + _Off * 24;
	}

	/// <summary>
	/// Same copy as dyo, but the source cursor sits 8 bytes into the current record. The two scalar
	/// fields are therefore read at -8 and -4, and the string at +4. The loop stops when cursor - 8
	/// reaches _Last.
	/// </summary>
	internal unsafe static TmAam.BluetoothDeviceC* dze(TmAam.BluetoothDeviceC* _First, TmAam.BluetoothDeviceC* _Last, TmAam.BluetoothDeviceC* _Dest, std._General_ptr_iterator_tag category)
	{
		if (_First != _Last)
		{
			byte* source = (byte*)_First + 8;
			do
			{
				*(short*)_Dest = *(short*)(source - 8);
				*(int*)((byte*)_Dest + 4) = *(int*)(source - 4);
				*(byte*)((byte*)_Dest + 8) = *source;
				cxa((HeapStr*)((byte*)_Dest + 12), (HeapStr*)(source + 4));
				_Dest = (TmAam.BluetoothDeviceC*)((byte*)_Dest + 24);
				source += 24;
			}
			while (source - 8 != (byte*)_Last);
		}
		return _Dest;
	}

	/// <summary>
	/// Builds a record at the end word through mtb, then advances that word by one record. This
	/// extends the range that dyz would clean up.
	/// </summary>
	internal unsafe static void dzf(std.nt* self, TmAam.BluetoothDeviceC* item)
	{
		mtb((TmAam.BluetoothDeviceC*)*(int*)((long)self + 4L), item);
		*(int*)((byte*)self + 4) = (int)(*(int*)((byte*)self + 4) + 24);
	}

	/// <summary>
	/// Same as dzf, but the record is built through dvr.
	/// </summary>
	internal unsafe static void dzg(std.nt* self, TmAam.BluetoothDeviceC* item)
	{
		dvr((TmAam.BluetoothDeviceC*)*(int*)((long)self + 4L), item);
		*(int*)((byte*)self + 4) = (int)(*(int*)((byte*)self + 4) + 24);
	}

	/// <summary>
	/// Field-by-field assignment from other into an existing record. It returns self so the result
	/// can be chained.
	/// </summary>
	internal unsafe static TmAam.BluetoothDeviceC* dzh(TmAam.BluetoothDeviceC* self, TmAam.BluetoothDeviceC* other)
	{
		*(short*)self = *(short*)other;
		*(int*)((long)self + 4L) = *(int*)((long)other + 4L);
		*(byte*)((long)self + 8L) = *(byte*)((long)other + 8L);
		cxa((HeapStr*)((byte*)self + 12), (HeapStr*)((byte*)other + 12));
		return self;
	}

	internal unsafe static void dzi(TmAam.BluetoothDeviceC** _Where, int _Off, std.random_access_iterator_tag category)
	{
		*(int*)_Where = *(int*)_Where + _Off * 24;
	}

	internal unsafe static TmAam.BluetoothDeviceC* dzj(TmAam.BluetoothDeviceC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void dzk(std.np* allocator, TmAam.BluetoothDeviceC* _Ptr, TmAam.BluetoothDeviceC* value)
	{
		mtb(_Ptr, value);
	}

	internal unsafe static TmAam.BluetoothDeviceC* dzl(TmAam.BluetoothDeviceC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void dzm(std.np* allocator, TmAam.BluetoothDeviceC* _Ptr, TmAam.BluetoothDeviceC* value)
	{
		dvr(_Ptr, value);
	}

	/// <summary>
	/// A cache item is 16 bytes: a 16-bit value at 0 and a string at 4. Only the string needs
	/// cleanup.
	/// </summary>
	internal unsafe static void dzq(TmAam.CacheConfigC.CacheItemC* self)
	{
		cwz((HeapStr*)((long)self + 4L));
	}

	internal unsafe static ushort dzr(TmAam.CacheConfigC.CacheItemC* self)
	{
		return *(ushort*)self;
	}

	internal unsafe static HeapStr* dzs(TmAam.CacheConfigC.CacheItemC* self)
	{
		return (HeapStr*)((long)self + 4L);
	}

	/// <summary>
	/// Marks the config as changed and appends the item to the array at offset 16. It returns the
	/// new item's index, which is the count minus one. Example: after the append, begin 0x5000 and
	/// end 0x5030 give 48 &gt;&gt; 4 = 3 items, so it returns 2. Above 65536 items, the ushort cast
	/// wraps the result.
	/// </summary>
	internal unsafe static ushort dzx(TmAam.CacheConfigC* self, TmAam.CacheConfigC.CacheItemC* cacheItem)
	{
		*(sbyte*)((long)self + 28L) = 1;
		eam((std.nu*)((long)self + 16L), cacheItem);
		std.nu* items = (std.nu*)((long)self + 16L);
		int lastIndex = (*(int*)((byte*)items + 4) - *(int*)items >> 4) - 1;
		return (ushort)lastIndex;
	}

	/// <summary>
	/// Replaces the name string at offset 0 and sets the changed flag at byte 28.
	/// </summary>
	internal unsafe static void dzy(TmAam.CacheConfigC* self, HeapStr* filename)
	{
		cxa((HeapStr*)self, filename);
		*(sbyte*)((long)self + 28L) = 1;
	}

	internal unsafe static HeapStr* dzz(TmAam.CacheConfigC* self)
	{
		return (HeapStr*)self;
	}

	internal unsafe static ushort eaa(TmAam.CacheConfigC* self)
	{
		// Item count: the end word at 20 minus the begin word at 16, shifted right by 4 for
		// 16-byte items, then truncated to 16 bits.
		return (ushort)(*(int*)((long)self + 16L + 4L) - *(int*)((long)self + 16L) >> 4);
	}

	internal unsafe static ushort eac(TmAam.CacheConfigC* self)
	{
		return *(ushort*)((long)self + 12L);
	}

	/// <summary>
	/// Reinterprets the raw 16-bit field at 14 as the Language enum, with no range check.
	/// </summary>
	internal unsafe static TmAam.CacheConfigC.Language ead(TmAam.CacheConfigC* self)
	{
		return (TmAam.CacheConfigC.Language)(*(ushort*)((long)self + 14L));
	}

	/// <summary>
	/// Sets both 16-bit fields to -1, so eac later returns 65535. It then hands every item's string
	/// to cwz and sets end equal to begin. The allocated storage and the flag at 28 are left as
	/// they are.
	/// </summary>
	internal unsafe static void eag(TmAam.CacheConfigC* self)
	{
		*(short*)((long)self + 12L) = -1;
		*(short*)((long)self + 14L) = -1;
		std.nu* items = (std.nu*)((long)self + 16L);
		ebk((TmAam.CacheConfigC.CacheItemC*)*(int*)items, (TmAam.CacheConfigC.CacheItemC*)*(int*)((byte*)items + 4), (std.nw*)items);
		*(int*)((byte*)items + 4) = *(int*)items;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool eah(TmAam.CacheConfigC* self)
	{
		return *(sbyte*)((long)self + 28L) != 0;
	}

	/// <summary>
	/// Returns item _Pos as begin + _Pos * 16 with no bounds check; callers must keep _Pos below
	/// eaj.
	/// </summary>
	internal unsafe static TmAam.CacheConfigC.CacheItemC* eai(std.nu* self, uint _Pos)
	{
		uint offset = _Pos << 4;
		return (TmAam.CacheConfigC.CacheItemC*)((long)(*(int*)self) + offset);
	}

	internal unsafe static uint eaj(std.nu* self)
	{
		return (uint)(*(int*)((long)self + 4L) - *(int*)self >> 4);
	}

	internal unsafe static void eak(std.nu* self)
	{
		ebk((TmAam.CacheConfigC.CacheItemC*)*(int*)self, (TmAam.CacheConfigC.CacheItemC*)*(int*)((byte*)self + 4), (std.nw*)self);
		*(int*)((byte*)self + 4) = *(int*)self;
	}

	internal unsafe static void eal(std.nu* self, TmAam.CacheConfigC.CacheItemC* _Val)
	{
		eam(self, _Val);
	}

	/// <summary>
	/// Compares the end word with the allocated-end word. If there is room, it builds the item in
	/// place at the end and moves the end word forward by 16 bytes. If the array is full, it hands
	/// the insert position and item to ebi.
	/// </summary>
	internal unsafe static void eam(std.nu* self, TmAam.CacheConfigC.CacheItemC* item)
	{
		uint last = (uint)(*(int*)((byte*)self + 4));
		sbyte hasRoom;
		if (*(int*)((byte*)self + 8) == (int)last)
		{
			hasRoom = 0;
		}
		else
		{
			hasRoom = 1;
		}
		if ((byte)hasRoom != 0)
		{
			dzp((TmAam.CacheConfigC.CacheItemC*)last, item);
			*(int*)((byte*)self + 4) = (int)(*(int*)((byte*)self + 4) + 16);
		}
		else
		{
			ebi(self, (TmAam.CacheConfigC.CacheItemC*)last, item);
		}
	}
	
	/// <summary>
	/// Writes at the end word without checking for room, so it needs spare room, which eay reports.
	/// </summary>
	internal unsafe static void ean(std.nu* self, TmAam.CacheConfigC.CacheItemC* item)
	{
		dzp((TmAam.CacheConfigC.CacheItemC*)*(int*)((long)self + 4L), item);
		*(int*)((byte*)self + 4) = (int)(*(int*)((byte*)self + 4) + 16);
	}

	internal unsafe static void eao(std.nu* self)
	{
		eaw(self);
	}

	/// <summary>
	/// All three words at 0 describe an empty array with no storage: count and room are both 0, so
	/// the first eam call takes the ebi path.
	/// </summary>
	internal unsafe static std.nu* eap(std.nu* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Word layout used by these accessors: +0 is the first element, +4 is one past the last used
	/// element, +8 is one past the allocated end.
	/// </summary>
	internal unsafe static TmAam.CacheConfigC.CacheItemC** eaq(std.nv* self)
	{
		return (TmAam.CacheConfigC.CacheItemC**)((long)self + 4L);
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC** mtc(std.nv* self)
	{
		return (TmAam.CacheConfigC.CacheItemC**)((byte*)self + 4);
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC** ear(std.nv* self)
	{
		return (TmAam.CacheConfigC.CacheItemC**)self;
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC** mtd(std.nv* self)
	{
		return (TmAam.CacheConfigC.CacheItemC**)self;
	}

	internal unsafe static std.nw* eas(std.nv* self)
	{
		return (std.nw*)self;
	}

	internal unsafe static void eat(std.nv* self)
	{
	}

	internal unsafe static std.nv* eau(std.nv* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}
	
	internal unsafe static void eav(std.nu* self, TmAam.CacheConfigC.CacheItemC* first, TmAam.CacheConfigC.CacheItemC* last)
	{
	}

	internal unsafe static void eax(std.nu* self, TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last)
	{
		ebk(_First, _Last, (std.nw*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool eay(std.nu* self)
	{
		sbyte hasRoom;
		if (*(int*)((byte*)self + 8) == *(int*)((byte*)self + 4))
		{
			hasRoom = 0;
		}
		else
		{
			hasRoom = 1;
		}
		return (byte)hasRoom != 0;
	}

	internal unsafe static std.nw* eaz(std.nx* self)
	{
		return (std.nw*)self;
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC** eba(std.nv* self)
	{
		return (TmAam.CacheConfigC.CacheItemC**)((long)self + 8L);
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC** mtg(std.nv* self)
	{
		return (TmAam.CacheConfigC.CacheItemC**)((byte*)self + 8);
	}

	internal unsafe static std.ny* ebb(std.nv* self)
	{
		return (std.ny*)self;
	}

	internal unsafe static std.ny* mth(std.nv* self)
	{
		return (std.ny*)self;
	}

	/// <summary>
	/// Allocated room in items: (allocated end - begin) &gt;&gt; 4.
	/// </summary>
	internal unsafe static uint ebc(std.nu* self)
	{
		return (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 4);
	}

	internal unsafe static std.ny* ebe(std.nx* self)
	{
		return (std.ny*)self;
	}

	internal unsafe static std.ny* mti(std.nx* self)
	{
		return (std.ny*)self;
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ebf(TmAam.CacheConfigC.CacheItemC* _Arg)
	{
		return _Arg;
	}
	
	internal unsafe static TmAam.CacheConfigC.CacheItemC* ebg(TmAam.CacheConfigC.CacheItemC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void ebh(std.nw* allocator, TmAam.CacheConfigC.CacheItemC* _Ptr, TmAam.CacheConfigC.CacheItemC* value)
	{
		dzp(_Ptr, value);
	}

	internal unsafe static std.nx* ebj(std.nx* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Walks [_First, _Last) in 16-byte steps and hands each item's string at +4 to cwz. The
	/// storage holding the items is not released here.
	/// </summary>
	internal unsafe static void ebk(TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, std.nw* _Al)
	{
		TmAam.CacheConfigC.CacheItemC* current = _First;
		if ((IntPtr)_First != (IntPtr)_Last)
		{
			do
			{
				cwz((HeapStr*)((byte*)current + 4));
				current = (TmAam.CacheConfigC.CacheItemC*)((byte*)current + 16);
			}
			while ((IntPtr)current != (IntPtr)_Last);
		}
	}

	internal unsafe static std.ny* ebl(std.ny* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Proposes a new room size of 1.5 times the current one. If that would exceed the
	/// 268435455-item maximum, it returns _Newsize instead. Otherwise it returns the larger of the
	/// grown size and _Newsize. Example: current 10 with request 12 gives 15; a request of 20 gives
	/// 20; current 200000000 exceeds 268435455 - 100000000, so the request is returned.
	/// </summary>
	internal unsafe static uint ebo(std.nu* self, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 4);
		uint growth = capacity >> 1;
		if (capacity > 268435455u - growth)
		{
			return _Newsize;
		}
		uint newCapacity = growth + capacity;
		uint result;
		if (newCapacity >= _Newsize)
		{
			result = newCapacity;
		}
		else
		{
			result = _Newsize;
		}
		return result;
	}

	internal unsafe static void ebp(std.nu* self, TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, TmAam.CacheConfigC.CacheItemC* _Dest)
	{
		ebz(_First, _Last, _Dest, (std.nw*)self);
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ebq(std.nu* self, TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, TmAam.CacheConfigC.CacheItemC* _Dest)
	{
		return ebx(_First, _Last, _Dest, (std.nw*)self);
	}

	internal unsafe static uint ebr(std.nu* self)
	{
		// 268435455 (0x0FFFFFFF) is the largest count whose 16-byte total, 0xFFFFFFF0, still fits
		// in a 32-bit size.
		return 268435455u;
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ebs(std.nw* self, uint _Count)
	{
		uint size = _Count << 4;
		void* block;
		if (268435455 < _Count)
		{
			size = uint.MaxValue;
			block = cwx(size);
		}
		else if (size < 4096)
		{
			block = (size != 0) ? @new(size) : null;
		}
		else
		{
			block = cwx(size);
		}
		return (TmAam.CacheConfigC.CacheItemC*)block;
	}

	internal unsafe static std.nw* ebt(std.nw* self)
	{
		return self;
	}

	internal unsafe static uint ebu(std.nw* allocator)
	{
		return 268435455u;
	}

	internal unsafe static std.nw* mte(std.nv* self)
	{
		return (std.nw*)self;
	}

	internal unsafe static void ebv(std.nu* self, TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, TmAam.CacheConfigC.CacheItemC* _Dest, std.gs tag)
	{
		ebz(_First, _Last, _Dest, (std.nw*)self);
	}

	internal unsafe static std.nw* mtf(std.nx* self)
	{
		return (std.nw*)self;
	}

	/// <summary>
	/// Same element walk as ebk, advancing _First itself.
	/// </summary>
	internal unsafe static void ebw(TmAam.CacheConfigC.CacheItemC* _First, TmAam.CacheConfigC.CacheItemC* _Last, std.nw* _Al, std.gs tag)
	{
		if ((IntPtr)_First != (IntPtr)_Last)
		{
			do
			{
				cwz((HeapStr*)((byte*)_First + 4));
				_First = (TmAam.CacheConfigC.CacheItemC*)((byte*)_First + 16);
			}
			while ((IntPtr)_First != (IntPtr)_Last);
		}
	}

	internal unsafe static int eby(TmAam.CacheConfigC.CacheItemC** _First, TmAam.CacheConfigC.CacheItemC** _Last)
	{
		// Item distance between two iterator words: the byte difference shifted right by 4.
		return (*(int*)_Last - *(int*)_First) >> 4;
	}

	internal unsafe static void eca(std.nw* allocator, TmAam.CacheConfigC.CacheItemC* _Ptr)
	{
		cwz((HeapStr*)((byte*)_Ptr + 4));
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ecb(TmAam.CacheConfigC.CacheItemC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int ecc(TmAam.CacheConfigC.CacheItemC** _First, TmAam.CacheConfigC.CacheItemC** _Last, std.random_access_iterator_tag category)
	{
		return (*(int*)_Last - *(int*)_First) >> 4;
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ecd(TmAam.CacheConfigC.CacheItemC* _Src, int count)
	{
		return _Src;
	}

	internal unsafe static void ecg(TmAam.CacheConfigC.CacheItemC** _It, TmAam.CacheConfigC.CacheItemC* _UIt)
	{
		*(int*)_It = (int)_UIt;
	}

	/// <summary>
	/// Same shape as dyx for 16-byte items: hand the string to cwz, and free 16 bytes only when bit
	/// 0 of flags is set.
	/// </summary>
	internal unsafe static void* ecj(TmAam.CacheConfigC.CacheItemC* self, uint flags)
	{
		cwz((HeapStr*)((byte*)self + 4));
		if ((flags & 1u) != 0)
		{
			delete(self, 16u);
		}
		return (void*)self;
	}

	/// <summary>
	/// Makes the tracked range empty so that ecl hands nothing to ebk and the items built are kept.
	/// </summary>
	internal unsafe static TmAam.CacheConfigC.CacheItemC* eck(std.oa* self)
	{
		int last = *(int*)((byte*)self + 4);
		*(int*)self = last;
		return (TmAam.CacheConfigC.CacheItemC*)last;
	}

	internal unsafe static void ecl(std.oa* self)
	{
		ebk((TmAam.CacheConfigC.CacheItemC*)*(int*)self, (TmAam.CacheConfigC.CacheItemC*)*(int*)((byte*)self + 4), (std.nw*)*(int*)((byte*)self + 8));
	}

	/// <summary>
	/// Range start and end both begin at _Dest, and the third word stores _Al_ for ecl.
	/// </summary>
	internal unsafe static std.oa* ecm(std.oa* self, TmAam.CacheConfigC.CacheItemC* _Dest, std.nw* _Al_)
	{
		*(int*)self = (int)_Dest;
		*(int*)((byte*)self + 4) = (int)_Dest;
		*(int*)((byte*)self + 8) = (int)_Al_;
		return self;
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ecn(TmAam.CacheConfigC.CacheItemC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Builds an item at the tracked end through dzp and advances the end by 16 bytes; ecp does the
	/// same.
	/// </summary>
	internal unsafe static void eco(std.oa* self, TmAam.CacheConfigC.CacheItemC* item)
	{
		dzp((TmAam.CacheConfigC.CacheItemC*)*(int*)((byte*)self + 4), item);
		*(int*)((byte*)self + 4) = (int)(*(int*)((byte*)self + 4) + 16);
	}

	internal unsafe static void ecp(std.oa* self, TmAam.CacheConfigC.CacheItemC* item)
	{
		dzp((TmAam.CacheConfigC.CacheItemC*)*(int*)((byte*)self + 4), item);
		*(int*)((byte*)self + 4) = (int)(*(int*)((byte*)self + 4) + 16);
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ecq(TmAam.CacheConfigC.CacheItemC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ecr(std.nw* allocator, TmAam.CacheConfigC.CacheItemC* _Ptr, TmAam.CacheConfigC.CacheItemC* value)
	{
		dzp(_Ptr, value);
	}

	internal unsafe static TmAam.CacheConfigC.CacheItemC* ecs(TmAam.CacheConfigC.CacheItemC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ect(std.nw* allocator, TmAam.CacheConfigC.CacheItemC* _Ptr, TmAam.CacheConfigC.CacheItemC* value)
	{
		dzp(_Ptr, value);
	}

	internal unsafe static void ecu(std._Iterator_base0* self, void* container)
	{
	}

	/// <summary>
	/// The display config has the same layout for name and flag: the string is at 0, and the
	/// changed flag at 28 is set on rename.
	/// </summary>
	internal unsafe static void ecy(TmAam.CacheDisplayConfigC* self, HeapStr* filename)
	{
		cxa((HeapStr*)self, filename);
		*(sbyte*)((long)self + 28L) = 1;
	}

	internal unsafe static HeapStr* ecz(TmAam.CacheDisplayConfigC* self)
	{
		return (HeapStr*)self;
	}

	internal unsafe static ushort eda(TmAam.CacheDisplayConfigC* self)
	{
		// Slot count of the array at 16; its elements are 4-byte pointers, hence the shift by 2.
		return (ushort)(*(int*)((long)self + 16L + 4L) - *(int*)((long)self + 16L) >> 2);
	}

	internal unsafe static ushort edc(TmAam.CacheDisplayConfigC* self)
	{
		return *(ushort*)((long)self + 12L);
	}

	internal unsafe static ushort edd(TmAam.CacheDisplayConfigC* self)
	{
		return *(ushort*)((long)self + 14L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool edh(TmAam.CacheDisplayConfigC* self)
	{
		return *(sbyte*)((long)self + 28L) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool edi(std.ob* self, std.ob* _Right)
	{
		// Iterators are unequal when their stored addresses differ; edv below is the equality
		// counterpart.
		byte b = (byte)((*(int*)self != *(int*)_Right) ? 1 : 0);
		return ((b != 0) ? 1 : 0) != 0;
	}

	internal unsafe static TmAam.DisplayC** edk(std.oc* self)
	{
		return *(TmAam.DisplayC***)self;
	}

	internal unsafe static TmAam.DisplayC** edl(std.od* self, uint _Pos)
	{
		// Slot _Pos lives at begin + _Pos * 4, with no bounds check.
		uint offset = _Pos << 2;
		return (TmAam.DisplayC**)((long)(*(int*)self) + offset);
	}

	internal unsafe static uint edm(std.od* self)
	{
		return (uint)(*(int*)((long)self + 4L) - *(int*)self >> 2);
	}

	/// <summary>
	/// Writes the end word into result, giving an iterator past the last slot; edo writes the begin
	/// word.
	/// </summary>
	internal unsafe static std.oc* edn(std.od* self, std.oc* result)
	{
		*(int*)result = *(int*)((long)self + 4L);
		return result;
	}

	internal unsafe static std.oc* edo(std.od* self, std.oc* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	/// <summary>
	/// Setting end to begin empties the array. The slots hold only pointers, so nothing is
	/// destroyed and the pointed-to objects are untouched.
	/// </summary>
	internal unsafe static void edp(std.od* self)
	{
		*(int*)((long)self + 4L) = *(int*)self;
	}

	internal unsafe static void edq(std.od* self, TmAam.DisplayC** _Val)
	{
		edr(self, _Val);
	}

	internal unsafe static void edt(std.od* self)
	{
		eef(self);
	}

	internal unsafe static std.od* edu(std.od* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool edv(std.ob* self, std.ob* _Right)
	{
		byte b = (byte)((*(int*)self == *(int*)_Right) ? 1 : 0);
		return (uint)b != 0;
	}

	internal unsafe static TmAam.DisplayC** edw(std.ob* self)
	{
		return *(TmAam.DisplayC***)self;
	}

	/// <summary>
	/// Moves the iterator one pointer slot (4 bytes) forward; eel does the same for the other
	/// iterator kind.
	/// </summary>
	internal unsafe static std.oc* edj(std.oc* self)
	{
		*(int*)self = *(int*)self + 4;
		return self;
	}

	/// <summary>
	/// Only the position is stored; the container argument is not recorded.
	/// </summary>
	internal unsafe static std.oc* edx(std.oc* self, TmAam.DisplayC** _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	/// <summary>
	/// Same word layout as the item array: +4 is the end, +0 is the begin, and +8, returned by een,
	/// is the allocated end.
	/// </summary>
	internal unsafe static TmAam.DisplayC*** edy(std.oe* self)
	{
		return (TmAam.DisplayC***)((long)self + 4L);
	}

	internal unsafe static TmAam.DisplayC*** mtk(std.oe* self)
	{
		return (TmAam.DisplayC***)((byte*)self + 4);
	}

	internal unsafe static TmAam.DisplayC*** edz(std.oe* self)
	{
		return (TmAam.DisplayC***)self;
	}

	internal unsafe static TmAam.DisplayC*** mtl(std.oe* self)
	{
		return (TmAam.DisplayC***)self;
	}

	internal unsafe static std.of* eea(std.oe* self)
	{
		return (std.of*)self;
	}

	internal unsafe static std.og* eeb(std.oe* self)
	{
		return (std.og*)self;
	}

	internal unsafe static void eec(std.oe* self)
	{
	}

	internal unsafe static std.oe* eed(std.oe* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void eee(std.od* self, TmAam.DisplayC** first, TmAam.DisplayC** last)
	{
	}

	internal unsafe static void eeg(std.od* self, TmAam.DisplayC** _First, TmAam.DisplayC** _Last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool eeh(std.od* self)
	{
		// Room exists when the allocated-end word differs from the end word.
		sbyte hasRoom;
		if (*(int*)((byte*)self + 8) == *(int*)((byte*)self + 4))
		{
			hasRoom = 0;
		}
		else
		{
			hasRoom = 1;
		}
		return (byte)hasRoom != 0;
	}

	internal unsafe static std.of* eei(std.oh* self)
	{
		return (std.of*)self;
	}

	internal unsafe static std.og* eej(std.oh* self)
	{
		return (std.og*)self;
	}

	internal unsafe static void eek(std.ob* self, std.ob* _Right)
	{
	}

	internal unsafe static std.ob* eel(std.ob* self)
	{
		*(int*)self = *(int*)self + 4;
		return self;
	}

	internal unsafe static std.ob* eem(std.ob* self, TmAam.DisplayC** _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal unsafe static TmAam.DisplayC*** een(std.oe* self)
	{
		return (TmAam.DisplayC***)((long)self + 8L);
	}

	internal unsafe static TmAam.DisplayC*** mtq(std.oe* self)
	{
		return (TmAam.DisplayC***)((byte*)self + 8);
	}

	internal unsafe static std.of* mtm(std.oe* self)
	{
		return (std.of*)self;
	}

	internal unsafe static uint eeo(std.od* self)
	{
		// Allocated room in pointer slots: (allocated end - begin) >> 2.
		return (uint)(*(int*)((long)self + 8L) - *(int*)self >> 2);
	}

	internal unsafe static std.of* mto(std.oh* self)
	{
		return (std.of*)self;
	}

	internal unsafe static std.of* eeq(std.of* _Val)
	{
		return _Val;
	}

	internal unsafe static TmAam.DisplayC** eer(TmAam.DisplayC** _Arg)
	{
		return _Arg;
	}

	internal unsafe static TmAam.DisplayC** ees(TmAam.DisplayC** _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Stores the pointer value itself into the slot; nothing it points to is copied.
	/// </summary>
	internal unsafe static void eet(std.og* allocator, TmAam.DisplayC** _Ptr, TmAam.DisplayC** value)
	{
		*(int*)_Ptr = *(int*)value;
	}

	internal unsafe static std.oh* eev(std.oh* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void eew(TmAam.DisplayC** _First, TmAam.DisplayC** _Last, std.og* _Al)
	{
	}

	internal unsafe static std.of* eex(std.of* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Same 1.5x growth rule as ebo, capped at 1073741823 slots, the largest count whose 4-byte
	/// total fits in 32 bits. Example: room 8 with request 9 gives 12.
	/// </summary>
	internal unsafe static uint efa(std.od* self, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)self + 8L) - *(int*)self >> 2);
		uint growth = capacity >> 1;
		if (capacity > 1073741823u - growth)
		{
			return _Newsize;
		}
		uint newCapacity = growth + capacity;
		uint result;
		if (newCapacity >= _Newsize)
		{
			result = newCapacity;
		}
		else
		{
			result = _Newsize;
		}
		return result;
	}

	internal unsafe static void efb(std.od* self, TmAam.DisplayC** _First, TmAam.DisplayC** _Last, TmAam.DisplayC** _Dest)
	{
		efj(_First, _Last, _Dest, (std.og*)self);
	}

	internal unsafe static TmAam.DisplayC** efc(std.od* self, TmAam.DisplayC** _First, TmAam.DisplayC** _Last, TmAam.DisplayC** _Dest)
	{
		return efj(_First, _Last, _Dest, (std.og*)self);
	}

	internal unsafe static uint efd(std.od* self)
	{
		return 1073741823u;
	}

	internal unsafe static TmAam.DisplayC** efe(std.og* self, uint _Count)
	{
		uint size = _Count << 2;
		void* block;
		if (1073741823 < _Count)
		{
			size = uint.MaxValue;
			block = cwx(size);
		}
		else if (size < 4096)
		{
			block = (size != 0) ? @new(size) : null;
		}
		else
		{
			block = cwx(size);
		}
		return (TmAam.DisplayC**)block;
	}

	internal unsafe static std.og* eff(std.og* self)
	{
		return self;
	}

	internal unsafe static uint efg(std.og* allocator)
	{
		return 1073741823u;
	}

	internal unsafe static std.og* mtn(std.oe* self)
	{
		return (std.og*)self;
	}

	internal unsafe static void efh(std.od* self, TmAam.DisplayC** _First, TmAam.DisplayC** _Last, TmAam.DisplayC** _Dest, std.cg tag)
	{
		efj(_First, _Last, _Dest, (std.og*)self);
	}

	internal unsafe static std.og* mtp(std.oh* self)
	{
		return (std.og*)self;
	}

	internal unsafe static void efi(TmAam.DisplayC** first, TmAam.DisplayC** last, std.og* allocator, std.cg tag)
	{
	}

	/// <summary>
	/// Copies the slots as raw bytes with memmove, so source and destination may overlap. It
	/// returns _Dest advanced by the bytes moved. Example: 3 slots is 12 bytes, so _Dest 0x3000
	/// returns 0x300C.
	/// </summary>
	internal unsafe static TmAam.DisplayC** efj(TmAam.DisplayC** _First, TmAam.DisplayC** _Last, TmAam.DisplayC** _Dest, std.og* _Al)
	{
		uint byteCount = (uint)(int)((long)_Last - (long)_First);
		memmove(_Dest, _First, byteCount);
		return (TmAam.DisplayC**)((int)byteCount + (long)_Dest);
	}

	internal unsafe static int efk(TmAam.DisplayC*** _First, TmAam.DisplayC*** _Last)
	{
		// Slot distance between two iterator words: the byte difference shifted right by 2.
		return (*(int*)_Last - *(int*)_First) >> 2;
	}

	internal unsafe static TmAam.DisplayC** efl(TmAam.DisplayC** _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static int efm(TmAam.DisplayC*** _First, TmAam.DisplayC*** _Last, std.random_access_iterator_tag category)
	{
		return (*(int*)_Last - *(int*)_First) >> 2;
	}

	internal unsafe static TmAam.DisplayC** efn(TmAam.DisplayC** _Src, int count)
	{
		return _Src;
	}

	internal unsafe static std._Really_trivial_ptr_iterator_tag* efo(std._Really_trivial_ptr_iterator_tag* self, TmAam.DisplayC*** first, TmAam.DisplayC*** last)
	{
		return self;
	}
}
