/*
 * Reads and writes the fields of ActionC records, and manages the two growable arrays inside each
 * record, by adding byte offsets to raw pointers and reading 32-bit words. An ActionC holds its
 * activation at offset 0, code at 4, destination at 8, key id at 12, display id at 16, parameter
 * type at 24, an array of 12-byte HeapStr entries at 28, an array of 16-byte KeyCharDefC entries
 * at 40, a data word at 52 and a modified byte at 56. Each array is a triple of words: first
 * element, one past the last element, and one past the end of storage. Counts and capacities are
 * byte differences divided by the element size, and the helpers here keep that triple consistent
 * when they grow, move or empty an array. Moves copy the triple into the target and zero the
 * source, so only one triple owns a block of storage.
 */
using System.Runtime.InteropServices;
using TmAam;

internal partial class Module1
{
	/// <summary>
	/// Writes the enum as a full 32-bit int at self and returns self so calls can be chained. The
	/// activation and parameter-type wrappers further down use the same storage and comparison
	/// rules as these destination wrappers.
	/// </summary>
	internal unsafe static ActionC.DestinationC* DestinationAssign(ActionC.DestinationC* self, ActionC.DestinationC.Value destination)
	{
		*(int*)self = (int)destination;
		return self;
	}

	/// <summary>
	/// Only the low byte of the stored int is returned. A stored 0x0105 reads back as 5.
	/// </summary>
	internal unsafe static byte DestinationGet(ActionC.DestinationC* self)
	{
		return (byte)(*(int*)self);
	}

	/// <summary>
	/// The byte is zero-extended into the 32-bit slot, so any bits above the low 8 are cleared.
	/// </summary>
	internal unsafe static void DestinationSet(ActionC.DestinationC* self, byte destination)
	{
		*(int*)self = destination;
	}

