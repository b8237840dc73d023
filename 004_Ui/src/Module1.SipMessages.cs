/*
 * Provides accessors for SIP message records, fragment descriptors and TCP/IP address records that
 * are handled as raw memory, and every field is reached through a fixed byte offset from the
 * record pointer. Short text fields are stored inline in the message and are copied only when the
 * source length fits a limit set for each field. Longer header strings are separate buffers whose
 * addresses sit in 32-bit slots; each setter passes the old slot value to mmp and fills the slot
 * with a new buffer from mmq. AssignSipMsg ties these together by copying scalar fields directly
 * and sending most text fields through the matching setter. The last methods forward a register
 * request to lvw and write progress and mode changes to an NLog logger.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

internal partial class Module1 {
/// <summary>
/// The terminal id is read as a character string that starts at its first byte, so the same address
/// is returned reinterpreted.
/// </summary>
internal static unsafe sbyte* TerminalSipIdToChars(IaSatTerminalSipId* id) {
   return (sbyte*)id;
}

/// <summary>
/// Zeroes the three fragment fields: the current number (ushort at 0), the count (ushort at 2) and
/// the first CSeq (int at 4). The result fails IsFragmentInfoValid because the count is 0.
/// </summary>
internal static unsafe IaSatFragmentInfoC* InitFragmentInfo(IaSatFragmentInfoC* info) {
   *((short*)info) = 0;
   (*(short*)((void*)((nint)info+2))) = 0;
   *((int*)((void*)((nint)info+4))) = 0;
   return info;
}

/// <summary>
/// Uses the same offsets as the zeroing overload. firstCSeq is written through an int cast, so its
/// bit pattern is kept and GetFirstCSeq casts it back to the same uint.
/// </summary>
internal static unsafe IaSatFragmentInfoC* InitFragmentInfo(IaSatFragmentInfoC* info, ushort currFragNr, ushort nrOfFrags, uint firstCSeq) {
   *((ushort*)info) = currFragNr;
   (*(ushort*)((void*)((nint)info+2))) = nrOfFrags;
   *((int*)((void*)((nint)info+4))) = (int)firstCSeq;
   return info;
}

internal static unsafe void DisposeFragmentInfo(IaSatFragmentInfoC* info) {
}

/// <summary>
/// Copies the eight bytes field by field, and the identity check makes assigning a record to itself
/// do nothing. The target is returned so calls can be chained.
/// </summary>
internal static unsafe IaSatFragmentInfoC* AssignFragmentInfo(IaSatFragmentInfoC* info, IaSatFragmentInfoC* fi) {
   if ((void*)fi != (void*)info) {
      *((ushort*)info) = *((ushort*)fi);
      (*(ushort*)((void*)((nint)info+2))) = (*(ushort*)((void*)((nint)fi+2)));
      *((int*)((void*)((nint)info+4))) = (*(int*)((void*)((nint)fi+4)));
   }
   return info;
}

/// <summary>
/// A descriptor is valid when the count is non-zero and the current number does not exceed it.
/// Example: current 0 with count 1 gives true, current 3 with count 2 gives false, and any current
/// with count 0 gives false.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsFragmentInfoValid(IaSatFragmentInfoC* info) {
   ushort numberOfFragments = (*(ushort*)((void*)((nint)info+2)));
   return (uint)(*((ushort*)info)) <= numberOfFragments && numberOfFragments != 0;
}

internal static unsafe ushort GetCurrentFragmentNumber(IaSatFragmentInfoC* info) {
   return *((ushort*)info);
}

internal static unsafe ushort GetNumberOfFragments(IaSatFragmentInfoC* info) {
   return (*(ushort*)((void*)((nint)info+2)));
}

internal static unsafe uint GetFirstCSeq(IaSatFragmentInfoC* info) {
   return (uint)(*((int*)((void*)((nint)info+4))));
}

/// <summary>
/// Valid only when both the 32-bit value at offset 4 and the 16-bit value at offset 8 are non-zero.
/// AssignSipMsg copies exactly these two parts of each address record.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsTcpipAddressValid(DlTypTcpipAddressC* address) {
   return (*(int*)((void*)((nint)address+4))) != 0 && (*(ushort*)((void*)((nint)address+8))) != 0;
}

/// <summary>
/// The method code is the int at offset 0 of the message, cast to the enum.
/// </summary>
internal static unsafe IaSatSipMsgC.Method GetSipMethod(IaSatSipMsgC* msg) {
   return (IaSatSipMsgC.Method)((*(int*)msg));
}

/// <summary>
/// True when the ushort at offset 4 is non-zero.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool HasSipMsgCount(IaSatSipMsgC* msg) {
   return (*(ushort*)((void*)((nint)msg+4))) != 0;
}

/// <summary>
/// Realm text is inline at offset 145. The string is measured first and copied with its terminator
/// only when it has at most 64 characters, so at most 65 bytes land in offsets 145 to 209, just
/// before the URI field.
/// </summary>
internal static unsafe void SetRealm(IaSatSipMsgC* msg, sbyte* realm) {
   if (realm!=null) {
      sbyte* end = realm;
      while (*end!=0) {
         end++;
      }
      // Example: a 70-character realm fails this check and nothing is written, so the old realm
      // stays. A null realm also leaves it unchanged.
      if (end - realm <= 64) {
         sbyte* source = realm;
         sbyte* target = (sbyte*)((nint)msg+145);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Follows the SetRealm rule for the inline URI at offset 210: up to 64 characters plus the
/// terminator, ending at offset 274 before the qop int at 276.
/// </summary>
internal static unsafe void SetUri(IaSatSipMsgC* msg, sbyte* @uri) {
   if (@uri!=null) {
      sbyte* end = @uri;
      while (*end!=0) {
         end++;
      }
      if (end - @uri <= 64) {
         sbyte* source = @uri;
         sbyte* target = (sbyte*)((nint)msg+210);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Digest text is inline at offset 112. Its 33 bytes with the terminator end at offset 144, just
/// before the realm.
/// </summary>
internal static unsafe void SetDigest(IaSatSipMsgC* msg, sbyte* d) {
   if (d!=null) {
      sbyte* end = d;
      while (*end!=0) {
         end++;
      }
      long length = end - d;
      // Only exactly 32 characters or an empty string are accepted, so a 31- or 33-character
      // digest is ignored and the old one stays. An empty string copies just the terminator, which
      // clears the stored digest.
      if (length == 32 || length == 0) {
         sbyte* source = d;
         sbyte* target = (sbyte*)((nint)msg+112);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Inline cnonce at offset 280 with a 32-character limit, so the copy ends at offset 312, before
/// the nonce-count int at 316.
/// </summary>
internal static unsafe void SetCnonce(IaSatSipMsgC* msg, sbyte* cnonce) {
   if (cnonce!=null) {
      sbyte* end = cnonce;
      while (*end!=0) {
         end++;
      }
      if (end - cnonce <= 32) {
         sbyte* source = cnonce;
         sbyte* target = (sbyte*)((nint)msg+280);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Inline text at offset 328 with a 32-character limit. The 33-byte maximum ends at 360, one byte
/// before the field at 361.
/// </summary>
internal static unsafe void SetTextAt328(IaSatSipMsgC* msg, sbyte* r) {
   if (r!=null) {
      sbyte* end = r;
      while (*end!=0) {
         end++;
      }
      if (end - r <= 32) {
         sbyte* source = r;
         sbyte* target = (sbyte*)((nint)msg+328);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Inline text at offset 361 with a 17-character limit. With the terminator that is 18 bytes,
/// ending at 378 before the field at 379.
/// </summary>
internal static unsafe void SetTextAt361(IaSatSipMsgC* msg, sbyte* n) {
   if (n!=null) {
      sbyte* end = n;
      while (*end!=0) {
         end++;
      }
      if (end - n <= 17) {
         sbyte* source = n;
         sbyte* target = (sbyte*)((nint)msg+361);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// The same 17-character rule for offset 379. Its 18 bytes end at 396, before the field at 397.
/// </summary>
internal static unsafe void SetTextAt379(IaSatSipMsgC* msg, sbyte* n) {
   if (n!=null) {
      sbyte* end = n;
      while (*end!=0) {
         end++;
      }
      if (end - n <= 17) {
         sbyte* source = n;
         sbyte* target = (sbyte*)((nint)msg+379);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Offset 397 with a 32-character limit. Its 33 bytes end at 429, before the field at 430.
/// </summary>
internal static unsafe void SetTextAt397(IaSatSipMsgC* msg, sbyte* n) {
   if (n!=null) {
      sbyte* end = n;
      while (*end!=0) {
         end++;
      }
      if (end - n <= 32) {
         sbyte* source = n;
         sbyte* target = (sbyte*)((nint)msg+397);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Offset 430 takes at most 5 characters. The 6 bytes end at 435, just before the port ushort at
/// 436.
/// </summary>
internal static unsafe void SetTextAt430(IaSatSipMsgC* msg, sbyte* n) {
   if (n!=null) {
      sbyte* end = n;
      while (*end!=0) {
         end++;
      }
      if (end - n <= 5) {
         sbyte* source = n;
         sbyte* target = (sbyte*)((nint)msg+430);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Stores the ushort at offset 436, which AssignSipMsg also copies directly.
/// </summary>
internal static unsafe void SetTerminalRtpPort(IaSatSipMsgC* msg, ushort terminalRTPPort) {
   (*(ushort*)((void*)((nint)msg+436))) = terminalRTPPort;
}

internal static unsafe void SetTerminalTelEvent(IaSatSipMsgC* msg, byte terminalTelEvent) {
   *((byte*)((void*)((nint)msg+438))) = terminalTelEvent;
}

/// <summary>
/// Offset 439 takes at most 15 characters. The 16 bytes end at 454, before the content-type int at
/// 456.
/// </summary>
internal static unsafe void SetTextAt439(IaSatSipMsgC* msg, sbyte* r) {
   if (r!=null) {
      sbyte* end = r;
      while (*end!=0) {
         end++;
      }
      if (end - r <= 15) {
         sbyte* source = r;
         sbyte* target = (sbyte*)((nint)msg+439);
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Reads the byte at offset 480 as a boolean, and any non-zero value counts as set.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsFlag480Set(IaSatSipMsgC* msg) {
   return (*(byte*)((void*)((nint)msg+480)))!=(byte)0;
}

/// <summary>
/// Returns a pointer into the message rather than a copy, so writes through it change the message
/// itself. The address record starts at offset 484.
/// </summary>
internal static unsafe DlTypTcpipAddressC* GetTcpipAddress(IaSatSipMsgC* msg) {
   return (DlTypTcpipAddressC*)((void*)((nint)msg+484));
}

/// <summary>
/// Returns the position just past the tag, or null when nif returns null. The tag length is found
/// by scanning to its terminator; for example, if nif points at a 4-character tag, the result is
/// that position plus 4.
/// </summary>
internal static unsafe sbyte* FindAfterTag(IaSatSipMsgC* msg, sbyte* @string, sbyte* tag) {
   sbyte* found = nif(@string, tag);
   if (found != null) {
      sbyte* tagEnd = tag;
      while (*tagEnd!=0) {
         tagEnd++;
      }
      found = found + (tagEnd - tag);
   }
   return found;
}

/// <summary>
/// Resets the content type (int at 456) and length (ushort at 460). A non-zero value at 464 is then
/// passed to mmp and zeroed, so a second call does not pass the same value to mmp again.
/// </summary>
internal static unsafe void ClearContent(IaSatSipMsgC* msg) {
   *((int*)((void*)((nint)msg+456))) = 0;
   (*(short*)((void*)((nint)msg+460))) = 0;
   uint content = (uint)(*(int*)((void*)((nint)msg+464)));
   if (content != 0) {
      mmp(content);
      *((int*)((void*)((nint)msg+464))) = 0;
   }
}

/// <summary>
/// Copies message s into msg. Scalars, addresses and fragment info are copied directly. Each text
/// field goes through its setter, which passes msg's old buffer to mmp before copying from s, and
/// inline texts keep the same length limits. The identity guard matters because with s equal to msg
/// a setter would hand a buffer to mmp and then read from it.
/// </summary>
internal static unsafe IaSatSipMsgC* AssignSipMsg(IaSatSipMsgC* msg, IaSatSipMsgC* s) {
   if ((void*)s != (void*)msg) {
      *((int*)msg) = (*(int*)s);
      (*(ushort*)((void*)((nint)msg+4))) = (*(ushort*)((void*)((nint)s+4)));
      (*(int*)((void*)((nint)msg+44+4))) = (*(int*)((void*)((nint)s+44+4)));
      (*(ushort*)((void*)((nint)msg+44+8))) = (*(ushort*)((void*)((nint)s+44+8)));
      // The terminal id at offset 6 is copied as a zero-terminated string, byte by byte, up to and
      // including the terminator.
      IaSatTerminalSipId* sourceId = (IaSatTerminalSipId*)((void*)((nint)s+6));
      IaSatTerminalSipId* targetId = (IaSatTerminalSipId*)((void*)((nint)msg+6));
      if ((void*)sourceId != (void*)targetId) {
         sbyte* from = (sbyte*)sourceId;
         sbyte* to = (sbyte*)targetId;
         sbyte ch;
         do {
            ch = *from;
            *to = ch;
            from++;
            to++;
         }while (ch!=0);
      }
      (*(int*)((void*)((nint)msg+20+4))) = (*(int*)((void*)((nint)s+20+4)));
      (*(ushort*)((void*)((nint)msg+20+8))) = (*(ushort*)((void*)((nint)s+20+8)));
      (*(int*)((void*)((nint)msg+32+4))) = (*(int*)((void*)((nint)s+32+4)));
      (*(ushort*)((void*)((nint)msg+32+8))) = (*(ushort*)((void*)((nint)s+32+8)));
      (*(int*)((void*)((nint)msg+56+4))) = (*(int*)((void*)((nint)s+56+4)));
      (*(ushort*)((void*)((nint)msg+56+8))) = (*(ushort*)((void*)((nint)s+56+8)));
      (*(int*)((void*)((nint)msg+68))) = (*(int*)((void*)((nint)s+68)));
      (*(ushort*)((void*)((nint)msg+72))) = (*(ushort*)((void*)((nint)s+72)));
      (*(int*)((void*)((nint)msg+276))) = (*(int*)((void*)((nint)s+276)));
      (*(int*)((void*)((nint)msg+316))) = (*(int*)((void*)((nint)s+316)));
      (*(int*)((void*)((nint)msg+324))) = (*(int*)((void*)((nint)s+324)));
      (*(byte*)((void*)((nint)msg+468))) = (*(byte*)((void*)((nint)s+468)));
      IaSatFragmentInfoC* sourceInfo = (IaSatFragmentInfoC*)((void*)((nint)s+472));
      IaSatFragmentInfoC* targetInfo = (IaSatFragmentInfoC*)((void*)((nint)msg+472));
      if ((void*)sourceInfo != (void*)targetInfo) {
         *((ushort*)targetInfo) = *((ushort*)sourceInfo);
         (*(ushort*)((void*)((nint)targetInfo+2))) = (*(ushort*)((void*)((nint)sourceInfo+2)));
         (*(int*)((void*)((nint)targetInfo+4))) = (*(int*)((void*)((nint)sourceInfo+4)));
      }
      (*(byte*)((void*)((nint)msg+480))) = (*(byte*)((void*)((nint)s+480)));
      (*(int*)((void*)((nint)msg+484+4))) = (*(int*)((void*)((nint)s+484+4)));
      (*(ushort*)((void*)((nint)msg+484+8))) = (*(ushort*)((void*)((nint)s+484+8)));
      // Heap strings are read from s's 32-bit pointer slots. A zero slot becomes a null pointer,
      // so the setter leaves that msg field cleared.
      SetViaBlock(msg, (sbyte*)(*(int*)((void*)((nint)s+76))));
      SetBranch(msg, (sbyte*)(*(int*)((void*)((nint)s+80))));
      SetUaSpec(msg, (sbyte*)(*(int*)((void*)((nint)s+84))));
      SetFromTag(msg, (sbyte*)(*(int*)((void*)((nint)s+92))));
      SetFromField(msg, (sbyte*)(*(int*)((void*)((nint)s+88))));
      SetToTag(msg, (sbyte*)(*(int*)((void*)((nint)s+100))));
      SetToField(msg, (sbyte*)(*(int*)((void*)((nint)s+96))));
      SetSipCallId(msg, (sbyte*)(*(int*)((void*)((nint)s+104))));
      // Inline texts are passed by address. A source text over its field limit, or a digest that
      // is neither 32 nor 0 characters long, is skipped, and msg keeps its old value there.
      SetRealm(msg, (sbyte*)((void*)((nint)s+145)));
      SetUri(msg, (sbyte*)((void*)((nint)s+210)));
      SetNonce(msg, (sbyte*)(*(int*)((void*)((nint)s+108))));
      SetDigest(msg, (sbyte*)((void*)((nint)s+112)));
      SetCnonce(msg, (sbyte*)((void*)((nint)s+280)));
      SetTextAt320(msg, (sbyte*)(*(int*)((void*)((nint)s+320))));
      SetTextAt328(msg, (sbyte*)((void*)((nint)s+328)));
      SetTextAt361(msg, (sbyte*)((void*)((nint)s+361)));
      SetTextAt379(msg, (sbyte*)((void*)((nint)s+379)));
      SetTextAt397(msg, (sbyte*)((void*)((nint)s+397)));
      SetTextAt430(msg, (sbyte*)((void*)((nint)s+430)));
      SetTextAt439(msg, (sbyte*)((void*)((nint)s+439)));
      (*(ushort*)((void*)((nint)msg+436))) = (*(ushort*)((void*)((nint)s+436)));
      (*(byte*)((void*)((nint)msg+438))) = (*(byte*)((void*)((nint)s+438)));
      // Content is passed to lut with its type, value and length only when s has a non-zero
      // length. Otherwise msg's content is reset by ClearContent.
      ushort contentLength = (*(ushort*)((void*)((nint)s+460)));
      if (contentLength>(ushort)0) {
         lut(msg, (IaSatSipMsgC.ContentType)((*(int*)((void*)((nint)s+456)))), (*(int*)((void*)((nint)s+464))), contentLength);
      } else {
         ClearContent(msg);
      }
   }
   return msg;
}

/// <summary>
/// Passes a non-zero slot at offset 84 to mmp and zeroes it. A non-null input is then measured, mmq
/// is asked for length plus one bytes, the returned address goes into the slot, and the string is
/// copied with its terminator. A null input leaves the field cleared, and a null result from mmq
/// leaves the slot zero with nothing copied.
/// </summary>
internal static unsafe void SetUaSpec(IaSatSipMsgC* msg, sbyte* uaSpec) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+84)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+84))) = 0;
   }
   if (uaSpec != null) {
      sbyte* end = uaSpec;
      while (*end!=0) {
         end++;
      }
      // Example: a 10-character string asks for 11 bytes so that the terminator fits.
      void* copy = mmq((uint)(end - uaSpec + 1));
      *((int*)((void*)((nint)msg+84))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = uaSpec;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same release-then-copy pattern as SetUaSpec, for the pointer slot at offset 76.
/// </summary>
internal static unsafe void SetViaBlock(IaSatSipMsgC* msg, sbyte* viaBlock) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+76)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+76))) = 0;
   }
   if (viaBlock != null) {
      sbyte* end = viaBlock;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - viaBlock + 1));
      *((int*)((void*)((nint)msg+76))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = viaBlock;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 80.
/// </summary>
internal static unsafe void SetBranch(IaSatSipMsgC* msg, sbyte* branch) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+80)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+80))) = 0;
   }
   if (branch != null) {
      sbyte* end = branch;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - branch + 1));
      *((int*)((void*)((nint)msg+80))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = branch;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 96.
/// </summary>
internal static unsafe void SetToField(IaSatSipMsgC* msg, sbyte* toField) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+96)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+96))) = 0;
   }
   if (toField != null) {
      sbyte* end = toField;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - toField + 1));
      *((int*)((void*)((nint)msg+96))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = toField;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 100.
/// </summary>
internal static unsafe void SetToTag(IaSatSipMsgC* msg, sbyte* toTag) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+100)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+100))) = 0;
   }
   if (toTag != null) {
      sbyte* end = toTag;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - toTag + 1));
      *((int*)((void*)((nint)msg+100))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = toTag;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 88.
/// </summary>
internal static unsafe void SetFromField(IaSatSipMsgC* msg, sbyte* fromField) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+88)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+88))) = 0;
   }
   if (fromField != null) {
      sbyte* end = fromField;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - fromField + 1));
      *((int*)((void*)((nint)msg+88))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = fromField;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 92.
/// </summary>
internal static unsafe void SetFromTag(IaSatSipMsgC* msg, sbyte* fromTag) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+92)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+92))) = 0;
   }
   if (fromTag != null) {
      sbyte* end = fromTag;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - fromTag + 1));
      *((int*)((void*)((nint)msg+92))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = fromTag;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 104.
/// </summary>
internal static unsafe void SetSipCallId(IaSatSipMsgC* msg, sbyte* sipCallId) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+104)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+104))) = 0;
   }
   if (sipCallId != null) {
      sbyte* end = sipCallId;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - sipCallId + 1));
      *((int*)((void*)((nint)msg+104))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = sipCallId;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Same pattern, for the slot at offset 108 that SetChallenge and SetAuthorization also fill.
/// </summary>
internal static unsafe void SetNonce(IaSatSipMsgC* msg, sbyte* n) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+108)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+108))) = 0;
   }
   if (n != null) {
      sbyte* end = n;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - n + 1));
      *((int*)((void*)((nint)msg+108))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = n;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Stores the int that atoi returns for ncStr at offset 316, the same slot that SetAuthorization
/// fills from nc.
/// </summary>
internal static unsafe void SetNonceCount(IaSatSipMsgC* msg, sbyte* ncStr) {
   (*(int*)((void*)((nint)msg+316))) = atoi(ncStr);
}

/// <summary>
/// Same release-then-copy pattern, for the slot at offset 320.
/// </summary>
internal static unsafe void SetTextAt320(IaSatSipMsgC* msg, sbyte* o) {
   uint previous = (uint)(*(int*)((void*)((nint)msg+320)));
   if (previous != 0) {
      mmp(previous);
      *((int*)((void*)((nint)msg+320))) = 0;
   }
   if (o != null) {
      sbyte* end = o;
      while (*end!=0) {
         end++;
      }
      void* copy = mmq((uint)(end - o + 1));
      *((int*)((void*)((nint)msg+320))) = (int)(nint)copy;
      if (copy != null) {
         sbyte* source = o;
         sbyte* target = (sbyte*)copy;
         sbyte ch;
         do {
            ch = *source;
            *target = ch;
            source++;
            target++;
         }while (ch!=0);
      }
   }
}

/// <summary>
/// Fills the realm under its 64-character rule, the nonce as a heap copy, and the qop value as an
/// int at offset 276.
/// </summary>
internal static unsafe void SetChallenge(IaSatSipMsgC* msg, sbyte* realm, sbyte* nonce, IaSatSipMsgC.Qop qopValue) {
   SetRealm(msg, realm);
   SetNonce(msg, nonce);
   (*(int*)((void*)((nint)msg+276))) = (int)qopValue;
}

/// <summary>
/// Each text goes through its setter, so an over-long realm, URI or cnonce, or a digest that is not
/// 32 characters long, is dropped without error while the other fields are still written. nc is
/// stored as an int at 316.
/// </summary>
internal static unsafe void SetAuthorization(IaSatSipMsgC* msg, sbyte* realm, sbyte* uri, sbyte* nonce, sbyte* digest, IaSatSipMsgC.Qop qopValue, sbyte* cnonce, uint nc) {
   SetRealm(msg, realm);
   SetUri(msg, uri);
   SetNonce(msg, nonce);
   SetDigest(msg, digest);
   (*(int*)((void*)((nint)msg+276))) = (int)qopValue;
   SetCnonce(msg, cnonce);
   (*(int*)((void*)((nint)msg+316))) = (int)nc;
}

/// <summary>
/// If nid returns a non-null position for the termination character, that byte is set to 0, which
/// cuts paramP in place, and true is returned. A null paramP or a null result gives false and
/// leaves the string unchanged.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool TerminateParameter(IaSatSipMsgC* msg, sbyte* paramP, sbyte termination) {
   bool terminated = false;
   if (paramP != null) {
      sbyte* position = nid(paramP, (int)termination);
      if (position != null) {
         *position = (sbyte)0;
         terminated = true;
      }
   }
   return terminated;
}

/// <summary>
/// Copies the message's descriptor at offset 472 into the caller's buffer, then applies the
/// IsFragmentInfoValid test. The buffer is therefore filled even when false is returned.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool GetFragmentInfo(IaSatSipMsgC* msg, IaSatFragmentInfoC* fragmentInfo) {
   IaSatFragmentInfoC* current = (IaSatFragmentInfoC*)((void*)((nint)msg+472));
   if ((void*)current != (void*)fragmentInfo) {
      *((ushort*)fragmentInfo) = *((ushort*)current);
      (*(ushort*)((void*)((nint)fragmentInfo+2))) = (*(ushort*)((void*)((nint)current+2)));
      (*(int*)((void*)((nint)fragmentInfo+4))) = (*(int*)((void*)((nint)current+4)));
   }
   ushort numberOfFragments = (*(ushort*)((void*)((nint)current+2)));
   return (uint)(*((ushort*)current)) <= numberOfFragments && numberOfFragments != 0;
}

/// <summary>
/// Overwrites the descriptor at offset 472 with no validity check, so GetFragmentInfo can later
/// return false for these values.
/// </summary>
internal static unsafe void SetFragmentInfo(IaSatSipMsgC* msg, IaSatFragmentInfoC* fragmentInfo) {
   IaSatFragmentInfoC* current = (IaSatFragmentInfoC*)((void*)((nint)msg+472));
   if ((void*)fragmentInfo != (void*)current) {
      *((ushort*)current) = *((ushort*)fragmentInfo);
      (*(ushort*)((void*)((nint)current+2))) = (*(ushort*)((void*)((nint)fragmentInfo+2)));
      (*(int*)((void*)((nint)current+4))) = (*(int*)((void*)((nint)fragmentInfo+4)));
   }
}

/// <summary>
/// Returns the pointer whose target holds the smaller value, and inB on a tie. Example: 7 and 7
/// give inB, while 3 and 9 give inA.
/// </summary>
internal static unsafe uint* SelectSmaller(uint* inA, uint* inB) {
   uint* smaller;
   if (*inA >= *inB) {
      smaller = inB;
   } else {
      smaller = inA;
   }
   return smaller;
}

/// <summary>
/// Passes the three arguments to lvw unchanged.
/// </summary>
internal static unsafe void sipPublicInterfaceRegisterRequest(byte* phoneUniqueId, sbyte* preferredSubscriberNumber, sbyte* termSpec) {
   lvw(phoneUniqueId, preferredSubscriberNumber, termSpec);
}

/// <summary>
/// Logs the fixed text REGISTER PROGRESS through the logger named TctlPublicInterfaceC.
/// </summary>
internal static unsafe void OnRegisterProgress(byte* phoneUniqueId, sbyte* offeredSubscriberNumber) {
   NLog.LogManager.GetLogger("TctlPublicInterfaceC").Info("REGISTER PROGRESS");
}

/// <summary>
/// Reads the first four bytes of the mode as an unsigned number and logs it in decimal after the
/// text MODECHANGED.
/// </summary>
internal static unsafe void OnModeChanged(TctlPublicInterfaceC.OperatingMode* mode) {
   uint modeValue = *((uint*)mode);
   NLog.LogManager.GetLogger("TctlPublicInterfaceC").Info("MODECHANGED " + modeValue.ToString());
}

}
