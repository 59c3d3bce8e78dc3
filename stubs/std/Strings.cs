// Stand-in for the C++ standard library's basic_string template code. A string is 28 bytes: a
// 16-byte buffer that holds the characters inline (up to 15 narrow or 7 wide ones) or, once the
// capacity passes that, the heap pointer; the size at offset 16 and the capacity at offset 20.
// Heap blocks come from the image's operator new and go back through its delete.
using std;

internal partial class Module1
{
    private const uint NotFound = uint.MaxValue;

    private static unsafe uint StringSize(void* s)
    {
        return *(uint*)((byte*)s + 16);
    }

    /// <summary>
    /// The first character: inline while the capacity is below 16 bytes' worth of characters,
    /// on the heap otherwise.
    /// </summary>
    private static unsafe byte* StringData(void* s, int charSize)
    {
        return *(uint*)((byte*)s + 20) >= 16 / charSize ? *(byte**)s : (byte*)s;
    }

    private static unsafe void SetStringSize(void* s, uint size, int charSize)
    {
        *(uint*)((byte*)s + 16) = size;
        byte* end = StringData(s, charSize) + size * charSize;
        for (int i = 0; i < charSize; i++)
        {
            end[i] = 0;
        }
    }

    /// <summary>
    /// Makes room for newSize characters, keeping the current ones. With trim, a string that
    /// fits inline again goes back to the inline buffer. Returns whether newSize is above 0.
    /// </summary>
    private static unsafe bool GrowString(void* s, uint newSize, bool trim, int charSize)
    {
        uint inline = (uint)(16 / charSize);
        uint capacity = *(uint*)((byte*)s + 20);
        uint size = StringSize(s);
        if (capacity < newSize)
        {
            uint newCapacity = newSize | (inline - 1);
            if (newCapacity < capacity + capacity / 2)
            {
                newCapacity = capacity + capacity / 2;
            }
            byte* block = (byte*)@new((newCapacity + 1) * (uint)charSize);
            byte* old = StringData(s, charSize);
            for (uint i = 0; i < size * charSize; i++)
            {
                block[i] = old[i];
            }
            if (capacity >= inline)
            {
                delete(old);
            }
            *(byte**)s = block;
            *(uint*)((byte*)s + 20) = newCapacity;
            SetStringSize(s, size, charSize);
        }
        else if (trim && newSize < inline && capacity >= inline)
        {
            byte* old = *(byte**)s;
            uint keep = newSize < size ? newSize : size;
            for (uint i = 0; i < keep * charSize; i++)
            {
                ((byte*)s)[i] = old[i];
            }
            delete(old);
            *(uint*)((byte*)s + 20) = inline - 1;
            SetStringSize(s, keep, charSize);
        }
        else if (newSize == 0)
        {
            SetStringSize(s, 0, charSize);
        }
        return newSize > 0;
    }

    /// <summary>
    /// How many of count characters from off the string holds; an off past the end throws, as the
    /// library's out_of_range does.
    /// </summary>
    private static unsafe uint SubstringCount(void* s, uint off, uint count)
    {
        uint size = StringSize(s);
        if (off > size)
        {
            throw new System.ArgumentOutOfRangeException(nameof(off));
        }
        return count < size - off ? count : size - off;
    }

    /// <summary>
    /// Replaces count characters at off with srcCount characters from src (or srcCount copies of
    /// the single character at src when repeat is set). src may point into the string itself.
    /// </summary>
    private static unsafe void ReplaceString(void* s, uint off, uint count, byte* src, uint srcCount, bool repeat, int charSize)
    {
        uint size = StringSize(s);
        count = SubstringCount(s, off, count);
        byte[] insert = new byte[srcCount * charSize];
        for (int i = 0; i < insert.Length; i++)
        {
            insert[i] = repeat ? src[i % charSize] : src[i];
        }
        byte[] tail = new byte[(size - off - count) * charSize];
        byte* data = StringData(s, charSize);
        for (int i = 0; i < tail.Length; i++)
        {
            tail[i] = data[(off + count) * charSize + i];
        }
        uint newSize = size - count + srcCount;
        GrowString(s, newSize, false, charSize);
        data = StringData(s, charSize) + off * charSize;
        for (int i = 0; i < insert.Length; i++)
        {
            *data++ = insert[i];
        }
        for (int i = 0; i < tail.Length; i++)
        {
            *data++ = tail[i];
        }
        SetStringSize(s, newSize, charSize);
    }

    /// <summary>
    /// Compares count characters at off with the first rightCount of right: negative, 0 or
    /// positive, the shorter one first when one is a prefix of the other.
    /// </summary>
    private static unsafe int CompareString(void* s, uint off, uint count, byte* right, uint rightCount, int charSize)
    {
        count = SubstringCount(s, off, count);
        byte* left = StringData(s, charSize) + off * charSize;
        uint n = count < rightCount ? count : rightCount;
        for (uint i = 0; i < n; i++)
        {
            uint l = charSize == 1 ? left[i] : ((char*)left)[i];
            uint r = charSize == 1 ? right[i] : ((char*)right)[i];
            if (l != r)
            {
                return l < r ? -1 : 1;
            }
        }
        return count < rightCount ? -1 : count == rightCount ? 0 : 1;
    }