	/// <summary>
	/// Compares all 32 bits, not just the low byte that DestinationGet returns. A stored 0x0105 is
	/// therefore not equal to a value of 5, even though Get reports 5.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DestinationEquals(ActionC.DestinationC* self, ActionC.DestinationC.Value value)
	{
		return *(int*)self == (int)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DestinationNotEquals(ActionC.DestinationC* self, ActionC.DestinationC.Value value)
	{
		return *(int*)self != (int)value;
	}

	/// <summary>
	/// Compares the two stored ints in full. The pointers are not compared, so two distinct objects
	/// holding the same value are equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DestinationEquals(ActionC.DestinationC* self, ActionC.DestinationC* dest)
	{
		return *(int*)self == *(int*)dest;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DestinationNotEquals(ActionC.DestinationC* self, ActionC.DestinationC* dest)
	{
		return *(int*)self != *(int*)dest;
	}

	/// <summary>
	/// The activation slot is the first word of an ActionC, and ActionActivation below hands out
	/// that same address.
	/// </summary>
	internal unsafe static ActionC.ActivationC* ActivationAssign(ActionC.ActivationC* self, ActionC.ActivationC.Value activation)
	{
		*(int*)self = (int)activation;
		return self;
	}

	internal unsafe static byte ActivationGet(ActionC.ActivationC* self)
	{
		return (byte)(*(int*)self);
	}

	internal unsafe static void ActivationSet(ActionC.ActivationC* self, byte activation)
	{
		*(int*)self = activation;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActivationEquals(ActionC.ActivationC* self, ActionC.ActivationC.Value value)
	{
		return *(int*)self == (int)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActivationNotEquals(ActionC.ActivationC* self, ActionC.ActivationC.Value value)
	{
		return *(int*)self != (int)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActivationEquals(ActionC.ActivationC* self, ActionC.ActivationC* act)
	{
		return *(int*)self == *(int*)act;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActivationNotEquals(ActionC.ActivationC* self, ActionC.ActivationC* act)
	{
		return *(int*)self != *(int*)act;
	}

	/// <summary>
	/// The parameter-type slot lives at offset 24 of an ActionC; see ActionParameterType.
	/// </summary>
	internal unsafe static ActionC.ParameterTypeC* ParameterTypeAssign(ActionC.ParameterTypeC* self, ActionC.ParameterTypeC.Value paramType)
	{
		*(int*)self = (int)paramType;
		return self;
	}

	internal unsafe static byte ParameterTypeGet(ActionC.ParameterTypeC* self)
	{
		return (byte)(*(int*)self);
	}

	internal unsafe static void ParameterTypeSet(ActionC.ParameterTypeC* self, byte paramType)
	{
		*(int*)self = paramType;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ParameterTypeEquals(ActionC.ParameterTypeC* self, ActionC.ParameterTypeC.Value value)
	{
		return *(int*)self == (int)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ParameterTypeNotEquals(ActionC.ParameterTypeC* self, ActionC.ParameterTypeC.Value value)
	{
		return *(int*)self != (int)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ParameterTypeEquals(ActionC.ParameterTypeC* self, ActionC.ParameterTypeC* paramType)
	{
		return *(int*)self == *(int*)paramType;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ParameterTypeNotEquals(ActionC.ParameterTypeC* self, ActionC.ParameterTypeC* paramType)
	{
		return *(int*)self != *(int*)paramType;
	}

	/// <summary>
	/// The key id sits at offset 12. The pointer aliases the action's own storage, so it is valid
	/// only while the action is.
	/// </summary>
	internal unsafe static KeyIdC* ActionKeyId(ActionC* self)
	{
		return (KeyIdC*)((byte*)self + 12);
	}

	internal unsafe static DisplayIdC* ActionDisplayId(ActionC* self)
	{
		return (DisplayIdC*)((byte*)self + 16);
	}

	/// <summary>
	/// The activation is stored at offset 0, so the action pointer itself is reinterpreted as the
	/// activation pointer.
	/// </summary>
	internal unsafe static ActionC.ActivationC* ActionActivation(ActionC* self)
	{
		return (ActionC.ActivationC*)self;
	}

	/// <summary>
	/// The code is the word at offset 4, read back as unsigned.
	/// </summary>
	internal unsafe static uint ActionGetCode(ActionC* self)
	{
		return (uint)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// The modified byte at offset 56 is set only when the new code differs from the stored one.
	/// Writing 7 over 7 leaves the flag as it was, while writing 8 over 7 sets it to 1. The flag is
	/// never cleared here.
	/// </summary>
	internal unsafe static void ActionSetCode(ActionC* self, uint code)
	{
		bool changed = code != (uint)(*(int*)((byte*)self + 4));
		if (changed)
		{
			*((byte*)self + 56) = 1;
		}
		*(int*)((byte*)self + 4) = (int)code;
	}

	/// <summary>
	/// The destination slot is the word at offset 8.
	/// </summary>
	internal unsafe static ActionC.DestinationC* ActionDestination(ActionC* self)
	{
		return (ActionC.DestinationC*)((byte*)self + 8);
	}

	internal unsafe static ActionC.ParameterTypeC* ActionParameterType(ActionC* self)
	{
		return (ActionC.ParameterTypeC*)((byte*)self + 24);
	}

	/// <summary>
	/// Counts the parameter array by taking the difference between the last and first words
	/// (offsets 32 and 28) and dividing by the 12-byte entry size. For example, first 0x1000 and
	/// last 0x1024 give 36 / 12 = 3. The result is truncated to 16 bits.
	/// </summary>
	internal unsafe static ushort ActionParameterCount(ActionC* self)
	{
		return (ushort)((*(int*)((byte*)self + 28 + 4) - *(int*)((byte*)self + 28)) / 12);
	}

	/// <summary>
	/// Appends through HeapStrVectorEmplaceBack on the array at offset 28, then sets the modified
	/// byte whether or not anything else changed.
	/// </summary>
	internal unsafe static void ActionAddParameter(ActionC* self, HeapStr* parameter)
	{
		Module1.HeapStrVectorEmplaceBack((std.cn*)((byte*)self + 28), parameter);
		*((byte*)self + 56) = 1;
	}

	/// <summary>
	/// Uses the key-char-def array at offset 40; shifting right by 4 divides the byte span by the
	/// 16-byte entry size. A 48-byte span gives 3.
	/// </summary>
	internal unsafe static ushort ActionKeyCharDefCount(ActionC* self)
	{
		return (ushort)(*(int*)((byte*)self + 40 + 4) - *(int*)((byte*)self + 40) >> 4);
	}

	internal unsafe static KeyCharDefC* ActionKeyCharDef(ActionC* self, ushort idx)
	{
		std.mh* defs = (std.mh*)((byte*)self + 40);
		// Bounds-checks idx against the current element count. idx is unsigned, so only the upper
		// bound needs testing.
		if (idx < (uint)(*(int*)((byte*)defs + 4) - *(int*)defs >> 4))
		{
			// The element address is the first word plus idx * 16. For idx 2 and first 0x3000,
			// this gives 0x3020.
			return (KeyCharDefC*)(idx * 16 + *(int*)defs);
		}
		// Any index at or past the count returns whatever fru yields, instead of an element
		// address.
		return Module1.fru();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActionIsCode6Destination2(ActionC* self)
	{
		// The code is compared as a full word, but the destination is compared by its low byte
		// only, which matches what DestinationGet reports.
		return *(int*)((byte*)self + 4) == 6 && (byte)(*(int*)((byte*)self + 8)) == 2;
	}

	/// <summary>
	/// Stores the data word at offset 52. Unlike ActionSetCode, this does not touch the modified
	/// byte.
	/// </summary>
	internal unsafe static void ActionSetData(ActionC* self, uint data)
	{
		*(int*)((byte*)self + 52) = (int)data;
	}

	internal unsafe static uint ActionGetData(ActionC* self)
	{
		return (uint)(*(int*)((byte*)self + 52));
	}

	/// <summary>
	/// A KeyCharDefC holds a HeapStr at offset 4, and that string is handed to cwz. The remaining
	/// bytes of the entry are left untouched.
	/// </summary>
	internal unsafe static void KeyCharDefDestroy(KeyCharDefC* self)
	{
		Module1.cwz((HeapStr*)((byte*)self + 4));
	}

	/// <summary>
	/// Passes self and the result of daz to mqx. This file does nothing more to the record.
	/// </summary>
	internal unsafe static void ActionReset(ActionC* self)
	{
		Module1.mqx(self, Module1.daz());
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActionIsModified(ActionC* self)
	{
		return *((byte*)self + 56) != 0;
	}

	/// <summary>
	/// There is no bounds check here, unlike ActionKeyCharDef. _Pos 3 with first 0x3000 yields
	/// 0x3030 even when the array is shorter.
	/// </summary>
	internal unsafe static KeyCharDefC* KeyCharDefVectorAt(std.mh* self, uint _Pos)
	{
		return (KeyCharDefC*)((int)(_Pos * 16U) + *(int*)self);
	}

	internal unsafe static uint KeyCharDefVectorSize(std.mh* self)
	{
		return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 4);
	}

	/// <summary>
	/// Copying an array onto itself is skipped. Otherwise the source's first-to-last range is
	/// passed to dfi to fill self.
	/// </summary>
	internal unsafe static std.mh* KeyCharDefVectorAssign(std.mh* self, std.mh* _Right)
	{
		bool different = self != _Right;
		if (different)
		{
			std.forward_iterator_tag forward_iterator_tag = default(std.forward_iterator_tag);
			Module1.dfi(self, (KeyCharDefC*)(*(int*)_Right), (KeyCharDefC*)(*(int*)((byte*)_Right + 4)), forward_iterator_tag);
		}
		return self;
	}

	internal unsafe static void KeyCharDefVectorPushBack(std.mh* self, KeyCharDefC* _Val)
	{
		Module1.dbl(self, _Val);
	}

	internal unsafe static void KeyCharDefVectorDestroy(std.mh* self)
	{
		Module1.dce(self);
	}

	/// <summary>
	/// On a self-move nothing happens. Otherwise dce is called on self before its triple is
	/// overwritten. The source's three words are then copied and zeroed, so the source ends up
	/// empty and holds no storage.
	/// </summary>
	internal unsafe static std.mh* KeyCharDefVectorMoveAssign(std.mh* self, std.mh* _Right)
	{
		bool different = self != _Right;
		if (different)
		{
			Module1.dce(self);
			*(int*)self = *(int*)_Right;
			*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
			*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
			*(int*)_Right = 0;
			*(int*)((byte*)_Right + 4) = 0;
			*(int*)((byte*)_Right + 8) = 0;
		}
		return self;
	}

	/// <summary>
	/// An all-zero triple is the empty state: count and capacity are both 0, and there is no
	/// storage.
	/// </summary>
	internal unsafe static std.mh* KeyCharDefVectorInit(std.mh* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// There is no bounds check; the address is first + _Pos * 12.
	/// </summary>
	internal unsafe static HeapStr* HeapStrVectorAt(std.cn* self, uint _Pos)
	{
		return (HeapStr*)((int)(_Pos * 12U) + *(int*)self);
	}

	internal unsafe static uint HeapStrVectorSize(std.cn* self)
	{
		return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 12);
	}

	internal unsafe static std.cn* HeapStrVectorAssign(std.cn* self, std.cn* _Right)
	{
		bool different = self != _Right;
		if (different)
		{
			std.forward_iterator_tag forward_iterator_tag = default(std.forward_iterator_tag);
			Module1.dfl(self, (HeapStr*)(*(int*)_Right), (HeapStr*)(*(int*)((byte*)_Right + 4)), forward_iterator_tag);
		}
		return self;
	}

	internal unsafe static void HeapStrVectorPushBack(std.cn* self, HeapStr* _Val)
	{
		Module1.HeapStrVectorEmplaceBack(self, _Val);
	}

	/// <summary>
	/// Appends one HeapStr. The end-of-storage word and the last word differ only when spare
	/// capacity remains.
	/// </summary>
	internal unsafe static void HeapStrVectorEmplaceBack(std.cn* self, HeapStr* value)
	{
		uint last = (uint)(*(int*)((byte*)self + 4));
		bool hasRoom = *(int*)((byte*)self + 8) != (int)last;
		if (hasRoom)
		{
			// With room available, ctc is called on the current last slot, and then last moves
			// forward by one 12-byte entry.
			Module1.ctc(last, value);
			*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 12;
		}
		else
		{
			// With no room left, the whole array, the insertion point and the value are handed to
			// ddy instead.
			Module1.ddy(self, last, value);
		}
	}

	internal unsafe static void HeapStrVectorDestroy(std.cn* self)
	{
		Module1.dco(self);
	}

	/// <summary>
	/// Follows the same steps as KeyCharDefVectorMoveAssign, but for the HeapStr array, with dco
	/// called on self before the overwrite.
	/// </summary>
	internal unsafe static std.cn* HeapStrVectorMoveAssign(std.cn* self, std.cn* _Right)
	{
		bool different = self != _Right;
		if (different)
		{
			Module1.dco(self);
			*(int*)self = *(int*)_Right;
			*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
			*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
			*(int*)_Right = 0;
			*(int*)((byte*)_Right + 4) = 0;
			*(int*)((byte*)_Right + 8) = 0;
		}
		return self;
	}

	internal unsafe static std.cn* HeapStrVectorInit(std.cn* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// These accessors expose the triple's words: first at offset 0, last at 4 and end of storage
	/// at 8. The const variants return the same addresses.
	/// </summary>
	internal unsafe static KeyCharDefC** KeyCharDefValLast(std.mi* self)
	{
		return (KeyCharDefC**)((byte*)self + 4);
	}

	internal unsafe static KeyCharDefC** KeyCharDefValLastConst(std.mi* self)
	{
		return (KeyCharDefC**)((byte*)self + 4);
	}

	internal unsafe static KeyCharDefC** KeyCharDefValFirst(std.mi* self)
	{
		return (KeyCharDefC**)self;
	}

	internal unsafe static std.mj* KeyCharDefValAllocator(std.mi* self)
	{
		return (std.mj*)self;
	}

	internal unsafe static std.mj* KeyCharDefValAllocatorConst(std.mi* self)
	{
		return (std.mj*)self;
	}

	/// <summary>
	/// This method, like the other proxy, orphan, swap and verify methods below with empty bodies,
	/// has no effect when called.
	/// </summary>
	internal unsafe static void KeyCharDefValAllocProxy(std.mi* self, std.mj* _Al)
	{
	}

	internal unsafe static void KeyCharDefValFreeProxy(std.mi* self, std.mj* _Al)
	{
	}

	internal unsafe static std.mi* KeyCharDefValInit(std.mi* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void KeyCharDefVectorOrphanRange(std.mh* self, KeyCharDefC* first, KeyCharDefC* last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool KeyCharDefVectorHasUnusedCapacity(std.mh* self)
	{
		// True while the end-of-storage word differs from the last word, which is the same test
		// EmplaceBack uses for spare room.
		return *(int*)((byte*)self + 8) != *(int*)((byte*)self + 4);
	}

	/// <summary>
	/// Copies the source triple and zeroes the source, but does not call dce on self first. Self
	/// must therefore hold no storage beforehand.
	/// </summary>
	internal unsafe static void KeyCharDefVectorMoveConstruct(std.mh* self, std.mh* _Right, std.cg __unnamed001)
	{
		*(int*)self = *(int*)_Right;
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	/// <summary>
	/// These accessors read the HeapStr triple with the same word offsets as the KeyCharDefC ones.
	/// </summary>
	internal unsafe static HeapStr** HeapStrValLast(std.cy* self)
	{
		return (HeapStr**)((byte*)self + 4);
	}

	internal unsafe static HeapStr** HeapStrValLastConst(std.cy* self)
	{
		return (HeapStr**)((byte*)self + 4);
	}

	internal unsafe static HeapStr** HeapStrValFirst(std.cy* self)
	{
		return (HeapStr**)self;
	}

	internal unsafe static std.mk* HeapStrValAllocator(std.cy* self)
	{
		return (std.mk*)self;
	}

	internal unsafe static std.mk* HeapStrValAllocatorConst(std.cy* self)
	{
		return (std.mk*)self;
	}

	internal unsafe static void HeapStrValAllocProxy(std.cy* self, std.mk* _Al)
	{
	}

	internal unsafe static void HeapStrValFreeProxy(std.cy* self, std.mk* _Al)
	{
	}

	internal unsafe static std.cy* HeapStrValInit(std.cy* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void HeapStrVectorOrphanRange(std.cn* self, HeapStr* first, HeapStr* last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HeapStrVectorHasUnusedCapacity(std.cn* self)
	{
		return *(int*)((byte*)self + 8) != *(int*)((byte*)self + 4);
	}

	internal unsafe static void HeapStrVectorMoveConstruct(std.cn* self, std.cn* _Right, std.cg __unnamed001)
	{
		*(int*)self = *(int*)_Right;
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static std.mj* KeyCharDefPairAllocator(std.ml* self)
	{
		return (std.mj*)self;
	}

	internal unsafe static std.mj* KeyCharDefPairAllocatorConst(std.ml* self)
	{
		return (std.mj*)self;
	}

	internal unsafe static KeyCharDefC** KeyCharDefValEnd(std.mi* self)
	{
		return (KeyCharDefC**)((byte*)self + 8);
	}

	internal unsafe static KeyCharDefC** KeyCharDefValEndConst(std.mi* self)
	{
		return (KeyCharDefC**)((byte*)self + 8);
	}

	internal unsafe static KeyCharDefC** KeyCharDefValFirstConst(std.mi* self)
	{
		return (KeyCharDefC**)self;
	}

	internal unsafe static std.mm* KeyCharDefValStorage(std.mi* self)
	{
		return (std.mm*)self;
	}

	internal unsafe static std.mm* KeyCharDefValStorageConst(std.mi* self)
	{
		return (std.mm*)self;
	}

	internal unsafe static void KeyCharDefValOrphanAll(std.mi* self)
	{
	}

	/// <summary>
	/// Forwards to DestroyKeyCharDefRange, passing self reinterpreted as the allocator pointer.
	/// </summary>
	internal unsafe static void KeyCharDefVectorDestroyRange(std.mh* self, KeyCharDefC* _First, KeyCharDefC* _Last)
	{
		Module1.DestroyKeyCharDefRange(_First, _Last, (std.mj*)self);
	}

	/// <summary>
	/// Capacity is the end-of-storage word minus first, divided by 16. A 64-byte block gives 4.
	/// </summary>
	internal unsafe static uint KeyCharDefVectorCapacity(std.mh* self)
	{
		return (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 4);
	}

	internal unsafe static void KeyCharDefVectorTakeContents(std.mh* self, std.mh* _Right, std.cg __unnamed001)
	{
		*(int*)self = *(int*)_Right;
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static std.mk* HeapStrPairAllocator(std.du* self)
	{
		return (std.mk*)self;
	}

	internal unsafe static std.mk* HeapStrPairAllocatorConst(std.du* self)
	{
		return (std.mk*)self;
	}

	internal unsafe static HeapStr** HeapStrValEnd(std.cy* self)
	{
		return (HeapStr**)((byte*)self + 8);
	}

	internal unsafe static HeapStr** HeapStrValEndConst(std.cy* self)
	{
		return (HeapStr**)((byte*)self + 8);
	}

	internal unsafe static HeapStr** HeapStrValFirstConst(std.cy* self)
	{
		return (HeapStr**)self;
	}

	internal unsafe static std.dh* HeapStrValStorage(std.cy* self)
	{
		return (std.dh*)self;
	}

	internal unsafe static std.dh* HeapStrValStorageConst(std.cy* self)
	{
		return (std.dh*)self;
	}

	internal unsafe static void HeapStrValOrphanAll(std.cy* self)
	{
	}

	/// <summary>
	/// Visits each 12-byte entry from _First up to, but not including, _Last and calls cwz on it.
	/// An empty range, where _First equals _Last, does nothing.
	/// </summary>
	internal unsafe static void HeapStrVectorDestroyRange(std.cn* self, HeapStr* _First, HeapStr* _Last)
	{
		for (HeapStr* ptr = _First; ptr != _Last; ptr = (HeapStr*)((byte*)ptr + 12))
		{
			Module1.cwz(ptr);
		}
	}

	/// <summary>
	/// Capacity is the end-of-storage word minus first, divided by 12. A 36-byte block gives 3.
	/// </summary>
	internal unsafe static uint HeapStrVectorCapacity(std.cn* self)
	{
		return (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 12);
	}

	internal unsafe static void HeapStrVectorTakeContents(std.cn* self, std.cn* _Right, std.cg __unnamed001)
	{
		*(int*)self = *(int*)_Right;
		*(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static std.mm* KeyCharDefPairStorage(std.ml* self)
	{
		return (std.mm*)self;
	}

	internal unsafe static std.mm* KeyCharDefPairStorageConst(std.ml* self)
	{
		return (std.mm*)self;
	}

	internal unsafe static void KeyCharDefValSwapProxy(std.mi* self, std.mi* _Right)
	{
	}

	internal unsafe static std.dh* HeapStrPairStorage(std.du* self)
	{
		return (std.dh*)self;
	}

	internal unsafe static std.dh* HeapStrPairStorageConst(std.du* self)
	{
		return (std.dh*)self;
	}

	internal unsafe static void HeapStrValSwapProxy(std.cy* self, std.cy* _Right)
	{
	}

	/// <summary>
	/// Returns its argument unchanged. This method and the forward, address-of and unfancy methods
	/// below pass a pointer straight through.
	/// </summary>
	internal unsafe static std.mh* KeyCharDefVectorMove(std.mh* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Fills self from an arbitrary range through dfi. There is no self-assignment guard, unlike
	/// KeyCharDefVectorAssign.
	/// </summary>
	internal unsafe static void KeyCharDefVectorAssignRange(std.mh* self, KeyCharDefC* _First, KeyCharDefC* _Last)
	{
		std.forward_iterator_tag forward_iterator_tag = default(std.forward_iterator_tag);
		Module1.dfi(self, _First, _Last, forward_iterator_tag);
	}

	internal unsafe static KeyCharDefC* KeyCharDefForward(KeyCharDefC* _Arg)
	{
		return _Arg;
	}

	internal unsafe static KeyCharDefC* KeyCharDefAddressOf(KeyCharDefC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.mh* KeyCharDefVectorForward(std.mh* _Val)
	{
		return _Val;
	}

	internal unsafe static std.mh* KeyCharDefVectorForwardArg(std.mh* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.cn* HeapStrVectorMove(std.cn* _Val)
	{
		return _Val;
	}

	internal unsafe static void HeapStrVectorAssignRange(std.cn* self, HeapStr* _First, HeapStr* _Last)
	{
		std.forward_iterator_tag forward_iterator_tag = default(std.forward_iterator_tag);
		Module1.dfl(self, _First, _Last, forward_iterator_tag);
	}

	internal unsafe static HeapStr* HeapStrForward(HeapStr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static HeapStr* HeapStrAddressOf(HeapStr* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.cn* HeapStrVectorForward(std.cn* _Val)
	{
		return _Val;
	}

	internal unsafe static std.cn* HeapStrVectorForwardArg(std.cn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void KeyCharDefAllocatorCopyAssign(std.mj* _Left, std.mj* _Right)
	{
	}

	internal unsafe static void KeyCharDefAllocatorMoveAssign(std.mj* _Left, std.mj* _Right)
	{
	}

	/// <summary>
	/// Zeroes the three words, giving the same empty state as KeyCharDefVectorInit. The tag
	/// argument is not read.
	/// </summary>
	internal unsafe static std.ml* KeyCharDefPairInit(std.ml* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal unsafe static void HeapStrAllocatorCopyAssign(std.mk* _Left, std.mk* _Right)
	{
	}

	internal unsafe static void HeapStrAllocatorMoveAssign(std.mk* _Left, std.mk* _Right)
	{
	}

	internal unsafe static std.du* HeapStrPairInit(std.du* self, std._Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Steps through the range 16 bytes at a time and calls cwz on the HeapStr at offset 4 of each
	/// entry. The allocator argument plays no part.
	/// </summary>
	internal unsafe static void DestroyKeyCharDefRange(KeyCharDefC* _First, KeyCharDefC* _Last, std.mj* _Al)
	{
		for (KeyCharDefC* ptr = _First; ptr != _Last; ptr = (KeyCharDefC*)((byte*)ptr + 16))
		{
			Module1.cwz((HeapStr*)((byte*)ptr + 4));
		}
	}

	internal unsafe static void DestroyHeapStrRange(HeapStr* _First, HeapStr* _Last, std.mk* _Al)
	{
		for (HeapStr* ptr = _First; ptr != _Last; ptr = (HeapStr*)((byte*)ptr + 12))
		{
			Module1.cwz(ptr);
		}
	}

	internal unsafe static std.mm* KeyCharDefStorageInit(std.mm* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Proposes a new capacity by growing the current one by half, but never below the requested
	/// size.
	/// </summary>
	internal unsafe static uint KeyCharDefVectorCalculateGrowth(std.mh* self, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 4);
		uint half = capacity >> 1;
		// Tests whether capacity + half would exceed the 268435455 limit without forming that sum.
		// When it would, the requested size is returned as is.
		bool overflow = capacity > 268435455U - half;
		uint result;
		if (overflow)
		{
			result = _Newsize;
		}
		else
		{
			uint grown = half + capacity;
			uint chosen;
			// For example, capacity 8 gives half 4 and grown 12. A request of 9 yields 12, while a
			// request of 13 yields 13.
			bool tooSmall = grown < _Newsize;
			if (tooSmall)
			{
				chosen = _Newsize;
			}
			else
			{
				chosen = grown;
			}
			result = chosen;
		}
		return result;
	}

	internal unsafe static void KeyCharDefVectorUninitializedMove(std.mh* self, KeyCharDefC* _First, KeyCharDefC* _Last, KeyCharDefC* _Dest)
	{
		Module1.dfu(_First, _Last, _Dest, (std.mj*)self);
	}

	internal unsafe static KeyCharDefC* KeyCharDefVectorUninitializedCopy(std.mh* self, KeyCharDefC* _First, KeyCharDefC* _Last, KeyCharDefC* _Dest)
	{
		return Module1.dfo(_First, _Last, _Dest, (std.mj*)self);
	}

	/// <summary>
	/// 268435455 is the largest count whose byte size at 16 bytes per entry fits in 32 bits:
	/// 268435455 * 16 = 4294967280.
	/// </summary>
	internal unsafe static uint KeyCharDefVectorMaxSize(std.mh* self)
	{
		return 268435455U;
	}

	internal unsafe static KeyCharDefC* AllocateKeyCharDefs(std.mj* self, uint _Count)
	{
		// Computed before the range check, so for oversized counts this product may have wrapped.
		// The next branch replaces it with uint.MaxValue before it is used.
		uint bytes = _Count * 16U;
		void* ptr;
		if (_Count > 268435455U)
		{
			bytes = uint.MaxValue;
			ptr = Module1.cwx(bytes);
		}
		else if (bytes >= 4096U)
		{
			ptr = Module1.cwx(bytes);
		}
		else if (bytes != 0U)
		{
			ptr = Module1.@new(bytes);
		}
		else
		{
			ptr = null;
		}
		return (KeyCharDefC*)ptr;
	}

	internal unsafe static std.mj* KeyCharDefAllocatorSelect(std.mj* self)
	{
		return self;
	}

	internal unsafe static std.dh* HeapStrStorageInit(std.dh* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Applies the same half-again growth rule as KeyCharDefVectorCalculateGrowth, with the
	/// 357913941 limit for 12-byte entries. Capacity 2 gives half 1 and grown 3, so a request of 5
	/// yields 5.
	/// </summary>
	internal unsafe static uint HeapStrVectorCalculateGrowth(std.cn* self, uint _Newsize)
	{
		uint capacity = (uint)((*(int*)((byte*)self + 8) - *(int*)self) / 12);
		uint half = capacity >> 1;
		bool overflow = capacity > 357913941U - half;
		uint result;
		if (overflow)
		{
			result = _Newsize;
		}
		else
		{
			uint grown = half + capacity;
			uint chosen;
			bool tooSmall = grown < _Newsize;
			if (tooSmall)
			{
				chosen = _Newsize;
			}
			else
			{
				chosen = grown;
			}
			result = chosen;
		}
		return result;
	}

	internal unsafe static void HeapStrVectorUninitializedMove(std.cn* self, HeapStr* _First, HeapStr* _Last, HeapStr* _Dest)
	{
		Module1.dfv(_First, _Last, _Dest, (std.mk*)self);
	}

	internal unsafe static HeapStr* HeapStrVectorUninitializedCopy(std.cn* self, HeapStr* _First, HeapStr* _Last, HeapStr* _Dest)
	{
		return Module1.dfr(_First, _Last, _Dest, (std.mk*)self);
	}

	/// <summary>
	/// 357913941 is the largest count whose byte size at 12 bytes per entry fits in 32 bits:
	/// 357913941 * 12 = 4294967292.
	/// </summary>
	internal unsafe static uint HeapStrVectorMaxSize(std.cn* self)
	{
		return 357913941U;
	}

	internal unsafe static HeapStr* AllocateHeapStrs(std.mk* self, uint _Count)
	{
		uint bytes = _Count * 12U;
		void* ptr;
		if (_Count > 357913941U)
		{
			bytes = uint.MaxValue;
			ptr = Module1.cwx(bytes);
		}
		else if (bytes >= 4096U)
		{
			ptr = Module1.cwx(bytes);
		}
		else if (bytes != 0U)
		{
			ptr = Module1.@new(bytes);
		}
		else
		{
			ptr = null;
		}
		return (HeapStr*)ptr;
	}

	internal unsafe static std.mk* HeapStrAllocatorSelect(std.mk* self)
	{
		return self;
	}

	internal unsafe static uint KeyCharDefAllocatorMaxSize(std.mj* allocator)
	{
		return 268435455U;
	}

	internal unsafe static void KeyCharDefVectorUninitializedMoveTagged(std.mh* self, KeyCharDefC* _First, KeyCharDefC* _Last, KeyCharDefC* _Dest, std.gs __unnamed003)
	{
		Module1.dfu(_First, _Last, _Dest, (std.mj*)self);
	}

	internal unsafe static uint HeapStrAllocatorMaxSize(std.mk* allocator)
	{
		return 357913941U;
	}

	internal unsafe static void HeapStrVectorUninitializedMoveTagged(std.cn* self, HeapStr* _First, HeapStr* _Last, HeapStr* _Dest, std.gs __unnamed003)
	{
		Module1.dfv(_First, _Last, _Dest, (std.mk*)self);
	}

	internal unsafe static void KeyCharDefVerifyRange(KeyCharDefC** _First, KeyCharDefC** _Last)
	{
	}

	internal unsafe static KeyCharDefC* KeyCharDefUnfancy(KeyCharDefC* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void HeapStrVerifyRange(HeapStr** _First, HeapStr** _Last)
	{
	}

	internal unsafe static HeapStr* HeapStrUnfancy(HeapStr* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void KeyCharDefAllocatorCopyAssign(std.mj* _Left, std.mj* _Right, std.cg __unnamed002)
	{
	}

	internal unsafe static void KeyCharDefAllocatorMoveAssign(std.mj* left, std.mj* right, std.gs tag)
	{
	}

	internal unsafe static void HeapStrAllocatorCopyAssign(std.mk* _Left, std.mk* _Right, std.cg __unnamed002)
	{
	}

	internal unsafe static void HeapStrAllocatorMoveAssign(std.mk* left, std.mk* right, std.gs tag)
	{
	}

	internal unsafe static void DestroyKeyCharDefRange(KeyCharDefC* _First, KeyCharDefC* _Last, std.mj* _Al, std.gs __unnamed003)
	{
		for (KeyCharDefC* ptr = _First; ptr != _Last; ptr = (KeyCharDefC*)((byte*)ptr + 16))
		{
			Module1.cwz((HeapStr*)((byte*)ptr + 4));
		}
	}

	internal unsafe static void DestroyHeapStrRange(HeapStr* _First, HeapStr* _Last, std.mk* _Al, std.gs __unnamed003)
	{
		for (HeapStr* ptr = _First; ptr != _Last; ptr = (HeapStr*)((byte*)ptr + 12))
		{
			Module1.cwz(ptr);
		}
	}

	/// <summary>
	/// The arguments point at pointer slots, so each stored pointer is read before subtracting. The
	/// byte span is then divided by 16.
	/// </summary>
	internal unsafe static int KeyCharDefIteratorDistance(KeyCharDefC** _First, KeyCharDefC** _Last)
	{
		return (int)(*(int*)_Last - *(int*)_First >> 4);
	}

	/// <summary>
	/// Returns the byte size, or uint.MaxValue when the count is past the limit. For count
	/// 0x10000000, the product would wrap to 0, so uint.MaxValue is returned instead.
	/// </summary>
	internal static uint KeyCharDefByteCount(uint _Count)
	{
		uint bytes = _Count * 16U;
		uint result;
		bool fits = _Count <= 268435455U;
		if (fits)
		{
			result = bytes;
		}
		else
		{
			result = uint.MaxValue;
		}
		bytes = result;
		return bytes;
	}

	/// <summary>
	/// Reads the two stored pointers and divides their byte span by 12. A 24-byte span gives 2.
	/// </summary>
	internal unsafe static int HeapStrIteratorDistance(HeapStr** _First, HeapStr** _Last)
	{
		return (*(int*)_Last - *(int*)_First) / 12;
	}

	/// <summary>
	/// Count 357913942 would wrap to 8 bytes when multiplied by 12, so anything over the limit maps
	/// to uint.MaxValue instead.
	/// </summary>
	internal static uint HeapStrByteCount(uint _Count)
	{
		uint bytes = _Count * 12U;
		uint result;
		bool fits = _Count <= 357913941U;
		if (fits)
		{
			result = bytes;
		}
		else
		{
			result = uint.MaxValue;
		}
		bytes = result;
		return bytes;
	}

	/// <summary>
	/// Clears the triple before anything else. A requested capacity of 0 therefore returns false
	/// and leaves the array empty, with no storage.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool KeyCharDefVectorBuy(std.mh* self, uint _Newcapacity)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		bool empty = _Newcapacity == 0U;
		bool result;
		if (empty)
		{
			result = false;
		}
		else
		{
			bool tooLarge = _Newcapacity > 268435455U;
			if (tooLarge)
			{
				// A capacity over the limit calls del first. The code then goes on to allocate
				// through AllocateKeyCharDefs.
				Module1.del();
			}
			// First and last both start at the new block, so the count is 0, and end of storage is
			// ptr + capacity * 16. A capacity of 4 at 0x2000 gives an end of 0x2040.
			KeyCharDefC* ptr = Module1.AllocateKeyCharDefs((std.mj*)self, _Newcapacity);
			*(int*)self = (int)ptr;
			*(int*)((byte*)self + 4) = (int)ptr;
			*(int*)((byte*)self + 8) = (int)((long)(_Newcapacity * 16) + (long)((ulong)((uint)ptr)));
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HeapStrVectorBuy(std.cn* self, uint _Newcapacity)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		bool empty = _Newcapacity == 0U;
		bool result;
		if (empty)
		{
			result = false;
		}
		else
		{
			// A capacity over the limit calls deu before allocating. The end of storage is then
			// set at ptr + capacity * 12, so a capacity of 3 at 0x5000 gives 0x5024.
			bool tooLarge = _Newcapacity > 357913941U;
			if (tooLarge)
			{
				Module1.deu();
			}
			HeapStr* ptr = Module1.AllocateHeapStrs((std.mk*)self, _Newcapacity);
			*(int*)self = (int)ptr;
			*(int*)((byte*)self + 4) = (int)ptr;
			*(int*)((byte*)self + 8) = (int)((long)(_Newcapacity * 12) + (long)((ulong)((uint)ptr)));
			result = true;
		}
		return result;
	}

	internal unsafe static void KeyCharDefVerifyRange(KeyCharDefC** first, KeyCharDefC** last, std.gs tag)
	{
	}

	/// <summary>
	/// Subtracts the two element pointers directly, unlike KeyCharDefIteratorDistance, which reads
	/// them through slots. A 32-byte span gives 2.
	/// </summary>
	internal unsafe static int KeyCharDefDistance(KeyCharDefC* _First, KeyCharDefC* _Last)
	{
		return (int)((byte*)_Last - (byte*)_First >> 4);
	}
}
