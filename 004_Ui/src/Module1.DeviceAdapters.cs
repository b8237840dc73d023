/*
 * Bridges the native terminal model and the managed application by turning native callbacks for
 * audio, display, keys, LEDs, ringer and timers into calls on App.Media and App.GarlaviaMMI.
 * Native structures are read through fixed byte offsets, so each accessor only holds while the
 * native layout matches those offsets. Managed objects that native code must hold are kept in
 * GCHandle slots: a slot is filled by an Init method, read and written by Get and Assign methods,
 * and released by a Free method. The rest of the file supplies helpers for a native ordered map
 * keyed by ushort, built from 28-byte tree nodes.
 */
using App;
using Common;
using System;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Copies every audio sequence into App.Media as a Tone. Each compound tone becomes one
	/// ToneElement whose frequency slots are filled in order, and the finished Tone is registered
	/// under its sequence id.
	/// </summary>
	internal unsafe static void AudioAdapterDefineAudio(AudioAdapter* adapter, TmAam.AudioC* audio)
	{
		TmAam.AudioSequenceC* sequence = null;
		ushort sequenceIndex = 0;
		// The loop is entered only when the sequence count is non-zero, so an empty audio
		// description registers nothing.
		if ((uint)sequenceIndex < djw(audio))
		{
			for (;;)
			{
				sequence = djx(audio, sequenceIndex);
				ushort toneIndex = 0;
				// The Tone is built from the sequence's id and type before any elements are added,
				// and the same id later keys defineTone.
				MediaLib.ToneTable.Tone tone = new MediaLib.ToneTable.Tone((MediaLib.ToneTable.ToneId)dtf(sequence), (MediaLib.ToneTable.ToneType)dti(sequence));
				if ((uint)toneIndex < dtg(sequence))
				{
					do
					{
						TmAam.AudioSequenceC.CompoundToneC* compoundTone = dtj(sequence, toneIndex);
						// The second constructor argument is the same count that bounds the
						// frequency loop below. The loop writes indices 0 to count-1 of
						// getFrequencies(), so the element must provide that many slots.
						MediaLib.ToneTable.ToneElement toneElement = new MediaLib.ToneTable.ToneElement((int)dsx(compoundTone), (int)dsy(compoundTone));
						ushort frequencyIndex = 0;
						if ((uint)frequencyIndex < dsy(compoundTone))
						{
							do
							{
								TmAam.AudioSequenceC.ToneC* singleTone = dsz(compoundTone, frequencyIndex);
								toneElement.getFrequencies()[(int)frequencyIndex] = new MediaLib.ToneTable.Frequency((int)dso(singleTone), (int)dsp(singleTone));
								frequencyIndex += 1;
							} while ((uint)frequencyIndex < dsy(compoundTone));
						}
						tone.addElement(toneElement);
						toneIndex += 1;
					} while ((uint)toneIndex < dtg(sequence));
				}
				// Registration happens after all elements are added, so App.Media receives the
				// complete tone for this sequence id.
				App.Media.getInstance().defineTone(dtf(sequence), tone);
				sequenceIndex += 1;
				if ((uint)sequenceIndex >= djw(audio))
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Derives the link flag from the media switch and mute from the mic switch, then pushes both
	/// into App.Media. The Updated and Refreshed handlers below do the same steps.
	/// </summary>
	internal unsafe static void AudioAdapterDeviceCreated(AudioAdapter* adapter, TmAam.AudioC.DeviceC* device)
	{
		TmAam.AudioC.DeviceC.StateC.Value mediaSwitch = dit(device);
		// linked is true only when the media switch equals the on state; every other state value
		// counts as unlinked.
		bool linked = dio(mediaSwitch, TmAam.AudioC.DeviceC.StateC.Value.on);
		App.Media.getInstance().setLink(linked);
		TmAam.AudioC.DeviceC.StateC.Value micSwitch = dix(device);
		// Mute is the inverse of the mic switch. A mic switch that is on gives mute false, and any
		// other state gives mute true.
		bool mute = !dio(micSwitch, TmAam.AudioC.DeviceC.StateC.Value.on);
		App.Media.getInstance().setMute(mute);
		// The audio-state event fires after Media already holds the new link and mute values.
		App.GarlaviaMMI.getInstance().fireAudioState(linked);
	}

	internal unsafe static void AudioAdapterDeviceUpdated(AudioAdapter* adapter, TmAam.AudioC.DeviceC* device)
	{
		TmAam.AudioC.DeviceC.StateC.Value mediaSwitch = dit(device);
		bool linked = dio(mediaSwitch, TmAam.AudioC.DeviceC.StateC.Value.on);
		App.Media.getInstance().setLink(linked);
		TmAam.AudioC.DeviceC.StateC.Value micSwitch = dix(device);
		bool mute = !dio(micSwitch, TmAam.AudioC.DeviceC.StateC.Value.on);
		App.Media.getInstance().setMute(mute);
		App.GarlaviaMMI.getInstance().fireAudioState(linked);
	}

	internal unsafe static void AudioAdapterDeviceRefreshed(AudioAdapter* adapter, TmAam.AudioC.DeviceC* device)
	{
		TmAam.AudioC.DeviceC.StateC.Value mediaSwitch = dit(device);
		bool linked = dio(mediaSwitch, TmAam.AudioC.DeviceC.StateC.Value.on);
		App.Media.getInstance().setLink(linked);
		TmAam.AudioC.DeviceC.StateC.Value micSwitch = dix(device);
		bool mute = !dio(micSwitch, TmAam.AudioC.DeviceC.StateC.Value.on);
		App.Media.getInstance().setMute(mute);
		App.GarlaviaMMI.getInstance().fireAudioState(linked);
	}

	/// <summary>
	/// Dereferences the sequence id and passes the single-play and transparent flags through
	/// unchanged. The dtmf flag chooses between tone generation and playback.
	/// </summary>
	internal unsafe static void AudioAdapterPlayAudio(AudioAdapter* adapter, ushort* audioSeqId, [MarshalAs(UnmanagedType.U1)] bool singlePlay, [MarshalAs(UnmanagedType.U1)] bool dtmf, [MarshalAs(UnmanagedType.U1)] bool transparent)
	{
		if (dtmf)
		{
			App.Media.getInstance().generateTone(*audioSeqId, singlePlay, transparent);
		}
		else
		{
			App.Media.getInstance().playTone(*audioSeqId, singlePlay, transparent);
		}
	}

	/// <summary>
	/// DispLayoutElem field offsets used by these accessors: column ushort at 0, row ushort at 2,
	/// embedded String at 4, width int at 16, alignment int at 20, inverted byte at 24, type int at
	/// 28, font style int at 32.
	/// </summary>
	internal unsafe static String* DispLayoutElemGetText(DispLayoutElem* elem)
	{
		return (String*)((byte*)elem + 4);
	}

	internal unsafe static ushort DispLayoutElemGetColumn(DispLayoutElem* elem)
	{
		return *(ushort*)elem;
	}

	internal unsafe static ushort DispLayoutElemGetRow(DispLayoutElem* elem)
	{
		return *(ushort*)((byte*)elem + 2);
	}

	internal unsafe static DispLayoutElem.AlignmentEnu DispLayoutElemGetAlignment(DispLayoutElem* elem)
	{
		return (DispLayoutElem.AlignmentEnu)(*(int*)((byte*)elem + 20));
	}

	internal unsafe static DispLayoutElem.TypeEnu DispLayoutElemGetType(DispLayoutElem* elem)
	{
		return (DispLayoutElem.TypeEnu)(*(int*)((byte*)elem + 28));
	}

	internal unsafe static uint DispLayoutElemGetWidth(DispLayoutElem* elem)
	{
		return (uint)(*(int*)((byte*)elem + 16));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DispLayoutElemIsInverted(DispLayoutElem* elem)
	{
		// Any non-zero byte counts as inverted, not just 1.
		return *(byte*)((byte*)elem + 24) > 0;
	}

	internal unsafe static DispLayoutElem.FontStyleEnu DispLayoutElemGetFontStyle(DispLayoutElem* elem)
	{
		return (DispLayoutElem.FontStyleEnu)(*(int*)((byte*)elem + 32));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SymbolIsVisible(Symbol* symbol)
	{
		// Visibility is the byte at offset 70 of the native Symbol, with any non-zero value
		// meaning visible.
		return *(byte*)((byte*)symbol + 70) > 0;
	}

	/// <summary>
	/// Returns the address of the Displays member embedded at offset 116, not a copy.
	/// DisplayAdapterDestroy uses the same offset on lin().
	/// </summary>
	internal unsafe static Displays* TerminalGetDisplays(Terminal* terminal)
	{
		return (Displays*)((byte*)terminal + 116);
	}

	/// <summary>
	/// Lazily creates the shared 4-byte DisplaySpec and caches it in bju. Later calls return the
	/// cached pointer without constructing again.
	/// </summary>
	internal unsafe static DisplaySpec* DisplaySpecGetInstance()
	{
		if (Module1.bju == null)
		{
			DisplaySpec* memory = (DisplaySpec*)@new(4u);
			bool constructed = false;
			DisplaySpec* instance;
			try
			{
				// If allocation returned null, instance stays null and bju remains null, so the
				// next call tries the allocation again.
				if (memory != null)
				{
					instance = jbx(memory);
					constructed = true;
				}
				else
				{
					instance = null;
					constructed = true;
				}
			}
			finally
			{
				// constructed is still false only if jbx threw, so the raw memory is freed here
				// and the exception continues upward.
				if (!constructed)
				{
					delete((void*)memory, 4u);
				}
			}
			// The cache is written only after construction succeeds, so a throwing constructor
			// never leaves a dangling pointer in bju.
			Module1.bju = instance;
		}
		return Module1.bju;
	}

	internal unsafe static DisplaySpec.TerminalTypeEnu DisplaySpecGetTerminalType(DisplaySpec* spec)
	{
		return (DisplaySpec.TerminalTypeEnu)(*(int*)spec);
	}

	internal unsafe static byte DisplaySpecGetFirstSetting(DisplaySpec* spec)
	{
		return Module1.bkb;
	}

	internal unsafe static byte DisplaySpecGetSecondSetting(DisplaySpec* spec)
	{
		return Module1.bkd;
	}

	/// <summary>
	/// Same lazy-singleton pattern as DisplaySpecGetInstance: 48 bytes, constructed by hnl and
	/// cached in bfa, with the raw block freed only if construction throws.
	/// </summary>
	internal unsafe static DisplayAdapter* DisplayAdapterGetInstance()
	{
		if (Module1.bfa == null)
		{
			DisplayAdapter* memory = (DisplayAdapter*)@new(48u);
			bool constructed = false;
			DisplayAdapter* instance;
			try
			{
				if (memory != null)
				{
					instance = hnl(memory);
					constructed = true;
				}
				else
				{
					instance = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)memory, 48u);
				}
			}
			Module1.bfa = instance;
		}
		return Module1.bfa;
	}

	/// <summary>
	/// Unregisters the adapter as a display listener on lin()'s Displays at offset 116, then tears
	/// down two windows whose handles are stored at offsets 4 and 8.
	/// </summary>
	internal unsafe static void DisplayAdapterDestroy(DisplayAdapter* adapter)
	{
		iwc((Displays*)((byte*)lin() + 116), (DisplayListener*)adapter);
		// Each window is popped before it is destroyed, and the window at offset 4 is handled
		// before the one at offset 8.
		dmPop(*(int*)((byte*)adapter + 4));
		dmDestroyWindow(*(int*)((byte*)adapter + 4));
		dmPop(*(int*)((byte*)adapter + 8));
		dmDestroyWindow(*(int*)((byte*)adapter + 8));
	}

	/// <summary>
	/// Renders a column-major 1-bit symbol into a 32bpp bitmap and registers it with dmDefineSymbol
	/// under the id derived from gtp.
	/// </summary>
	internal unsafe static void DisplayAdapterDefineSymbol(DisplayAdapter* adapter, TmAam.SymbolBitMapC* symbolBitmap)
	{
		int width = gtq(symbolBitmap);
		int height = gtr(symbolBitmap);
		System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		int column = 0;
		if (column < width)
		{
			do
			{
				// gts yields one bit mask per column, and bit n of the mask is the pixel in row n.
				// For example, a mask of 5 (binary 101) paints rows 0 and 2 black and every other
				// row white.
				int bits = (int)gts(symbolBitmap, (byte)column);
				int row = 0;
				if (row < height)
				{
					do
					{
						// A clear bit paints white and a set bit paints black, so every pixel in
						// the bitmap is written explicitly.
						if ((bits >> row & 1) == 0)
						{
							System.Drawing.Color white = System.Drawing.Color.White;
							bitmap.SetPixel(column, row, white);
						}
						else
						{
							System.Drawing.Color black = System.Drawing.Color.Black;
							bitmap.SetPixel(column, row, black);
						}
						row++;
					} while (row < height);
				}
				column++;
			} while (column < width);
		}
		// The finished bitmap is handed to dmDefineSymbol only after all width × height pixels
		// have been set.
		dmDefineSymbol(guo(gtp(symbolBitmap)), bitmap);
	}

	/// <summary>
	/// The ty slot holds an int-sized GCHandle value. This reads back the managed MenuInfo array
	/// stored in that handle, which MenuInfoRootInit must have allocated first.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static App.MenuInfo[] MenuInfoRootGet(ty* root)
	{
		// The int at the slot is turned back into a GCHandle through IntPtr. This relies on handle
		// values fitting in 32 bits, which matches how MenuInfoRootInit stores them.
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		return (App.MenuInfo[])gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ty* MenuInfoRootSet(ty* root, App.MenuInfo[] t)
	{
		// Replaces the handle's target in place. The handle value in the slot does not change, so
		// other copies of the slot still see the new array.
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = t;
		return root;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void MenuInfoRootFree(ty* root)
	{
		// Frees the GCHandle and then zeroes the slot. Get, Set and Free each need a live handle,
		// so none of them may be called on the slot again until MenuInfoRootInit runs.
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores its value in the slot. Get on a
	/// freshly initialised slot returns null.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ty* MenuInfoRootInit(ty* root)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = (int)handle.ToPointer();
		return root;
	}

	/// <summary>
	/// The vector stores its begin pointer at offset 0 and its end pointer at offset 4. The element
	/// at _Pos is at begin + _Pos × 4, with no bounds check, so callers must keep _Pos below
	/// LineVectorSize.
	/// </summary>
	internal unsafe static DispLayoutLine** LineVectorAt(std.tz* vector, uint _Pos)
	{
		return (DispLayoutLine**)((int)(_Pos * 4u) + *(int*)vector);
	}

	internal unsafe static DispLayoutLine** LineVectorAtConst(std.tz* vector, uint _Pos)
	{
		return (DispLayoutLine**)((int)(_Pos * 4u) + *(int*)vector);
	}

	/// <summary>
	/// The size is the byte distance from begin to end divided by 4, since each entry is a 4-byte
	/// pointer. For example, begin 0x1000 and end 0x1010 give 16 &gt;&gt; 2 = 4 lines.
	/// </summary>
	internal unsafe static uint LineVectorSize(std.tz* vector)
	{
		return (uint)(*(int*)((byte*)vector + 4) - *(int*)vector >> 2);
	}

	internal unsafe static DispLayoutElem** ElemVectorAt(std.ua* vector, uint _Pos)
	{
		return (DispLayoutElem**)((int)(_Pos * 4u) + *(int*)vector);
	}

	internal unsafe static uint ElemVectorSize(std.ua* vector)
	{
		return (uint)(*(int*)((byte*)vector + 4) - *(int*)vector >> 2);
	}

	/// <summary>
	/// These data accessors expose the begin slot at offset 0 and the end slot at offset 4 of the
	/// vector storage. The GetData and PairGetData variants reinterpret the same address.
	/// </summary>
	internal unsafe static DispLayoutLine*** LineVectorLast(std.ub* data)
	{
		return (DispLayoutLine***)((byte*)data + 4);
	}

	internal unsafe static DispLayoutLine*** LineVectorFirst(std.ub* data)
	{
		return (DispLayoutLine***)data;
	}

	internal unsafe static DispLayoutLine*** LineVectorFirstConst(std.ub* data)
	{
		return (DispLayoutLine***)data;
	}

	internal unsafe static DispLayoutElem*** ElemVectorLast(std.uc* data)
	{
		return (DispLayoutElem***)((byte*)data + 4);
	}

	internal unsafe static DispLayoutElem*** ElemVectorFirst(std.uc* data)
	{
		return (DispLayoutElem***)data;
	}

	internal unsafe static DispLayoutElem*** ElemVectorFirstConst(std.uc* data)
	{
		return (DispLayoutElem***)data;
	}

	internal unsafe static std.ud* LineVectorGetData(std.ub* data)
	{
		return (std.ud*)data;
	}

	internal unsafe static std.ud* LineVectorGetDataConst(std.ub* data)
	{
		return (std.ud*)data;
	}

	internal unsafe static std.ue* ElemVectorGetData(std.uc* data)
	{
		return (std.ue*)data;
	}

	internal unsafe static std.ue* ElemVectorGetDataConst(std.uc* data)
	{
		return (std.ue*)data;
	}

	internal unsafe static std.ud* LineVectorPairGetData(std.uf* pair)
	{
		return (std.ud*)pair;
	}

	internal unsafe static std.ud* LineVectorPairGetDataConst(std.uf* pair)
	{
		return (std.ud*)pair;
	}

	internal unsafe static std.ue* ElemVectorPairGetData(std.ug* pair)
	{
		return (std.ue*)pair;
	}

	internal unsafe static std.ue* ElemVectorPairGetDataConst(std.ug* pair)
	{
		return (std.ue*)pair;
	}

	internal unsafe static void DkbmDisplayAdapterAttach(DKBMDisplayAdapter* adapter)
	{
		// The key, LED and DKBM display adapters register and unregister by passing themselves,
		// cast to the matching listener type, to lin(). Attach and Detach must be paired for each
		// adapter.
		ljq(lin(), (DKBMDisplayListener*)adapter);
	}

	internal unsafe static void DkbmDisplayAdapterDetach(DKBMDisplayAdapter* adapter)
	{
		ljr(lin(), (DKBMDisplayListener*)adapter);
	}

	internal unsafe static void DkbmDisplayAdapterSetContrast(DKBMDisplayAdapter* adapter, byte contrast, byte intensity)
	{
	}

	internal unsafe static DispLayoutElem** ElemVectorAtConst(std.ua* vector, uint _Pos)
	{
		return (DispLayoutElem**)((int)(_Pos * 4u) + *(int*)vector);
	}

	internal unsafe static void KeyAdapterAttach(KeyAdapter* adapter)
	{
		ljn(lin(), (KeyListener*)adapter);
	}

	internal unsafe static void KeyAdapterDetach(KeyAdapter* adapter)
	{
		ljo(lin(), (KeyListener*)adapter);
	}

	/// <summary>
	/// Zeroes both LedSeq fields: the ushort at offset 0 and the int colour at offset 4.
	/// </summary>
	internal unsafe static LedAdapter.LedSeq* LedSeqInit(LedAdapter.LedSeq* ledSeq)
	{
		*(short*)ledSeq = 0;
		*(int*)((byte*)ledSeq + 4) = 0;
		return ledSeq;
	}

	internal unsafe static String* StringAppendByte(String* text, byte val)
	{
		return cte(text, (uint)val);
	}

	internal unsafe static void LedAdapterAttach(LedAdapter* adapter)
	{
		ljj(lin(), (LedListener*)adapter);
	}

	internal unsafe static void LedAdapterDetach(LedAdapter* adapter)
	{
		ljk(lin(), (LedListener*)adapter);
	}

	/// <summary>
	/// The ring LED and the call LED are sent as boolean events. Every other LED is forwarded as a
	/// LedInfo carrying its id, the first LedSeq field and the colour.
	/// </summary>
	internal unsafe static void LedAdapterSetLed(LedAdapter* adapter, TmAam.LedIdC* ledId, LedAdapter.LedSeq* ledSeq)
	{
		// A zero colour value at offset 4 counts as off and any other value counts as on. For the
		// ring and call LEDs only this on/off flag is passed on.
		bool active = *(int*)((byte*)ledSeq + 4) != 0;
		if (ftk(ledId, TmAam.LedIdC.Value.ringLed))
		{
			App.GarlaviaMMI.getInstance().fireRing(active);
		}
		else if (ftk(ledId, TmAam.LedIdC.Value.callLed))
		{
			App.GarlaviaMMI.getInstance().fireMessage(active);
		}
		else
		{
			// The raw int at offset 4 is cast straight to LedInfo.ColorEnu, so the native colour
			// codes must match that enum's values.
			App.GarlaviaMMI.getInstance().fireLed(new App.LedInfo(ftj(ledId), *(ushort*)ledSeq, (App.LedInfo.ColorEnu)(*(int*)((byte*)ledSeq + 4))));
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConstIteratorNotEquals(std.uo* iterator, std.uo* _Right)
	{
		// Iterators hold just a node pointer at offset 0, so equality is pointer identity of the
		// node.
		return (*(int*)iterator == *(int*)_Right) == false;
	}

	/// <summary>
	/// Tree nodes are 28 bytes: left child at 0, parent at 4, right child at 8, a nil flag byte at
	/// 13 and the stored value at 16. Dereferencing an iterator returns the node address plus 16.
	/// </summary>
	internal unsafe static std.uq* IteratorArrow(std.um* iterator)
	{
		return (std.uq*)(*(int*)iterator + 16);
	}

	/// <summary>
	/// The end iterator is the head node, whose pointer the tree stores at offset 0.
	/// </summary>
	internal unsafe static std.um* TreeEnd(std.ur* tree, std.um* result)
	{
		*(int*)result = *(int*)tree;
		return result;
	}

	/// <summary>
	/// Clears the head pointer and the element count at offset 4, then lets hrq allocate the head
	/// node and stores it. MapInit, TreeInit and TreeValueInit repeat the same steps.
	/// </summary>
	internal unsafe static std.up* MapInit(std.up* map)
	{
		*(int*)map = 0;
		*(int*)((byte*)map + 4) = 0;
		*(int*)map = (int)hrq((std.uv*)map);
		return map;
	}

	internal unsafe static std.uq* ValueAddressOf(std.uq* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConstIteratorEquals(std.uo* iterator, std.uo* _Right)
	{
		return *(int*)iterator == *(int*)_Right;
	}

	internal unsafe static std.uq* IteratorDeref(std.um* iterator)
	{
		return (std.uq*)(*(int*)iterator + 16);
	}

	internal unsafe static std.um* IteratorInit(std.um* iterator, std.ut* _Pnode, std.uu* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal unsafe static std.uu* TreeGetData(std.uv* tree)
	{
		return (std.uu*)tree;
	}

	internal unsafe static std.uw* TreeGetComparator(std.uv* tree)
	{
		return (std.uw*)tree;
	}

	internal unsafe static void TreeFreeHead(std.uv* tree)
	{
		DeallocateNode((std.va*)tree, (std.ut*)(*(int*)tree));
	}

	/// <summary>
	/// The key is the first ushort of the value, which sits 16 bytes into the node.
	/// </summary>
	internal unsafe static ushort* TreeNodeKey(std.ur* tree, std.ut* _Pnode)
	{
		return (ushort*)((byte*)_Pnode + 16);
	}

	/// <summary>
	/// Stores the node found by TreeLowerBoundNode into the iterator. When no key is greater than
	/// or equal to the search key, that node is the head, which is end().
	/// </summary>
	internal unsafe static std.um* TreeLowerBound(std.ur* tree, std.um* result, ushort* _Keyval)
	{
		*(int*)result = (int)TreeLowerBoundNode(tree, _Keyval);
		return result;
	}

	internal unsafe static std.ur* TreeInit(std.ur* tree, std.uw* _Parg)
	{
		*(int*)tree = 0;
		*(int*)((byte*)tree + 4) = 0;
		*(int*)tree = (int)hrq((std.uv*)tree);
		return tree;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool KeyLess(std.uw* comparator, ushort* _Left, ushort* _Right)
	{
		// Keys are ordered by plain unsigned 16-bit comparison, so duplicate keys compare neither
		// less nor greater.
		return *_Left < *_Right;
	}

	internal unsafe static std.uy* TreePairGetValue(std.ux* pair)
	{
		return (std.uy*)pair;
	}

	internal unsafe static std.uw* TreePairGetComparator(std.ux* pair)
	{
		return (std.uw*)pair;
	}

	internal unsafe static std.uu* TreeValGetData(std.uy* treeVal)
	{
		return (std.uu*)treeVal;
	}

	internal unsafe static std.uq* ConstIteratorArrow(std.uo* iterator)
	{
		return (std.uq*)(*(int*)iterator + 16);
	}

	internal unsafe static std.uo* ConstIteratorInit(std.uo* iterator, std.ut* _Pnode, std.uu* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	internal unsafe static void TreeFreeNode(std.uv* tree, std.ut* _Pnode)
	{
		DeallocateNode((std.va*)tree, _Pnode);
	}

	internal unsafe static std.uv* TreeValueInit(std.uv* tree, std.uw* _Parg)
	{
		*(int*)tree = 0;
		*(int*)((byte*)tree + 4) = 0;
		*(int*)tree = (int)hrq(tree);
		return tree;
	}

	internal unsafe static ushort* TreeKeyOfValue(std.ur* tree, std.uq* _Val)
	{
		return (ushort*)_Val;
	}

	internal unsafe static std.uz* UncheckedIteratorInit(std.uz* iterator, std.ut* _Pnode, std.uu* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	/// <summary>
	/// The head node's left link points at the smallest element, its parent link (offset 4) at the
	/// root, and its right link (offset 8) at the largest.
	/// </summary>
	internal unsafe static std.ut** TreeLeftmost(std.uu* data)
	{
		return (std.ut**)(*(int*)data);
	}

	internal unsafe static std.va* TreeGetAllocator(std.uv* tree)
	{
		return (std.va*)tree;
	}

	internal unsafe static void TreeAllocHead(std.uv* tree)
	{
		*(int*)tree = (int)hrq(tree);
	}

	internal unsafe static std.va* TreeValGetAllocator(std.uy* treeVal)
	{
		return (std.va*)treeVal;
	}

	internal unsafe static std.uo* ConstIteratorReset(std.uo* iterator)
	{
		hrs((std.uz*)iterator);
		return iterator;
	}

	internal unsafe static std.ut** TreeRightmost(std.uu* data)
	{
		return (std.ut**)(*(int*)data + 8);
	}

	internal unsafe static std.ut** TreeRoot(std.uu* data)
	{
		return (std.ut**)(*(int*)data + 4);
	}

	/// <summary>
	/// Frees a whole subtree. The right branch is handled by recursion, and the loop walks down the
	/// left branch freeing one node per step.
	/// </summary>
	internal unsafe static void TreeEraseSubtree(std.ur* tree, std.ut* _Rootnode)
	{
		std.ut* next = _Rootnode;
		// The nil flag at offset 13 marks sentinel leaves, so passing a sentinel frees nothing.
		if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
		{
			do
			{
				// The right subtree is erased, and the left child is saved in next, before the
				// current node is freed, because its links cannot be read after deallocation.
				TreeEraseSubtree(tree, (std.ut*)(*(int*)((byte*)next + 8)));
				next = (std.ut*)(*(int*)next);
				DeallocateNode((std.va*)tree, _Rootnode);
				_Rootnode = next;
			} while (*(sbyte*)((byte*)next + 13) == 0);
		}
	}

	internal unsafe static std.ut* AllocateNodes(std.va* allocator, uint _Count)
	{
		uint size = _Count * 28u;
		void* memory;
		// 153391689 is the largest count whose byte size (count × 28) still fits in a uint. Above
		// it the size is forced to uint.MaxValue rather than letting the multiplication wrap to a
		// small value.
		if (153391689u < _Count)
		{
			size = uint.MaxValue;
			memory = cwx(size);
		}
		else if (size < 4096u)
		{
			if (size != 0u)
			{
				memory = @new(size);
			}
			else
			{
				memory = null;
			}
		}
		else
		{
			memory = cwx(size);
		}
		return (std.ut*)memory;
	}

	/// <summary>
	/// Copies the iterator into a const iterator and lets hre unlink the node. result receives the
	/// iterator that hre writes.
	/// </summary>
	internal unsafe static std.um* MapErase(std.ur* tree, std.um* result, std.um _Where)
	{
		std.uo position = _Where;
		hre(tree, result, position);
		return result;
	}

	/// <summary>
	/// htb builds a node holding _Val, and htc inserts it using the key at node + 16. If the key is
	/// already present, it is up to htc whether the new node is kept or discarded.
	/// </summary>
	internal unsafe static std.vc* MapEmplace(std.up* map, std.vc* result, std.vb* _Val)
	{
		std.ut* node = htb((std.uv*)map, _Val);
		htc((std.ur*)map, result, false, (std.uq*)((byte*)node + 16), node);
		return result;
	}

	internal unsafe static std.uu* TreeDataForward(std.uu* _Val)
	{
		return _Val;
	}

	internal unsafe static std.uq* ValueForward(std.uq* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Finds the first node whose key is not less than the search key by walking from the root. The
	/// head is returned when every key is smaller.
	/// </summary>
	internal unsafe static std.ut* TreeLowerBoundNode(std.ur* tree, ushort* _Keyval)
	{
		std.ut* result = (std.ut*)(*(int*)tree);
		std.ut* node = (std.ut*)(*(int*)((byte*)result + 4));
		// An empty tree's root is the nil head, so the loop is skipped and the head (end) is
		// returned.
		if (*(sbyte*)((byte*)node + 13) == 0)
		{
			ushort key = *_Keyval;
			do
			{
				// Smaller keys send the search right. Otherwise the node is remembered and the
				// search goes left to look for a smaller match. For keys {3, 7, 9} and a search
				// for 5: 7 is remembered, then the search goes left to 3 and right to nil, so the
				// result is 7.
				if (*(ushort*)((byte*)node + 16) < key)
				{
					node = (std.ut*)(*(int*)((byte*)node + 8));
				}
				else
				{
					result = node;
					node = (std.ut*)(*(int*)node);
				}
			} while (*(sbyte*)((byte*)node + 13) == 0);
		}
		return result;
	}

	/// <summary>
	/// Nodes are always released with the fixed 28-byte node size, matching the per-node size in
	/// AllocateNodes.
	/// </summary>
	internal unsafe static void DeallocateNode(std.va* _Al, std.ut* _Ptr)
	{
		delete((void*)_Ptr, 28u);
	}

	internal unsafe static std.ux* TreePairInit(std.ux* pair, std._One_then_variadic_args_t tag, std.uw* _Val1, std._Zero_then_variadic_args_t* args)
	{
		*(int*)pair = 0;
		*(int*)((byte*)pair + 4) = 0;
		return pair;
	}

	internal unsafe static ushort* ValueGetKey(std.uq* _Val)
	{
		return (ushort*)_Val;
	}

	internal unsafe static void DestroyValue(std.va* allocator, std.uq* _Ptr)
	{
	}

	internal unsafe static void SwapChars(sbyte* _Left, sbyte* _Right)
	{
		sbyte temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal unsafe static std.ut** NodePointerForward(std.ut** _Val)
	{
		return _Val;
	}

	internal unsafe static void ConstructNodePointer(std.va* allocator, std.ut** _Ptr, std.ut** source)
	{
		*(int*)_Ptr = *(int*)source;
	}

	internal unsafe static std.uu* TreeGetDataConst(std.uv* tree)
	{
		return (std.uu*)tree;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MapKeyLess(std.ur* tree, ushort* _Left, ushort* _Right)
	{
		return *_Left < *_Right;
	}

	internal unsafe static std.uy* TreePairGetValueConst(std.ux* pair)
	{
		return (std.uy*)pair;
	}

	internal unsafe static std.uu* TreeValGetDataConst(std.uy* treeVal)
	{
		return (std.uu*)treeVal;
	}

	internal unsafe static std.uw* TreeGetComparatorConst(std.uv* tree)
	{
		return (std.uw*)tree;
	}

	internal unsafe static std.uw* TreePairGetComparatorConst(std.ux* pair)
	{
		return (std.uw*)pair;
	}

	internal unsafe static byte* BytePointerForward(byte* _Arg)
	{
		return _Arg;
	}

	internal unsafe static LedAdapter.LedSeq* LedSeqForward(LedAdapter.LedSeq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.vb* PairForward(std.vb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.vc* TreeEmplace(std.ur* tree, std.vc* result, std.vb* value)
	{
		std.ut* node = htb((std.uv*)tree, value);
		htc(tree, result, false, (std.uq*)((byte*)node + 16), node);
		return result;
	}

	internal unsafe static std._Zero_then_variadic_args_t* ZeroArgsForward(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyNodePointer(std.va* allocator, std.ut** _Ptr)
	{
	}

	internal unsafe static std.uw* ComparatorForward(std.uw* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.uy* TreeValInit(std.uy* treeVal, std._Zero_then_variadic_args_t args)
	{
		*(int*)treeVal = 0;
		*(int*)((byte*)treeVal + 4) = 0;
		return treeVal;
	}

	internal unsafe static sbyte* CharPointerForward(sbyte* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ut** NodePointerMove(std.ut** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.uu* TreeDataInit(std.uu* data)
	{
		*(int*)data = 0;
		*(int*)((byte*)data + 4) = 0;
		return data;
	}

	internal unsafe static std.va* AllocatorInit(std.va* allocator)
	{
		return allocator;
	}

	internal unsafe static std.um* IteratorReset(std.um* iterator)
	{
		hti((std.uz*)iterator);
		return iterator;
	}

	internal unsafe static void TreeReleaseNode(std.uv* tree, std.ut* _Pnode)
	{
		DeallocateNode((std.va*)tree, _Pnode);
	}

	internal unsafe static void TreeDiscardNewNode(std.ur* tree, std.ut* _Newnode)
	{
		DeallocateNode((std.va*)tree, _Newnode);
	}

	internal unsafe static std.uo* ConstIteratorClear(std.uo* iterator)
	{
		hti((std.uz*)iterator);
		return iterator;
	}

	internal unsafe static std.uq* ValueMove(std.uq* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Both limits equal the largest node count whose 28-byte total still fits in a uint.
	/// </summary>
	internal unsafe static uint TreeMaxSize(std.ur* tree)
	{
		return 153391689u;
	}

	internal unsafe static uint AllocatorMaxSize(std.va* allocator)
	{
		return 153391689u;
	}

	internal unsafe static std.va* TreeGetAllocatorConst(std.uv* tree)
	{
		return (std.va*)tree;
	}

	internal unsafe static std.va* TreeValGetAllocatorConst(std.uy* treeVal)
	{
		return (std.va*)treeVal;
	}

	internal unsafe static std.ut* TreeKeepNode(std.ur* tree, std.ut* _Node, std.uq* value)
	{
		return _Node;
	}

	internal unsafe static std.um* IteratorForward(std.um* _Arg)
	{
		return _Arg;
	}

	internal unsafe static bool* BoolForward(bool* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.um* IteratorMove(std.um* _Arg)
	{
		return _Arg;
	}

	internal unsafe static LedAdapter.LedSeq* LedSeqMove(LedAdapter.LedSeq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void RingerListenerStartRing(RingerListener* listener, ushort* melodyId, ushort* ringPatternId, byte volume, byte speed, [MarshalAs(UnmanagedType.U1)] bool vibraCall, [MarshalAs(UnmanagedType.U1)] bool singlePlay)
	{
	}

	internal unsafe static void RingerListenerRingerCreated(RingerListener* listener, TmAam.RingerC* tmRinger)
	{
	}

	internal unsafe static void RingerListenerRingerDeleted(RingerListener* listener, TmAam.RingerC* tmRinger)
	{
	}

	internal unsafe static void RingerAdapterAttach(RingerAdapter* adapter)
	{
		lbq(nhv(lin()), (RingerListener*)adapter);
	}

	internal unsafe static void RingerAdapterDetach(RingerAdapter* adapter)
	{
		lbr(nhv(lin()), (RingerListener*)adapter);
	}

	/// <summary>
	/// A melody id equal to akp stops the ringer. Any other id sets single-shot mode first and then
	/// starts ringing with a tempo value derived from speed.
	/// </summary>
	internal unsafe static void RingerAdapterStartRing(RingerAdapter* adapter, ushort* melodyId, ushort* ringPatternId, byte volume, byte speed, [MarshalAs(UnmanagedType.U1)] bool vibraCall, [MarshalAs(UnmanagedType.U1)] bool singlePlay)
	{
		if (*melodyId == Module1.akp)
		{
			App.Media.getInstance().stopRing();
		}
		else
		{
			App.Media.getInstance().setSingleShot(singlePlay);
			// The tempo value uses integer division and falls as speed rises. For example, speed 0
			// gives 8, speed 60 gives 8 - 5 = 3, and speed 96 gives 0.
			App.Media.getInstance().startRing(*melodyId, 8 - (int)speed / 12);
		}
	}

	internal unsafe static void RingerAdapterRingerCreated(RingerAdapter* adapter, TmAam.RingerC* tmRinger)
	{
	}

	internal unsafe static void RingerAdapterRingerDeleted(RingerAdapter* adapter, TmAam.RingerC* tmRinger)
	{
	}

	/// <summary>
	/// Timer ids share the GCHandle slot layout of the menu root. An id is empty when its handle's
	/// target is null, not when the slot itself is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TimerIdWrapperIsEmpty(AaLib.TimerId.TimerIdWrapper* wrapper)
	{
		return TimerRootGet((cp*)wrapper) == null;
	}

	internal unsafe static void AmaMessageDestroy(AmaMessage* message)
	{
	}

	internal unsafe static void TimerIdWrapperFree(AaLib.TimerId.TimerIdWrapper* wrapper)
	{
		TimerRootFree((cp*)wrapper);
	}

	internal unsafe static void TimerIdFree(AaLib.TimerId* timerId)
	{
		TimerRootFree((cp*)timerId);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TimerIdIsEmpty(AaLib.TimerId* timerId)
	{
		return TimerRootGet((cp*)timerId) == null;
	}

	/// <summary>
	/// Copies the timer object held by source's handle into wrapper's own handle. Both slots keep
	/// their own distinct GCHandles.
	/// </summary>
	internal unsafe static AaLib.TimerId.TimerIdWrapper* TimerIdWrapperAssign(AaLib.TimerId.TimerIdWrapper* wrapper, AaLib.TimerId.TimerIdWrapper* source)
	{
		Common.AamThread.AamTimerId aamTimerId = TimerRootGet((cp*)source);
		IntPtr handle = new IntPtr(*(int*)wrapper);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = aamTimerId;
		return wrapper;
	}

	/// <summary>
	/// Wraps the native message in a TimerSignalWrapper, starts the timer through GarlaviaMMI, and
	/// stores the returned timer id in timerId's handle. The slot must already hold a live handle
	/// from TimerRootInit.
	/// </summary>
	internal unsafe static void StartTimer(AmaMessage* messageP, uint time, AaLib.TimerId* timerId)
	{
		TimerRootAssign((cp*)timerId, App.GarlaviaMMI.getInstance().startTimer(new App.GarlaviaMMI.TimerSignalWrapper(messageP), (int)time));
	}

	/// <summary>
	/// Bit 0 of flags decides whether the 8-byte message block is freed. The pointer is returned
	/// either way, so callers must not use it after a call with that bit set.
	/// </summary>
	internal unsafe static void* AmaMessageDelete(AmaMessage* message, uint flags)
	{
		if ((flags & 1u) != 0u)
		{
			delete((void*)message, 8u);
		}
		return (void*)message;
	}

	/// <summary>
	/// Stopping clears the stored id to null, which makes TimerIdIsEmpty true afterwards. An
	/// already empty slot is left untouched.
	/// </summary>
	internal unsafe static void StopTimer(AaLib.TimerId* timerId)
	{
		if (TimerRootGet((cp*)timerId) != null)
		{
			TimerRootAssign((cp*)timerId, (Common.AamThread.AamTimerId)null);
		}
	}

	internal unsafe static void ReleaseMessage(AmaMessage* messageP)
	{
	}

	internal static void Reset()
	{
	}

	internal static void SetDateTime(ushort year, ushort month, ushort day, ushort hours, ushort minutes)
	{
	}

	/// <summary>
	/// The stored length at offset 4 is returned as the width, so each character counts as one unit
	/// whatever the font flag says.
	/// </summary>
	internal unsafe static ushort StringGetWidth(String* inStr, [MarshalAs(UnmanagedType.U1)] bool proportionalFont)
	{
		return *(ushort*)((byte*)inStr + 4);
	}

	/// <summary>
	/// Returns the smaller of the string length and the available width. For example, length 12 and
	/// width 8 give 8, while length 5 and width 8 give 5.
	/// </summary>
	internal unsafe static ushort StringGetFittingLength(String* inStr, ushort width, [MarshalAs(UnmanagedType.U1)] bool proportionalFont)
	{
		ushort length = *(ushort*)((byte*)inStr + 4);
		ushort result;
		if (length <= width)
		{
			result = length;
		}
		else
		{
			result = width;
		}
		return result;
	}

	internal unsafe static void SendTmMessage(byte* contentStr, ushort length, [MarshalAs(UnmanagedType.U1)] bool endCallFlag)
	{
		App.SatMsgHandler.sendTmMessage(contentStr, length, false);
	}

	internal unsafe static void SendData(byte* data, ushort length)
	{
	}

	/// <summary>
	/// Reads the timer id object held in the slot's GCHandle. The slot must come from TimerRootInit
	/// and must not have been freed.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Common.AamThread.AamTimerId TimerRootGet(cp* root)
	{
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		return (Common.AamThread.AamTimerId)gcHandle.Target;
	}

	/// <summary>
	/// Copies source's target into root's existing handle. The handle value in root stays the same,
	/// so only the target changes.
	/// </summary>
	internal unsafe static cp* TimerRootAssign(cp* root, cp* source)
	{
		Common.AamThread.AamTimerId aamTimerId = TimerRootGet(source);
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = aamTimerId;
		return root;
	}

	/// <summary>
	/// Sets the target of the slot's existing handle. Passing null is how StopTimer empties the
	/// slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static cp* TimerRootAssign(cp* root, Common.AamThread.AamTimerId t)
	{
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = t;
		return root;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. The slot must be set up again by TimerRootInit before
	/// any Get or Assign.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void TimerRootFree(cp* root)
	{
		IntPtr handle = new IntPtr(*(int*)root);
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Allocates a null-target GCHandle and stores it as an int in the slot, so a new timer id
	/// starts empty.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static cp* TimerRootInit(cp* root)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = (int)handle.ToPointer();
		return root;
	}
}
