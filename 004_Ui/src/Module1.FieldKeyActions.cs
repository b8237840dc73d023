/*
 * Reads and writes Field records, constraint flags, horizontal scrolling windows, Key action flags
 * and several small vectors directly through byte offsets from the passed pointers. Every vector
 * here keeps three addresses: first at offset 0, last at 4 and end of storage at 8. Count,
 * capacity and clearing are therefore word arithmetic over 4-byte pointer elements or 36-byte
 * Action elements. The scrolling methods repeat one visible-length rule inline, so a change to
 * that rule must be made in each copy, and ScrollPageLeft reverses ScrollPageRight's steps in the
 * traced examples below. The Key Has readers return bytes that, in this file, only
 * UpdateKeyActionFlags writes.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Capacity in elements is the end-of-storage word at offset 8 minus the first-element word at
    /// offset 0, divided by 4 bytes per pointer; for example, first 0x1000 and end 0x1028 give 10.
    /// </summary>
    internal static unsafe uint FieldVectorCapacity(std.wx* vector)
    {
        return (uint)(*(int*)((IntPtr)vector + 8) - *(int*)((IntPtr)vector))/4;
    }

    internal static unsafe void DestroyMenuPointer(std.xf* allocator, Menu** pointer)
    {
    }

    internal static unsafe std.xh* ForwardFieldVectorValue(std.xh* value)
    {
        return value;
    }

    internal static unsafe Field** ForwardFieldPointer(Field** argument)
    {
        return argument;
    }

    internal static unsafe Field** UnfancyFieldPointer(Field** pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Copies exactly 4 bytes from value into the slot, the pointer width used by every vector in
    /// this file.
    /// </summary>
    internal static unsafe void ConstructFieldPointer(std.aal* allocator, Field** pointer, Field** value)
    {
        *(int*)pointer = *(int*)value;
    }

    /// <summary>
    /// Zeroes the words at 0, 4 and 8, giving a vector with no storage whose count and capacity
    /// both read 0; the tag argument is not read.
    /// </summary>
    internal static unsafe std.xj* InitFieldVectorPair(std.xj* pair, std._Zero_then_variadic_args_t tag)
    {
        *(int*)pair = 0;
        *(int*)((IntPtr)pair + 4) = 0;
        *(int*)((IntPtr)pair + 8) = 0;
        return pair;
    }

    internal static unsafe void DestroyFieldPointerRange(Field** first, Field** last, std.aal* allocator)
    {
    }

    /// <summary>
    /// Same zeroing as InitFieldVectorPair, applied to the value part.
    /// </summary>
    internal static unsafe std.xh* InitFieldVectorValue(std.xh* value)
    {
        *(int*)value = 0;
        *(int*)((IntPtr)value + 4) = 0;
        *(int*)((IntPtr)value + 8) = 0;
        return value;
    }

    /// <summary>
    /// Picks the new capacity when newSize elements must fit: the current capacity grows by half,
    /// unless that is still smaller than newSize. Example: capacity 10 gives half 5 and grownSize
    /// 15, so newSize 12 yields 15 and newSize 20 yields 20. Capacity 0 gives grownSize 0, so
    /// newSize is returned.
    /// </summary>
    internal static unsafe uint CalculateFieldVectorGrowth(std.wx* vector, uint newSize)
    {
        uint capacity = (uint)(*(int*)((IntPtr)vector + 8) - *(int*)((IntPtr)vector))/4;
        uint grownSize;
        uint half = capacity/2;
        // 1073741823 is the same element limit FieldVectorMaxSize returns; this test keeps
        // capacity plus half within it, and when it would not, newSize is returned as is.
        if (capacity <= 1073741823u - half)
        {
            grownSize = half + capacity;
        }
        else
        {
            return newSize;
        }
        if (grownSize >= newSize)
        {
            return grownSize;
        }
        else
        {
            return newSize;
        }
    }

    /// <summary>
    /// Raw pointers are moved as bytes, so this forwards to CopyFieldPointers; the vector is only
    /// reinterpreted as the allocator argument, which CopyFieldPointers never reads.
    /// </summary>
    internal static unsafe void MoveFieldPointers(std.wx* vector, Field** first, Field** last, Field** dest)
    {
        CopyFieldPointers(first, last, dest, (std.aal*)vector);
    }

    /// <summary>
    /// Returns the address just past the last pointer written, usable as the new last word.
    /// </summary>
    internal static unsafe Field** UninitializedMoveFieldPointers(std.wx* vector, Field** first, Field** last, Field** dest)
    {
        return CopyFieldPointers(first, last, dest, (std.aal*)vector);
    }

    /// <summary>
    /// Fixed element limit, the same bound used in CalculateFieldVectorGrowth and
    /// AllocateFieldPointers.
    /// </summary>
    internal static unsafe uint FieldVectorMaxSize(std.wx* vector)
    {
        return (uint)1073741823;
    }

    internal static unsafe Field** AllocateFieldPointers(std.aal* allocator, uint count)
    {
        uint size = count*4;
        void* memory;
        // Above the element limit count*4 no longer fits in 32 bits, so size is pinned to
        // uint.MaxValue and sent to cwx instead of the wrapped product.
        if (1073741823 < count)
        {
            size = uint.MaxValue;
        }
        else if (size < 4096)
        {
            if (size != 0)
            {
                memory = @new(size);
            }
            else
            {
                // A zero-byte request yields null rather than an allocation.
                memory = null;
            }
            return (Field**)memory;
        }
        memory = cwx(size);
        return (Field**)memory;
    }

    internal static unsafe std.aal* GetFieldAllocator(std.aal* allocator)
    {
        return allocator;
    }

    internal static unsafe uint FieldAllocatorMaxSize(std.aal* allocator)
    {
        return (uint)1073741823;
    }

    /// <summary>
    /// Returns the same address reinterpreted; no data is read.
    /// </summary>
    internal static unsafe std.aal* GetFieldAllocatorFromData(std.xc* data)
    {
        return (std.aal*)data;
    }

    /// <summary>
    /// Tagged overload with the same byte copy as the untagged MoveFieldPointers.
    /// </summary>
    internal static unsafe void MoveFieldPointers(std.wx* vector, Field** first, Field** last, Field** dest, std.cg tag)
    {
        CopyFieldPointers(first, last, dest, (std.aal*)vector);
    }

    internal static unsafe std.aal* GetFieldAllocatorFromPair(std.xj* pair)
    {
        return (std.aal*)pair;
    }

    internal static unsafe void DestroyFieldPointerRange(Field** first, Field** last, std.aal* allocator, std.cg tag)
    {
    }

    /// <summary>
    /// Copies the bytes between first and last to dest with memmove, so overlapping source and
    /// destination ranges, such as a shift inside one vector, come out correct. The result is dest
    /// plus the byte count: three pointers are 12 bytes, so dest 0x2000 returns 0x200C. The
    /// allocator argument is not read.
    /// </summary>
    internal static unsafe Field** CopyFieldPointers(Field** first, Field** last, Field** dest, std.aal* allocator)
    {
        // The addresses are cast to uint, so this difference is in bytes, not elements.
        uint size = (uint)last - (uint)first;
        memmove((void*)dest, (void*)first, size);
        return (Field**)(size + (uint)dest);
    }

    /// <summary>
    /// Number of pointers between two iterators: the byte difference of their stored addresses
    /// divided by 4, so 0x1010 and 0x1000 give 4; a last before first gives a negative count.
    /// </summary>
    internal static unsafe int FieldIteratorDistance(Field*** first, Field*** last)
    {
        return (*(int*)last - *(int*)first)/4;
    }

    internal static unsafe Field** UnwrapFieldPointer(Field** pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Same result; the iterator tag is not read.
    /// </summary>
    internal static unsafe int FieldIteratorDistance(Field*** first, Field*** last, std.random_access_iterator_tag tag)
    {
        return (*(int*)last - *(int*)first)/4;
    }

    internal static unsafe Field** UnwrapFieldSource(Field** source, int count)
    {
        return source;
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* GetPointerIteratorTag(std._Really_trivial_ptr_iterator_tag* tag, Field*** first, Field*** last)
    {
        return tag;
    }

    /// <summary>
    /// Same copy as the four-argument CopyFieldPointers; both tags are ignored.
    /// </summary>
    internal static unsafe Field** CopyFieldPointers(Field** first, Field** last, Field** dest, std.aal* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.cg moveTag)
    {
        uint size = (uint)last - (uint)first;
        memmove((void*)dest, (void*)first, size);
        return (Field**)(size + (uint)dest);
    }

    /// <summary>
    /// Writes the raw address into the iterator's single word, so the iterator afterwards refers to
    /// that position.
    /// </summary>
    internal static unsafe void SeekFieldIterator(Field*** iterator, Field** unwrapped)
    {
        *(int*)iterator = (int)unwrapped;
    }

    /// <summary>
    /// Allocator-free form of the same memmove copy and end-address result.
    /// </summary>
    internal static unsafe Field** CopyFieldPointers(Field** first, Field** last, Field** dest)
    {
        uint size = (uint)last - (uint)first;
        memmove((void*)dest, (void*)first, size);
        return (Field**)(size + (uint)dest);
    }

    /// <summary>
    /// Stores val as the whole flag word, replacing any flags already set.
    /// </summary>
    internal static unsafe Field.Constraints* InitConstraints(Field.Constraints* constraints, Field.Constraints.ConstraintsEnu val)
    {
        *(int*)constraints = (int)val;
        return constraints;
    }

    /// <summary>
    /// True when the stored flag word and val share a set bit, tested as a positive masked value.
    /// </summary>
    internal static unsafe bool HasConstraint(Field.Constraints* constraints, Field.Constraints.ConstraintsEnu val)
    {
        if ((*(int*)constraints & (int)val) <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts with no flags set.
    /// </summary>
    internal static unsafe Field.Constraints* InitConstraints(Field.Constraints* constraints)
    {
        *(int*)constraints = 0;
        return constraints;
    }

    [SpecialName]
    internal static unsafe Field.Constraints* InitConstraints(Field.Constraints* constraints, Field.Constraints* source)
    {
        *(int*)constraints = *(int*)source;
        return constraints;
    }

    /// <summary>
    /// Assignment copies the single flag word, overwriting whatever was stored.
    /// </summary>
    internal static unsafe Field.Constraints* AssignConstraints(Field.Constraints* constraints, Field.Constraints* source)
    {
        *(int*)constraints = *(int*)source;
        return constraints;
    }

    /// <summary>
    /// Nothing to release: a constraints value is one int held in place.
    /// </summary>
    internal static unsafe void DestroyConstraints(Field.Constraints* constraints)
    {
    }

    internal static unsafe void DestroyField(Field* field)
    {
    }

    /// <summary>
    /// Copies refField's settings onto field: width (20), alignment (28), the word at 32, options
    /// (36), minimum length (40), visible flag (42), maximum length (18) and current length (44).
    /// The text at 4, the active byte at 16 and the type at 24 stay as they were, so the field
    /// keeps its own content and type.
    /// </summary>
    internal static unsafe void CopyFieldSettings(Field* field, Field* refField)
    {
        *(short*)((IntPtr)field + 20) = *(short*)((IntPtr)refField + 20);
        *(int*)((IntPtr)field + 28) = *(int*)((IntPtr)refField + 28);
        *(int*)((IntPtr)field + 32) = *(int*)((IntPtr)refField + 32);
        *(int*)((IntPtr)field + 36) = *(int*)((IntPtr)refField + 36);
        *(short*)((IntPtr)field + 40) = *(short*)((IntPtr)refField + 40);
        *(sbyte*)((IntPtr)field + 42) = *(sbyte*)((IntPtr)refField + 42);
        *(short*)((IntPtr)field + 18) = *(short*)((IntPtr)refField + 18);
        *(short*)((IntPtr)field + 44) = *(short*)((IntPtr)refField + 44);
    }

    /// <summary>
    /// Visibility is the single byte at 42; ShrinkFieldLength can also clear it.
    /// </summary>
    internal static unsafe void SetFieldVisible(Field* field, bool vis)
    {
        *(bool*)((IntPtr)field + 42) = vis;
    }

    internal static unsafe bool IsFieldVisible(Field* field)
    {
        return *(sbyte*)((IntPtr)field + 42) != 0;
    }

    /// <summary>
    /// Restores the current length at 44 to the maximum length at 18.
    /// </summary>
    internal static unsafe void ResetFieldLength(Field* field)
    {
        *(short*)((IntPtr)field + 44) = *(short*)((IntPtr)field + 18);
    }

    /// <summary>
    /// Any non-zero byte at offset 16 counts as active.
    /// </summary>
    internal static unsafe bool IsFieldActive(Field* field)
    {
        return *(sbyte*)((IntPtr)field + 16) != 0;
    }

    /// <summary>
    /// Fills str with the field's text. When the type word at 24 is 2, hmx runs first and kpf then
    /// writes into str from the stored text and bkf. For any other type the stored text is copied
    /// with cyc, and the copy is skipped when str is the field's own text object.
    /// </summary>
    internal static unsafe void GetFieldText(Field* field, String* str)
    {
        if (*(int*)((IntPtr)field + 24) != 2)
        {
            String* text = (String*)((IntPtr)field + 4);
            if ((IntPtr)text != (IntPtr)str)
            {
                cyc(str, text);
                return;
            }
        }
        else
        {
            hmx();
            kpf((String*)((IntPtr)field + 4), bkf, str);
        }
    }

    /// <summary>
    /// Length-limited variant: maxLen goes to cyc together with 0, or, for type 2, to kpe together
    /// with the normal font type. This overload makes no check that str differs from the field's
    /// own text.
    /// </summary>
    internal static unsafe void GetFieldText(Field* field, String* str, ushort maxLen)
    {
        if (*(int*)((IntPtr)field + 24) != 2)
        {
            cyc(str, (String*)((IntPtr)field + 4), maxLen, 0);
        }
        else
        {
            hmx();
            kpe((String*)((IntPtr)field + 4), bkf, maxLen, LayoutUtil.FontTypeEnu.normal, str);
        }
    }

    /// <summary>
    /// Ignores the type word, so for a type 2 field this gives the stored text rather than what kpf
    /// would produce.
    /// </summary>
    internal static unsafe void GetFieldRawText(Field* field, String* str)
    {
        String* text = (String*)((IntPtr)field + 4);
        if ((IntPtr)text != (IntPtr)str)
        {
            cyc(str, text);
        }
    }

    /// <summary>
    /// Reads the ushort at offset 8, which is separate from the current length at 44 that
    /// GetFieldLength returns.
    /// </summary>
    internal static unsafe ushort GetFieldTextLength(Field* field)
    {
        return *(ushort*)((IntPtr)field + 8);
    }

    /// <summary>
    /// Hands the text slot at offset 4 to cxa as a HeapStr together with val.
    /// </summary>
    internal static unsafe void SetFieldText(Field* field, String* val)
    {
        cxa((HeapStr*)((IntPtr)field + 4), val);
    }

    /// <summary>
    /// The int at 24; the value 2 selects the other path in both GetFieldText overloads.
    /// </summary>
    internal static unsafe Field.TypeEnu GetFieldType(Field* field)
    {
        return (Field.TypeEnu)(*(int*)((IntPtr)field + 24));
    }

    /// <summary>
    /// Shortens the current length at 44 by lengthToRemove, but never below the minimum at 40, and
    /// may hide the field.
    /// </summary>
    internal static unsafe void ShrinkFieldLength(Field* field, ushort lengthToRemove)
    {
        ushort length = *(ushort*)((IntPtr)field + 44);
        ushort minLength = *(ushort*)((IntPtr)field + 40);
        // Computed in int, so if length is already below minLength the difference is negative and
        // canRemove is false.
        bool canRemove = lengthToRemove <= length - minLength;
        int options = *(int*)((IntPtr)field + 36);
        // Bit 0 of the options word at 36 is read as fixedLength; when it is set, the length is
        // never changed here.
        int fixedLength = options & 1;
        if (fixedLength <= 0)
        {
            if (canRemove)
            {
                *(short*)((IntPtr)field + 44) = (short)(length - lengthToRemove);
            }
            else
            {
                *(ushort*)((IntPtr)field + 44) = minLength;
            }
        }
        // Bit 1 of the options keeps the field visible; otherwise a fixed-length field, or one
        // whose request would cut below the minimum, is hidden. Example with length 10 and minimum
        // 4: removing 3 leaves 7 and the field stays visible, while removing 8 sets the length to
        // 4 and clears the visible byte unless bit 1 is set.
        if ((options & 2) <= 0 && (fixedLength > 0 || !canRemove))
        {
            *(sbyte*)((IntPtr)field + 42) = 0;
        }
    }

    /// <summary>
    /// Writes len with no check against the minimum or maximum length.
    /// </summary>
    internal static unsafe void SetFieldLength(Field* field, ushort len)
    {
        *(ushort*)((IntPtr)field + 44) = len;
    }

    internal static unsafe ushort GetFieldLength(Field* field)
    {
        return *(ushort*)((IntPtr)field + 44);
    }

    internal static unsafe ushort GetFieldMaxLength(Field* field)
    {
        return *(ushort*)((IntPtr)field + 18);
    }

    internal static unsafe ushort GetFieldMinLength(Field* field)
    {
        return *(ushort*)((IntPtr)field + 40);
    }

    internal static unsafe ushort GetFieldWidth(Field* field)
    {
        return *(ushort*)((IntPtr)field + 20);
    }

    internal static unsafe Field.AlignmentEnu GetFieldAlignment(Field* field)
    {
        return (Field.AlignmentEnu)(*(int*)((IntPtr)field + 28));
    }

    internal static unsafe void ApplyFieldAction(Field* field, Action* action)
    {
    }

    /// <summary>
    /// Text length (0), start position (2) and page length (4) start at 0; the cursor word at 6
    /// starts at 65535, the value HasCursorPosition treats as no cursor.
    /// </summary>
    internal static unsafe HorizontalScrolling* InitHorizontalScrolling(HorizontalScrolling* scrolling)
    {
        *(short*)scrolling = 0;
        *(short*)((IntPtr)scrolling + 2) = 0;
        *(short*)((IntPtr)scrolling + 4) = 0;
        *(ushort*)((IntPtr)scrolling + 6) = 65535;
        return scrolling;
    }

    /// <summary>
    /// Number of characters shown from startPos in a page of pageLength: one position is taken away
    /// when the window starts past 0, and another when text remains beyond the window. Example:
    /// input length 30, start 10 and page 10 give 10, then 9, and since 19 &lt; 30 the result is 8.
    /// With start 0 and input 5, all 10 are kept.
    /// </summary>
    internal static ushort GetVisibleLength(ushort inputStrLen, ushort startPos, ushort pageLength)
    {
        ushort length = pageLength;
        if (startPos > 0)
        {
            length -= 1;
        }
        // Tested after the first reduction, so the second reduction depends on the already
        // shortened window.
        if ((uint)(length + startPos) < (uint)inputStrLen)
        {
            length -= 1;
        }
        return length;
    }

    /// <summary>
    /// Scrolling left is possible whenever the start position at offset 2 is not 0.
    /// </summary>
    internal static unsafe bool CanScrollLeft(HorizontalScrolling* scrolling)
    {
        return *(ushort*)((IntPtr)scrolling + 2) != 0;
    }

    /// <summary>
    /// Applies the visible-length rule to the stored text length, start and page length, then
    /// reports whether text remains past start plus the shortened length.
    /// </summary>
    internal static unsafe bool CanScrollRight(HorizontalScrolling* scrolling)
    {
        ushort startPos = *(ushort*)((IntPtr)scrolling + 2);
        ushort visibleLength = *(ushort*)((IntPtr)scrolling + 4);
        if (startPos > 0)
        {
            visibleLength -= 1;
        }
        ushort textLength = *(ushort*)scrolling;
        if ((uint)(visibleLength + startPos) < (uint)textLength)
        {
            visibleLength -= 1;
        }
        // Example with text 30 and page 10: at start 17 the length becomes 9, then 8, and 25 < 30
        // gives true. At start 25 it becomes 9, 34 is not below 30, and the result is false.
        if (startPos + visibleLength < textLength)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the start position and an end position one past the last shown character, clamped to
    /// the text length. Example: text 30, start 25 and page 10 give visible length 9 and end 34,
    /// which is clamped to 30.
    /// </summary>
    internal static unsafe void GetVisibleRange(HorizontalScrolling* scrolling, ushort* startPos, ushort* endPos)
    {
        ushort start = *(ushort*)((IntPtr)scrolling + 2);
        ushort visibleLength = *(ushort*)((IntPtr)scrolling + 4);
        if (start > 0)
        {
            visibleLength -= 1;
        }
        if ((uint)(visibleLength + start) < (uint)*(ushort*)scrolling)
        {
            visibleLength -= 1;
        }
        *startPos = start;
        // The start word is read again here; nothing writes it in between, so it equals start.
        int end = *(ushort*)((IntPtr)scrolling + 2) + visibleLength;
        ushort textLength = *(ushort*)scrolling;
        if ((uint)end <= (uint)textLength)
        {
            *(short*)endPos = (short)end;
            return;
        }
        *endPos = textLength;
    }

    /// <summary>
    /// Pointer form of the static GetVisibleLength, using the text length, start and page length
    /// stored at offsets 0, 2 and 4.
    /// </summary>
    internal static unsafe ushort GetVisibleLength(HorizontalScrolling* scrolling)
    {
        ushort startPos = *(ushort*)((IntPtr)scrolling + 2);
        ushort visibleLength = *(ushort*)((IntPtr)scrolling + 4);
        if (startPos > 0)
        {
            visibleLength -= 1;
        }
        if ((uint)(visibleLength + startPos) < (uint)*(ushort*)scrolling)
        {
            return (ushort)(visibleLength - 1);
        }
        return visibleLength;
    }

    /// <summary>
    /// Cursor position (offset 6) relative to the window start; the subtraction wraps modulo 65536,
    /// so HasCursorPosition tells whether the stored value is the 65535 no-cursor marker.
    /// </summary>
    internal static unsafe ushort GetCursorOffset(HorizontalScrolling* scrolling)
    {
        return (ushort)(*(ushort*)((IntPtr)scrolling + 6) - *(ushort*)((IntPtr)scrolling + 2));
    }

    internal static unsafe bool HasCursorPosition(HorizontalScrolling* scrolling)
    {
        return *(ushort*)((IntPtr)scrolling + 6) != 65535;
    }

    /// <summary>
    /// Only the start is reset; the page length and cursor word are kept.
    /// </summary>
    internal static unsafe void ScrollToStart(HorizontalScrolling* scrolling)
    {
        *(short*)((IntPtr)scrolling + 2) = 0;
    }

    /// <summary>
    /// Pages right until ScrollPageRight reports no move, making at most 101 calls (one before the
    /// loop and up to 100 inside), which bounds how far a single call can step. Example with text
    /// 30 and page 10: starting at 0 the start moves to 9, 17 and 25, then stops.
    /// </summary>
    internal static unsafe void ScrollToEnd(HorizontalScrolling* scrolling)
    {
        byte pageCount = 0;
        if (!ScrollPageRight(scrolling))
        {
            return;
        }
        while (pageCount < 100)
        {
            pageCount = (byte)(pageCount + 1);
            if (!ScrollPageRight(scrolling))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Moves the start to the first character not shown in the current window. Returns false and
    /// leaves the start unchanged when that position is at or past the text length. Example with
    /// text 30 and page 10: 0 goes to 9, 9 to 17, and 17 to 25, then 25 + 9 = 34 returns false.
    /// </summary>
    internal static unsafe bool ScrollPageRight(HorizontalScrolling* scrolling)
    {
        ushort startPos = *(ushort*)((IntPtr)scrolling + 2);
        ushort visibleLength = *(ushort*)((IntPtr)scrolling + 4);
        if (startPos > 0)
        {
            visibleLength -= 1;
        }
        ushort textLength = *(ushort*)scrolling;
        if ((uint)(visibleLength + startPos) < (uint)textLength)
        {
            visibleLength -= 1;
        }
        ushort newStartPos = (ushort)(startPos + visibleLength);
        if ((uint)newStartPos >= (uint)textLength)
        {
            return false;
        }
        *(ushort*)((IntPtr)scrolling + 2) = newStartPos;
        return true;
    }

    /// <summary>
    /// Moves the start back by a page. Returns false at start 0, or when the whole text fits in one
    /// page. A start below the page length goes to 0; otherwise it becomes start minus page plus 2.
    /// With page 10 this gives 25 to 17 to 9, and 9 &lt; 10 gives 0, exactly reversing the
    /// ScrollPageRight steps.
    /// </summary>
    internal static unsafe bool ScrollPageLeft(HorizontalScrolling* scrolling)
    {
        ushort startPos = *(ushort*)((IntPtr)scrolling + 2);
        if (startPos == 0)
        {
            return false;
        }
        ushort pageLength = *(ushort*)((IntPtr)scrolling + 4);
        // When the text fits in one page the start is left unchanged here, even if it is not 0.
        if ((uint)(*(ushort*)scrolling) <= (uint)pageLength)
        {
            return false;
        }
        if ((uint)startPos < (uint)pageLength)
        {
            *(short*)((IntPtr)scrolling + 2) = 0;
        }
        else
        {
            *(short*)((IntPtr)scrolling + 2) = (short)(startPos - pageLength + 2);
        }
        return true;
    }

    /// <summary>
    /// Byte 33 of the key is its changed flag; SetKeyChanged writes the same byte.
    /// </summary>
    internal static unsafe void MarkKeyChanged(Key* key)
    {
        *(sbyte*)((IntPtr)key + 33) = 1;
    }

    /// <summary>
    /// Runs hyw on the action, then frees its 36 bytes only when bit 0 of flags is set; with flags
    /// 0 the memory stays allocated. The pointer is returned either way, so after a freeing call it
    /// no longer refers to live memory.
    /// </summary>
    internal static unsafe void* DeleteAction(Action* action, uint flags)
    {
        hyw(action);
        if ((flags & 1) != 0)
        {
            delete((void*)action, 36);
        }
        return (void*)action;
    }

    /// <summary>
    /// Each Fire method looks up the key's action for one activation with kdg and passes the
    /// result, unchecked, to lja on the object from lin().
    /// </summary>
    internal static unsafe void FireDoubleTapAction(Key* key)
    {
        Action* action = kdg(key, Action.ActivationEnu.double_tab);
        lja(lin(), action);
    }

    internal static unsafe void FireIcTapAction(Key* key)
    {
        Action* action = kdg(key, Action.ActivationEnu.ic_tab);
        lja(lin(), action);
    }

    internal static unsafe void FirePressedAction(Key* key)
    {
        Action* action = kdg(key, Action.ActivationEnu.pressed);
        lja(lin(), action);
    }

    internal static unsafe void FireReleasedAction(Key* key)
    {
        Action* action = kdg(key, Action.ActivationEnu.released);
        lja(lin(), action);
    }

    internal static unsafe void FireCompletePressAction(Key* key)
    {
        Action* action = kdg(key, Action.ActivationEnu.complete_press);
        lja(lin(), action);
    }

    internal static unsafe void FireCompleteReleaseAction(Key* key)
    {
        Action* action = kdg(key, Action.ActivationEnu.complete_release);
        lja(lin(), action);
    }

    /// <summary>
    /// The Has readers return the cached bytes 28 to 32; in this file only UpdateKeyActionFlags
    /// writes them, so they reflect the key's actions as of its last run.
    /// </summary>
    internal static unsafe bool HasDoubleTapAction(Key* key)
    {
        return *(sbyte*)((IntPtr)key + 28) != 0;
    }

    internal static unsafe bool HasIcTapAction(Key* key)
    {
        return *(sbyte*)((IntPtr)key + 29) != 0;
    }

    internal static unsafe bool HasReleasedAction(Key* key)
    {
        return *(sbyte*)((IntPtr)key + 30) != 0;
    }

    internal static unsafe bool HasCompletePressAction(Key* key)
    {
        return *(sbyte*)((IntPtr)key + 31) != 0;
    }

    internal static unsafe bool HasCompleteReleaseAction(Key* key)
    {
        return *(sbyte*)((IntPtr)key + 32) != 0;
    }

    internal static unsafe void AssignKey(Key* key, TmAam.KeyC* keyCode)
    {
        kdo(key, keyCode);
    }

    /// <summary>
    /// Recomputes bytes 28 to 32 from kdg lookups: 28 is double tap, 29 ic tap, 30 released, 31
    /// complete press and 32 complete release. Each byte is 1 when kdg returns non-null and 0
    /// otherwise. The pressed activation gets no cached byte.
    /// </summary>
    internal static unsafe void UpdateKeyActionFlags(Key* key)
    {
        int hasReleased;
        if (kdg(key, Action.ActivationEnu.released) == null)
        {
            hasReleased = 0;
        }
        else
        {
            hasReleased = 1;
        }
        *(sbyte*)((IntPtr)key + 30) = (sbyte)hasReleased;
        int hasCompletePress = 0;
        if (kdg(key, Action.ActivationEnu.complete_press) != null)
        {
            hasCompletePress = 1;
        }
        *(sbyte*)((IntPtr)key + 31) = (sbyte)hasCompletePress;
        int hasCompleteRelease = 0;
        if (kdg(key, Action.ActivationEnu.complete_release) != null)
        {
            hasCompleteRelease = 1;
        }
        *(sbyte*)((IntPtr)key + 32) = (sbyte)hasCompleteRelease;
        int hasDoubleTap = 0;
        if (kdg(key, Action.ActivationEnu.double_tab) != null)
        {
            hasDoubleTap = 1;
        }
        *(sbyte*)((IntPtr)key + 28) = (sbyte)hasDoubleTap;
        int hasIcTap = 0;
        if (kdg(key, Action.ActivationEnu.ic_tab) != null)
        {
            hasIcTap = 1;
        }
        *(sbyte*)((IntPtr)key + 29) = (sbyte)hasIcTap;
        // Runs after all five bytes are written, so anything ljp reads from the key already
        // carries the new flags.
        ljp(lin(), key);
    }

    /// <summary>
    /// Same write as MarkKeyChanged.
    /// </summary>
    internal static unsafe void SetKeyChanged(Key* key)
    {
        *(sbyte*)((IntPtr)key + 33) = 1;
    }

    /// <summary>
    /// Iterators compare by their single stored address.
    /// </summary>
    internal static unsafe bool PushedActionsIteratorsDiffer(std.aao* left, std.aao* right)
    {
        return *(int*)left != *(int*)right;
    }

    internal static unsafe Key.PushedActions** DereferencePushedActionsIterator(std.aaq* iterator)
    {
        return (Key.PushedActions**)(*(int*)iterator);
    }

    internal static unsafe std.aaq* InitPushedActionsIterator(std.aaq* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Address of the last element, the last word at offset 4 minus 4; the vector must not be
    /// empty.
    /// </summary>
    internal static unsafe Key.PushedActions** PushedActionsBack(std.aar* vector)
    {
        return (Key.PushedActions**)(*(int*)((IntPtr)vector + 4) - 4);
    }

    /// <summary>
    /// Element address is the first word plus pos*4, with no bounds check; pos equal to the count
    /// gives the end address.
    /// </summary>
    internal static unsafe Key.PushedActions** PushedActionsAt(std.aar* vector, uint pos)
    {
        return (Key.PushedActions**)((int)(pos*4) + *(int*)vector);
    }

    internal static unsafe Key.PushedActions** PushedActionsAtConst(std.aar* vector, uint pos)
    {
        return (Key.PushedActions**)((int)(pos*4) + *(int*)vector);
    }

    /// <summary>
    /// Count is last minus first over 4 bytes.
    /// </summary>
    internal static unsafe uint PushedActionsCount(std.aar* vector)
    {
        return (uint)(*(int*)((IntPtr)vector + 4) - *(int*)vector)/4;
    }

    internal static unsafe bool PushedActionsEmpty(std.aar* vector)
    {
        return *(int*)vector == *(int*)((IntPtr)vector + 4);
    }

    internal static unsafe std.aaq* PushedActionsEnd(std.aar* vector, std.aaq* result)
    {
        *(int*)result = *(int*)((IntPtr)vector + 4);
        return result;
    }

    internal static unsafe std.aaq* PushedActionsBegin(std.aar* vector, std.aaq* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Clearing moves last back to first; the storage and capacity are kept, and no element is
    /// destroyed because elements are plain pointers.
    /// </summary>
    internal static unsafe void ClearPushedActions(std.aar* vector)
    {
        *(int*)((IntPtr)vector + 4) = *(int*)vector;
    }

    /// <summary>
    /// The vector must hold at least one element: last is moved back 4 bytes without a check.
    /// </summary>
    internal static unsafe void PopPushedActions(std.aar* vector)
    {
        *(int*)((IntPtr)vector + 4) = *(int*)((IntPtr)vector + 4) + -4;
    }

    internal static unsafe void AddPushedActions(std.aar* vector, Key.PushedActions** value)
    {
        kef(vector, value);
    }

    internal static unsafe void DestroyPushedActionsVector(std.aar* vector)
    {
        kfk(vector);
    }

    /// <summary>
    /// Zeroes first, last and end, so the vector starts empty with no storage.
    /// </summary>
    internal static unsafe std.aar* InitPushedActionsVector(std.aar* vector)
    {
        *(int*)vector = 0;
        *(int*)((IntPtr)vector + 4) = 0;
        *(int*)((IntPtr)vector + 8) = 0;
        return vector;
    }

    /// <summary>
    /// Same layout as the pushed-actions vector: 4-byte pointers, first at 0, last at 4, end at 8.
    /// </summary>
    internal static unsafe Action** ActionPointerAt(std.cr* vector, uint pos)
    {
        return (Action**)((int)(pos*4) + *(int*)vector);
    }

    internal static unsafe Action** ActionPointerAtConst(std.cr* vector, uint pos)
    {
        return (Action**)((int)(pos*4) + *(int*)vector);
    }

    internal static unsafe uint ActionPointerCount(std.cr* vector)
    {
        return (uint)(*(int*)((IntPtr)vector + 4) - *(int*)vector)/4;
    }

    /// <summary>
    /// Resets last to first, keeping storage; the pointed-to actions are untouched.
    /// </summary>
    internal static unsafe void ClearActionPointers(std.cr* vector)
    {
        *(int*)((IntPtr)vector + 4) = *(int*)vector;
    }

    internal static unsafe void AddActionPointer(std.cr* vector, Action** value)
    {
        ken(vector, value);
    }

    internal static unsafe void DestroyActionPointerVector(std.cr* vector)
    {
        kfy(vector);
    }

    internal static unsafe std.cr* InitActionPointerVector(std.cr* vector)
    {
        *(int*)vector = 0;
        *(int*)((IntPtr)vector + 4) = 0;
        *(int*)((IntPtr)vector + 8) = 0;
        return vector;
    }

    /// <summary>
    /// Actions are stored by value, 36 bytes each, so element pos lies at first plus pos*36; pos 2
    /// is 72 bytes in.
    /// </summary>
    internal static unsafe Action* ActionAt(std.aap* vector, uint pos)
    {
        return (Action*)((int)(pos*36) + *(int*)vector);
    }

    internal static unsafe uint ActionCount(std.aap* vector)
    {
        // Count divides the byte span by 36, so 108 bytes give 3 actions.
        return (uint)(*(int*)((IntPtr)vector + 4) - *(int*)vector)/36;
    }

    /// <summary>
    /// Because actions are held by value, hyw runs on each one from first to last before last is
    /// reset to first; the storage stays allocated.
    /// </summary>
    internal static unsafe void ClearActions(std.aap* vector)
    {
        Action* end = (Action*)(*(int*)((IntPtr)vector + 4));
        Action* action = (Action*)(*(int*)vector);
        if (action != end)
        {
            do
            {
                hyw(action);
                action = (Action*)((IntPtr)action + 36);
            }
            while (action != end);
        }
        *(int*)((IntPtr)vector + 4) = *(int*)vector;
    }

    internal static unsafe void AddAction(std.aap* vector, Action* value)
    {
        EmplaceAction(vector, value);
    }

    /// <summary>
    /// When the end word at 8 differs from last, hyu builds the new action in place at last from
    /// value, and last moves 36 bytes. When they are equal the storage is full, and kho receives
    /// the vector, the insert position and value.
    /// </summary>
    internal static unsafe void EmplaceAction(std.aap* vector, Action* value)
    {
        Action* end = (Action*)(*(int*)((IntPtr)vector + 4));
        if (*(int*)((IntPtr)vector + 8) != (int)end)
        {
            hyu(end, value);
            *(int*)((IntPtr)vector + 4) = *(int*)((IntPtr)vector + 4) + 36;
            return;
        }
        kho(vector, end, value);
    }

    /// <summary>
    /// Same in-place path without the capacity test; last must be below end beforehand, which
    /// ActionsHaveUnusedCapacity reports.
    /// </summary>
    internal static unsafe void EmplaceActionWithoutGrowth(std.aap* vector, Action* value)
    {
        hyu((Action*)(*(int*)((IntPtr)vector + 4)), value);
        *(int*)((IntPtr)vector + 4) = *(int*)((IntPtr)vector + 4) + 36;
    }

    internal static unsafe void DestroyActionVector(std.aap* vector)
    {
        kgc(vector);
    }

    internal static unsafe std.aap* InitActionVector(std.aap* vector)
    {
        *(int*)vector = 0;
        *(int*)((IntPtr)vector + 4) = 0;
        *(int*)((IntPtr)vector + 8) = 0;
        return vector;
    }

    internal static unsafe bool PushedActionsIteratorsEqual(std.aao* left, std.aao* right)
    {
        return *(int*)left == *(int*)right;
    }

    internal static unsafe Key.PushedActions** DereferencePushedActionsConstIterator(std.aao* iterator)
    {
        return (Key.PushedActions**)(*(int*)iterator);
    }

    internal static unsafe std.aao* InitPushedActionsConstIterator(std.aao* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Steps the iterator forward one pointer, 4 bytes.
    /// </summary>
    internal static unsafe std.aaq* IncrementPushedActionsIterator(std.aaq* iterator)
    {
        *(int*)iterator = *(int*)iterator + 4;
        return iterator;
    }

    /// <summary>
    /// The container argument is not read; only the address is stored.
    /// </summary>
    internal static unsafe std.aaq* InitPushedActionsIterator(std.aaq* iterator, Key.PushedActions** pointer, std._Container_base0* container)
    {
        *(int*)iterator = (int)pointer;
        return iterator;
    }

    /// <summary>
    /// The storage accessors return the addresses of the three words: first at 0, last at 4 and end
    /// at 8.
    /// </summary>
    internal static unsafe Key.PushedActions*** PushedActionsLastSlot(std.aas* storage)
    {
        return (Key.PushedActions***)((IntPtr)storage + 4);
    }

    internal static unsafe Key.PushedActions*** PushedActionsLastSlotConst(std.aas* storage)
    {
        return (Key.PushedActions***)((IntPtr)storage + 4);
    }

    internal static unsafe Key.PushedActions*** PushedActionsFirstSlot(std.aas* storage)
    {
        return (Key.PushedActions***)storage;
    }

    internal static unsafe Key.PushedActions*** PushedActionsFirstSlotConst(std.aas* storage)
    {
        return (Key.PushedActions***)storage;
    }

    /// <summary>
    /// The allocator and pair views share the storage's own address.
    /// </summary>
    internal static unsafe std.aat* GetPushedActionsAllocator(std.aas* storage)
    {
        return (std.aat*)storage;
    }

    internal static unsafe std.aau* GetPushedActionsPairBase(std.aas* storage)
    {
        return (std.aau*)storage;
    }

    internal static unsafe void DestroyPushedActionsStorage(std.aas* storage)
    {
    }

    internal static unsafe std.aas* InitPushedActionsStorage(std.aas* storage)
    {
        *(int*)storage = 0;
        *(int*)((IntPtr)storage + 4) = 0;
        *(int*)((IntPtr)storage + 8) = 0;
        return storage;
    }

    /// <summary>
    /// Empty: pointer elements are not destroyed one by one.
    /// </summary>
    internal static unsafe void DestroyPushedActionsRange(std.aar* vector, Key.PushedActions** first, Key.PushedActions** last)
    {
    }

    internal static unsafe void DestroyPushedActionsElements(std.aar* vector, Key.PushedActions** first, Key.PushedActions** last)
    {
    }

    /// <summary>
    /// True when end (8) and last (4) differ, meaning another pointer fits without new storage.
    /// </summary>
    internal static unsafe bool PushedActionsHasUnusedCapacity(std.aar* vector)
    {
        return *(int*)((IntPtr)vector + 8) != *(int*)((IntPtr)vector + 4);
    }

    internal static unsafe Action** ActionStorageLastSlot(std.aav* storage)
    {
        return (Action**)((IntPtr)storage + 4);
    }

    internal static unsafe Action** ActionStorageLastSlotConst(std.aav* storage)
    {
        return (Action**)((IntPtr)storage + 4);
    }

    internal static unsafe Action** ActionStorageFirstSlot(std.aav* storage)
    {
        return (Action**)storage;
    }

    internal static unsafe Action** ActionStorageFirstSlotConst(std.aav* storage)
    {
        return (Action**)storage;
    }

    internal static unsafe std.aaw* GetActionStorageAllocator(std.aav* storage)
    {
        return (std.aaw*)storage;
    }

    internal static unsafe void DestroyActionStorage(std.aav* storage)
    {
    }

    internal static unsafe std.aav* InitActionStorage(std.aav* storage)
    {
        *(int*)storage = 0;
        *(int*)((IntPtr)storage + 4) = 0;
        *(int*)((IntPtr)storage + 8) = 0;
        return storage;
    }

    internal static unsafe Action*** ActionPointerStorageLastSlot(std.db* storage)
    {
        return (Action***)((IntPtr)storage + 4);
    }

    internal static unsafe Action*** ActionPointerStorageLastSlotConst(std.db* storage)
    {
        return (Action***)((IntPtr)storage + 4);
    }

    internal static unsafe Action*** ActionPointerStorageFirstSlot(std.db* storage)
    {
        return (Action***)storage;
    }

    internal static unsafe Action*** ActionPointerStorageFirstSlotConst(std.db* storage)
    {
        return (Action***)storage;
    }

    internal static unsafe std.dm* GetActionPointerStorageAllocator(std.db* storage)
    {
        return (std.dm*)storage;
    }

    internal static unsafe void DestroyActionPointerStorage(std.db* storage)
    {
    }

    internal static unsafe std.db* InitActionPointerStorage(std.db* storage)
    {
        *(int*)storage = 0;
        *(int*)((IntPtr)storage + 4) = 0;
        *(int*)((IntPtr)storage + 8) = 0;
        return storage;
    }

    internal static unsafe void DestroyActionPointerRange(std.cr* vector, Action** first, Action** last)
    {
    }

    internal static unsafe void DestroyActionPointerElements(std.cr* vector, Action** first, Action** last)
    {
    }

    internal static unsafe bool ActionPointersHaveUnusedCapacity(std.cr* vector)
    {
        return *(int*)((IntPtr)vector + 8) != *(int*)((IntPtr)vector + 4);
    }

    internal static unsafe void DestroyActionRange(std.aap* vector, Action* first, Action* last)
    {
    }

    /// <summary>
    /// Runs hyw on each 36-byte action in the half-open range first to last, but frees nothing and
    /// leaves the vector's words unchanged; DestroyActionRange above does nothing at all.
    /// </summary>
    internal static unsafe void DestroyActionElements(std.aap* vector, Action* first, Action* last)
    {
        Action* action = first;
        if (first != last)
        {
            do
            {
                hyw(action);
                action = (Action*)((IntPtr)action + 36);
            }
            while (action != last);
        }
    }

    /// <summary>
    /// Same end-versus-last test; stored actions advance last by 36, so a difference leaves room
    /// for one more action.
    /// </summary>
    internal static unsafe bool ActionsHaveUnusedCapacity(std.aap* vector)
    {
        return *(int*)((IntPtr)vector + 8) != *(int*)((IntPtr)vector + 4);
    }

    internal static unsafe std.aat* GetPushedActionsAllocatorFromPair(std.aax* pair)
    {
        return (std.aat*)pair;
    }

    internal static unsafe std.aau* GetPushedActionsPairBaseFromPair(std.aax* pair)
    {
        return (std.aau*)pair;
    }

    /// <summary>
    /// Empty: no compatibility check is made.
    /// </summary>
    internal static unsafe void VerifyPushedActionsIteratorsCompatible(std.aao* left, std.aao* right)
    {
    }

    /// <summary>
    /// Const iterators also step 4 bytes.
    /// </summary>
    internal static unsafe std.aao* IncrementPushedActionsConstIterator(std.aao* iterator)
    {
        *(int*)iterator = *(int*)iterator + 4;
        return iterator;
    }

    internal static unsafe std.aao* InitPushedActionsConstIterator(std.aao* iterator, Key.PushedActions** pointer, std._Container_base0* container)
    {
        *(int*)iterator = (int)pointer;
        return iterator;
    }

    /// <summary>
    /// End-of-storage slot at offset 8.
    /// </summary>
    internal static unsafe Key.PushedActions*** PushedActionsEndSlot(std.aas* storage)
    {
        return (Key.PushedActions***)((IntPtr)storage + 8);
    }

    internal static unsafe Key.PushedActions*** PushedActionsEndSlotConst(std.aas* storage)
    {
        return (Key.PushedActions***)((IntPtr)storage + 8);
    }

    internal static unsafe std.aat* GetPushedActionsAllocatorConst(std.aas* storage)
    {
        return (std.aat*)storage;
    }

    /// <summary>
    /// Capacity in pointers: end minus first, over 4.
    /// </summary>
    internal static unsafe uint PushedActionsCapacity(std.aar* vector)
    {
        return (uint)(*(int*)((IntPtr)vector + 8) - *(int*)vector)/4;
    }

    internal static unsafe std.aaw* GetActionAllocatorFromPair(std.aay* pair)
    {
        return (std.aaw*)pair;
    }

    internal static unsafe Action** ActionStorageEndSlot(std.aav* storage)
    {
        return (Action**)((IntPtr)storage + 8);
    }

    internal static unsafe Action** ActionStorageEndSlotConst(std.aav* storage)
    {
        return (Action**)((IntPtr)storage + 8);
    }

    internal static unsafe std.aaz* GetActionStoragePair(std.aav* storage)
    {
        return (std.aaz*)storage;
    }

    internal static unsafe std.aaz* GetActionStoragePairConst(std.aav* storage)
    {
        return (std.aaz*)storage;
    }

    internal static unsafe std.dm* GetActionPointerAllocatorFromPair(std.dy* pair)
    {
        return (std.dm*)pair;
    }

    internal static unsafe Action*** ActionPointerStorageEndSlot(std.db* storage)
    {
        return (Action***)((IntPtr)storage + 8);
    }

    internal static unsafe Action*** ActionPointerStorageEndSlotConst(std.db* storage)
    {
        return (Action***)((IntPtr)storage + 8);
    }

    internal static unsafe std.dz* GetActionPointerStoragePair(std.db* storage)
    {
        return (std.dz*)storage;
    }

    internal static unsafe std.dz* GetActionPointerStoragePairConst(std.db* storage)
    {
        return (std.dz*)storage;
    }

    internal static unsafe uint ActionPointerCapacity(std.cr* vector)
    {
        return (uint)(*(int*)((IntPtr)vector + 8) - *(int*)vector)/4;
    }

    /// <summary>
    /// Capacity in whole actions: the byte span from first to end over 36.
    /// </summary>
    internal static unsafe uint ActionCapacity(std.aap* vector)
    {
        return (uint)(*(int*)((IntPtr)vector + 8) - *(int*)vector)/36;
    }

    internal static unsafe std.aat* GetPushedActionsAllocatorFromPairConst(std.aax* pair)
    {
        return (std.aat*)pair;
    }

    /// <summary>
    /// Pair views return the same address reinterpreted.
    /// </summary>
    internal static unsafe std.aaz* GetActionValuePair(std.aay* pair)
    {
        return (std.aaz*)pair;
    }

    internal static unsafe std.aaz* GetActionValuePairConst(std.aay* pair)
    {
        return (std.aaz*)pair;
    }

    internal static unsafe std.dz* GetActionPointerValuePair(std.dy* pair)
    {
        return (std.dz*)pair;
    }

    internal static unsafe std.dz* GetActionPointerValuePairConst(std.dy* pair)
    {
        return (std.dz*)pair;
    }
}
