/*
 * Low-level helpers that work on raw memory layouts through fixed offsets, with pointers read and
 * written as 4-byte ints. Conversion buffers use a caller-owned inline buffer and move to the heap
 * when text outgrows it; ConvertWideToNarrow builds on this to turn UTF-16 text into a code-page
 * string. Node helpers read links and payloads of doubly linked lists and of an ordered tree whose
 * head node holds the leftmost, root and rightmost links. Other helpers compare string keys, erase
 * subtrees and build node values, read lines from a C file stream or a memory range with rewind to
 * the line start, and initialise and feed an MD4 hashing context.
 */
using System;
using System.Runtime.InteropServices;
using ATL;
using std;

internal partial class Module1
{
    /// <summary>
    /// Points *ppBuff at a buffer of at least nLength two-byte characters, choosing by where the
    /// buffer is now and whether nLength fits nFixedBufferLength. Inline and fits: stays inline.
    /// Inline and too long: calloc. Heap and fits: the heap block is freed and the inline buffer is
    /// used. Heap and too long: grown with _recalloc. Example: with a 128-element inline buffer, a
    /// request for 200 moves to the heap, and a later request for 50 frees that block and returns
    /// to inline.
    /// </summary>
    internal unsafe static void ConvAllocMemory(char** ppBuff, int nLength, char* pszFixedBuffer, int nFixedBufferLength)
    {
        // A null buffer pointer, a negative length and a null fixed buffer each pass the same
        // HRESULT to AtlThrow.
        if (ppBuff == null)
        {
            AtlThrow(-2147024809);
        }
        if (nLength < 0)
        {
            AtlThrow(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            AtlThrow(-2147024809);
        }
        // A heap buffer is recognised only by its address differing from pszFixedBuffer, so
        // callers must start *ppBuff at the inline buffer, not at null or garbage.
        uint ptr = (uint)(*((int*)ppBuff));
        void* pVoid = (void*)ptr;
        if ((int)ptr == (int)pszFixedBuffer)
        {
            if (nLength <= nFixedBufferLength)
            {
                *((int*)ppBuff) = (int)pszFixedBuffer;
            }
            else
            {
                *((int*)ppBuff) = (int)calloc((uint)nLength, 2);
            }
        }
        else if (nLength <= nFixedBufferLength)
        {
            // Freeing before the switch leaves at most one owned heap block; the inline buffer
            // itself is never passed to free.
            free(pVoid);
            *((int*)ppBuff) = (int)pszFixedBuffer;
        }
        else
        {
            // _recalloc keeps the old contents and zeroes the added space; if it fails, AtlThrow
            // runs before *ppBuff is overwritten.
            char* pChar = (char*)_recalloc(pVoid, (uint)nLength, 2);
            if (pChar == null)
            {
                AtlThrow(-2147024882);
            }
            *((int*)ppBuff) = (int)pChar;
        }
        // This check is the only failure test for the calloc branch.
        if ((int)(*((int*)ppBuff)) == 0)
        {
            AtlThrow(-2147024882);
        }
    }

    /// <summary>
    /// Has no body, as do ReleasePlainNode and DestroyPlainNodeValue; calling them changes nothing.
    /// </summary>
    internal unsafe static void DestroyPlainNode(NodeAllocator3* _Alval, AttachmentPointerList._Node* _Pdest)
    {
    }

    /// <summary>
    /// Identity helper that returns its argument; every Forward* and Move* helper in this file does
    /// the same.
    /// </summary>
    internal unsafe static TAttachContentEx** ForwardAttachment(TAttachContentEx** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the single pointer-sized value at _Src into _Pdest, and skips the copy when the
    /// destination is null. The flag is set on each normal exit, so the finally block calls delete
    /// on the destination only if the copy throws.
    /// </summary>
    internal unsafe static void ConstructAttachment(AttachmentAllocator* _Alval, TAttachContentEx** _Pdest, TAttachContentEx** _Src)
    {
        TAttachContentEx** pdest = _Pdest;
        IntPtr ptr = (IntPtr)_Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
                return;
            }
            *((int*)_Pdest) = *((int*)_Src);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)pdest, ptr.ToPointer());
            }
        }
    }

    /// <summary>
    /// Returns a and ignores b. InitStringNodeAllocator, InitSetAllocator, InitTreeAllocator,
    /// InitTreeNodeAllocator, CopyTreeAllocator and InitComparerHolder likewise return their first
    /// argument unchanged.
    /// </summary>
    internal unsafe static NodeAllocator3* InitNodeAllocator(NodeAllocator3* a, AttachmentAllocator* b)
    {
        return a;
    }

    /// <summary>
    /// The node's WideString starts 8 bytes in, after the next and previous links read by
    /// GetNextNode and GetPrevNode. Its size is at offset 16 and its capacity at offset 20. A
    /// capacity of 8 or more means the text lives in a heap block whose pointer sits at offset 0,
    /// and that block is deleted. The string is then reset to the empty inline state: capacity 7,
    /// size 0, first character 0.
    /// </summary>
    internal unsafe static void DestroyStringNode(StringNodeAllocator* _Alval, WideStringList._Node* _Pdest)
    {
        WideString* text = (WideString*)((int)_Pdest + 8);
        if ((uint)(*(int*)((int)text + 20)) >= 8)
        {
            delete((void*)*((int*)text));
        }
        *(int*)((int)text + 20) = 7;
        *(int*)((int)text + 16) = 0;
        *((short*)text) = 0;
    }

    internal unsafe static WideString* ForwardWideString(WideString* _Val)
    {
        return _Val;
    }

    internal unsafe static StringNodeAllocator* InitStringNodeAllocator(StringNodeAllocator* a, SetRangeTraits* b)
    {
        return a;
    }

    internal unsafe static SetAllocator* InitSetAllocator(SetAllocator* a, ProxyTraits* b)
    {
        return a;
    }

    internal unsafe static void ConstructAttachmentRef(AttachmentAllocator* a, TAttachContentEx** _Ptr, TAttachContentEx** _Val)
    {
        TAttachContentEx** pptr = _Ptr;
        IntPtr ptr = (IntPtr)_Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
                return;
            }
            *((int*)_Ptr) = *((int*)_Val);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)pptr, ptr.ToPointer());
            }
        }
    }

    internal unsafe static void ReleasePlainNode(NodeAllocator3* a, AttachmentPointerList._Node* _Ptr)
    {
    }

    /// <summary>
    /// Same string teardown as DestroyStringNode.
    /// </summary>
    internal unsafe static void DestroyStringNodeValue(StringNodeAllocator* a, WideStringList._Node* _Ptr)
    {
        WideString* text = (WideString*)((int)_Ptr + 8);
        if ((uint)(*(int*)((int)text + 20)) >= 8)
        {
            delete((void*)*((int*)text));
        }
        *(int*)((int)text + 20) = 7;
        *(int*)((int)text + 16) = 0;
        *((short*)text) = 0;
    }

    /// <summary>
    /// A list node keeps its next link at offset 0 and its previous link at offset 4; the payload
    /// begins at offset 8.
    /// </summary>
    internal unsafe static AllocatorBase._Node** GetNextNode(AllocatorBase._Node* _Pnode)
    {
        return (AllocatorBase._Node**)(_Pnode);
    }

    internal unsafe static AllocatorBase._Node** GetPrevNode(AllocatorBase._Node* _Pnode)
    {
        return (AllocatorBase._Node**)((int)_Pnode + 4);
    }

    /// <summary>
    /// The holder's first word is read as the head node pointer.
    /// </summary>
    internal unsafe static AllocatorBase._Node* GetHeadNode(NodeHolder* a)
    {
        return (AllocatorBase._Node*)(*(int*)(a));
    }

    /// <summary>
    /// A fixed bound that does not depend on the argument; the NodeRef overload returns the same
    /// value.
    /// </summary>
    internal unsafe static uint GetMaxNodeCount(NodeSizeLimit* a)
    {
        return 8388607;
    }

    internal unsafe static uint GetMaxNodeCount(NodeRef* a)
    {
        return 8388607;
    }

    internal unsafe static TAttachContentEx** MoveAttachment(TAttachContentEx** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void ConstructAttachmentPointer(TAttachContentEx** _Ptr, TAttachContentEx** _Val)
    {
        TAttachContentEx** pptr = _Ptr;
        IntPtr ptr = (IntPtr)_Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
                return;
            }
            *((int*)_Ptr) = *((int*)_Val);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)pptr, ptr.ToPointer());
            }
        }
    }

    internal unsafe static void DestroyPlainNodeValue(AttachmentPointerList._Node* _Ptr)
    {
    }

    /// <summary>
    /// Same string teardown as DestroyStringNode.
    /// </summary>
    internal unsafe static void DestroyStringNodeItem(WideStringList._Node* _Ptr)
    {
        WideString* text = (WideString*)((int)_Ptr + 8);
        if ((uint)(*(int*)((int)text + 20)) >= 8)
        {
            delete((void*)*((int*)text));
        }
        *(int*)((int)text + 20) = 7;
        *(int*)((int)text + 16) = 0;
        *((short*)text) = 0;
    }

    /// <summary>
    /// Runs the DestroyStringNode teardown, and when bit 0 of b is set it also frees the node
    /// itself. The node pointer is returned whether or not it was freed.
    /// </summary>
    internal unsafe static void* DeleteStringNode(WideStringList._Node* a, uint b)
    {
        WideString* text = (WideString*)((int)a + 8);
        if ((uint)(*(int*)((int)text + 20)) >= 8)
        {
            delete((void*)*((int*)text));
        }
        *(int*)((int)text + 20) = 7;
        *(int*)((int)text + 16) = 0;
        *((short*)text) = 0;
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// Same string teardown as DestroyStringNode.
    /// </summary>
    internal unsafe static void DisposeStringNode(WideStringList._Node* a)
    {
        WideString* text = (WideString*)((int)a + 8);
        if ((uint)(*(int*)((int)text + 20)) >= 8)
        {
            delete((void*)*((int*)text));
        }
        *(int*)((int)text + 20) = 7;
        *(int*)((int)text + 16) = 0;
        *((short*)text) = 0;
    }

    /// <summary>
    /// The recipient payload follows the two link pointers, 8 bytes into the node.
    /// </summary>
    internal unsafe static TRecipientEx* GetRecipientValue(AllocatorBase._Node* _Pnode)
    {
        return (TRecipientEx*)((int)_Pnode + 8);
    }

    /// <summary>
    /// The count argument is ignored; the whole node block goes to delete in one call.
    /// </summary>
    internal unsafe static void DeallocateRecipientNode(AllocatorAdapter* a, AllocatorBase._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// _Count goes straight to AllocateRecipientNodeArray, with 0 as its second argument.
    /// </summary>
    internal unsafe static AllocatorBase._Node* AllocateRecipientNode(AllocatorAdapter* a, uint _Count)
    {
        return AllocateRecipientNodeArray(_Count, 0);
    }

    internal unsafe static TRecipientEx* ForwardRecipient(TRecipientEx* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Stores hr as the exception object's first word.
    /// </summary>
    internal unsafe static CAtlException* InitAtlException(CAtlException* a, int hr)
    {
        *((int*)a) = hr;
        return a;
    }

    /// <summary>
    /// Positive codes keep their low 16 bits and have 2147942400 ORed in; zero and values that are
    /// negative as an int pass through unchanged. Example: x = 2 gives 2147942402, which is
    /// negative once cast to int. x = 0 stays 0, so success maps to 0.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint num;
        num = ((int)x > 0 ? x & 65535 | 2147942400 : x);
        return (int)num;
    }

    /// <summary>
    /// Applies the HRESULT_FROM_WIN32 formula to GetLastError inline and throws the result; a last
    /// error of 0 reaches AtlThrow as 0.
    /// </summary>
    internal static void ThrowLastWin32()
    {
        uint last;
        uint last1 = GetLastError();
        last = ((int)last1 > 0 ? last1 & 65535 | 2147942400 : last1);
        AtlThrow((int)last);
    }

    /// <summary>
    /// Always code page 3; InitWideToNarrow passes the literal 3 instead of calling this.
    /// </summary>
    internal static uint GetConversionCodePage()
    {
        return 3;
    }

    /// <summary>
    /// Forwards to the wide-character Win32 function and returns its result unchanged; DeleteFile
    /// below does the same with DeleteFileW.
    /// </summary>
    internal unsafe static int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryW(lpPathName, lpSecurityAttributes);
    }

    internal unsafe static int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    /// <summary>
    /// Always returns false and never writes through vcfData.
    /// </summary>
    internal unsafe static bool GetVcfData(CVCardMaker* a, sbyte** vcfData)
    {
        return false;
    }

    /// <summary>
    /// The first word points at the conversion buffer, which starts at the 128-byte inline area 4
    /// bytes in, so short strings need no heap memory. ConvertWideToNarrow may move it to the heap,
    /// so FreeWideToNarrow must run afterwards.
    /// </summary>
    internal unsafe static WideToAnsiText* InitWideToNarrow(WideToAnsiText* a, char* psz)
    {
        *((int*)a) = (int)a + 4;
        ConvertWideToNarrow(a, psz, 3);
        return a;
    }

    /// <summary>
    /// Frees only when the first word no longer points at the inline area. A null stored for null
    /// input also differs from it and reaches free, which treats null as a no-op.
    /// </summary>
    internal unsafe static void FreeWideToNarrow(WideToAnsiText* a)
    {
        if ((int)(*((int*)a)) != (int)a + 4)
        {
            free((void*)(*((int*)a)));
        }
    }

    /// <summary>
    /// Returns the current buffer, which may be inline, on the heap, or null.
    /// </summary>
    internal unsafe static sbyte* GetNarrowText(WideToAnsiText* a)
    {
        return (sbyte*)(*((int*)a));
    }

    /// <summary>
    /// The first attempt sizes the output at 4 bytes per UTF-16 unit, terminator included: "abc"
    /// gives 4 units and 16 bytes, which fits inline. If the call fails with error 122, the method
    /// asks WideCharToMultiByte for the exact size by passing a null buffer and size 0, resizes and
    /// retries once. Any other failure, or a failed retry, ends in ThrowLastWin32.
    /// </summary>
    internal unsafe static void ConvertWideToNarrow(WideToAnsiText* a, char* psz, uint nConvertCodePage)
    {
        if (psz == null)
        {
            *((int*)a) = 0;
            return;
        }
        // Adding one to lstrlenW converts the terminator too, so the narrow result is
        // null-terminated.
        int pointer = lstrlenW(psz) + 1;
        int num = pointer * 4;
        ConvAllocMemory((sbyte**)a, num, (sbyte*)((int)a + 4), 128);
        if (WideCharToMultiByte(nConvertCodePage, 0, psz, pointer, (sbyte*)*((int*)a), num, null, null) == 0)
        {
            if (GetLastError() == 122)
            {
                num = WideCharToMultiByte(nConvertCodePage, 0, psz, pointer, null, 0, null, null);
                ConvAllocMemory((sbyte**)a, num, (sbyte*)((int)a + 4), 128);
                if (WideCharToMultiByte(nConvertCodePage, 0, psz, pointer, (sbyte*)*((int*)a), num, null, null) != 0)
                {
                    return;
                }
            }
            ThrowLastWin32();
        }
    }

    /// <summary>
    /// Frees pBuff only when it is not the inline buffer; nFixedBufferLength plays no part.
    /// </summary>
    internal unsafe static void ConvFreeMemory(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if ((int)pBuff != (int)pszFixedBuffer)
        {
            free((void*)pBuff);
        }
    }

    /// <summary>
    /// Byte version of the ConvAllocMemory above, with the same four cases and with calloc and
    /// _recalloc using 1-byte elements.
    /// </summary>
    internal unsafe static void ConvAllocMemory(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (ppBuff == null)
        {
            AtlThrow(-2147024809);
        }
        if (nLength < 0)
        {
            AtlThrow(-2147024809);
        }
        if (pszFixedBuffer == null)
        {
            AtlThrow(-2147024809);
        }
        uint* numPointer = (uint*)(*((int*)ppBuff));
        if (numPointer == pszFixedBuffer)
        {
            if (nLength <= nFixedBufferLength)
            {
                *((int*)ppBuff) = (int)pszFixedBuffer;
            }
            else
            {
                *((int*)ppBuff) = (int)calloc((uint)nLength, 1);
            }
        }
        else if (nLength <= nFixedBufferLength)
        {
            free((void*)((uint*)numPointer));
            *((int*)ppBuff) = (int)pszFixedBuffer;
        }
        else
        {
            void* pVoid = (void*)_recalloc((void*)((uint*)numPointer), (uint)nLength, 1);
            if (pVoid == null)
            {
                AtlThrow(-2147024882);
            }
            *((int*)ppBuff) = (int)pVoid;
        }
        if ((int)(*((int*)ppBuff)) == 0)
        {
            AtlThrow(-2147024882);
        }
    }

    /// <summary>
    /// Searches exactly _Count bytes for the byte *_Ch, so the text needs no terminator; memchr
    /// returns null when the byte is absent.
    /// </summary>
    internal unsafe static sbyte* FindChar(sbyte* _First, uint _Count, sbyte* _Ch)
    {
        return (sbyte*)memchr((void*)_First, *_Ch, _Count);
    }

    /// <summary>
    /// CFileInput keeps its FILE pointer in its second word, at offset 4.
    /// </summary>
    internal unsafe static int IsFileInputEnd(CVCardParser.CFileInput* a)
    {
        return feof((_iobuf*)*((int*)a + 1));
    }

    internal unsafe static int GetFilePosition(CVCardParser.CFileInput* a)
    {
        return ftell((_iobuf*)*((int*)a + 1));
    }

    /// <summary>
    /// Origin 0 is SEEK_SET, so fp is an absolute offset from the start of the file.
    /// </summary>
    internal unsafe static void SetFilePosition(CVCardParser.CFileInput* a, int fp)
    {
        fseek((_iobuf*)*((int*)a + 1), fp, 0);
    }

    /// <summary>
    /// CMemInput keeps the start of its data in word 1 and the read cursor in word 2; the position
    /// is the byte difference between them.
    /// </summary>
    internal unsafe static int GetMemPosition(CVCardParser.CMemInput* a)
    {
        return *((int*)a + 2) - *((int*)a + 1);
    }

    /// <summary>
    /// Inverse of GetMemPosition: sets the cursor to start plus pos.
    /// </summary>
    internal unsafe static void SetMemPosition(CVCardParser.CMemInput* a, int pos)
    {
        *((int*)a + 2) = *((int*)a + 1) + pos;
    }

    internal unsafe static void DestroyMapBase(std.MapBase* a)
    {
        DestroyStringMapTree((std.TreeMap2*)a);
    }

    internal unsafe static void DestroyStringMap(std.StringMap* a)
    {
        DestroyTreeValue((std.TreeValueBase*)a);
    }

    /// <summary>
    /// Strips trailing line breaks: while the last byte is a line feed, that byte is removed
    /// together with a carriage return just before it. Example: "ab\r\n\n" (size 5) first loses one
    /// line feed to become "ab\r\n", then loses both bytes to become "ab". A lone trailing carriage
    /// return is kept, and an empty string returns at once.
    /// </summary>
    internal unsafe static void TrimLineEnd(CVCardParser* a, std.NarrowString* str)
    {
        int num;
        // Size is the fifth word (offset 16) and capacity is the sixth (offset 20).
        uint num1 = (uint)(*((int*)str + 4));
        num = (int)num1;
        if (num >= 1)
        {
            uint num2;
            sbyte* sByte;
            int num3;
            sbyte* sByte1;
            uint _Myres;
            for (std.NarrowString* pointer = (std.NarrowString*)((int)str + 20); ; pointer = (std.NarrowString*)((int)str + 20))
            {
                _Myres = (uint)(*((int*)pointer));
                // A capacity below 16 means the bytes are stored inline at the start of the
                // string; otherwise the first word points to heap storage. The choice is made
                // again on each pass after EraseNarrow has changed the string.
                sByte1 = (16 > _Myres ? (sbyte*)str : (sbyte*)(*((int*)str)));
                if (sByte1[num - 1] != 10)
                {
                    return;
                }
                num3 = 1;
                if (num >= 2)
                {
                    sByte = (16 > _Myres ? (sbyte*)str : (sbyte*)(*((int*)str)));
                    if (sByte[num - 2] == 13)
                    {
                        num3 = 2;
                    }
                }
                // num2 is the new size; EraseNarrow with uint.MaxValue as its count cuts
                // everything from num2 onward.
                num2 = (uint)(num - num3);
                if (num2 <= num1)
                {
                    EraseNarrow(str, num2, uint.MaxValue);
                }
                else
                {
                    AppendNarrowRepeat(str, num2 - num1, (sbyte)0);
                }
                num1 = (uint)(*((int*)str + 4));
                num = (int)num1;
                if (num < 1)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns false when no file is open. The offset before fgets is saved in word 2 so
    /// RewindFileLine can seek back and reread the same line. fgets reads at most Size - 1 bytes,
    /// so a longer line arrives in several pieces.
    /// </summary>
    internal unsafe static bool ReadFileLine(CVCardParser.CFileInput* a, sbyte* Line, int Size)
    {
        uint num = (uint)(*((int*)a + 1));
        if (num == 0)
        {
            return false;
        }
        *((int*)a + 2) = ftell((_iobuf*)num);
        int num1 = (int)fgets(Line, Size, (_iobuf*)*((int*)a + 1));
        return num1 != 0;
    }

    internal unsafe static void RewindFileLine(CVCardParser.CFileInput* a)
    {
        fseek((_iobuf*)*((int*)a + 1), *((int*)a + 2), 0);
    }

    /// <summary>
    /// Moves the cursor back to the line start kept in word 3, at offset 12.
    /// </summary>
    internal unsafe static void RewindMemLine(CVCardParser.CMemInput* a)
    {
        *((int*)a + 2) = *((int*)a + 3);
    }

    /// <summary>
    /// Measures _Ptr up to its terminator, excluding it, then searches for those bytes from _Off.
    /// Example: "ab" scans to the zero after 'b' and gives length 2; an empty literal gives length
    /// 0.
    /// </summary>
    internal unsafe static uint FindLiteral(NarrowString* a, sbyte* _Ptr, uint _Off)
    {
        sbyte num;
        sbyte num1 = *_Ptr;
        sbyte* sByte = _Ptr;
        if (num1 != 0)
        {
            do
            {
                num = *(++sByte);
            }
            while (num != 0);
        }
        uint num2 = (uint)((int)sByte - (int)_Ptr);
        return FindNarrowBuffer(a, _Ptr, _Off, num2);
    }

    /// <summary>
    /// Same length scan as FindLiteral, but the search for the last match goes through
    /// FindLastNarrowBuffer.
    /// </summary>
    internal unsafe static uint FindLiteralLast(NarrowString* a, sbyte* _Ptr, uint _Off)
    {
        sbyte num;
        sbyte num1 = *_Ptr;
        sbyte* sByte = _Ptr;
        if (num1 != 0)
        {
            do
            {
                num = *(++sByte);
            }
            while (num != 0);
        }
        uint num2 = (uint)((int)sByte - (int)_Ptr);
        return FindLastNarrowBuffer(a, _Ptr, _Off, num2);
    }

    /// <summary>
    /// The map's second word is its head node; end() is an iterator that points at that head.
    /// </summary>
    internal unsafe static TreeIterator3* GetMapEnd(std.TreeMap2* a, TreeIterator3* b)
    {
        *((int*)b) = *((int*)a + 1);
        return b;
    }

    /// <summary>
    /// Iterators are single node pointers, so they compare by node address.
    /// </summary>
    internal unsafe static bool IteratorsDiffer(TreeIterator3* a, TreeIterator3* _Right)
    {
        return *((int*)a) != *((int*)_Right);
    }

    /// <summary>
    /// A node's value starts 12 bytes in, after its left, parent and right links.
    /// </summary>
    internal unsafe static TreeNodeValue* GetCursorValue(TreeNodeCursor* a)
    {
        return (TreeNodeValue*)(*((int*)a) + 12);
    }

    /// <summary>
    /// The target is first put in the empty inline state (capacity 15, size 0, terminator) before
    /// AppendNarrowSubstring runs.
    /// </summary>
    internal unsafe static NarrowString* InitNarrowSubstring(NarrowString* a, NarrowString* _Right, uint _Roff, uint _Count, std.IndexLimit* _Al)
    {
        *(int*)((int)a + 20) = 15;
        *(int*)((int)a + 16) = 0;
        *((sbyte*)a) = 0;
        AppendNarrowSubstring(a, _Right, _Roff, _Count);
        return a;
    }

    /// <summary>
    /// The node found by FindLowerBoundNode becomes the iterator's only word.
    /// </summary>
    internal unsafe static TreeIterator3* LowerBound(std.TreeMap2* a, TreeIterator3* b, NarrowString* _Keyval)
    {
        *((int*)b) = (int)FindLowerBoundNode(a, _Keyval);
        return b;
    }

    /// <summary>
    /// Recurses into right subtrees and walks left ones in the loop, so recursion depth follows the
    /// tree's height, not its node count. A nonzero byte at offset 69 marks the head sentinel,
    /// which ends both descents. Each node's value is passed to DestroyTreeValue before the node is deleted.
    /// </summary>
    internal unsafe static void EraseSubtree(std.TreeMap2* a, std.StringMapTree._Node* _Rootnode)
    {
        std.StringMapTree._Node* _Pnode = _Rootnode;
        if (*((sbyte*)((int)_Rootnode + 69)) == 0)
        {
            do
            {
                EraseSubtree(a, (std.StringMapTree._Node*)(*(int*)((int)_Pnode + 8)));
                // The left link is read here because the node is deleted three lines below, after
                // which its memory is gone.
                _Pnode = (std.StringMapTree._Node*)(*((int*)_Pnode));
                TreeNodeValue* ok = (TreeNodeValue*)((int)_Rootnode + 12);
                DestroyTreeValue((std.TreeValueBase*)ok);
                delete((void*)_Rootnode);
                _Rootnode = _Pnode;
            }
            while (*((sbyte*)((int)_Pnode + 69)) == 0);
        }
    }

    /// <summary>
    /// The head node's links double as bookkeeping: its left holds the leftmost node, its parent
    /// the root and its right the rightmost. This accessor and the two after it return the
    /// addresses of those three links.
    /// </summary>
    internal unsafe static std.StringMapTree._Node** GetTreeLeftmost(std.TreeMap2* a)
    {
        return (std.StringMapTree._Node**)(*((int*)a + 1));
    }

    internal unsafe static std.StringMapTree._Node** GetTreeRightmost(std.TreeMap2* a)
    {
        return (std.StringMapTree._Node**)(*((int*)a + 1) + 8);
    }

    internal unsafe static std.StringMapTree._Node** GetTreeRoot(std.TreeMap2* a)
    {
        return (std.StringMapTree._Node**)(*((int*)a + 1) + 4);
    }

    /// <summary>
    /// Deletes the head node held in the second word.
    /// </summary>
    internal unsafe static void FreeHeadNode(TreeHeaderAllocator* a)
    {
        delete((void*)*((int*)a + 1));
    }

    /// <summary>
    /// The key is the first field of the value at offset 12; GetValueKey also relies on the key
    /// starting the value.
    /// </summary>
    internal unsafe static NarrowString* GetTreeNodeKey(std.StringMapTree._Node* _Pnode)
    {
        return (NarrowString*)((int)_Pnode + 12);
    }

    internal unsafe static TreeAllocator2* InitTreeAllocator(TreeAllocator2* a)
    {
        return a;
    }

    /// <summary>
    /// Strict less-than: CompareNarrowSubstring compares all of _Left with _Right's data and size,
    /// and the result is tested for below zero. _Right's data is its heap pointer when its capacity
    /// at offset 20 is 16 or more, and its inline bytes otherwise. Equal keys give false in both
    /// directions.
    /// </summary>
    internal unsafe static bool CompareKeys(KeyComparer* a, NarrowString* _Left, NarrowString* _Right)
    {
        sbyte* _Ptr;
        uint num = (uint)(*((int*)_Right + 4));
        _Ptr = (16 <= (uint)(*((int*)_Right + 5)) ? (sbyte*)(*((int*)_Right)) : (sbyte*)_Right);
        return CompareNarrowSubstring(_Left, 0, (uint)(*((int*)_Left + 4)), _Ptr, num) < 0;
    }

    internal unsafe static TreeIterator3* InitTreeIterator(TreeIterator3* a, std.StringMapTree._Node* _Pnode, TreeHeaderAllocator* _Plist)
    {
        *((int*)a) = (int)_Pnode;
        return a;
    }

    internal unsafe static bool IteratorsEqual(TreeIterator3* a, TreeIterator3* _Right)
    {
        return *((int*)a) == *((int*)_Right);
    }

    internal unsafe static TreeNodeValue* GetCursorValueRef(TreeNodeCursor* a)
    {
        return (TreeNodeValue*)(*((int*)a) + 12);
    }

    internal unsafe static std.StringMapTree._Node* GetCursorNode(TreeNodeCursor* a)
    {
        return (std.StringMapTree._Node*)(*((int*)a));
    }

    internal unsafe static ConstTreeIterator* GetMapEnd(std.TreeMap2* a, ConstTreeIterator* b)
    {
        *((int*)b) = *((int*)a + 1);
        return b;
    }

    /// <summary>
    /// A nonzero byte at offset 69 marks a sentinel; GetTreeNodeColor exposes the byte at 68 just
    /// before it.
    /// </summary>
    internal unsafe static sbyte* GetTreeIsNil(std.StringMapTree._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 69);
    }

    /// <summary>
    /// Node links: left at offset 0, parent at 4, right at 8.
    /// </summary>
    internal unsafe static std.StringMapTree._Node** GetTreeLeft(std.StringMapTree._Node* _Pnode)
    {
        return (std.StringMapTree._Node**)(_Pnode);
    }

    internal unsafe static std.StringMapTree._Node** GetTreeParent(std.StringMapTree._Node* _Pnode)
    {
        return (std.StringMapTree._Node**)((int)_Pnode + 4);
    }

    internal unsafe static std.StringMapTree._Node** GetTreeRight(std.StringMapTree._Node* _Pnode)
    {
        return (std.StringMapTree._Node**)((int)_Pnode + 8);
    }

    internal unsafe static TreeNodeValue* GetTreeNodeValue(std.StringMapTree._Node* _Pnode)
    {
        return (TreeNodeValue*)((int)_Pnode + 12);
    }

    internal unsafe static TreeAllocator2* CopyTreeAllocator(TreeAllocator2* a, TreeAllocator2* b)
    {
        return a;
    }

    /// <summary>
    /// The count is ignored, and the node goes to delete in one call.
    /// </summary>
    internal unsafe static void DeallocateTreeNode(TreeNodeAllocator* a, std.StringMapTree._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static TreeNodeCursor* InitTreeCursor(TreeNodeCursor* a, std.StringMapTree._Node* _Pnode, TreeHeaderAllocator* _Plist)
    {
        *((int*)a) = (int)_Pnode;
        return a;
    }

    internal unsafe static sbyte* GetTreeNodeColor(std.StringMapTree._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 68);
    }

    /// <summary>
    /// Copies the comparer into a local and returns a; nothing is written into the tree.
    /// </summary>
    internal unsafe static std.StringMapTree* InitTreeBase(std.StringMapTree* a, KeyComparer* _Parg, TreeAllocator2* _Al)
    {
        KeyComparer comparer = *_Parg;
        return a;
    }

    /// <summary>
    /// Forwards _Count, with 0 as the second argument, to AllocateStringMapNodeArray.
    /// </summary>
    internal unsafe static std.StringMapTree._Node* AllocateTreeNode(TreeNodeAllocator* a, uint _Count)
    {
        return AllocateStringMapNodeArray(_Count, 0);
    }

    internal unsafe static std.ConstTreeIterator* InitConstIterator(std.ConstTreeIterator* a, std.StringMapTree._Node* _Pnode, TreeHeaderAllocator* _Plist)
    {
        *((int*)a) = (int)_Pnode;
        return a;
    }

    internal unsafe static ComparerHolder* InitComparerHolder(ComparerHolder* a, KeyComparer _Parg)
    {
        return a;
    }

    /// <summary>
    /// All iterator types share the one-pointer layout, so they are cast to TreeNodeCursor for
    /// stepping.
    /// </summary>
    internal unsafe static TreeIterator3* IncrementIterator(TreeIterator3* a)
    {
        IncrementTreeCursor((TreeNodeCursor*)a);
        return a;
    }

    /// <summary>
    /// The key and value are built by MoveNarrowPair from the two references.
    /// </summary>
    internal unsafe static StringMap* InitStringMap(StringMap* a, MapKeyRef* _Val1, MapValueRef* _Val2)
    {
        MoveNarrowPair((std.StringMapBase*)a, _Val1, _Val2);
        return a;
    }

    /// <summary>
    /// BuyStringMapNode builds a node from _Val, and InsertStringMapNode links it in and writes its
    /// result into b.
    /// </summary>
    internal unsafe static StringMapCopy* InsertStringMap(std.TreeMap2* a, StringMapCopy* b, StringMap* _Val)
    {
        InsertStringMapNode(a, b, BuyStringMapNode((TreeHeaderAllocator*)a, _Val), false);
        return b;
    }

    /// <summary>
    /// Both strings are handed to ConstructNarrowPair to build the pair.
    /// </summary>
    internal unsafe static StringMap* InitStringMap(StringMap* a, NarrowString* _Val1, NarrowString* _Val2)
    {
        ConstructNarrowPair((std.StringMapBase*)a, _Val1, _Val2);
        return a;
    }

    internal unsafe static TreeNodeValue* ForwardNodeValue(TreeNodeValue* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Tears down the value in place with DestroyTreeValue without freeing its memory;
    /// ReleaseNodeValue, DestroyNodeValueItem and DisposeNodeValue do the same.
    /// </summary>
    internal unsafe static void DestroyNodeValue(TreeAllocator2* _Alval, TreeNodeValue* _Pdest)
    {
        DestroyTreeValue((std.TreeValueBase*)_Pdest);
    }

    internal unsafe static NarrowString* GetValueKey(TreeNodeValue* _Val)
    {
        return (NarrowString*)_Val;
    }

    /// <summary>
    /// Same strict less-than test as CompareKeys, without the comparer argument.
    /// </summary>
    internal unsafe static bool IsKeyLess(NarrowString* _Left, NarrowString* _Right)
    {
        sbyte* _Ptr;
        uint num = (uint)(*((int*)_Right + 4));
        _Ptr = (16 <= (uint)(*((int*)_Right + 5)) ? (sbyte*)(*((int*)_Right)) : (sbyte*)_Right);
        return CompareNarrowSubstring(_Left, 0, (uint)(*((int*)_Left + 4)), _Ptr, num) < 0;
    }

    internal unsafe static TreeNodeAllocator* InitTreeNodeAllocator(TreeNodeAllocator* a, TreeAllocator2* b)
    {
        return a;
    }

    internal unsafe static void ReleaseNodeValue(TreeAllocator2* a, TreeNodeValue* _Ptr)
    {
        DestroyTreeValue((std.TreeValueBase*)_Ptr);
    }

    internal unsafe static ConstTreeIterator* DecrementIterator(ConstTreeIterator* a)
    {
        DecrementTreeCursor((TreeNodeCursor*)a);
        return a;
    }

    /// <summary>
    /// A fixed bound that does not depend on the map; the TreeAllocator2 overload returns the same
    /// value.
    /// </summary>
    internal unsafe static uint GetMaxTreeSize(std.TreeMap2* a)
    {
        return 76695844;
    }

    internal unsafe static TreeIterator3* DecrementIterator(TreeIterator3* a)
    {
        DecrementTreeCursor((TreeNodeCursor*)a);
        return a;
    }

    internal unsafe static uint GetMaxTreeSize(TreeAllocator2* a)
    {
        return 76695844;
    }

    internal unsafe static MapKeyRef* ForwardMapKey(MapKeyRef* _Arg)
    {
        return _Arg;
    }

    internal unsafe static MapValueRef* ForwardMapValue(MapValueRef* _Arg)
    {
        return _Arg;
    }

    internal unsafe static StringMap* ForwardStringMap(StringMap* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NarrowString* ForwardNarrowString(NarrowString* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void DestroyNodeValueItem(TreeNodeValue* _Ptr)
    {
        DestroyTreeValue((std.TreeValueBase*)_Ptr);
    }

    internal unsafe static ConstTreeIterator* ForwardConstIterator(ConstTreeIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Bit 0 of b also frees the value's memory after DestroyTreeValue. The pointer is returned in both cases.
    /// </summary>
    internal unsafe static void* DeleteNodeValue(TreeNodeValue* a, uint b)
    {
        DestroyTreeValue((std.TreeValueBase*)a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    internal unsafe static void DisposeNodeValue(TreeNodeValue* a)
    {
        DestroyTreeValue((std.TreeValueBase*)a);
    }

    /// <summary>
    /// Same rule as ConstructAttachment: the destination is released in finally only when CopyNarrowPair does
    /// not complete.
    /// </summary>
    internal unsafe static void ConstructNodeValue(TreeAllocator2* _Alval, TreeNodeValue* _Pdest, StringMap* _Src)
    {
        TreeNodeValue* ok = _Pdest;
        IntPtr ptr = (IntPtr)_Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
                return;
            }
            CopyNarrowPair(_Pdest, _Src);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ok, ptr.ToPointer());
            }
        }
    }

    internal unsafe static ConstTreeIterator* MoveConstIterator(ConstTreeIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same construct-or-release pattern as ConstructNodeValue, with CopyNarrowPair filling _Ptr.
    /// </summary>
    internal unsafe static void ConstructNodeValueRef(TreeAllocator2* a, TreeNodeValue* _Ptr, StringMap* _Val)
    {
        TreeNodeValue* ok = _Ptr;
        IntPtr ptr = (IntPtr)_Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
                return;
            }
            CopyNarrowPair(_Ptr, _Val);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ok, ptr.ToPointer());
            }
        }
    }

    /// <summary>
    /// Only the two pointers are stored, so both strings must stay alive while the lexer is in use.
    /// </summary>
    internal unsafe static CMiniLex* InitMiniLex(CMiniLex* a, char* String, char* Delimeter)
    {
        *((int*)a) = (int)String;
        *((int*)a + 1) = (int)Delimeter;
        return a;
    }

    /// <summary>
    /// Forwards to FindUtf16Char.
    /// </summary>
    internal unsafe static char* wcschr(char* _Str, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        return FindUtf16Char(_Str, _Ch);
    }

    /// <summary>
    /// Byte-string version of the InitMiniLex above; it stores the same two pointers.
    /// </summary>
    internal unsafe static CMiniLex* InitMiniLex(CMiniLex* a, sbyte* String, sbyte* Delimeter)
    {
        *((int*)a) = (int)String;
        *((int*)a + 1) = (int)Delimeter;
        return a;
    }

    internal unsafe static sbyte* strchr(sbyte* _Str, int _Ch)
    {
        return FindCharNative(_Str, _Ch);
    }

    /// <summary>
    /// Appends len bytes to an MD4 context. Words 4 and 5 hold the message length in bits as low
    /// and high halves, 16 words from offset 24 hold a 64-byte block packed little-endian, and word
    /// 22 counts the bytes already buffered. Buffered bytes are topped up first, whole 64-byte
    /// blocks are then hashed straight from the input, and the rest is packed into the block for
    /// the next call. Always returns 1; len 0 changes nothing.
    /// </summary>
    internal unsafe static int MD4_Update(MD4_CTX* c, void* data_, uint len)
    {
        byte* pointer = (byte*)data_;
        if (len == 0)
        {
            return 1;
        }
        uint low = (uint)(*((int*)c + 4));
        // The bit count grows by len * 8 modulo 2^32; a result below the old low word means it
        // wrapped, so the high word gets a carry. len >> 29 adds the bits of len * 8 that do not
        // fit in 32 bits. Example: len = 2^29 makes len * 8 equal 0 in 32 bits and adds 1 to the
        // high word.
        uint num = len * 8 + low;
        if (num < low)
        {
            *((int*)c + 5) = *((int*)c + 5) + 1;
        }
        *((int*)c + 5) = *((int*)c + 5) + (int)(len >> 29);
        *((int*)c + 4) = (int)num;
        uint* block = (uint*)((int)c + 24);
        int used = *((int*)c + 22);
        if (used != 0)
        {
            // used splits into a word index and a byte offset within that word: used = 6 gives
            // word 1, byte 2.
            int index = used >> 2;
            int shift = used & 3;
            uint total = len + (uint)used;
            // There is enough input to finish the block: the partly filled word is completed, the
            // remaining words are filled, and one block is hashed.
            if (total >= 64)
            {
                uint word = (shift == 0 ? 0 : block[index]);
                for (int k = shift; k < 4; k++)
                {
                    word = word | (uint)(*pointer) << (8 * k);
                    pointer = pointer + 1;
                }
                block[index] = word;
                for (index = index + 1; index < 16; index = index + 1)
                {
                    block[index] = (uint)pointer[0] | (uint)pointer[1] << 8 | (uint)pointer[2] << 16 | (uint)pointer[3] << 24;
                    pointer = pointer + 4;
                }
                md4_block_host_order(c, (void*)block, 1);
                // Bytes left after the block are used + len - 64. Example: used 60 and len 10 take
                // 4 bytes and leave 6.
                len = (uint)(*((int*)c + 22)) + len - 64;
                *((int*)c + 22) = 0;
            }
            else
            {
                *((int*)c + 22) = (int)total;
                // The new bytes end inside the current word, so they are ORed in at byte positions
                // shift + k.
                if ((uint)(shift + (int)len) < 4)
                {
                    uint word = (shift == 0 ? 0 : block[index]);
                    for (int k = 0; k < (int)len; k++)
                    {
                        word = word | (uint)pointer[k] << (8 * (shift + k));
                    }
                    block[index] = word;
                }
                else
                {
                    // Example: used 2 and len 7 give total 9. Word 0 gets bytes 2 and 3, word 1
                    // gets four bytes, and the tail of 1 puts the last byte in word 2.
                    int fullWords = (int)total >> 2;
                    int tail = (int)total & 3;
                    uint word = (shift == 0 ? 0 : block[index]);
                    for (int k = shift; k < 4; k++)
                    {
                        word = word | (uint)(*pointer) << (8 * k);
                        pointer = pointer + 1;
                    }
                    block[index] = word;
                    for (index = index + 1; index < fullWords; index = index + 1)
                    {
                        block[index] = (uint)pointer[0] | (uint)pointer[1] << 8 | (uint)pointer[2] << 16 | (uint)pointer[3] << 24;
                        pointer = pointer + 4;
                    }
                    if (tail != 0)
                    {
                        word = 0;
                        for (int k = 0; k < tail; k++)
                        {
                            word = word | (uint)pointer[k] << (8 * k);
                        }
                        block[index] = word;
                    }
                }
                return 1;
            }
        }
        // len >> 6 counts the whole 64-byte blocks, which are hashed directly from the input
        // without copying.
        int blocks = (int)(len >> 6);
        if (blocks > 0)
        {
            md4_block_host_order(c, (void*)pointer, blocks);
            blocks = blocks * 64;
            pointer = pointer + blocks;
            len = len - (uint)blocks;
        }
        if (len != 0)
        {
            // The remainder, below 64 bytes, is packed starting at word 0, and its length is saved
            // for the next call.
            uint* target = block;
            *((int*)c + 22) = (int)len;
            int count = (int)(len >> 2);
            int tail = (int)(len & 3);
            while (count != 0)
            {
                *target = (uint)pointer[0] | (uint)pointer[1] << 8 | (uint)pointer[2] << 16 | (uint)pointer[3] << 24;
                pointer = pointer + 4;
                count = count - 1;
                target = target + 1;
            }
            uint word = 0;
            for (int k = 0; k < tail; k++)
            {
                word = word | (uint)pointer[k] << (8 * k);
            }
            *target = word;
        }
        return 1;
    }

    /// <summary>
    /// Hashes one 64-byte block without touching the length or buffer fields.
    /// </summary>
    internal unsafe static void MD4_Transform(MD4_CTX* c, byte* data)
    {
        md4_block_host_order(c, (void*)data, 1);
    }

    /// <summary>
    /// The four chaining words get the standard MD4 initial values; the bit count and the
    /// buffered-byte count start at 0.
    /// </summary>
    internal unsafe static int MD4_Init(MD4_CTX* c)
    {
        *((int*)c) = 1732584193;
        *((int*)c + 1) = -271733879;
        *((int*)c + 2) = -1732584194;
        *((int*)c + 3) = 271733878;
        *((int*)c + 4) = 0;
        *((int*)c + 5) = 0;
        *((int*)c + 22) = 0;
        return 1;
    }
}