    /// <summary>
    /// The first (or, backward, the last starting at or before off) place of the count characters
    /// at pattern, or NotFound.
    /// </summary>
    private static unsafe uint FindInString(void* s, byte* pattern, uint off, uint count, bool backward, int charSize)
    {
        uint size = StringSize(s);
        if (count > size)
        {
            return NotFound;
        }
        byte* data = StringData(s, charSize);
        uint last = size - count;
        if (backward)
        {
            off = off < last ? off : last;
        }
        else if (off > last)
        {
            return NotFound;
        }
        for (uint at = off; backward ? at != NotFound : at <= last; at = backward ? at - 1 : at + 1)
        {
            uint i = 0;
            while (i < count * charSize && data[at * charSize + i] == pattern[i])
            {
                i++;
            }
            if (i == count * charSize)
            {
                return at;
            }
        }
        return NotFound;
    }

    internal static unsafe bool GrowWideString(WideString* a, uint _Newsize, bool _Trim)
    {
        return GrowString(a, _Newsize, _Trim, 2);
    }

    internal static unsafe WideString* AssignWideBuffer(WideString* a, char* _Ptr, uint _Count)
    {
        ReplaceString(a, 0, NotFound, (byte*)_Ptr, _Count, false, 2);
        return a;
    }

    internal static unsafe WideString* AssignWideSubstring(WideString* a, WideString* _Right, uint _Roff, uint _Count)
    {
        uint count = SubstringCount(_Right, _Roff, _Count);
        return AssignWideBuffer(a, (char*)StringData(_Right, 2) + _Roff, count);
    }

    internal static unsafe WideString* AppendWideBuffer(WideString* a, char* _Ptr, uint _Count)
    {
        ReplaceString(a, StringSize(a), 0, (byte*)_Ptr, _Count, false, 2);
        return a;
    }

    internal static unsafe WideString* AppendWideRepeat(WideString* a, uint _Count, char _Ch)
    {
        ReplaceString(a, StringSize(a), 0, (byte*)&_Ch, _Count, true, 2);
        return a;
    }

    internal static unsafe WideString* EraseWide(WideString* a, uint _Off, uint _Count)
    {
        ReplaceString(a, _Off, _Count, null, 0, false, 2);
        return a;
    }

    internal static unsafe int CompareWideSubstring(WideString* a, uint _Off, uint _N0, char* _Ptr, uint _Count)
    {
        return CompareString(a, _Off, _N0, (byte*)_Ptr, _Count, 2);
    }

    internal static unsafe char* WideStringData(WideString* a)
    {
        return (char*)StringData(a, 2);
    }

    internal static unsafe uint FindWideBuffer(WideString* a, char* _Ptr, uint _Off, uint _Count)
    {
        return FindInString(a, (byte*)_Ptr, _Off, _Count, false, 2);
    }

    internal static unsafe NarrowString* AssignNarrowChars(NarrowString* a, sbyte* _Ptr, uint _Count)
    {
        ReplaceString(a, 0, NotFound, (byte*)_Ptr, _Count, false, 1);
        return a;
    }

    internal static unsafe NarrowString* AssignNarrowSubstring(NarrowString* a, NarrowString* _Right, uint _Roff, uint _Count)
    {
        uint count = SubstringCount(_Right, _Roff, _Count);
        return AssignNarrowChars(a, (sbyte*)StringData(_Right, 1) + _Roff, count);
    }

    internal static unsafe NarrowString* AppendNarrowBuffer(NarrowString* a, sbyte* _Ptr, uint _Count)
    {
        ReplaceString(a, StringSize(a), 0, (byte*)_Ptr, _Count, false, 1);
        return a;
    }

    /// <summary>
    /// Appends the substring of _Right at _Roff, at most _Count characters long.
    /// </summary>
    internal static unsafe NarrowString* AppendNarrowSubstring(NarrowString* a, NarrowString* _Right, uint _Roff, uint _Count)
    {
        uint count = SubstringCount(_Right, _Roff, _Count);
        return AppendNarrowBuffer(a, (sbyte*)StringData(_Right, 1) + _Roff, count);
    }

    internal static unsafe NarrowString* AppendNarrowRepeat(NarrowString* a, uint _Count, sbyte _Ch)
    {
        ReplaceString(a, StringSize(a), 0, (byte*)&_Ch, _Count, true, 1);
        return a;
    }

    internal static unsafe NarrowString* EraseNarrow(NarrowString* a, uint _Off, uint _Count)
    {
        ReplaceString(a, _Off, _Count, null, 0, false, 1);
        return a;
    }

    internal static unsafe int CompareNarrowSubstring(NarrowString* a, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        return CompareString(a, _Off, _N0, (byte*)_Ptr, _Count, 1);
    }

    internal static unsafe uint FindNarrowBuffer(NarrowString* a, sbyte* _Ptr, uint _Off, uint _Count)
    {
        return FindInString(a, (byte*)_Ptr, _Off, _Count, false, 1);
    }

    internal static unsafe uint FindLastNarrowBuffer(NarrowString* a, sbyte* _Ptr, uint _Off, uint _Count)
    {
        return FindInString(a, (byte*)_Ptr, _Off, _Count, true, 1);
    }
}
