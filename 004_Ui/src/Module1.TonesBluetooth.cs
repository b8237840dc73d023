/*
 * Builds, reads, copies and frees raw 32-bit memory records for tones, compound tones, audio
 * sequences and Bluetooth device lists. Each list is three pointer-sized words: the first element,
 * one past the last element, and the end of allocated storage. Tones are 4 bytes and compound
 * tones 16 bytes. Tone lists are copied with memmove, while device records are 24 bytes and each
 * one's string at offset 12 goes through cwz when it is destroyed. Appending constructs in place
 * while spare capacity remains and otherwise hands off to a growth routine. Growth sizes come from
 * a 1.5x rule capped at a maximum count.
 */
using System;
using System.Runtime.InteropServices;
using TmAam;

internal partial class Module1
{
	internal static unsafe void dry(AudioSequenceC.ToneC** _First, AudioSequenceC.ToneC** _Last)
	{
	}

	internal static unsafe void @drt(std.nh* A_0, std.nh* A_1, std.gs A_2)
	{
	}

	/// <summary>
	/// Picks a new capacity for a tone list from the storage words at offsets 0 and 8, not from the
	/// element count. Capacity is (end of storage - first) / 4, and the result is that plus half of
	/// it. For example, capacity 10 gives 15; if _Newsize is 20, then 20 is returned instead. If
	/// growing by half would pass 1073741823 (uint.MaxValue / 4), _Newsize is returned unchanged.
	/// </summary>
	internal static unsafe uint dsa(std.nf* a, uint _Newsize)
	{
		uint result = (uint)((int)((AudioSequenceC.ToneC**)((byte*)a + 8))[0] - *(int*)a >> 2);
		uint num;
		uint num2 = result >> 1;
		if (result > 1073741823U - num2)
		{
			return _Newsize;
		}
		uint num3 = (num = num2 + result);
		if (num3 < _Newsize)
		{
			num = _Newsize;
		}
		return num;
	}

