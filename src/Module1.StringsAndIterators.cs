/*
 * Low-level helpers that read and write the raw memory layouts of wide and narrow strings,
 * iterators, tree, list and hash nodes, and conversion buffers, all through fixed offsets. Strings
 * keep their size at offset 16 and their capacity at offset 20. When the capacity is below 8
 * (wide) or 16 (narrow), the characters live inside the struct itself; otherwise offset 0 holds a
 * pointer to them, and the search helpers pick the data pointer this way before scanning.
 * Iterators are single 32-bit words holding a node or character address, so constructing,
 * comparing and advancing them are plain stores, compares and adds. AssignFromNarrow and
 * AssignFromWide point their buffer at an inline area at offset 4 and switch to malloc for large
 * input; the matching release functions free only in that case.
 */
using std;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Returns the address of character _Off. The index is doubled into a byte offset and added to
    /// the data base, which is the struct itself when the capacity is below 8 and the stored
    /// pointer otherwise; for example _Off 3 gives base + 6 bytes. No bounds check is made.
    /// </summary>
    internal static unsafe char* WideCharAt(WideString* a, uint _Off) => (char*)((int)(_Off << 1) + (nint)((8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a))));

    internal static unsafe char* WideCharAtOffset(WideString* a, uint _Off) => (char*)((int)(_Off << 1) + (nint)((8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a))));

    /// <summary>
    /// Shrinking, or keeping the same size, goes through EraseWide from _Newsize with count
    /// uint.MaxValue. Growing appends zero characters; for example, size 5 and _Newsize 8 appends 3
    /// of them.
    /// </summary>
    internal static unsafe void ResizeWide(WideString* a, uint _Newsize) {
        var num = (uint)(*(int*)((nint)a + 16));
        if (_Newsize <= num) {
            EraseWide(a, _Newsize, uint.MaxValue);
        } else {
            AppendWideRepeat(a, _Newsize - num, '\0');
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWideEmpty(WideString* a) => 0 == *(int*)((nint)a + 16);

    /// <summary>
    /// Counts the characters up to the terminator by walking 2 bytes at a time, then halving the
    /// byte distance; "ab" gives 4 bytes, so a count of 2. The search itself is left to
    /// FindWideBuffer.
    /// </summary>
    internal static unsafe uint FindWideCString(WideString* a, char* _Ptr, uint _Off) {
        char* ptr = _Ptr;
        if (0 != *(short*)_Ptr) {
            do {
                ptr = (char*)((nint)ptr + 2);
            } while (0 != *(short*)ptr);
        }

        return FindWideBuffer(a, _Ptr, _Off, (uint)(int)((nint)ptr - (nint)_Ptr >> 1));
    }

    /// <summary>
    /// Measures the zero-terminated set the same way, then lets FindFirstCharOfCount find the first
    /// character at or after _Off that appears in the set.
    /// </summary>
    internal static unsafe uint FindFirstCharOf(WideString* a, char* _Ptr, uint _Off) {
        char* ptr = _Ptr;
        if (0 != *(short*)_Ptr) {
            do {
                ptr = (char*)((nint)ptr + 2);
            } while (0 != *(short*)ptr);
        }

        return FindFirstCharOfCount(a, _Ptr, _Off, (uint)(int)((nint)ptr - (nint)_Ptr >> 1));
    }

    /// <summary>
    /// Uses _Right's characters as the set and its size (offset 16) as the count, taking the data
    /// from inline storage or the pointer as the capacity at offset 20 decides.
    /// </summary>
    internal static unsafe uint FindFirstNotOfWide(WideString* a, WideString* _Right, uint _Off) => 
        FindFirstNotOfCount(a, (8 > *(int*)((nint)_Right + 20)) ? ((char*)_Right) : ((char*)(*(int*)_Right)), _Off, (uint)(*(int*)((nint)_Right + 16)));

    /// <summary>
    /// Passes _Right's characters as the set to FindLastCharOfCount, which scans backward from
    /// _Off.
    /// </summary>
    internal static unsafe uint FindLastWideString(WideString* a, WideString* _Right, uint _Off) =>
        FindLastCharOfCount(a, (8 > *(int*)((nint)_Right + 20)) ? ((char*)_Right) : ((char*)(*(int*)_Right)), _Off, (uint)(*(int*)((nint)_Right + 16)));

    internal static unsafe uint FindLastCString(WideString* a, char* _Ptr, uint _Off) {
        char* ptr = _Ptr;
        if (0 != *(short*)_Ptr) {
            do {
                ptr = (char*)((nint)ptr + 2);
            } while (0 != *(short*)ptr);
        }

        return FindLastCharOfCount(a, _Ptr, _Off, (uint)(int)((nint)ptr - (nint)_Ptr >> 1));
    }

    /// <summary>
    /// Only the first 32-bit word is copied into _P; the result points to the caller's storage.
    /// </summary>
    internal static unsafe IteratorHolder2* CopyAllocatorToHolder(Allocator* a, IteratorHolder2* _P) {
        *(int*)_P = *(int*)a;
        return _P;
    }

    internal static unsafe PointerIterator* CopyAllocatorToIterator(Allocator* a, PointerIterator* _P) {
        *(int*)_P = *(int*)a;
        return _P;
    }

    internal static unsafe PointerIterator* ClearIterator(PointerIterator* _P) {
        *(int*)_P = 0;
        return _P;
    }

    /// <summary>
    /// Reads the node address held by the iterator and returns the slot 8 bytes into that node.
    /// </summary>
    internal static unsafe CMimeFieldAttrEx** IteratorNodeSlot(PointerIterator* a) => (CMimeFieldAttrEx**)(*(int*)a + 8);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(PointerIterator* a, PointerIterator* _Right) => *(int*)a != *(int*)_Right;

    internal static unsafe NodeIterator* CopyAllocatorToNodeIterator(AllocatorWrapper* a, NodeIterator* _P) {
        *(int*)_P = *(int*)a;
        return _P;
    }

    internal static unsafe ListIterator2* CopyAllocatorToListIterator(AllocatorWrapper* a, ListIterator2* _P) {
        *(int*)_P = *(int*)a;
        return _P;
    }

    internal static unsafe CMimeFieldEx** ListIteratorSlot(ListIterator2* a) => (CMimeFieldEx**)(*(int*)a + 8);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorNotEquals(ListIterator2* a, ListIterator2* _Right) => *(int*)a != *(int*)_Right;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(VectorBase* a) => 0 == *(int*)((nint)a + 16);

    /// <summary>
    /// VectorBegin, VectorPushBack and VectorClear reinterpret the VectorBase as a VectorCore and
    /// forward to the Deque routines.
    /// </summary>
    internal static unsafe WideString* VectorBegin(VectorBase* a) => DequeFront((VectorCore*)a);

    internal static unsafe void VectorPushBack(VectorBase* a, WideString* _Val) => DequePushBack((VectorCore*)a, _Val);

    internal static unsafe void VectorClear(VectorBase* a) => DequeClear((VectorCore*)a);

    /// <summary>
    /// Starts by pointing the buffer at its own inline storage at offset 4. A null psz leaves a
    /// null pointer instead. Otherwise the length includes the terminator, so "abc" converts 4
    /// units. Inputs over 4096 units get a malloc'd area of twice that many bytes. Conversion uses
    /// code page 0 (the system ANSI code page for MultiByteToWideChar).
    /// </summary>
    internal static unsafe WideConvertBuffer* AssignFromNarrow(WideConvertBuffer* a, sbyte* psz) {
        *(int*)a = (int)((nint)a + 4);

        if (psz == null)
            *(int*)a = 0;
        else {
            int length = lstrlenA(psz) + 1;
            if (length > 4096)
                *(int*)a = (int)malloc((uint)(length << 1));

            MultiByteToWideChar(0, 0, psz, length, (char*)*(int*)a, length);
        }

        return a;
    }

    /// <summary>
    /// Frees only when the pointer differs from the inline area. The null pointer left for a null
    /// input also passes this test, and free on null does nothing.
    /// </summary>
    internal static unsafe void ReleaseWideBuffer(WideConvertBuffer* a) {
        var buffer = (uint)(*(int*)a);
        if ((int)buffer != (nint)a + 4) free((void*)buffer);
    }

    internal static unsafe char* WideBufferData(WideConvertBuffer* a) => (char*)*(int*)a;

    internal static unsafe char* CursorPointer(WideCharPtrOut* a) => (char*)*(int*)a;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CursorEquals(WideCharPtrOut* a, WideCharPtrOut* _Right) => *(int*)a == *(int*)_Right;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CursorNotEquals(WideCharPtrOut* a, WideCharPtrOut* _Right) => *(int*)a != *(int*)_Right;

    internal static unsafe NodeHeader* ContainerHeadNode(ContainerHead* a) => (NodeHeader*)(*(int*)a + 12);

    internal static unsafe NodeHeader* ContainerHeadNodeB(ContainerHeadB* a) => (NodeHeader*)(*(int*)a + 12);

    /// <summary>
    /// Same scheme as AssignFromNarrow, but sized in bytes. The output gets two bytes per input
    /// character including the terminator, so 3000 characters give 3001 * 2 = 6002 bytes, which is
    /// over 4096 and therefore uses malloc.
    /// </summary>
    internal static unsafe NarrowConvertBuffer* AssignFromWide(NarrowConvertBuffer* a, char* psz) {
        *(int*)a = (int)((nint)a + 4);
        if (psz == null)
            *(int*)a = 0;
        else {
            int length = lstrlenW(psz) + 1;
            var byteCount = length << 1;
            if (byteCount > 4096)
                *(int*)a = (int)malloc((uint)byteCount);

            WideCharToMultiByte(0, 0, psz, length, (sbyte*)*(int*)a, byteCount, null, null);
        }

        return a;
    }

    internal static unsafe void ReleaseNarrowBuffer(NarrowConvertBuffer* a) {
        var buffer = (uint)(*(int*)a);
        if ((int)buffer != (nint)a + 4) free((void*)buffer);
    }

    internal static unsafe sbyte* NarrowBufferData(NarrowConvertBuffer* a) => (sbyte*)*(int*)a;

    internal static unsafe char* WideIteratorPointer(WideCharPtr* a) => (char*)*(int*)a;

    internal static unsafe sbyte* NarrowCursorPointer(NarrowCharPtr* a) => (sbyte*)*(int*)a;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NarrowCursorEquals(NarrowCharPtr* a, NarrowCharPtr* _Right) => *(int*)a != *(int*)_Right;
    
    /// <summary>
    /// Moves _Right into a, leaving _Right empty; self-assignment does nothing. a's heap block
    /// (capacity 16 or more) is deleted first, and a is reset to the empty inline state: capacity
    /// 15, size 0, zero first byte.
    /// </summary>
    internal static unsafe NarrowString* MoveAssignNarrow(NarrowString* a, NarrowString* _Right) {
        if (a != _Right) {
            if (16 <= *(int*)((nint)a + 20))
                delete((void*)*(int*)a);
            *(int*)((nint)a + 20) = 15;
            *(int*)((nint)a + 16) = 0;
            *(sbyte*)a = 0;
            // Inline source text is copied byte by byte, size + 1 bytes to include the terminator.
            // A heap source just hands its pointer over and has it cleared, so the block ends up
            // with one owner.
            if ((uint)(*(int*)((nint)_Right + 20)) < 16)
                memmove((void*)a, (void*)_Right, (uint)(*(int*)((nint)_Right + 16) + 1));
            else {
                *(int*)a = *(int*)_Right;
                *(int*)_Right = 0;
            }

            *(int*)((nint)a + 16) = *(int*)((nint)_Right + 16);
            *(int*)((nint)a + 20) = *(int*)((nint)_Right + 20);
            *(int*)((nint)_Right + 20) = 15;
            *(int*)((nint)_Right + 16) = 0;
            *(sbyte*)_Right = 0;
        }

        return a;
    }

    /// <summary>
    /// Offset 0 with count uint.MaxValue passes the whole of _Right to the substring routine.
    /// </summary>
    internal static unsafe NarrowString* AssignNarrow(NarrowString* a, NarrowString* _Right) => AssignNarrowSubstring(a, _Right, 0, uint.MaxValue);

    internal static unsafe NarrowString* AppendNarrow(NarrowString* a, NarrowString* _Right) => AppendNarrowSubstring(a, _Right, 0, uint.MaxValue);

    /// <summary>
    /// Same shrink-or-grow choice as ResizeWide, but growth appends copies of _Ch.
    /// </summary>
    internal static unsafe void ResizeNarrow(NarrowString* a, uint _Newsize, sbyte _Ch) {
        var num = (uint)(*(int*)((nint)a + 16));
        if (_Newsize <= num) {
            EraseNarrow(a, _Newsize, uint.MaxValue);
        } else {
            AppendNarrowRepeat(a, _Newsize - num, _Ch);
        }
    }

    /// <summary>
    /// Puts a into the empty inline state (capacity 7, size 0, zero terminator) before assigning,
    /// so AssignWideSubstring starts from a valid empty string.
    /// </summary>
    internal static unsafe WideString* ConstructWideRange(WideString* a, WideString* _Right, uint _Roff, uint _Count, WideAllocator* _Al) {
        *(int*)((nint)a + 20) = 7;
        *(int*)((nint)a + 16) = 0;
        *(short*)a = 0;
        AssignWideSubstring(a, _Right, _Roff, _Count);
        return a;
    }

    internal static unsafe void ResizeWideFill(WideString* a, uint _Newsize, [MarshalAs(UnmanagedType.U2)] char _Ch) {
        uint num = (uint)(*(int*)((nint)a + 16));
        if (_Newsize <= num) {
            EraseWide(a, _Newsize, uint.MaxValue);
        } else {
            AppendWideRepeat(a, _Newsize - num, _Ch);
        }
    }

    /// <summary>
    /// Returns the index of the first character at or after _Off that equals any of the _Count set
    /// characters. It returns uint.MaxValue when the set is empty, _Off is not below the size, or
    /// nothing matches. For example, "hello" with set "lo" and _Off 0 returns 2.
    /// </summary>
    internal static unsafe uint FindFirstCharOfCount(WideString* a, char* _Ptr, uint _Off, uint _Count) {
        uint num = (uint)(*(int*)((nint)a + 16));
        if (0 < _Count && _Off < num) {
            char* ptr2 = (8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a));
            char* ptr3 = ptr2 + num;
            for (char* ptr = ptr2 + _Off; ptr < ptr3; ptr++) {
                for (uint i = 0; i < _Count; i++) {
                    if (_Ptr[i] == *ptr)
                        return (uint)(ptr - ptr2);
                }
            }
        }

        return uint.MaxValue;
    }

    /// <summary>
    /// Returns the first index from _Off whose character is not in the set. With _Count 0 nothing
    /// is ever found, so _Off itself comes back whenever it is below the size.
    /// </summary>
    internal static unsafe uint FindFirstNotOfCount(WideString* a, char* _Ptr, uint _Off, uint _Count) {
        uint num = (uint)(*(int*)((nint)a + 16));
        if (_Off < num) {
            char* ptr2 = (8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a));
            char* ptr3 = ptr2 + num;

            for (char* ptr = ptr2 + _Off; ptr < ptr3; ptr++) {
                bool found = false;
                for (uint i = 0; i < _Count && !found; i++)
                    found = _Ptr[i] == *ptr;

                if (!found)
                    return (uint)(ptr - ptr2);
            }
        }

        return uint.MaxValue;
    }

    /// <summary>
    /// Starts at _Off, or at the last index when _Off is past the end, and walks backward. It
    /// returns the first index whose character is not in the set. For example, "abcc" with set "c"
    /// checks index 3, then 2, and returns 1. An empty string, or reaching the data start while
    /// every character matched, gives uint.MaxValue.
    /// </summary>
    internal static unsafe uint FindLastCharOfCount(WideString* a, char* _Ptr, uint _Off, uint _Count) {
        uint num2 = (uint)(*(int*)((nint)a + 16));
        if (0u != num2) {
            char* ptr = (8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a));
            char* ptr2 = ptr + ((num2 <= _Off) ? num2 - 1u : _Off);
            
            while (true) {
                bool found = false;
                for (uint i = 0; i < _Count && !found; i++)
                    found = _Ptr[i] == *ptr2;

                if (!found)
                    return (uint)(ptr2 - ptr);

                // The backward walk stops at the address WideStringData reports for a, so ptr2
                // never steps before the first character.
                if ((nint)ptr2 == (nint)WideStringData(a))
                    break;

                ptr2--;
            }
        }

        return uint.MaxValue;
    }

    internal static unsafe void ReleaseNodeAllocator(NodeAllocator2* a) => delete((void*)*(int*)a);

    internal static unsafe TreeMap._Node** TreeNodeLink(TreeMap._Node* a) => (TreeMap._Node**)a;

    internal static unsafe CMimeFieldAttrEx** TreeNodeValueSlot(TreeMap._Node* a) => (CMimeFieldAttrEx**)((nint)a + 8);

    internal static unsafe ComparatorBase* ComparatorCopy(ComparatorBase* a) => a;

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ComparatorBase* ComparatorAssign(ComparatorBase* a, ComparatorBase* _0) => a;

    /// <summary>
    /// Only the node address is stored; _Plist is not used.
    /// </summary>
    internal static unsafe PointerIterator* InitIteratorWithNode(PointerIterator* _P, TreeMap._Node* _Pnode, NodeAllocator2* _Plist) {
        *(int*)_P = (int)_Pnode;
        return _P;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorEquals(PointerIterator* a, PointerIterator* _Right) => *(int*)a == *(int*)_Right;

    internal static unsafe TreeIterator2* ClearTreeIterator(TreeIterator2* _P) {
        *(int*)_P = 0;
        return _P;
    }

    internal static unsafe IteratorHolder2* InitHolderWithNode(IteratorHolder2* _P, TreeMap._Node* _Pnode, NodeAllocator2* _Plist) {
        *(int*)_P = (int)_Pnode;
        return _P;
    }

    internal static unsafe void ReleaseListComparator(ListComparatorB* a) => delete((void*)*(int*)a);

    internal static unsafe ListMap._Node** ListNodeLink(ListMap._Node* a) => (ListMap._Node**)a;

    internal static unsafe ListMap._Node** ListNodeNextSlot(ListMap._Node* a) => (ListMap._Node**)((nint)a + 4);

    internal static unsafe CMimeFieldEx** ListNodeValue(ListMap._Node* a) => (CMimeFieldEx**)((nint)a + 8);

    internal static unsafe ListComparator* ListComparatorCopy(ListComparator* a) => a;

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ListComparator* ListComparatorAssign(ListComparator* a, ListComparator* _0) => a;

    internal static unsafe void FreeListNode(ListAllocator* _Alval, ListMap._Node* _Ptr, uint _Size) => delete(_Ptr);

    internal static unsafe ListIterator2* InitListIterator(ListIterator2* _P, ListMap._Node* _Pnode, ListComparatorB* _Plist) {
        *(int*)_P = (int)_Pnode;
        return _P;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorEquals(ListIterator2* a, ListIterator2* _Right) => *(int*)a == *(int*)_Right;

    internal static unsafe NodeIterator* InitNodeIterator(NodeIterator* _P, ListMap._Node* _Pnode, ListComparatorB* _Plist) {
        *(int*)_P = (int)_Pnode;
        return _P;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorCoreEmpty(VectorCore* a) => 0 == *(int*)((nint)a + 16);

    /// <summary>
    /// Copies just the first word of the traits into the iterator.
    /// </summary>
    internal static unsafe SetIterator2* CopySizeToSetIterator(SizeTraits* a, SetIterator2* _P) {
        *(int*)_P = *(int*)a;
        return _P;
    }

    internal static unsafe SetTree._Node** SetNodeLink(SetTree._Node* a) => (SetTree._Node**)a;

    internal static unsafe SetTree._Node** SetNodeNextSlot(SetTree._Node* a) => (SetTree._Node**)((nint)a + 4);

    internal static unsafe void FreeSetNode(SetAllocator* a, SetTree._Node* _Ptr, uint _Size) => delete(_Ptr);

    /// <summary>
    /// Unlike AssignFromNarrow, this does not first point the buffer at its inline area. For input
    /// of 4096 units or fewer, the conversion writes to whatever address the buffer already holds.
    /// </summary>
    internal static unsafe void AssignFromNarrowCodePage(WideConvertBuffer* a, sbyte* psz, uint nCodePage) {
        if (psz == null)
            *(int*)a = 0;
        else {
            int length = lstrlenA(psz) + 1;
            if (length > 4096) *(int*)a = (int)malloc((uint)(length << 1));
            MultiByteToWideChar(nCodePage, 0, psz, length, (char*)*(int*)a, length);
        }
    }

    /// <summary>
    /// Dereferences the pointer at offset 4; HashBucketsHead instead returns the address 8 bytes
    /// into that same block.
    /// </summary>
    internal static unsafe HashNodeMap._Node** HashBucketsSlot(HashTable* a) => (HashNodeMap._Node**)*(int*)((nint)a + 4);

    internal static unsafe void ReleaseHashNodes(HashAllocator* a) => delete((void*)*(int*)((nint)a + 4));

    internal static unsafe HashComparator* HashComparatorCopy(HashComparator* _0) => _0;

    internal static unsafe WideCharPtrOut* InitCursorFromPointer(WideCharPtrOut* a, char* _Parg, std._Container_base0* _Pstring) {
        *(int*)a = (int)_Parg;
        return a;
    }

    /// <summary>
    /// Moves forward by one wide character, which is 2 bytes; AdvanceNarrowCursor moves by 1 byte.
    /// </summary>
    internal static unsafe WideCharPtrOut* AdvanceCursor(WideCharPtrOut* a) {
        *(int*)a = *(int*)a + 2;
        return a;
    }

    internal static unsafe void CopyCursorNoOp(WideCharPtrOut* _Right, WideCharPtrOut* _Sdest) {
    }

    /// <summary>
    /// Resets the bookmark's container head and returns the same pointer.
    /// </summary>
    internal static unsafe Bookmark* ReleaseBookmark(Bookmark* a) {
        ResetContainerHead((ContainerHeadB*)a);
        return a;
    }

    internal static unsafe NodeHeader* ContainerHeadNodeC(ContainerHeadB* _Sarg) => (NodeHeader*)(*(int*)_Sarg + 12);

    internal static unsafe void AssignFromWideCodePage(NarrowConvertBuffer* a, char* psz, uint nCodePage) {
        if (psz == null)
            *(int*)a = 0;
        else {
            int length = lstrlenW(psz) + 1;
            var byteCount = length << 1;
            if (byteCount > 4096) *(int*)a = (int)malloc((uint)byteCount);
            WideCharToMultiByte(nCodePage, 0, psz, length, (sbyte*)*(int*)a, byteCount, null, null);
        }
    }

    internal static unsafe WideCharPtr* InitWideIteratorFromPointer(WideCharPtr* a, char* _Parg, std._Container_base0* _Pstring) {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal static unsafe WideCharPtr* AdvanceWideIterator(WideCharPtr* a) {
        *(int*)a = *(int*)a + 2;
        return a;
    }

    internal static unsafe NarrowCharPtr* InitNarrowCursor(NarrowCharPtr* a, sbyte* _Parg, std._Container_base0* _Pstring) {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal static unsafe NarrowCharPtr* AdvanceNarrowCursor(NarrowCharPtr* a) {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NarrowCursorsMatch(NarrowCharPtr* a, NarrowCharPtr* _Right) => *(int*)a == *(int*)_Right;

    internal static unsafe void ReleaseNodeIteratorRange(NodeIteratorRange* _Sdest) {
    }

    internal static unsafe void ReleaseConstRange(ConstIteratorRange* _Sdest) {
    }

    internal static unsafe NarrowString* AssignNarrowDefault(NarrowString* a, NarrowString* _Right) => AssignNarrowSubstring(a, _Right, 0, uint.MaxValue);

    internal static unsafe IndexLimit* NarrowArgumentSlot(NarrowString* _Right, IndexLimit* _Al) => _Al;

    internal static unsafe TreeMap._Node** TreeNodeRightLink(TreeMap._Node* _Pnode) => (TreeMap._Node**)((nint)_Pnode + 4);

    internal static unsafe TreeMap* InitTreeMap(TreeMap* a, ComparatorBase* _Al) => a;

    internal static unsafe void FreeTreeNode(TreeAllocator* a, TreeMap._Node* _Ptr, uint _Size) => delete(_Ptr);

    internal static unsafe TreeMap._Node* AllocateTreeNodes(TreeAllocator* a, uint _Count) => AllocateTreeMapNodeArray(_Count, 0);

    internal static unsafe TreeIterator2* InitTreeIterator(TreeIterator2* a, TreeMap._Node* _Pnode, NodeAllocator2* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe TreeMap._Node* TreeIteratorNode(TreeIterator2* a) => (TreeMap._Node*)*(int*)a;

    internal static unsafe ListMap* InitListMap(ListMap* a, ListComparator* _Al) => a;

    internal static unsafe ListMap._Node* AllocateListNodes(ListAllocator* a, uint _Count) => AllocateListMapNodeArray(_Count, 0);

    internal static unsafe SetIteratorB* InitSetIteratorB(SetIteratorB* a, ListMap._Node* _Pnode, ListComparatorB* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe ListMap._Node* SetIteratorBNode(SetIteratorB* a) => (ListMap._Node*)*(int*)a;

    /// <summary>
    /// The index stored at offset 8 is the sum of the container fields at offsets 12 and 16. Offset
    /// 16 is the field that IsVectorCoreEmpty tests for zero. Offset 4 of the range is cleared, and
    /// offset 0 takes the container's first word.
    /// </summary>
    internal static unsafe NodeIteratorRange* CopyVectorCoreToRange(VectorCore* a, NodeIteratorRange* _P) {
        uint num = (uint)(*(int*)((nint)a + 16) + *(int*)((nint)a + 12));
        *(int*)((nint)_P + 4) = 0;
        *(int*)_P = *(int*)a;
        *(int*)((nint)_P + 8) = (int)num;
        return _P;
    }

    internal static unsafe SetRangeTraits* SetRangeTraitsCopy(SetRangeTraits* _0) => _0;

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe SetRangeTraits* SetRangeTraitsAssign(SetRangeTraits* _0, SetRangeTraits* _1) => _0;

    internal static unsafe void FreeWideString(SetRangeTraits* _Al, WideString* _Ptr, uint _Size) => delete(_Ptr);

    internal static unsafe WideString* AllocateWideBuffer(SetRangeTraits* a, uint _Count) => AllocateWideStringArray(_Count, 0);

    internal static unsafe void FreeWideStringArray(NodeArray* a, WideString** _Ptr, uint _Size) => delete(_Ptr);

    internal static unsafe void FreeHashNode(HashAllocatorC* _Alval, HashNodeMap._Node* _Ptr, uint _Size) => delete(_Ptr);

    internal static unsafe int CursorDistance(WideCharPtrOut* a, WideCharPtrOut* _Right) => (*(int*)a - *(int*)_Right) >> 1;

    internal static unsafe void NoOpNarrowAssign(NarrowCharPtr* _Right, NarrowCharPtr* _Sdest) {
    }

    internal static unsafe SetIterator2* InitSetIterator(SetIterator2* a, SetTree._Node* _Pnode, SetComparator* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe SetTree._Node* SetIteratorNode(SetIteratorC* a) => (SetTree._Node*)*(int*)a;

    internal static unsafe void FreeContainerProxy(ProxyAllocator* _Alval, std._Container_proxy* _Ptr, uint _Size) => delete(_Ptr);

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe NodeIteratorRange* CopyNodeIteratorRange(NodeIteratorRange* a, NodeIteratorRange* _P) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        CopyIteratorBase((std._Iterator_base12*)a, (std._Iterator_base12*)_P);
        *(int*)((nint)a + 8) = *(int*)((nint)_P + 8);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ConstIteratorRange* CopyConstRange(ConstIteratorRange* a, ConstIteratorRange* _P) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        CopyIteratorBase((std._Iterator_base12*)a, (std._Iterator_base12*)_P);
        *(int*)((nint)a + 8) = *(int*)((nint)_P + 8);
        return a;
    }

    /// <summary>
    /// A count of 1 writes one character directly. Larger counts loop from _Off, writing _Count
    /// characters 2 bytes apart, and a count of 0 writes nothing. Nothing checks _Off + _Count
    /// against the size.
    /// </summary>
    internal static unsafe void FillWide(WideString* a, uint _Off, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch) {
        if (_Count == 1) {
            *(char*)((int)(_Off << 1) + (nint)((8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a)))) = _Ch;
            return;
        }

        char* ptr = (8 > *(int*)((nint)a + 20)) ? ((char*)a) : ((char*)(*(int*)a));
        uint num = _Count;
        char* ptr2 = (char*)((int)(_Off << 1) + (nint)ptr);
        if (0 < _Count)
            do {
                *ptr2 = _Ch;
                ptr2 = (char*)((nint)ptr2 + 2);
            } while (--num > 0);
    }

    /// <summary>
    /// 1073741823 is 4294967295 / 4, rounded down; the same value is returned by several other
    /// MaxSize helpers.
    /// </summary>
    internal static unsafe uint AllocatorMaxSize(Allocator* a) => 1073741823u;

    internal static unsafe uint AllocatorWrapperMaxSize(AllocatorWrapper* a) => 1073741823u;

    /// <summary>
    /// 153391689 is 4294967295 / 28, rounded down.
    /// </summary>
    internal static unsafe uint VectorCoreMaxSize(VectorCore* a) => 153391689u;

    internal static unsafe WideString** AllocateNodeArray(NodeArray* a, uint _Count) => AllocateWideStringPointerArray(_Count, 0);

    /// <summary>
    /// 119304647 is 4294967295 / 36, rounded down.
    /// </summary>
    internal static unsafe uint SizeTraitsMaxSize(SizeTraits* a) => 119304647u;

    internal static unsafe CMimeParserErrorEx* SetNodeValue(SetTree._Node* _Pnode) => (CMimeParserErrorEx*)((nint)_Pnode + 8);

    internal static unsafe SetTree._Node* AllocateSetNodes(SetAllocator* a, uint _Count) => AllocateSetTreeNodeArray(_Count, 0);

    /// <summary>
    /// The key bytes start 68 bytes into the node; the byte at offset 69 is the one FreeHashTree
    /// tests to stop.
    /// </summary>
    internal static unsafe sbyte* HashNodeKeyPointer(HashNodeMap._Node* _Pnode) => (sbyte*)((nint)_Pnode + 68);

    internal static unsafe HashNodeMap* InitHashNodeMap(HashNodeMap* a, KeyValue* _Parg, HashComparator* _Al) {
        _ = *_Parg;
        return a;
    }

    internal static unsafe HashNodeMap._Node* AllocateHashNodes(HashAllocatorC* a, uint _Count) => AllocateHashNodeArray(_Count, 0);

    internal static unsafe LinkedIterator* InitLinkedIterator(LinkedIterator* a, SetTree._Node* _Pnode, SetComparator* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    /// <summary>
    /// Subtracts _Off from the index kept at offset 8; AdvanceNodeIterator adds to it instead.
    /// </summary>
    internal static unsafe NodeIteratorRange* RetreatNodeIterator(NodeIteratorRange* a, int _Off) {
        *(int*)((nint)a + 8) -= _Off;
        return a;
    }

    internal static unsafe std._Container_proxy* AllocateContainerProxy(ProxyAllocator* a, uint _Count) => AllocateContainerProxyArray(_Count, 0);

    internal static unsafe uint ComparatorMaxSize(ComparatorBase* _0) => 1073741823u;

    internal static unsafe uint ListComparatorMaxSize(ListComparator* _0) => 1073741823u;

    internal static unsafe uint SetRangeMaxSize(SetRangeTraits* _0) => 153391689u;

    internal static unsafe uint ProxyTraitsMaxSize(ProxyTraits* _0) => 119304647u;

    /// <summary>
    /// Does nothing when the byte at offset 69 of _Rootnode is nonzero. Otherwise, for each node it
    /// recurses into the subtree linked at offset 8. It then reads the link at offset 0 before
    /// destroying the node header at offset 12 and deleting the node. It repeats along that chain
    /// until it reaches a node whose offset-69 byte is nonzero.
    /// </summary>
    internal static unsafe void FreeHashTree(HashTable* a, HashNodeMap._Node* _Rootnode) {
        HashNodeMap._Node* ptr2;
        if (0 == *(sbyte*)((nint)_Rootnode + 69)) {
            HashNodeMap._Node* ptr = _Rootnode;
            do {
                FreeHashTree(a, (HashNodeMap._Node*)*(int*)((nint)ptr + 8));
                ptr2 = (HashNodeMap._Node*)*(int*)ptr;
                DestroyNodeHeader((NodeHeaderBase*)((nint)_Rootnode + 12));

                delete(_Rootnode);
                _Rootnode = ptr2;
                ptr = ptr2;
            } while (0 == *(sbyte*)((nint)ptr2 + 69));
        }
    }

    internal static unsafe HashNodeMap._Node** HashBucketsHead(HashTable* a) => (HashNodeMap._Node**)(*(int*)((nint)a + 4) + 8);

    internal static unsafe PairHolder* InitPairHolder(PairHolder* a, KeyValue _Parg) => a;

    internal static unsafe SetIteratorC* InitSetIteratorC(SetIteratorC* a, SetTree._Node* _Pnode, SetComparator* _Plist) {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal static unsafe NodeIteratorRange* AdvanceNodeIterator(NodeIteratorRange* a, int _Off) {
        *(int*)((nint)a + 8) += _Off;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NarrowEqualsCString(NarrowString* _Left, sbyte* _Right) {
        // Finds the length of the zero-terminated _Right by a byte scan and compares it with the
        // whole of _Left.
        sbyte* ptr = _Right;
        if (0 != *_Right)
            do {
                ptr = (sbyte*)((nint)ptr + 1);
            } while (0 != *ptr);

        int num = (int)((nint)ptr) - (int)((nint)_Right);
        return 0 != CompareNarrowSubstring(_Left, 0, (uint)(*(int*)((nint)_Left + 16)), _Right, (uint)num);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WideEqualsCString(WideString* _Left, char* _Right) {
        char* ptr = _Right;
        if (0 != *(short*)_Right)
            do {
                ptr = (char*)((nint)ptr + 2);
            } while (0 != *(short*)ptr);

        // The length is the byte distance to the terminator halved; it is then compared with the
        // whole of _Left.
        uint num = (uint)(int)((nint)ptr - (nint)_Right >> 1);
        return 0 != CompareWideSubstring(_Left, 0, (uint)(*(int*)((nint)_Left + 16)), _Right, num);
    }

    internal static unsafe PairArgs* InitPairArgs(PairArgs* a, WideString* _Val1, WideString* _Val2) {
        ConstructPairArgs((PairArgsBase*)a, _Val1, _Val2);
        return a;
    }

    /// <summary>
    /// BuyHashNode builds a node from _Val, and InsertHashNode links it with false as its last
    /// argument; the outcome is written into _P.
    /// </summary>
    internal static unsafe PairResult* InsertHashPair(HashTable* a, PairResult* _P, PairArgs* _Val) {
        InsertHashNode(a, _P, BuyHashNode((HashAllocator*)a, _Val), false);
        return _P;
    }

    /// <summary>
    /// True only when CompareNarrowSubstring returns 0 for all of _Left against _Right's size and
    /// data. The data comes from inline storage when _Right's capacity is below 16.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NarrowEqualsNarrow(NarrowString* _Left, NarrowString* _Right) {
        sbyte* ptr;
        uint num = (uint)(*(int*)((nint)_Right + 16));
        if (16 <= *(int*)((nint)_Right + 20))
            ptr = (sbyte*)*(int*)_Right;
        else
            ptr = (sbyte*)_Right;

        return CompareNarrowSubstring(_Left, 0, (uint)(*(int*)((nint)_Left + 16)), ptr, num) == 0;
    }

    internal static unsafe IndexLimit* StringArgumentCopy(IndexLimit* _Arg) => _Arg;

    internal static unsafe NarrowString* NarrowArgumentCopy(NarrowString* _Arg) => _Arg;

    internal static unsafe void ReleaseListAllocator(ListAllocator* _Alval, ListMap._Node* _Pdest) {
    }
}
