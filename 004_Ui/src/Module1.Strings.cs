/*
 * Raw-memory helpers built around one fixed string record (a 32-bit type tag at offset 0, a 16-bit
 * length at 4, a 16-bit capacity at 6 and a 32-bit buffer pointer at 8), which the InitString
 * overloads, the in-place transforms, ToUInt32 and IsEmpty all read by offset. Whole-string
 * transforms walk that buffer and hand each byte to a single-byte table or case converter, and
 * ToUInt32 passes the buffer on to ParseUInt32. AllocateBytes, AllocateChars and AllocateWchars
 * send requests of 4096 bytes or more through AllocateAligned and smaller ones to @new. The rest
 * are accessors for two small-buffer string layouts, pass-through casts, empty bodies and a router
 * from log levels to NLog.
 */
using DriverLib;
using DriverTypes;
using GuiLib;
using MediaLib;
using NLog;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
	internal static void DestroyExceptionPtr(std.exception_ptr* ptr)
	{
		__ExceptionPtrDestroy(ptr);
	}

	[SpecialName]
	internal static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* ptr, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(ptr, _Rhs);
		return ptr;
	}

	/// <summary>
	/// Zeroes only the first 32-bit word of the container and ignores other, so nothing from the
	/// source container carries over.
	/// </summary>
	[SpecialName]
	internal static std._Container_base12* InitContainerBase(std._Container_base12* container, std._Container_base12* other)
	{
		*(int*)container = 0;
		return container;
	}

	/// <summary>
	/// Copies the parent's first word into the iterator only when a parent is given; with a null
	/// parent the iterator is left exactly as it was.
	/// </summary>
	internal static void AdoptIterator(std._Iterator_base12* iterator, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)iterator = *(int*)_Parent;
		}
	}

	/// <summary>
	/// Sets up the shared record empty: the given type tag, zero length and capacity, and no
	/// buffer.
	/// </summary>
	internal static String* InitString(String* str, String.TypeEnu type)
	{
		*(int*)str = (int)type;
		*(short*)((IntPtr)str + 4) = 0;
		*(short*)((IntPtr)str + 6) = 0;
		*(int*)((IntPtr)str + 8) = 0;
		return str;
	}

	/// <summary>
	/// Drops only the buffer pointer at offset 8; length and capacity keep their old values, so a
	/// caller that reads the length afterwards still sees the previous count.
	/// </summary>
	internal static void ClearBuffer(String* str)
	{
		*(int*)((IntPtr)str + 8) = 0;
	}

	internal static RECT* InitRect(RECT* rect)
	{
		*(int*)rect = 0;
		*(int*)((IntPtr)rect + 4) = 0;
		*(int*)((IntPtr)rect + 8) = 0;
		*(int*)((IntPtr)rect + 12) = 0;
		return rect;
	}

	internal static String* AssignUShort(String* str, ushort val)
	{
		return cte(str, (uint)val);
	}

	[SpecialName]
	internal static std.ch* AssignCh(std.ch* target, std.ch* source)
	{
		return target;
	}

	internal static void DestroyEvent(TmAam.EventC* evt)
	{
		cwz((HeapStr*)((IntPtr)evt + 4));
	}

	/// <summary>
	/// Placement form: returns the given address unchanged and ignores the size, so construction
	/// happens in memory the caller already provides.
	/// </summary>
	internal static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	internal static int IntMaxValue()
	{
		return int.MaxValue;
	}

	internal static void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	internal static void DestroyContainerBase(std._Container_base0* container)
	{
	}

	internal static uint CharSizeOfCount(uint _Count)
	{
		return _Count;
	}

	internal static void* AllocateSmall(uint _Bytes)
	{
		return @new(_Bytes);
	}

	internal static void DestroyWideStringA(std.ja* str)
	{
	}

	internal static void DestroyNarrowStringA(std.bj* str)
	{
	}

	internal static void DestroyWideStringB(std.jd* str)
	{
	}

	internal static void DestroyNarrowStringB(std.bk* str)
	{
	}

	internal static void DestroyWideStringVal(std.jg* val)
	{
	}

	internal static void DestroyNarrowStringVal(std.bi* val)
	{
	}

	internal static void DestroyWideBuffer(std.jg._Bxty* buffer)
	{
	}

	/// <summary>
	/// The 32-bit capacity at offset 20 decides where the characters live. Below 8 they sit inline
	/// at the start of the object, so the object's own address is returned. At 8 or more, the first
	/// word holds a pointer, and that pointer is returned instead.
	/// </summary>
	internal static char* GetWidePtr(std.jg* val)
	{
		char* result = (char*)val;
		int large;
		if (8u > (uint)*(int*)((IntPtr)val + 20))
		{
			large = 0;
		}
		else
		{
			large = 1;
		}
		if ((byte)large != 0)
		{
			result = (char*)*(int*)val;
		}
		return result;
	}

	internal static std.jg* GetWideValA(std.ja* str)
	{
		return (std.jg*)str;
	}

	internal static void DestroyNarrowBuffer(std.bi._Bxty* buffer)
	{
	}

	/// <summary>
	/// Same test as GetNarrowPtr with a threshold of 16: a capacity of 15 means inline storage, and
	/// 16 or more means the first word is a pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNarrowLarge(std.bi* val)
	{
		int large;
		if (16u > (uint)*(int*)((IntPtr)val + 20))
		{
			large = 0;
		}
		else
		{
			large = 1;
		}
		return (byte)large != 0;
	}

	/// <summary>
	/// Narrow counterpart of GetWidePtr. For example, a capacity of 15 returns the object's own
	/// address, while a capacity of 31 returns the pointer stored in its first word.
	/// </summary>
	internal static sbyte* GetNarrowPtr(std.bi* val)
	{
		sbyte* result = (sbyte*)val;
		int large;
		if (16u > (uint)*(int*)((IntPtr)val + 20))
		{
			large = 0;
		}
		else
		{
			large = 1;
		}
		if ((byte)large != 0)
		{
			result = (sbyte*)*(int*)val;
		}
		return result;
	}

	internal static std.jn* InitCharAllocator(std.jn* allocator, std.jn* _Al)
	{
		return allocator;
	}

	internal static std.bi* GetNarrowValA(std.bj* str)
	{
		return (std.bi*)str;
	}

	internal static std.bi* GetNarrowValAConst(std.bj* str)
	{
		return (std.bi*)str;
	}

	internal static std.jn* GetCharAllocatorA(std.bj* str)
	{
		return (std.jn*)str;
	}

	internal static std.jn* GetCharAllocatorAConst(std.bj* str)
	{
		return (std.jn*)str;
	}

	internal static void ReleaseNarrowStringA(std.bj* str)
	{
	}

	internal static uint NarrowMaxSize(std.bh* traits)
	{
		return int.MaxValue;
	}

	/// <summary>
	/// Compares the pointed-to values but returns one of the two pointers; on a tie the left one
	/// wins.
	/// </summary>
	internal static uint* MaxOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if (*_Left >= *_Right)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal static sbyte* AllocateChars(std.jn* allocator, uint _Count)
	{
		void* result;
		if (_Count >= 4096u)
		{
			result = AllocateAligned(_Count);
		}
		else if (_Count != 0u)
		{
			result = @new(_Count);
		}
		else
		{
			result = null;
		}
		return (sbyte*)result;
	}

	internal static std.jg* GetWideValB(std.jd* str)
	{
		return (std.jg*)str;
	}

	/// <summary>
	/// Wide form of IsNarrowLarge, with a threshold of 8 instead of 16.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsWideLarge(std.jg* val)
	{
		int num;
		if (8u > (uint)*(int*)((IntPtr)val + 20))
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (uint)(byte)num != 0u;
	}

	internal static std.jt* InitWcharAllocator(std.jt* allocator, std.jt* _Al)
	{
		return allocator;
	}

	internal static std.jg* GetWideValAConst(std.ja* str)
	{
		return (std.jg*)str;
	}

	internal static std.jt* GetWcharAllocatorA(std.ja* str)
	{
		return (std.jt*)str;
	}

	internal static std.jt* GetWcharAllocatorAConst(std.ja* str)
	{
		return (std.jt*)str;
	}

	internal static void ReleaseWideStringA(std.ja* str)
	{
	}

	internal static std.bi* GetNarrowValB(std.bk* str)
	{
		return (std.bi*)str;
	}

	internal static std.bi* GetNarrowValBConst(std.bk* str)
	{
		return (std.bi*)str;
	}

	internal static std.jn* GetCharAllocatorB(std.bk* str)
	{
		return (std.jn*)str;
	}

	internal static std.jn* GetCharAllocatorBConst(std.bk* str)
	{
		return (std.jn*)str;
	}

	internal static uint CharAllocatorMaxSize(std.jn* allocator)
	{
		return uint.MaxValue;
	}

	internal static void AssignWchar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal static std.jg* GetWideValBConst(std.jd* str)
	{
		return (std.jg*)str;
	}

	internal static std.jt* GetWcharAllocatorB(std.jd* str)
	{
		return (std.jt*)str;
	}

	internal static std.jt* GetWcharAllocatorBConst(std.jd* str)
	{
		return (std.jt*)str;
	}

	internal static uint WideMaxSize(std.hg* str)
	{
		return 2147483646u;
	}

	internal static char* AllocateWchars(std.jt* allocator, uint _Count)
	{
		uint size = _Count << 1;
		void* result;
		if (2147483647u < _Count)
		{
			size = uint.MaxValue;
		}
		else if (size < 4096u)
		{
			if (size != 0u)
			{
				result = @new(size);
			}
			else
			{
				result = null;
			}
			return (char*)result;
		}
		result = AllocateAligned(size);
		return (char*)result;
	}

	internal static uint WcharAllocatorMaxSize(std.jt* allocator)
	{
		return 2147483647u;
	}

	/// <summary>
	/// Mirror of MaxOf: returns the pointer to the smaller value, and on a tie the left one.
	/// </summary>
	internal static uint* MinOf(uint* _Left, uint* _Right)
	{
		uint* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	internal static sbyte* UncheckedNarrowPtr(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal static char* UncheckedWidePtr(char* _Ptr)
	{
		return _Ptr;
	}

	internal static char** AddressOfWidePtr(char** _Val)
	{
		return _Val;
	}

	internal static void DestroyWidePtr(std.jt* allocator, char** _Ptr)
	{
	}

	internal static sbyte** AddressOfNarrowPtr(sbyte** _Val)
	{
		return _Val;
	}

	internal static void DestroyNarrowPtr(std.jn* allocator, sbyte** _Ptr)
	{
	}

	internal static void ConstructNarrowPtr(std.jn* allocator, sbyte** _Ptr, sbyte** value)
	{
		*(int*)_Ptr = *(int*)value;
	}

	internal static unsafe void* AllocateBytes(uint _Bytes)
	{
		if (_Bytes >= 4096u)
		{
			return AllocateAligned(_Bytes);
		}
		if (_Bytes != 0u)
		{
			return @new(_Bytes);
		}
		return null;
	}

	internal static void ConstructWidePtr(std.jt* allocator, char** _Ptr, char** value)
	{
		*(int*)_Ptr = *(int*)value;
	}

	/// <summary>
	/// Same saturation as AllocateWchars: 10 characters give 20 bytes, while any count above
	/// 0x7FFFFFFF gives uint.MaxValue.
	/// </summary>
	internal static uint WideSizeOfCount(uint _Count)
	{
		uint size = _Count << 1;
		uint result;
		if (2147483647u >= _Count)
		{
			result = size;
		}
		else
		{
			result = uint.MaxValue;
		}
		return result;
	}

	internal static std.jg._Bxty* GetWideBuffer(std.jg._Bxty* buffer)
	{
		return buffer;
	}

	internal static std.bi._Bxty* GetNarrowBuffer(std.bi._Bxty* buffer)
	{
		return buffer;
	}

	/// <summary>
	/// Measures the NUL-terminated input, then copies it, terminator included, into a zero-filled
	/// calloc block that the caller receives. For example, "abc" gives a 4-byte copy.
	/// </summary>
	internal static sbyte* MakeLocaleString(sbyte* _Ptr, sbyte* unused, _Cvtvec* conversion)
	{
		sbyte* end = _Ptr;
		if (*_Ptr != 0)
		{
			do
			{
				end++;
			}
			while (*end != 0);
		}
		// Length plus one for the terminator; an empty input gives 1, so the copy is just a
		// terminator.
		uint count = (uint)(end - _Ptr) + 1u;
		sbyte* copy = (sbyte*)calloc(count, 1u);
		if (copy == null)
		{
			mmu();
		}
		if (count > 0u)
		{
			// Keeps one fixed distance between the two buffers and advances only the source
			// pointer, writing each byte at source plus that distance.
			long offset = copy - _Ptr;
			do
			{
				*(_Ptr + offset) = *_Ptr;
				count -= 1u;
				_Ptr++;
			}
			while (count > 0u);
		}
		return copy;
	}

	internal static std.jn* ForwardCharAllocator(std.jn* _Arg)
	{
		return _Arg;
	}

	internal static std.jt* ForwardWcharAllocator(std.jt* _Arg)
	{
		return _Arg;
	}

	internal static sbyte** ForwardNarrowPtr(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Over-allocates by 35 bytes, rounds the start up to a 32-byte boundary and stores the raw
	/// address in the four bytes just below it, so the raw block can be found again from the
	/// aligned one. Example: raw 0x1000 plus 35 is 0x1023, masked to 0x1020, with 0x1000 written at
	/// 0x101C. A size whose padding would wrap saturates to uint.MaxValue.
	/// </summary>
	internal static void* AllocateAligned(uint _Bytes)
	{
		uint padded = _Bytes + 35u;
		uint size = ((padded > _Bytes) ? padded : uint.MaxValue);
		uint raw = (uint)@new(size);
		// A null block is handed to the C runtime's _invalid_parameter_noinfo_noreturn handler
		// before anything is written.
		if (raw == 0u)
		{
			_invalid_parameter_noinfo_noreturn();
			return null;
		}
		uint aligned = raw + 35u & 4294967264u;
		*(int*)(aligned - 4u) = (int)raw;
		return (void*)aligned;
	}

	internal static char** ForwardWidePtr(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Skips the copy when a string is assigned to itself; the other overloads call cyc without
	/// that check.
	/// </summary>
	internal static String* AssignHeapStr(HeapStr* heapStr, HeapStr* s)
	{
		if (heapStr != s)
		{
			cyc((String*)heapStr, (String*)s);
		}
		return (String*)heapStr;
	}

	internal static String* AssignHeapStr(HeapStr* heapStr, String* s)
	{
		cyc((String*)heapStr, s);
		return (String*)heapStr;
	}

	internal static String* AssignHeapStr(HeapStr* heapStr, sbyte* cs)
	{
		cyc((String*)heapStr, cs, ushort.MaxValue);
		return (String*)heapStr;
	}

	internal static String* AssignHeapStr(HeapStr* heapStr, byte val)
	{
		cyc((String*)heapStr, (uint)val);
		return (String*)heapStr;
	}

	internal static String* AssignHeapStr(HeapStr* heapStr, ushort val)
	{
		cyc((String*)heapStr, (uint)val);
		return (String*)heapStr;
	}

	internal static String* AssignHeapStr(HeapStr* heapStr, uint val)
	{
		cyc((String*)heapStr, val);
		return (String*)heapStr;
	}

	/// <summary>
	/// A single character is passed with a limit of 1, where the C-string overload passes
	/// ushort.MaxValue.
	/// </summary>
	internal static String* AssignHeapStr(HeapStr* heapStr, sbyte ch)
	{
		cyc((String*)heapStr, ch, (ushort)1);
		return (String*)heapStr;
	}

	/// <summary>
	/// Converts in place, one byte at a time through GreekCharToLatin, over length bytes of the
	/// buffer whose address sits at offset 8. An empty string is left untouched, and the length is
	/// reread on every pass.
	/// </summary>
	internal static void GreekToLatin(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				GreekCharToLatin((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	/// <summary>
	/// Same walk as GreekToLatin, using LatinCharToGreek for each byte.
	/// </summary>
	internal static void LatinToGreek(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				LatinCharToGreek((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureSize(String* str, ushort size)
	{
		return czg(str, (ushort)(size + 1));
	}

	/// <summary>
	/// Same per-byte walk, replacing each byte listed in RemoveAccent with a plain ASCII letter and
	/// leaving the length unchanged.
	/// </summary>
	internal static void RemoveAccents(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				RemoveAccent((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	/// <summary>
	/// An empty string fails at once without calling ParseUInt32. Otherwise the buffer and its
	/// length are passed along, so the text needs no terminator.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ToUInt32(String* str, uint* val)
	{
		ushort length = *(ushort*)((IntPtr)str + 4);
		return length > 0u && ParseUInt32(str, (sbyte*)*(int*)((IntPtr)str + 8), length, val);
	}

	/// <summary>
	/// Per-byte walk through LatinCharToLower; the ToLower and ToUpper variants below differ only
	/// in the converter they call.
	/// </summary>
	internal static void ToLowerLatin(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				LatinCharToLower((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	internal static void ToLowerGreek(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				GreekCharToLower((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	internal static void ToUpperLatin(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				LatinCharToUpper((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	internal static void ToUpperGreek(String* str)
	{
		ushort index = 0;
		if (0u < *(ushort*)((IntPtr)str + 4))
		{
			int* buffer = (int*)((IntPtr)str + 8);
			do
			{
				GreekCharToUpper((sbyte*)*buffer + index);
				index++;
			}
			while (index < *(ushort*)((IntPtr)str + 4));
		}
	}

	internal static void Trim(String* str)
	{
		cyq(str);
		cyr(str);
	}

	/// <summary>
	/// Caller-supplied buffer: type 1, length 0, capacity maxSize, and the buffer is made an empty
	/// NUL-terminated string, so strP must have room for at least one byte.
	/// </summary>
	internal static String* InitString(String* str, ushort maxSize, sbyte* strP)
	{
		*(int*)str = 1;
		*(short*)((IntPtr)str + 4) = 0;
		*(ushort*)((IntPtr)str + 6) = maxSize;
		*(int*)((IntPtr)str + 8) = (int)strP;
		*strP = 0;
		return str;
	}

	/// <summary>
	/// One-character string in a caller buffer: length 1 and a terminator written after the
	/// character, so bufP needs at least two bytes.
	/// </summary>
	internal static String* InitString(String* str, sbyte ch, sbyte* bufP, ushort size)
	{
		*(int*)str = 1;
		*(short*)((IntPtr)str + 4) = 1;
		*(ushort*)((IntPtr)str + 6) = size;
		*(int*)((IntPtr)str + 8) = (int)bufP;
		*bufP = ch;
		bufP[1] = 0;
		return str;
	}

	/// <summary>
	/// Builds a type 2 record that shares s's buffer pointer instead of copying the text. Capacity
	/// is set equal to length, and s's buffer must outlive the new record.
	/// </summary>
	[SpecialName]
	internal static String* InitString(String* str, String* s)
	{
		*(int*)str = 2;
		ushort length = *(ushort*)((IntPtr)s + 4);
		*(ushort*)((IntPtr)str + 4) = length;
		*(ushort*)((IntPtr)str + 6) = length;
		*(int*)((IntPtr)str + 8) = *(int*)((IntPtr)s + 8);
		return str;
	}

	/// <summary>
	/// Substring view into s, with type 2. A pos past the end gives an empty view; otherwise the
	/// count is min(n, length - pos). Example: length 10, pos 7 and n 5 give count 3, pointing at
	/// buffer + 7.
	/// </summary>
	internal static String* InitString(String* str, String* s, ushort n, ushort pos)
	{
		*(int*)str = 2;
		ushort length = *(ushort*)((IntPtr)s + 4);
		int count;
		if (length < pos)
		{
			count = 0;
		}
		else
		{
			int remaining = length - pos;
			if (n <= remaining)
			{
				count = n;
			}
			else
			{
				count = remaining;
			}
		}
		ushort size = (ushort)count;
		*(ushort*)((IntPtr)str + 4) = size;
		*(ushort*)((IntPtr)str + 6) = size;
		int buffer;
		// Every empty result stores a null buffer, including the case where pos equals the length.
		if (size != 0)
		{
			buffer = pos + *(int*)((IntPtr)s + 8);
		}
		else
		{
			buffer = 0;
		}
		*(int*)((IntPtr)str + 8) = buffer;
		return str;
	}

	/// <summary>
	/// Repoints str at s's buffer like the sharing InitString, but keeps str's existing type tag at
	/// offset 0.
	/// </summary>
	internal static String* AssignView(String* str, String* s)
	{
		ushort length = *(ushort*)((IntPtr)s + 4);
		*(ushort*)((IntPtr)str + 4) = length;
		*(ushort*)((IntPtr)str + 6) = length;
		*(int*)((IntPtr)str + 8) = *(int*)((IntPtr)s + 8);
		return str;
	}

	/// <summary>
	/// Replaces one byte in place from the table. Bytes from 0xC1 to 0xD9 map to capitals and bytes
	/// from 0xE1 to 0xF9 to small letters, and any byte not listed, plain ASCII included, is left
	/// as is. LatinCharToGreek maps each letter here back to the same byte; for example, 0xC3
	/// becomes 'G' and 'G' returns to 0xC3.
	/// </summary>
	internal static void GreekCharToLatin(sbyte* ch)
	{
		switch ((byte)*ch)
		{
		case 0xC1: *ch = (sbyte)'A'; break;
		case 0xC2: *ch = (sbyte)'B'; break;
		case 0xC3: *ch = (sbyte)'G'; break;
		case 0xC4: *ch = (sbyte)'D'; break;
		case 0xC5: *ch = (sbyte)'E'; break;
		case 0xC6: *ch = (sbyte)'Z'; break;
		case 0xC7: *ch = (sbyte)'H'; break;
		case 0xC8: *ch = (sbyte)'U'; break;
		case 0xC9: *ch = (sbyte)'I'; break;
		case 0xCA: *ch = (sbyte)'K'; break;
		case 0xCB: *ch = (sbyte)'L'; break;
		case 0xCC: *ch = (sbyte)'M'; break;
		case 0xCD: *ch = (sbyte)'N'; break;
		case 0xCE: *ch = (sbyte)'J'; break;
		case 0xCF: *ch = (sbyte)'O'; break;
		case 0xD0: *ch = (sbyte)'P'; break;
		case 0xD1: *ch = (sbyte)'R'; break;
		case 0xD3: *ch = (sbyte)'S'; break;
		case 0xD4: *ch = (sbyte)'T'; break;
		case 0xD5: *ch = (sbyte)'Y'; break;
		case 0xD6: *ch = (sbyte)'F'; break;
		case 0xD7: *ch = (sbyte)'X'; break;
		case 0xD8: *ch = (sbyte)'C'; break;
		case 0xD9: *ch = (sbyte)'V'; break;
		case 0xE1: *ch = (sbyte)'a'; break;
		case 0xE2: *ch = (sbyte)'b'; break;
		case 0xE3: *ch = (sbyte)'g'; break;
		case 0xE4: *ch = (sbyte)'d'; break;
		case 0xE5: *ch = (sbyte)'e'; break;
		case 0xE6: *ch = (sbyte)'z'; break;
		case 0xE7: *ch = (sbyte)'h'; break;
		case 0xE8: *ch = (sbyte)'u'; break;
		case 0xE9: *ch = (sbyte)'i'; break;
		case 0xEA: *ch = (sbyte)'k'; break;
		case 0xEB: *ch = (sbyte)'l'; break;
		case 0xEC: *ch = (sbyte)'m'; break;
		case 0xED: *ch = (sbyte)'n'; break;
		case 0xEE: *ch = (sbyte)'j'; break;
		case 0xEF: *ch = (sbyte)'o'; break;
		case 0xF0: *ch = (sbyte)'p'; break;
		case 0xF1: *ch = (sbyte)'r'; break;
		case 0xF2: *ch = (sbyte)'w'; break;
		case 0xF3: *ch = (sbyte)'s'; break;
		case 0xF4: *ch = (sbyte)'t'; break;
		case 0xF5: *ch = (sbyte)'y'; break;
		case 0xF6: *ch = (sbyte)'f'; break;
		case 0xF7: *ch = (sbyte)'x'; break;
		case 0xF8: *ch = (sbyte)'c'; break;
		case 0xF9: *ch = (sbyte)'v'; break;
		}
	}

	/// <summary>
	/// Rewrites one byte in place from the table. Bytes 0x10 and 0x12 to 0x1B all become a space,
	/// and bytes with no case, such as 0x0A, 0x0D or ordinary letters, keep their value.
	/// </summary>
	internal static void GsmCharToLatin1(sbyte* ch)
	{
		switch ((byte)*ch)
		{
		case 0x00: *ch = (sbyte)'@'; break;
		case 0x01: *(byte*)ch = 0xA3; break;
		case 0x02: *ch = (sbyte)'$'; break;
		case 0x03: *(byte*)ch = 0xA5; break;
		case 0x04: *(byte*)ch = 0xE8; break;
		case 0x05: *(byte*)ch = 0xE9; break;
		case 0x06: *(byte*)ch = 0xF9; break;
		case 0x07: *(byte*)ch = 0xEC; break;
		case 0x08: *(byte*)ch = 0xF2; break;
		case 0x09: *(byte*)ch = 0xC7; break;
		case 0x0B: *(byte*)ch = 0xD8; break;
		case 0x0C: *(byte*)ch = 0xF8; break;
		case 0x0E: *(byte*)ch = 0xC5; break;
		case 0x0F: *(byte*)ch = 0xE5; break;
		case 0x10: *ch = (sbyte)' '; break;
		case 0x11: *ch = (sbyte)'_'; break;
		case 0x12:
		case 0x13:
		case 0x14:
		case 0x15:
		case 0x16:
		case 0x17:
		case 0x18:
		case 0x19:
		case 0x1A:
		case 0x1B:
			*ch = (sbyte)' ';
			break;
		case 0x1C: *(byte*)ch = 0xC6; break;
		case 0x1D: *(byte*)ch = 0xE6; break;
		case 0x1E: *(byte*)ch = 0xDF; break;
		case 0x1F: *(byte*)ch = 0xC9; break;
		case 0x24: *(byte*)ch = 0xA4; break;
		case 0x40: *(byte*)ch = 0xA1; break;
		case 0x5B: *(byte*)ch = 0xC4; break;
		case 0x5C: *(byte*)ch = 0xD6; break;
		case 0x5D: *(byte*)ch = 0xD1; break;
		case 0x5E: *(byte*)ch = 0xDC; break;
		case 0x5F: *(byte*)ch = 0xA7; break;
		case 0x60: *(byte*)ch = 0xBF; break;
		case 0x7B: *(byte*)ch = 0xE4; break;
		case 0x7C: *(byte*)ch = 0xF6; break;
		case 0x7D: *(byte*)ch = 0xF1; break;
		case 0x7E: *(byte*)ch = 0xFC; break;
		case 0x7F: *(byte*)ch = 0xE0; break;
		}
	}

	/// <summary>
	/// Letters with no case here, such as Q, q and W, and all non-letters are left unchanged.
	/// </summary>
	internal static void LatinCharToGreek(sbyte* ch)
	{
		switch ((char)(byte)*ch)
		{
		case 'A': *(byte*)ch = 0xC1; break;
		case 'B': *(byte*)ch = 0xC2; break;
		case 'C': *(byte*)ch = 0xD8; break;
		case 'D': *(byte*)ch = 0xC4; break;
		case 'E': *(byte*)ch = 0xC5; break;
		case 'F': *(byte*)ch = 0xD6; break;
		case 'G': *(byte*)ch = 0xC3; break;
		case 'H': *(byte*)ch = 0xC7; break;
		case 'I': *(byte*)ch = 0xC9; break;
		case 'J': *(byte*)ch = 0xCE; break;
		case 'K': *(byte*)ch = 0xCA; break;
		case 'L': *(byte*)ch = 0xCB; break;
		case 'M': *(byte*)ch = 0xCC; break;
		case 'N': *(byte*)ch = 0xCD; break;
		case 'O': *(byte*)ch = 0xCF; break;
		case 'P': *(byte*)ch = 0xD0; break;
		case 'R': *(byte*)ch = 0xD1; break;
		case 'S': *(byte*)ch = 0xD3; break;
		case 'T': *(byte*)ch = 0xD4; break;
		case 'U': *(byte*)ch = 0xC8; break;
		case 'V': *(byte*)ch = 0xD9; break;
		case 'X': *(byte*)ch = 0xD7; break;
		case 'Y': *(byte*)ch = 0xD5; break;
		case 'Z': *(byte*)ch = 0xC6; break;
		case 'a': *(byte*)ch = 0xE1; break;
		case 'b': *(byte*)ch = 0xE2; break;
		case 'c': *(byte*)ch = 0xF8; break;
		case 'd': *(byte*)ch = 0xE4; break;
		case 'e': *(byte*)ch = 0xE5; break;
		case 'f': *(byte*)ch = 0xF6; break;
		case 'g': *(byte*)ch = 0xE3; break;
		case 'h': *(byte*)ch = 0xE7; break;
		case 'i': *(byte*)ch = 0xE9; break;
		case 'j': *(byte*)ch = 0xEE; break;
		case 'k': *(byte*)ch = 0xEA; break;
		case 'l': *(byte*)ch = 0xEB; break;
		case 'm': *(byte*)ch = 0xEC; break;
		case 'n': *(byte*)ch = 0xED; break;
		case 'o': *(byte*)ch = 0xEF; break;
		case 'p': *(byte*)ch = 0xF0; break;
		case 'r': *(byte*)ch = 0xF1; break;
		case 's': *(byte*)ch = 0xF3; break;
		case 't': *(byte*)ch = 0xF4; break;
		case 'u': *(byte*)ch = 0xE8; break;
		case 'v': *(byte*)ch = 0xF9; break;
		case 'w': *(byte*)ch = 0xF2; break;
		case 'x': *(byte*)ch = 0xF7; break;
		case 'y': *(byte*)ch = 0xF5; break;
		case 'z': *(byte*)ch = 0xE6; break;
		}
	}

	/// <summary>
	/// Folds each listed byte to one ASCII letter, keeping case by range: 0xC0 to 0xDE give
	/// capitals and 0xE0 to 0xFF give small letters. Bytes 0xD7, 0xDF and 0xF7 have no case and
	/// pass through, as does every byte below 0xC0.
	/// </summary>
	internal static void RemoveAccent(sbyte* ch)
	{
		switch ((byte)*ch)
		{
		case 0xC0:
		case 0xC1:
		case 0xC2:
		case 0xC3:
		case 0xC4:
		case 0xC5:
		case 0xC6:
			*ch = (sbyte)'A';
			break;
		case 0xC7:
			*ch = (sbyte)'C';
			break;
		case 0xC8:
		case 0xC9:
		case 0xCA:
		case 0xCB:
			*ch = (sbyte)'E';
			break;
		case 0xCC:
		case 0xCD:
		case 0xCE:
		case 0xCF:
			*ch = (sbyte)'I';
			break;
		case 0xD0:
			*ch = (sbyte)'D';
			break;
		case 0xD1:
			*ch = (sbyte)'N';
			break;
		case 0xD2:
		case 0xD3:
		case 0xD4:
		case 0xD5:
		case 0xD6:
		case 0xD8:
			*ch = (sbyte)'O';
			break;
		case 0xD9:
		case 0xDA:
		case 0xDB:
		case 0xDC:
			*ch = (sbyte)'U';
			break;
		case 0xDD:
			*ch = (sbyte)'Y';
			break;
		case 0xDE:
			*ch = (sbyte)'P';
			break;
		case 0xE0:
		case 0xE1:
		case 0xE2:
		case 0xE3:
		case 0xE4:
		case 0xE5:
		case 0xE6:
			*ch = (sbyte)'a';
			break;
		case 0xE7:
			*ch = (sbyte)'c';
			break;
		case 0xE8:
		case 0xE9:
		case 0xEA:
		case 0xEB:
			*ch = (sbyte)'e';
			break;
		case 0xEC:
		case 0xED:
		case 0xEE:
		case 0xEF:
			*ch = (sbyte)'i';
			break;
		case 0xF0:
			*ch = (sbyte)'d';
			break;
		case 0xF1:
			*ch = (sbyte)'n';
			break;
		case 0xF2:
		case 0xF3:
		case 0xF4:
		case 0xF5:
		case 0xF6:
		case 0xF8:
			*ch = (sbyte)'o';
			break;
		case 0xF9:
		case 0xFA:
		case 0xFB:
		case 0xFC:
			*ch = (sbyte)'u';
			break;
		case 0xFD:
		case 0xFF:
			*ch = (sbyte)'y';
			break;
		case 0xFE:
			*ch = (sbyte)'p';
			break;
		}
	}

	/// <summary>
	/// Works on the signed byte: -64 to -42 and -40 to -34 are 0xC0 to 0xD6 and 0xD8 to 0xDE, which
	/// gain 32 just like ASCII capitals, while 0xD7 is skipped.
	/// </summary>
	internal static void LatinCharToLower(sbyte* ch)
	{
		sbyte value = *ch;
		if ('A' <= value && value <= 'Z')
		{
			*ch = (sbyte)(value + 32);
		}
		else if (-64 <= value && value <= -42 || -40 <= value && value <= -34)
		{
			*ch = (sbyte)(value + 32);
		}
	}

	/// <summary>
	/// Besides ASCII, bytes 193 to 209 and 211 to 217 (0xC1 to 0xD1 and 0xD3 to 0xD9) gain 32. Byte
	/// 0xD2 is excluded, the same gap as in GreekCharToLatin.
	/// </summary>
	internal static void GreekCharToLower(sbyte* ch)
	{
		sbyte value = *ch;
		if ('A' <= value && value <= 'Z')
		{
			*ch = (sbyte)(value + 32);
		}
		else
		{
			byte code = (byte)value;
			if (193u <= code && code <= 209u || 211u <= code && code <= 217u)
			{
				*ch = (sbyte)(value + 32);
			}
		}
	}

	/// <summary>
	/// Inverse of LatinCharToLower: -32 to -10 (0xE0 to 0xF6) and -8 to -2 (0xF8 to 0xFE) drop by
	/// 32, leaving 0xF7 and 0xFF as they are.
	/// </summary>
	internal static void LatinCharToUpper(sbyte* ch)
	{
		sbyte value = *ch;
		if ('a' <= value && value <= 'z')
		{
			*ch = (sbyte)(value - 32);
		}
		else if (-32 <= value && value <= -10 || -8 <= value && value <= -2)
		{
			*ch = (sbyte)(value - 32);
		}
	}

	internal static void GreekCharToUpper(sbyte* ch)
	{
		sbyte value = *ch;
		if ('a' <= value && value <= 'z')
		{
			*ch = (sbyte)(value - 32);
		}
		else
		{
			byte code = (byte)value;
			// Bytes 225 to 249 drop by 32, except 242 (0xF2), which becomes -45. That is 0xD3, the
			// same byte 0xF3 upper-cases to.
			if (225u <= code && code <= 249u)
			{
				if (242 == code)
				{
					*ch = -45;
				}
				else
				{
					*ch = (sbyte)(value - 32);
				}
			}
		}
	}

	/// <summary>
	/// Skips leading spaces and accepts an optional 0x or 0X prefix for base 16. Every remaining
	/// byte up to len must then be a digit of that base; any other byte, trailing spaces included,
	/// returns false and leaves *val untouched. Example: for "0x1F" the radix is 16, the result
	/// becomes 1, then 16 * 1 + 15 = 31.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ParseUInt32(String* str, sbyte* srcP, ushort len, uint* val)
	{
		ushort index = 0;
		byte radix = 10;
		double result = 0d;
		if (0u < len)
		{
			while (srcP[index] == ' ')
			{
				index++;
				if (index >= len)
				{
					break;
				}
			}
		}
		sbyte* start = srcP + index;
		// The prefix is looked for only when a second byte exists, so a lone "0" parses as decimal
		// zero, while "0x" with nothing after it fails at the next check.
		if (*start == '0' && index + 1 < len)
		{
			sbyte prefix = start[1];
			if (prefix == 'X' || prefix == 'x')
			{
				radix = 16;
				index += 2;
			}
		}
		if (index >= len)
		{
			return false;
		}
		double multiplier = radix;
		do
		{
			// The value is built in a double, so checking after each multiply stops growth early.
			// The final check catches the last added digit: for example, "4294967296" passes every
			// check inside the loop and fails only there.
			result = multiplier * result;
			if (result > 4294967295.0)
			{
				return false;
			}
			sbyte digit = srcP[index];
			if (digit >= '0' && digit <= '9')
			{
				result = digit - '0' + result;
			}
			else if (radix != 16)
			{
				return false;
			}
			else if (digit >= 'A' && digit <= 'F')
			{
				result = digit - 'A' + 10 + result;
			}
			else if (digit >= 'a' && digit <= 'f')
			{
				result = digit - 'a' + 10 + result;
			}
			else
			{
				return false;
			}
			index++;
		}
		while (index < len);
		if (result > 4294967295.0)
		{
			return false;
		}
		*val = (uint)result;
		return true;
	}

	/// <summary>
	/// Wraps the C string in a managed string and sends it to the NLog logger named "SIP". Warning,
	/// error and fatal levels go out as Warn, and every other level as Trace.
	/// </summary>
	internal static void logger(spyLevel_t SpyLevel, sbyte* message)
	{
		string text = new string(message);
		if (SpyLevel != spyLevel_t.SPY_WARNING)
		{
			if (SpyLevel == spyLevel_t.SPY_ERROR || SpyLevel == spyLevel_t.SPY_FATAL)
			{
				LogManager.GetLogger("SIP").Warn(text);
			}
			else
			{
				LogManager.GetLogger("SIP").Trace(text);
			}
		}
		else
		{
			LogManager.GetLogger("SIP").Warn(text);
		}
	}

	internal static void AssignContainerBase(std._Container_base0* container, std._Container_base0* other)
	{
	}

	internal static uint ByteSizeOfLength(uint _Len)
	{
		return _Len;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsEmpty(String* str)
	{
		return *(ushort*)((IntPtr)str + 4) == 0;
	}

	/// <summary>
	/// Zeroes all four fields of the shared layout, type tag included, so a fresh HeapStr starts
	/// with tag 0, zero length and capacity, and no buffer.
	/// </summary>
	internal static HeapStr* InitHeapStr(HeapStr* heapStr)
	{
		*(int*)heapStr = 0;
		*(short*)((IntPtr)heapStr + 4) = 0;
		*(short*)((IntPtr)heapStr + 6) = 0;
		*(int*)((IntPtr)heapStr + 8) = 0;
		return heapStr;
	}
}