	internal static unsafe AudioSequenceC.ToneC* dsb(AudioSequenceC.ToneC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe AudioSequenceC.ToneC* dsc(AudioSequenceC.ToneC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void dse(AudioSequenceC.ToneC** A_0, AudioSequenceC.ToneC** A_1, std.gs A_2)
	{
	}

	/// <summary>
	/// Counts tones between two pointers: the byte distance divided by the 4-byte tone size, so 12
	/// bytes gives 3.
	/// </summary>
	internal static unsafe int dsf(AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last)
	{
		return (int)((int)((byte*)_Last - (byte*)_First) >> 2);
	}

	/// <summary>
	/// Steps a tone pointer by _Off elements (4 bytes each), so an offset of 3 moves 12 bytes.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dsg(AudioSequenceC.ToneC* _First, int _Off)
	{
		return (AudioSequenceC.ToneC*)((byte*)_First + (_Off << 2));
	}

	/// <summary>
	/// Copies a run of tones byte for byte with memmove, so the ranges may overlap. Returns the
	/// address just past the last written tone, e.g. dest + 12 for three tones.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dsh(AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest)
	{
		uint num = (uint)((int)((byte*)_Last - (byte*)_First));
		memmove(_Dest, _First, num);
		return (AudioSequenceC.ToneC*)(num + (uint)((byte*)_Dest));
	}

	internal static unsafe int dsi(AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, std.random_access_iterator_tag __unnamed002)
	{
		return (int)((int)((byte*)_Last - (byte*)_First) >> 2);
	}

	/// <summary>
	/// Moves the pointer stored at _Where forward in place by _Off tones, changing the caller's
	/// pointer rather than returning a new one.
	/// </summary>
	internal static unsafe void dsj(AudioSequenceC.ToneC** _Where, int _Off)
	{
		*(int*)_Where = *(int*)_Where + (_Off << 2);
	}

	/// <summary>
	/// Does the same copy as dsh; the tag argument only selects this overload.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dsk(AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest, std._Trivially_copyable_ptr_iterator_tag __unnamed003)
	{
		uint num = (uint)((int)((byte*)_Last - (byte*)_First));
		memmove(_Dest, _First, num);
		return (AudioSequenceC.ToneC*)(num + (uint)((byte*)_Dest));
	}

	internal static unsafe void dsl(AudioSequenceC.ToneC** _Where, int _Off, std.random_access_iterator_tag __unnamed002)
	{
		*(int*)_Where = *(int*)_Where + (_Off << 2);
	}

	internal static unsafe AudioSequenceC.ToneC* dsm(AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest)
	{
		uint num = (uint)((int)((byte*)_Last - (byte*)_First));
		memmove(_Dest, _First, num);
		return (AudioSequenceC.ToneC*)(num + (uint)((byte*)_Dest));
	}

	/// <summary>
	/// Builds a tone in place: the 16-bit frequency at offset 0 and the attenuation byte at offset
	/// 2. Byte 3 is left untouched.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dsn(AudioSequenceC.ToneC* a, ushort frequency, byte attenuation)
	{
		*(short*)a = (short)frequency;
		*(sbyte*)((byte*)a + 2) = (sbyte)attenuation;
		return a;
	}

	/// <summary>
	/// Default tone: frequency and attenuation both zero.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dsn(AudioSequenceC.ToneC* a)
	{
		*(short*)a = 0;
		*(sbyte*)((byte*)a + 2) = 0;
		return a;
	}

	/// <summary>
	/// Reads the 16-bit frequency word at offset 0 of the tone.
	/// </summary>
	internal static unsafe ushort dso(AudioSequenceC.ToneC* a)
	{
		return *(ushort*)a;
	}

	/// <summary>
	/// Reads the attenuation byte at offset 2 of the tone.
	/// </summary>
	internal static unsafe byte dsp(AudioSequenceC.ToneC* a)
	{
		return *(byte*)((byte*)a + 2);
	}

	/// <summary>
	/// Clears a tone to zero frequency and zero attenuation without returning it.
	/// </summary>
	internal static unsafe void dsu(AudioSequenceC.ToneC* a)
	{
		*(short*)a = 0;
		*(sbyte*)((byte*)a + 2) = 0;
	}

	/// <summary>
	/// Registers dsw through _atexit_m so that it runs at process shutdown.
	/// </summary>
	internal static unsafe void dsv()
	{
		_atexit_m((delegate*<void>)(&dsw));
	}

	/// <summary>
	/// Builds an empty compound tone: a 16-bit value at offset 0 and an empty tone list (three zero
	/// words) at offset 4.
	/// </summary>
	internal static unsafe AudioSequenceC.CompoundToneC* dqg(AudioSequenceC.CompoundToneC* a)
	{
		*(short*)a = 0;
		std.nf* ptr = (std.nf*)((byte*)a + 4);
		((int*)ptr)[0] = 0;
		((int*)ptr)[1] = 0;
		((int*)ptr)[2] = 0;
		return a;
	}

	internal static unsafe ushort dsx(AudioSequenceC.CompoundToneC* a)
	{
		return *(ushort*)a;
	}

	/// <summary>
	/// Tone count of a compound tone, from the list words at offsets 4 and 8, divided by 4 and
	/// truncated to 16 bits.
	/// </summary>
	internal static unsafe ushort dsy(AudioSequenceC.CompoundToneC* a)
	{
		return (ushort)((int)((AudioSequenceC.ToneC**)((byte*)a + 4))[1] - *(int*)((byte*)a + 4) >> 2);
	}

	/// <summary>
	/// Clears a compound tone's 16-bit field and empties its tone list by setting the last pointer
	/// to the first. The storage is kept for reuse.
	/// </summary>
	internal static unsafe void dte(AudioSequenceC.CompoundToneC* a)
	{
		*(short*)a = 0;
		((AudioSequenceC.ToneC**)((byte*)a + 4))[1] = ((AudioSequenceC.ToneC**)((byte*)a + 4))[0];
	}

	internal static unsafe ushort dtf(AudioSequenceC* a)
	{
		return *(ushort*)a;
	}

	/// <summary>
	/// Number of compound tones in a sequence: the byte span of the list at offset 4 divided by the
	/// 16-byte element size.
	/// </summary>
	internal static unsafe ushort dtg(AudioSequenceC* a)
	{
		return (ushort)((int)((AudioSequenceC.CompoundToneC**)((byte*)a + 4))[1] - *(int*)((byte*)a + 4) >> 4);
	}

	/// <summary>
	/// Stores the flag kept at byte offset 16 of the sequence, which dti reads back.
	/// </summary>
	internal static unsafe void dth(AudioSequenceC* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)a + 16) = value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dti(AudioSequenceC* a)
	{
		return *(bool*)((byte*)a + 16);
	}

	/// <summary>
	/// Resets a sequence: the 16-bit field becomes -1 (0xFFFF), the flag at offset 16 is cleared,
	/// and each compound tone is passed to dmd. The list is then emptied while keeping its
	/// capacity.
	/// </summary>
	internal static unsafe void dtq(AudioSequenceC* a)
	{
		*(short*)a = -1;
		*(sbyte*)((byte*)a + 16) = 0;
		std.ms* ptr = (std.ms*)((byte*)a + 4);
		dmd(*(AudioSequenceC.CompoundToneC**)ptr, ((AudioSequenceC.CompoundToneC**)ptr)[1], (std.my*)ptr);
		((AudioSequenceC.CompoundToneC**)ptr)[1] = *(AudioSequenceC.CompoundToneC**)ptr;
	}

	/// <summary>
	/// Address of the compound tone at index _Pos, at base + _Pos * 16; the index is not checked
	/// against the size.
	/// </summary>
	internal static unsafe AudioSequenceC.CompoundToneC* dtr(std.ms* a, uint _Pos)
	{
		return (AudioSequenceC.CompoundToneC*)((_Pos << 4) + *(int*)a);
	}

	internal static unsafe AudioSequenceC.CompoundToneC* msr(std.ms* a, uint _Pos)
	{
		return (AudioSequenceC.CompoundToneC*)((_Pos << 4) + *(int*)a);
	}

	/// <summary>
	/// Empties a compound-tone list: the live elements go to dmd first, then the end pointer drops
	/// back to the first, so capacity stays allocated.
	/// </summary>
	internal static unsafe void dts(std.ms* a)
	{
		dmd(*(AudioSequenceC.CompoundToneC**)a, ((AudioSequenceC.CompoundToneC**)a)[1], (std.my*)a);
		((AudioSequenceC.CompoundToneC**)a)[1] = *(AudioSequenceC.CompoundToneC**)a;
	}

	internal static unsafe void dtt(std.ms* a, AudioSequenceC.CompoundToneC* _Val)
	{
		dtu(a, _Val);
	}

	/// <summary>
	/// Appends a compound tone by copy. When the end word differs from the storage-end word there
	/// is room, and dtv constructs in place. Otherwise duj receives the current end position to
	/// grow the list and insert there.
	/// </summary>
	internal static unsafe void dtu(std.ms* a, AudioSequenceC.CompoundToneC* c)
	{
		uint num = (uint)((AudioSequenceC.CompoundToneC**)a)[1];
		if (((AudioSequenceC.CompoundToneC**)a)[2] != (AudioSequenceC.CompoundToneC*)num)
		{
			dtv(a, c);
		}
		else
		{
			duj(a, num, c);
		}
	}

	/// <summary>
	/// Copy-constructs at the current end, which needs spare capacity already checked by dtu. It
	/// copies the 16-bit field, copies the tone list through dqi, and then advances the end pointer
	/// by 16 bytes.
	/// </summary>
	internal static unsafe void dtv(std.ms* a, AudioSequenceC.CompoundToneC* c)
	{
		AudioSequenceC.CompoundToneC* ptr = ((AudioSequenceC.CompoundToneC**)a)[1];
		*(short*)ptr = *(short*)c;
		dqi((std.nf*)((byte*)ptr + 4), (std.nf*)((byte*)c + 4));
		((int*)a)[1] += 16;
	}

	/// <summary>
	/// Sets the three list words to zero, which is the empty state every list here starts from.
	/// </summary>
	internal static unsafe std.ms* dmo(std.ms* a)
	{
		*(int*)a = 0;
		((AudioSequenceC.CompoundToneC**)a)[1] = (AudioSequenceC.CompoundToneC*)0;
		((AudioSequenceC.CompoundToneC**)a)[2] = (AudioSequenceC.CompoundToneC*)0;
		return a;
	}

	/// <summary>
	/// Address of the tone at index _Pos, at base + _Pos * 4, with no bounds check.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dtw(std.nf* a, uint _Pos)
	{
		return (AudioSequenceC.ToneC*)((_Pos << 2) + *(int*)a);
	}

	internal static unsafe AudioSequenceC.ToneC* mss(std.nf* a, uint _Pos)
	{
		return (AudioSequenceC.ToneC*)((_Pos << 2) + *(int*)a);
	}

	/// <summary>
	/// Empties a tone list by setting the end word to the first. Tones need no cleanup, so nothing
	/// is destroyed.
	/// </summary>
	internal static unsafe void dtx(std.nf* a)
	{
		((AudioSequenceC.ToneC**)a)[1] = (AudioSequenceC.ToneC*)(*(int*)a);
	}

	internal static unsafe void dty(std.nf* a, AudioSequenceC.ToneC* _Val)
	{
		dtz(a, _Val);
	}

	internal static unsafe std.nf* dqi(std.nf* a)
	{
		*(int*)a = 0;
		((AudioSequenceC.ToneC**)a)[1] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)a)[2] = (AudioSequenceC.ToneC*)0;
		return a;
	}

	internal static unsafe std.mx* dub(std.mx* a)
	{
		*(int*)a = 0;
		((AudioSequenceC.ToneC**)a)[1] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)a)[2] = (AudioSequenceC.ToneC*)0;
		return a;
	}

	internal static unsafe void duc(std.ms* a, AudioSequenceC.CompoundToneC* A_0, AudioSequenceC.CompoundToneC* A_1)
	{
	}

	/// <summary>
	/// True while the compound-tone list has unused capacity, meaning the end of storage differs
	/// from the end of elements.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dud(std.ms* a)
	{
		return ((AudioSequenceC.CompoundToneC**)a)[2] != ((AudioSequenceC.CompoundToneC**)a)[1];
	}

	internal static unsafe std.ng* due(std.ng* a)
	{
		*(int*)a = 0;
		((AudioSequenceC.ToneC**)a)[1] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)a)[2] = (AudioSequenceC.ToneC*)0;
		return a;
	}

	internal static unsafe void duf(std.nf* a, AudioSequenceC.ToneC* A_0, AudioSequenceC.ToneC* A_1)
	{
	}

	/// <summary>
	/// True while the tone list has unused capacity.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dug(std.nf* a)
	{
		return ((AudioSequenceC.ToneC**)a)[2] != ((AudioSequenceC.ToneC**)a)[1];
	}

	internal static unsafe AudioSequenceC.CompoundToneC* duh(AudioSequenceC.CompoundToneC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copy-constructs the compound tone a_1 at _Ptr, copying its tone list with dqi.
	/// </summary>
	internal static unsafe void dui(std.my* a, AudioSequenceC.CompoundToneC* _Ptr, AudioSequenceC.CompoundToneC* a_1)
	{
		AudioSequenceC.CompoundToneC* ptr = _Ptr;
		*(short*)ptr = *(short*)a_1;
		dqi((std.nf*)((byte*)_Ptr + 4), (std.nf*)((byte*)a_1 + 4));
	}

	internal static unsafe AudioSequenceC.ToneC* duk(AudioSequenceC.ToneC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.mz* dun(std.mz* a, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)a = 0;
		((AudioSequenceC.CompoundToneC**)a)[1] = (AudioSequenceC.CompoundToneC*)0;
		((AudioSequenceC.CompoundToneC**)a)[2] = (AudioSequenceC.CompoundToneC*)0;
		return a;
	}

	internal static unsafe std.ni* duo(std.ni* a, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)a = 0;
		((AudioSequenceC.CompoundToneC**)a)[1] = (AudioSequenceC.CompoundToneC*)0;
		((AudioSequenceC.CompoundToneC**)a)[2] = (AudioSequenceC.CompoundToneC*)0;
		return a;
	}

	internal static unsafe void duq(std.ms* a, AudioSequenceC.CompoundToneC* _First, AudioSequenceC.CompoundToneC* _Last, AudioSequenceC.CompoundToneC* _Dest)
	{
		duz(_First, _Last, _Dest, (std.my*)a);
	}

	internal static unsafe AudioSequenceC.CompoundToneC* dur(std.ms* a, AudioSequenceC.CompoundToneC* _First, AudioSequenceC.CompoundToneC* _Last, AudioSequenceC.CompoundToneC* _Dest)
	{
		return duz(_First, _Last, _Dest, (std.my*)a);
	}

	internal static unsafe std.my* dus(std.my* a)
	{
		return a;
	}

	internal static unsafe void duu(std.nf* a, AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest)
	{
		dva(_First, _Last, _Dest, (std.nh*)a);
	}

	internal static unsafe AudioSequenceC.ToneC* duv(std.nf* a, AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest)
	{
		return dva(_First, _Last, _Dest, (std.nh*)a);
	}

	internal static unsafe std.nh* duw(std.nh* a)
	{
		return a;
	}

	internal static unsafe void dux(std.ms* a, AudioSequenceC.CompoundToneC* _First, AudioSequenceC.CompoundToneC* _Last, AudioSequenceC.CompoundToneC* _Dest, std.cg __unnamed003)
	{
		duz(_First, _Last, _Dest, (std.my*)a);
	}

	internal static unsafe void duy(std.nf* a, AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest, std.cg __unnamed003)
	{
		dva(_First, _Last, _Dest, (std.nh*)a);
	}

	/// <summary>
	/// Forwards a tone range copy to dve, passing default tag values that select its general path.
	/// </summary>
	internal static unsafe AudioSequenceC.ToneC* dva(AudioSequenceC.ToneC* _First, AudioSequenceC.ToneC* _Last, AudioSequenceC.ToneC* _Dest, std.nh* _Al)
	{
		std._Unused_parameter _Unused_parameter = default(std._Unused_parameter);
		std._General_ptr_iterator_tag _General_ptr_iterator_tag = default(std._General_ptr_iterator_tag);
		return dve(_First, _Last, _Dest, _Al, _General_ptr_iterator_tag, _Unused_parameter);
	}

	internal static unsafe std._Trivially_copyable_ptr_iterator_tag* dvd(std._Trivially_copyable_ptr_iterator_tag* a, AudioSequenceC.ToneC** A_0, AudioSequenceC.ToneC** A_1)
	{
		return a;
	}

	internal static unsafe AudioSequenceC.CompoundToneC* dvf(AudioSequenceC.CompoundToneC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AudioSequenceC.ToneC* dvg(AudioSequenceC.ToneC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-appends at the end of the list: msq takes the source's tone list rather than copying
	/// it. The end pointer then moves on by 16 bytes. No capacity check is made here.
	/// </summary>
	internal static unsafe void dvh(std.nk* a, AudioSequenceC.CompoundToneC* c)
	{
		AudioSequenceC.CompoundToneC* ptr = ((AudioSequenceC.CompoundToneC**)a)[1];
		*(short*)ptr = *(short*)c;
		msq((std.nf*)((byte*)ptr + 4), (std.nf*)((byte*)c + 4));
		((int*)a)[1] += 16;
	}

	internal static unsafe AudioSequenceC.CompoundToneC* dvj(AudioSequenceC.CompoundToneC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-constructs a compound tone at _Ptr; afterwards the source's tone list is empty.
	/// </summary>
	internal static unsafe void dvk(std.my* a, AudioSequenceC.CompoundToneC* _Ptr, AudioSequenceC.CompoundToneC* a_1)
	{
		AudioSequenceC.CompoundToneC* ptr = _Ptr;
		*(short*)ptr = *(short*)a_1;
		msq((std.nf*)((byte*)_Ptr + 4), (std.nf*)((byte*)a_1 + 4));
	}

	internal static unsafe AudioSequenceC.ToneC* dvl(AudioSequenceC.ToneC* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-constructs a compound tone from A_0 and returns the new one.
	/// </summary>
	internal static unsafe AudioSequenceC.CompoundToneC* msp(AudioSequenceC.CompoundToneC* a, AudioSequenceC.CompoundToneC* A_0)
	{
		*(short*)a = *(short*)A_0;
		msq((std.nf*)((byte*)a + 4), (std.nf*)((byte*)A_0 + 4));
		return a;
	}

	/// <summary>
	/// Moves a tone list by taking its three words, then zeroing them in _Right. That leaves the
	/// source as a valid empty list, and the storage has one owner.
	/// </summary>
	internal static unsafe std.nf* msq(std.nf* a, std.nf* _Right)
	{
		*(int*)a = *(int*)_Right;
		((AudioSequenceC.ToneC**)a)[1] = ((AudioSequenceC.ToneC**)_Right)[1];
		((AudioSequenceC.ToneC**)a)[2] = ((AudioSequenceC.ToneC**)_Right)[2];
		((AudioSequenceC.ToneC**)_Right)[0] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)_Right)[1] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)_Right)[2] = (AudioSequenceC.ToneC*)0;
		return a;
	}

	/// <summary>
	/// Performs the same move as msq without returning the destination.
	/// </summary>
	internal static unsafe void dvn(std.nf* a, std.nf* _Right, std.cg __unnamed001)
	{
		*(int*)a = *(int*)_Right;
		((AudioSequenceC.ToneC**)a)[1] = ((AudioSequenceC.ToneC**)_Right)[1];
		((AudioSequenceC.ToneC**)a)[2] = ((AudioSequenceC.ToneC**)_Right)[2];
		((AudioSequenceC.ToneC**)_Right)[0] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)_Right)[1] = (AudioSequenceC.ToneC*)0;
		((AudioSequenceC.ToneC**)_Right)[2] = (AudioSequenceC.ToneC*)0;
	}

	internal static unsafe void dvo(std.ng* a, std.ng* _Right)
	{
	}

	internal static unsafe std.nh* dvp(std.nh* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.nf* dvq(std.nf* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Builds a 24-byte device record: the id at offset 0, zeros at offsets 4 and 8, and an empty
	/// string at offset 12. The two masks on the string's second word together clear both of its
	/// 16-bit halves.
	/// </summary>
	internal static unsafe BluetoothDeviceC* dvr(BluetoothDeviceC* a, ushort id)
	{
		*(short*)a = (short)id;
		*(int*)((byte*)a + 4) = 0;
		*(sbyte*)((byte*)a + 8) = 0;
		HeapStr* ptr = (HeapStr*)((byte*)a + 12);
		((int*)ptr)[0] = 0;
		((int*)ptr)[1] &= 65535;
		((int*)ptr)[1] &= -65536;
		((int*)ptr)[2] = 0;
		return a;
	}

	internal static unsafe BluetoothModuleC* dvu(BluetoothModuleC* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Builds a response with the given type, zeroed words at offsets 4 and 8, and an empty device
	/// list at offset 12.
	/// </summary>
	internal static unsafe BluetoothResponseC* dvx(BluetoothResponseC* a, BluetoothResponseC.Type type)
	{
		*(int*)a = (int)type;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		std.nn* ptr = (std.nn*)((byte*)a + 12);
		*(int*)ptr = 0;
		((int*)ptr)[1] = 0;
		((int*)ptr)[2] = 0;
		return a;
	}

	/// <summary>
	/// Destroys a device by releasing its string at offset 12 with cwz.
	/// </summary>
	internal static unsafe void dwd(BluetoothDeviceC* a)
	{
		cwz((HeapStr*)((byte*)a + 12));
	}

	/// <summary>
	/// Appends a device to the response's list at offset 12.
	/// </summary>
	internal static unsafe void dwe(BluetoothResponseC* a, BluetoothDeviceC* device)
	{
		dwn((std.nn*)((byte*)a + 12), device);
	}

	/// <summary>
	/// Releases the response's buffers. A nonzero pointer at offset 8 is deleted with size 4 and
	/// zeroed, so a second call skips it. Each device string is released, then the list is emptied
	/// but keeps its storage.
	/// </summary>
	internal static unsafe void dwh(BluetoothResponseC* a)
	{
		uint num = (uint)((int)((BluetoothDeviceC***)((byte*)a + 8))[0]);
		if (num != 0)
		{
			delete((void*)num, 4u);
			*(int*)((byte*)a + 8) = 0;
		}
		std.nn* ptr = (std.nn*)((byte*)a + 12);
		dxp(*(BluetoothDeviceC**)ptr, ((BluetoothDeviceC**)ptr)[1], (std.np*)ptr);
		((BluetoothDeviceC**)ptr)[1] = *(BluetoothDeviceC**)ptr;
	}

	/// <summary>
	/// Address of the device at index _Pos, at base + _Pos * 24, unchecked.
	/// </summary>
	internal static unsafe BluetoothDeviceC* dwi(std.nn* a, uint _Pos)
	{
		return (BluetoothDeviceC*)(_Pos * 24 + *(int*)a);
	}

	internal static unsafe BluetoothDeviceC* mst(std.nn* a, uint _Pos)
	{
		return (BluetoothDeviceC*)(_Pos * 24 + *(int*)a);
	}

	/// <summary>
	/// Device count: the byte span from first to end divided by 24.
	/// </summary>
	internal static unsafe uint dwj(std.nn* a)
	{
		return (uint)((int)((BluetoothDeviceC***)((byte*)a + 4))[0] - *(int*)a) / 24U;
	}

	internal static unsafe void dwk(std.nn* a)
	{
		dxp(*(BluetoothDeviceC**)a, ((BluetoothDeviceC**)a)[1], (std.np*)a);
		((BluetoothDeviceC**)a)[1] = *(BluetoothDeviceC**)a;
	}

	/// <summary>
	/// Assigns one device list to another. Self-assignment is skipped, so dyd never reads a range
	/// it is overwriting.
	/// </summary>
	internal static unsafe std.nn* dwl(std.nn* a, std.nn* _Right)
	{
		if ((uint)a != (uint)_Right)
		{
			std.forward_iterator_tag tag = default(std.forward_iterator_tag);
			dyd(a, *(BluetoothDeviceC**)_Right, ((BluetoothDeviceC**)_Right)[1], tag);
		}
		return a;
	}

	internal static unsafe void dwm(std.nn* a, BluetoothDeviceC* _Val)
	{
		dwn(a, _Val);
	}

	/// <summary>
	/// Appends a device. With spare capacity it is constructed in place through dvr and the end
	/// advances 24 bytes; otherwise dxm grows the list at the end position.
	/// </summary>
	internal static unsafe void dwn(std.nn* a, BluetoothDeviceC* c)
	{
		uint num = (uint)((BluetoothDeviceC***)a)[1];
		if (((BluetoothDeviceC**)a)[2] != (BluetoothDeviceC*)num)
		{
			dvr((BluetoothDeviceC*)num, c);
			((int*)a)[1] += 24;
		}
		else
		{
			dxm(a, num, c);
		}
	}

	/// <summary>
	/// Constructs at the end without checking capacity, so callers must first see dxa return true.
	/// </summary>
	internal static unsafe void dwo(std.nn* a, BluetoothDeviceC* c)
	{
		dvr(((BluetoothDeviceC**)a)[1], c);
		((int*)a)[1] += 24;
	}

	internal static unsafe void dwp(std.nn* a)
	{
		dwy(a);
	}

	internal static unsafe std.nn* dwq(std.nn* a)
	{
		*(int*)a = 0;
		((BluetoothDeviceC**)a)[1] = (BluetoothDeviceC*)0;
		((BluetoothDeviceC**)a)[2] = (BluetoothDeviceC*)0;
		return a;
	}

	/// <summary>
	/// Returns the address of the end-of-elements word at offset 4 so callers can update it.
	/// </summary>
	internal static unsafe BluetoothDeviceC** dwr(std.no* a)
	{
		return (BluetoothDeviceC**)((byte*)a + 4);
	}

	internal static unsafe BluetoothDeviceC** msu(std.no* a)
	{
		return (BluetoothDeviceC**)((byte*)a + 4);
	}

	/// <summary>
	/// Returns the address of the first-element word.
	/// </summary>
	internal static unsafe BluetoothDeviceC** dws(std.no* a)
	{
		return (BluetoothDeviceC**)(uint)a;
	}

	internal static unsafe BluetoothDeviceC** msv(std.no* a)
	{
		return (BluetoothDeviceC**)a;
	}

	internal static unsafe std.np* dwt(std.no* a)
	{
		return (std.np*)(uint)a;
	}

	internal static unsafe std.np* msw(std.no* a)
	{
		return (std.np*)a;
	}

	internal static unsafe void dwu(std.no* a)
	{
	}

	internal static unsafe void dwv(std.no* a, std.np* _Al)
	{
	}

	internal static unsafe std.no* dww(std.no* a)
	{
		*(int*)a = 0;
		((BluetoothDeviceC**)a)[1] = (BluetoothDeviceC*)0;
		((BluetoothDeviceC**)a)[2] = (BluetoothDeviceC*)0;
		return a;
	}

	internal static unsafe void dwx(std.nn* a, BluetoothDeviceC* A_0, BluetoothDeviceC* A_1)
	{
	}

	internal static unsafe void dwz(std.nn* a, BluetoothDeviceC* _First, BluetoothDeviceC* _Last)
	{
		dxp(_First, _Last, (std.np*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dxa(std.nn* a)
	{
		return ((BluetoothDeviceC**)a)[2] != ((BluetoothDeviceC**)a)[1];
	}

	internal static unsafe std.np* dxb(std.nq* a)
	{
		return (std.np*)(uint)a;
	}

	internal static unsafe std.np* msx(std.nq* a)
	{
		return (std.np*)a;
	}

	/// <summary>
	/// Returns the address of the end-of-storage word at offset 8.
	/// </summary>
	internal static unsafe BluetoothDeviceC** dxc(std.no* a)
	{
		return (BluetoothDeviceC**)((byte*)a + 8);
	}

	internal static unsafe BluetoothDeviceC** msy(std.no* a)
	{
		return (BluetoothDeviceC**)((byte*)a + 8);
	}

	internal static unsafe std.nr* dxd(std.no* a)
	{
		return (std.nr*)(uint)a;
	}

	internal static unsafe std.nr* msz(std.no* a)
	{
		return (std.nr*)a;
	}

	/// <summary>
	/// Device capacity: the storage span divided by 24.
	/// </summary>
	internal static unsafe uint dxe(std.nn* a)
	{
		return (uint)((int)((BluetoothDeviceC***)((byte*)a + 8))[0] - *(int*)a) / 24U;
	}

	internal static unsafe std.nr* dxg(std.nq* a)
	{
		return (std.nr*)(uint)a;
	}

	internal static unsafe std.nr* mta(std.nq* a)
	{
		return (std.nr*)a;
	}

	internal static unsafe std.nn* dxh(std.nn* _Val)
	{
		return _Val;
	}

	internal static unsafe void dxi(std.nn* a, BluetoothDeviceC* _First, BluetoothDeviceC* _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		dyd(a, _First, _Last, tag);
	}

	internal static unsafe BluetoothDeviceC* dxj(BluetoothDeviceC* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BluetoothDeviceC* dxk(BluetoothDeviceC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void dxl(std.np* __unnamed000, BluetoothDeviceC* _Ptr, BluetoothDeviceC* a)
	{
		dvr(_Ptr, a);
	}

	internal static unsafe void dxn(std.np* _Left, std.np* _Right)
	{
	}

	internal static unsafe std.nq* dxo(std.nq* a, std._Zero_then_variadic_args_t __unnamed001)
	{
		*(int*)a = 0;
		((BluetoothDeviceC**)a)[1] = (BluetoothDeviceC*)0;
		((BluetoothDeviceC**)a)[2] = (BluetoothDeviceC*)0;
		return a;
	}

	/// <summary>
	/// Destroys devices from _First up to _Last by releasing each string at offset 12. It does not
	/// free the storage, and an empty range does nothing.
	/// </summary>
	internal static unsafe void dxp(BluetoothDeviceC* _First, BluetoothDeviceC* _Last, std.np* _Al)
	{
		BluetoothDeviceC* ptr = _First;
		if ((uint)_First != (uint)_Last)
		{
			do
			{
				cwz((HeapStr*)((byte*)ptr + 12));
				ptr = (BluetoothDeviceC*)((byte*)ptr + 24);
			}
			while ((uint)ptr != (uint)_Last);
		}
	}

	internal static unsafe std.nr* dxq(std.nr* a)
	{
		*(int*)a = 0;
		((BluetoothDeviceC**)a)[1] = (BluetoothDeviceC*)0;
		((BluetoothDeviceC**)a)[2] = (BluetoothDeviceC*)0;
		return a;
	}

	/// <summary>
	/// Same 1.5x growth rule as dsa for 24-byte devices. The cap 178956970 is uint.MaxValue / 24
	/// rounded down; e.g. capacity 4 becomes 6, or _Newsize if that is larger.
	/// </summary>
	internal static unsafe uint dxt(std.nn* a, uint _Newsize)
	{
		uint result = (uint)((int)((BluetoothDeviceC***)((byte*)a + 8))[0] - *(int*)a) / 24U;
		uint num;
		uint num2 = result >> 1;
		if (result > 178956970 - num2)
		{
			return _Newsize;
		}
		uint num3 = (num = num2 + result);
		if (num3 < _Newsize)
		{
			num = _Newsize;
		}
		return num;
	}

	internal static unsafe void dxu(std.nn* a, BluetoothDeviceC* _First, BluetoothDeviceC* _Last, BluetoothDeviceC* _Dest)
	{
		dyi(_First, _Last, _Dest, (std.np*)a);
	}

	internal static unsafe BluetoothDeviceC* dxv(std.nn* a, BluetoothDeviceC* _First, BluetoothDeviceC* _Last, BluetoothDeviceC* _Dest)
	{
		return dyf(_First, _Last, _Dest, (std.np*)a);
	}

	/// <summary>
	/// Largest device count whose byte size fits in 32 bits.
	/// </summary>
	internal static unsafe uint dxw(std.nn* a)
	{
		return 178956970u;
	}

	internal static unsafe BluetoothDeviceC* dxx(std.np* a, uint _Count)
	{
		uint num = _Count * 24;
		if (_Count > 178956970)
		{
			num = uint.MaxValue;
		}
		else if (num < 4096)
		{
			if (num != 0)
			{
				return (BluetoothDeviceC*)@new(num);
			}
			return (BluetoothDeviceC*)0;
		}
		return (BluetoothDeviceC*)cwx(num);
	}

	internal static unsafe std.np* dxy(std.np* a)
	{
		return a;
	}

	internal static unsafe uint dxz(std.np* A_0)
	{
		return 178956970u;
	}

	internal static unsafe void dya(std.nn* a, BluetoothDeviceC* _First, BluetoothDeviceC* _Last, BluetoothDeviceC* _Dest, std.gs __unnamed003)
	{
		dyi(_First, _Last, _Dest, (std.np*)a);
	}

	internal static unsafe void dyb(BluetoothDeviceC** _First, BluetoothDeviceC** _Last)
	{
	}

	internal static unsafe BluetoothDeviceC* dyc(BluetoothDeviceC* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void dxn(std.np* A_0, std.np* A_1, std.gs A_2)
	{
	}

	/// <summary>
	/// Same per-element string release as dxp; the tag argument only selects the overload.
	/// </summary>
	internal static unsafe void dye(BluetoothDeviceC* _First, BluetoothDeviceC* _Last, std.np* _Al, std.gs __unnamed003)
	{
		if ((uint)_First != (uint)_Last)
		{
			do
			{
				cwz((HeapStr*)((byte*)_First + 12));
				_First = (BluetoothDeviceC*)((byte*)_First + 24);
			}
			while ((uint)_First != (uint)_Last);
		}
	}

	/// <summary>
	/// Counts devices between the two pointers that the arguments point to, not between the
	/// arguments themselves.
	/// </summary>
	internal static unsafe int dyg(BluetoothDeviceC** _First, BluetoothDeviceC** _Last)
	{
		return (*(int*)_Last - *(int*)_First) / 24;
	}

	/// <summary>
	/// Byte size for _Count devices, clamped to uint.MaxValue when the count exceeds the cap, so 10
	/// gives 240.
	/// </summary>
	internal static uint dyh(uint _Count)
	{
		uint num = _Count * 24;
		uint result;
		if (_Count <= 178956970)
		{
			result = num;
		}
		else
		{
			result = uint.MaxValue;
		}
		return result;
	}

	/// <summary>
	/// Starts the list empty, then allocates exactly _Newcapacity slots. Zero returns false with
	/// all words null. Above the cap, dxr is called before allocating. On success first and end
	/// both point to the new block, and end of storage is first + count * 24.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dyj(std.nn* a, uint _Newcapacity)
	{
		*(int*)a = 0;
		((BluetoothDeviceC**)a)[1] = (BluetoothDeviceC*)0;
		((BluetoothDeviceC**)a)[2] = (BluetoothDeviceC*)0;
		if (_Newcapacity == 0)
		{
			return false;
		}
		if (_Newcapacity > 178956970)
		{
			dxr();
		}
		BluetoothDeviceC* ptr = dxx((std.np*)a, _Newcapacity);
		*(int*)a = (int)ptr;
		((BluetoothDeviceC**)a)[1] = ptr;
		((BluetoothDeviceC**)a)[2] = (BluetoothDeviceC*)((_Newcapacity * 24) + (uint)((byte*)ptr));
		return true;
	}

	internal static unsafe void dyk(BluetoothDeviceC** A_0, BluetoothDeviceC** A_1, std.gs A_2)
	{
	}

	/// <summary>
	/// Device count from the byte distance between two element pointers.
	/// </summary>
	internal static unsafe int dyl(BluetoothDeviceC* _First, BluetoothDeviceC* _Last)
	{
		return (int)((byte*)_Last - (byte*)_First) / 24;
	}

	internal static unsafe BluetoothDeviceC* dym(std.nn* a, BluetoothDeviceC* _First, BluetoothDeviceC* _Last, BluetoothDeviceC* _Dest)
	{
		return dyi(_First, _Last, _Dest, (std.np*)a);
	}

	/// <summary>
	/// Steps a device pointer by _Off records of 24 bytes, so an offset of 2 moves 48 bytes.
	/// </summary>
	internal static unsafe BluetoothDeviceC* dyn(BluetoothDeviceC* _First, int _Off)
	{
		return (BluetoothDeviceC*)((_Off * 24) + (uint)((byte*)_First));
	}
}
