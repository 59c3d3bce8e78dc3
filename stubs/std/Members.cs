// Stand-in for the C++ standard library's template code that acts on the containers of
// Containers.cs: allocation, pairs of strings, lists, a deque of wide strings and the ordered
// trees behind the maps. The trees are kept as plain binary search trees (no rebalancing); their
// nodes and heads keep the library's shape (left, parent, right, value, colour, nil flag).
using std;

internal partial class Module1
{
    private unsafe struct TreeNode
    {
        internal TreeNode* Left;
        internal TreeNode* Parent;
        internal TreeNode* Right;
        internal fixed byte Value[56];
        internal sbyte Color;
        internal sbyte Isnil;
    }

    private unsafe struct TreeHead
    {
        internal void* Proxy;
        internal TreeNode* Head;
        internal uint Size;
    }

    private unsafe struct ListNode
    {
        internal ListNode* Next;
        internal ListNode* Prev;
    }

    private unsafe struct ListHead
    {
        internal ListNode* Head;
        internal uint Size;
    }

    private unsafe struct DequeCore
    {
        internal void* Proxy;
        internal WideString** Map;
        internal uint MapSize;
        internal uint Off;
        internal uint Size;
    }

    /// <summary>
    /// The library's allocation of count elements of the given size; a count whose byte size
    /// would not fit throws, as the library's bad_alloc does.
    /// </summary>
    private static unsafe void* AllocateElements(uint count, uint size)
    {
        if (size != 0 && count > uint.MaxValue / size)
        {
            throw new System.OutOfMemoryException();
        }
        return @new(count * size);
    }

    private static unsafe T* AllocateArray<T>(uint count) where T : unmanaged
    {
        return (T*)AllocateElements(count, (uint)sizeof(T));
    }

    internal static unsafe char* AllocateCharArray(uint _Count, char* _Ptr) => AllocateArray<char>(_Count);
    internal static unsafe TreeContainer._Node* AllocateNodeArray(uint _Count, TreeContainer._Node* _Ptr) => AllocateArray<TreeContainer._Node>(_Count);
    internal static unsafe AttachmentListNodes._Node* AllocateAttachmentNodeArray(uint _Count, AttachmentListNodes._Node* _Ptr) => AllocateArray<AttachmentListNodes._Node>(_Count);
    internal static unsafe TextListNodes._Node* AllocateTextNodeArray(uint _Count, TextListNodes._Node* _Ptr) => AllocateArray<TextListNodes._Node>(_Count);
    internal static unsafe TreeMap._Node* AllocateTreeMapNodeArray(uint _Count, nint _Ptr) => AllocateArray<TreeMap._Node>(_Count);
    internal static unsafe ListMap._Node* AllocateListMapNodeArray(uint _Count, nint _Ptr) => AllocateArray<ListMap._Node>(_Count);
    internal static unsafe WideString* AllocateWideStringArray(uint _Count, nint _Ptr) => AllocateArray<WideString>(_Count);
    internal static unsafe WideString** AllocateWideStringPointerArray(uint _Count, nint _Ptr) => (WideString**)AllocateElements(_Count, (uint)sizeof(void*));
    internal static unsafe SetTree._Node* AllocateSetTreeNodeArray(uint _Count, nint _Ptr) => AllocateArray<SetTree._Node>(_Count);
    internal static unsafe HashNodeMap._Node* AllocateHashNodeArray(uint _Count, nint _Ptr) => AllocateArray<HashNodeMap._Node>(_Count);
    internal static unsafe _Container_proxy* AllocateContainerProxyArray(uint _Count, nint _Ptr) => (_Container_proxy*)AllocateElements(_Count, (uint)(2 * sizeof(void*)));
    internal static unsafe AllocatorBase._Node* AllocateRecipientNodeArray(uint _Count, nint _Ptr) => AllocateArray<AllocatorBase._Node>(_Count);
    internal static unsafe StringMapTree._Node* AllocateStringMapNodeArray(uint _Count, nint _Ptr) => AllocateArray<StringMapTree._Node>(_Count);
    internal static unsafe SetContainer._Node* AllocateSetContainerNodeArray(uint _Count, nint _Ptr) => AllocateArray<SetContainer._Node>(_Count);
    internal static unsafe ListContainer._Node* AllocateListContainerNodeArray(uint _Count, nint _Ptr) => AllocateArray<ListContainer._Node>(_Count);
    internal static unsafe DequeContainer._Node* AllocateDequeContainerNodeArray(uint _Count, nint _Ptr) => AllocateArray<DequeContainer._Node>(_Count);

    /// <summary>
    /// Puts a string into the empty inline state (no buffer to release).
    /// </summary>
    private static unsafe void InitString(void* s, int charSize)
    {
        *(uint*)((byte*)s + 20) = (uint)(16 / charSize - 1);
        SetStringSize(s, 0, charSize);
    }

    private static unsafe void ReleaseNarrow(NarrowString* s)
    {
        if (*(uint*)((byte*)s + 20) >= 16)
        {
            delete(*(void**)s);
        }
        InitString(s, 1);
    }

    /// <summary>
    /// Constructs count wide strings at dest as copies of those at source.
    /// </summary>
    private static unsafe void CopyWideStrings(void* dest, void* source, int count)
    {
        for (int i = 0; i < count; i++)
        {
            WideString* target = (WideString*)dest + i;
            InitString(target, 2);
            AssignWideSubstring(target, (WideString*)source + i, 0, uint.MaxValue);
        }
    }

    private static unsafe void ReleaseWideStrings(void* strings, int count)
    {
        for (int i = 0; i < count; i++)
        {
            WideString.ReleaseBuffer((WideString*)strings + i);
        }
    }

    internal static unsafe void ConstructContainerHead(ContainerHeadB* a) => *(void**)a = null;

    internal static unsafe void CopyIteratorBase(_Iterator_base12* a, _Iterator_base12* _Right) => *(void**)a = *(void**)_Right;

    internal static unsafe void ResetContainerHead(ContainerHeadB* a) => *(void**)a = null;

    internal static unsafe void ConstructPair(NodeHeader* _Ptr, PairArgs* _Val) => CopyWideStrings(_Ptr, _Val, 2);

    internal static unsafe void ConstructWidePair(NodeHeaderBase* a, WideString* _Val1, WideString* _Val2)
    {
        CopyWideStrings(a, _Val1, 1);
        CopyWideStrings((WideString*)a + 1, _Val2, 1);
    }

    internal static unsafe void ConstructWidePairFromChars(NodeHeaderBase* a, char** _Val1, char** _Val2)
    {
        InitString((WideString*)a, 2);
        InitString((WideString*)a + 1, 2);
        AssignWideLiteralResult((WideString*)a, *_Val1);
        AssignWideLiteralResult((WideString*)a + 1, *_Val2);
    }

    internal static unsafe void DestroyNodeHeader(NodeHeaderBase* a) => ReleaseWideStrings(a, 2);

    internal static unsafe void DestroyPairArgs(PairArgsBase* a) => ReleaseWideStrings(a, 2);

    internal static unsafe void ConstructPairArgs(PairArgsBase* a, WideString* _Val1, WideString* _Val2) => ConstructWidePair((NodeHeaderBase*)a, _Val1, _Val2);

    internal static unsafe void DestroyTreeValue(TreeValueBase* a)
    {
        ReleaseNarrow((NarrowString*)a);
        ReleaseNarrow((NarrowString*)a + 1);
    }

    internal static unsafe void ConstructNarrowPair(StringMapBase* a, NarrowString* _Val1, NarrowString* _Val2)
    {
        InitString((NarrowString*)a, 1);
        InitString((NarrowString*)a + 1, 1);
        AssignNarrowSubstring((NarrowString*)a, _Val1, 0, uint.MaxValue);
        AssignNarrowSubstring((NarrowString*)a + 1, _Val2, 0, uint.MaxValue);
    }

    internal static unsafe void CopyNarrowPair(TreeNodeValue* a, StringMap* _Val) => ConstructNarrowPair((StringMapBase*)a, (NarrowString*)_Val, (NarrowString*)_Val + 1);

    /// <summary>
    /// Builds the pair by taking over the two strings the references name.
    /// </summary>
    internal static unsafe void MoveNarrowPair(StringMapBase* a, MapKeyRef* _Val1, MapValueRef* _Val2)
    {
        InitString((NarrowString*)a, 1);
        InitString((NarrowString*)a + 1, 1);
        MoveAssignNarrow((NarrowString*)a, (NarrowString*)_Val1);
        MoveAssignNarrow((NarrowString*)a + 1, (NarrowString*)_Val2);
    }

    /// <summary>
    /// Empties a list, destroying each value with destroyValue; with freeHead the head node goes
    /// too.
    /// </summary>
    private static unsafe void ClearList(void* list, delegate*<byte*, void> destroyValue, bool freeHead)
    {
        ListHead* owner = (ListHead*)list;
        ListNode* head = owner->Head;
        if (head == null)
        {
            return;
        }
        ListNode* node = head->Next;
        while (node != head && node != null)
        {
            ListNode* next = node->Next;
            destroyValue((byte*)(node + 1));
            delete(node);
            node = next;
        }
        head->Next = head;
        head->Prev = head;
        owner->Size = 0;
        if (freeHead)
        {
            delete(head);
            owner->Head = null;
        }
    }

    private static unsafe void DestroyWideValue(byte* value) => WideString.ReleaseBuffer((WideString*)value);
    private static unsafe void DestroyMimeErrorValue(byte* value) => WideString.ReleaseBuffer((WideString*)(value + 4));
    private static unsafe void DestroyParserErrorValue(byte* value) => ClearParserErrorLine((CMimeParserErrorEx*)value);
    private static unsafe void DestroyRecipientValue(byte* value) => DestroyRecipientRecord((Recipient*)value);
    private static unsafe void DestroyFieldValue(byte* value) => DestroyFieldRecord((_FIELD*)value);
    private static unsafe void DestroyFileValue(byte* value) => DestroyFileRecord((_FILE*)value);

    internal static unsafe void TidyTextList(TextList* a) => ClearList(a, &DestroyWideValue, true);
    internal static unsafe void FreeSizeTraitsStorage(SizeTraits* a) => ClearList(a, &DestroyParserErrorValue, true);
    internal static unsafe void ClearMimeErrorList(ElementLimit* a) => ClearList(a, &DestroyMimeErrorValue, false);
    internal static unsafe void ClearRecipientList(KeySetBase* a) => ClearList(a, &DestroyRecipientValue, false);
    internal static unsafe void ClearFieldList(PairHolder2* a) => ClearList(a, &DestroyFieldValue, false);
    internal static unsafe void ClearFileList(QueueHolder* a) => ClearList(a, &DestroyFileValue, false);

    /// <summary>
    /// The deque's first string.
    /// </summary>
    internal static unsafe WideString* DequeFront(VectorCore* a)
    {
        DequeCore* deque = (DequeCore*)a;
        return deque->Map[deque->Off % deque->MapSize];
    }

    /// <summary>
    /// Appends a copy of _Val, one string a block, doubling the block map when it is full.
    /// </summary>
    internal static unsafe void DequePushBack(VectorCore* a, WideString* _Val)
    {
        DequeCore* deque = (DequeCore*)a;
        if (deque->Size == deque->MapSize)
        {
            uint newSize = deque->MapSize == 0 ? 8 : deque->MapSize * 2;
            WideString** map = (WideString**)AllocateElements(newSize, (uint)sizeof(void*));
            for (uint i = 0; i < deque->Size; i++)
            {
                map[i] = deque->Map[(deque->Off + i) % deque->MapSize];
            }
            if (deque->Map != null)
            {
                delete(deque->Map);
            }
            deque->Map = map;
            deque->MapSize = newSize;
            deque->Off = 0;
        }
        WideString* block = AllocateArray<WideString>(1);
        CopyWideStrings(block, _Val, 1);
        deque->Map[(deque->Off + deque->Size) % deque->MapSize] = block;
        deque->Size++;
    }

    internal static unsafe void DequeClear(VectorCore* a)
    {
        DequeCore* deque = (DequeCore*)a;
        for (uint i = 0; i < deque->Size; i++)
        {
            WideString* block = deque->Map[(deque->Off + i) % deque->MapSize];
            WideString.ReleaseBuffer(block);
            delete(block);
        }
        if (deque->Map != null)
        {
            delete(deque->Map);
        }
        deque->Map = null;
        deque->MapSize = 0;
        deque->Off = 0;
        deque->Size = 0;
    }

    /// <summary>
    /// The head node is made on first use in this stub, so a TreeHead left zeroed counts as an
    /// empty tree, and even a lookup such as FindLowerBoundNode allocates it; the library's tree
    /// makes its head when the container is constructed.
    /// </summary>
    private static unsafe TreeNode* TreeHeadNode(void* tree)
    {
        TreeHead* owner = (TreeHead*)tree;
        if (owner->Head == null)
        {
            TreeNode* head = AllocateArray<TreeNode>(1);
            head->Left = head->Parent = head->Right = head;
            head->Color = 1;
            head->Isnil = 1;
            owner->Head = head;
        }
        return owner->Head;
    }

    /// <summary>
    /// A new node for tree, its links at the head, its value left for the caller to construct.
    /// </summary>
    private static unsafe TreeNode* BuyTreeNode(void* tree)
    {
        TreeNode* head = TreeHeadNode(tree);
        TreeNode* node = AllocateArray<TreeNode>(1);
        node->Left = node->Parent = node->Right = head;
        node->Color = 0;
        node->Isnil = 0;
        return node;
    }

    /// <summary>
    /// Links node into tree by its key unless an equal key is there; then node is destroyed and
    /// the result names the node already there. The result is the node and whether it went in.
    /// </summary>
    private static unsafe void InsertTreeNode(void* tree, void* result, TreeNode* node, delegate*<void*, void*, bool> less, delegate*<byte*, void> destroyValue)
    {
        TreeNode* head = TreeHeadNode(tree);
        TreeNode* parent = head;
        TreeNode* at = head->Parent;
        bool addLeft = true;
        while (at->Isnil == 0)
        {
            parent = at;
            addLeft = less(node->Value, at->Value);
            if (!addLeft && !less(at->Value, node->Value))
            {
                destroyValue(node->Value);
                delete(node);
                *(TreeNode**)result = at;
                *((byte*)result + sizeof(void*)) = 0;
                return;
            }
            at = addLeft ? at->Left : at->Right;
        }
        // The node is linked as a leaf and nothing more is done. The library's red-black insert
        // would recolour and rotate from here up. In this stub, keys added in ascending order, for
        // example 1, 2 then 3, each become the right child of the one before, so the depth equals
        // the size and a lookup walks every node.
        node->Parent = parent;
        if (parent == head)
        {
            head->Parent = head->Left = head->Right = node;
        }
        else if (addLeft)
        {
            parent->Left = node;
            if (parent == head->Left)
            {
                head->Left = node;
            }
        }
        else
        {
            parent->Right = node;
            if (parent == head->Right)
            {
                head->Right = node;
            }
        }
        ((TreeHead*)tree)->Size++;
        *(TreeNode**)result = node;
        *((byte*)result + sizeof(void*)) = 1;
    }

    private static unsafe void EraseTree(TreeNode* node, delegate*<byte*, void> destroyValue)
    {
        while (node->Isnil == 0)
        {
            EraseTree(node->Right, destroyValue);
            TreeNode* left = node->Left;
            destroyValue(node->Value);
            delete(node);
            node = left;
        }
    }

    private static unsafe void DestroyTree(void* tree, delegate*<byte*, void> destroyValue)
    {
        TreeHead* owner = (TreeHead*)tree;
        if (owner->Head != null)
        {
            EraseTree(owner->Head->Parent, destroyValue);
            delete(owner->Head);
            owner->Head = null;
        }
        owner->Size = 0;
    }

    private static unsafe bool WideKeyLess(void* left, void* right) => WideStringLessThan((WideString*)left, (WideString*)right);
    private static unsafe bool NarrowKeyLess(void* left, void* right) => IsKeyLess((NarrowString*)left, (NarrowString*)right);
    private static unsafe void DestroyWidePair(byte* value) => DestroyNodeHeader((NodeHeaderBase*)value);
    private static unsafe void DestroyNarrowPair(byte* value) => DestroyTreeValue((TreeValueBase*)value);

    internal static unsafe HashNodeMap._Node* BuyHashNode(HashAllocator* a, PairArgs* _Val)
    {
        TreeNode* node = BuyTreeNode(a);
        ConstructPair((NodeHeader*)node->Value, _Val);
        return (HashNodeMap._Node*)node;
    }

    internal static unsafe HashNodeMap._Node* BuyHashNodeCopy(HashAllocator* a, NodeHeader* _Val)
    {
        TreeNode* node = BuyTreeNode(a);
        CopyWideStrings(node->Value, _Val, 2);
        return (HashNodeMap._Node*)node;
    }

    internal static unsafe void InsertHashNode(HashTable* a, PairResult* _P, HashNodeMap._Node* _Node, bool _Leftish)
    {
        // _Leftish goes unused in this stub: the place comes only from the key search, and an
        // equal key is always rejected. The library passes it to decide which way equal keys go.
        InsertTreeNode(a, _P, (TreeNode*)_Node, &WideKeyLess, &DestroyWidePair);
    }

    internal static unsafe void DestroyHashTable(HashTable* a) => DestroyTree(a, &DestroyWidePair);

    internal static unsafe StringMapTree._Node* BuyStringMapNode(TreeHeaderAllocator* a, StringMap* _Val)
    {
        TreeNode* node = BuyTreeNode(a);
        CopyNarrowPair((TreeNodeValue*)node->Value, _Val);
        return (StringMapTree._Node*)node;
    }

    internal static unsafe void InsertStringMapNode(TreeMap2* a, StringMapCopy* _P, StringMapTree._Node* _Node, bool _Leftish)
    {
        // As in InsertHashNode, _Leftish goes unused in this stub, and an equal key is always
        // rejected.
        InsertTreeNode(a, _P, (TreeNode*)_Node, &NarrowKeyLess, &DestroyNarrowPair);
    }

    internal static unsafe void DestroyStringMapTree(TreeMap2* a) => DestroyTree(a, &DestroyNarrowPair);

    /// <summary>
    /// The first node whose key is not less than _Keyval, or the head when there is none.
    /// </summary>
    internal static unsafe StringMapTree._Node* FindLowerBoundNode(TreeMap2* a, NarrowString* _Keyval)
    {
        TreeNode* head = TreeHeadNode(a);
        TreeNode* found = head;
        for (TreeNode* at = head->Parent; at->Isnil == 0;)
        {
            if (IsKeyLess((NarrowString*)at->Value, _Keyval))
            {
                at = at->Right;
            }
            else
            {
                found = at;
                at = at->Left;
            }
        }
        return (StringMapTree._Node*)found;
    }

    /// <summary>
    /// Moves the cursor to the next node in key order (the head after the last one).
    /// </summary>
    internal static unsafe void IncrementTreeCursor(TreeNodeCursor* a)
    {
        TreeNode* node = *(TreeNode**)a;
        if (node->Isnil != 0)
        {
            return;
        }
        if (node->Right->Isnil == 0)
        {
            node = node->Right;
            while (node->Left->Isnil == 0)
            {
                node = node->Left;
            }
        }
        else
        {
            TreeNode* parent;
            while ((parent = node->Parent)->Isnil == 0 && node == parent->Right)
            {
                node = parent;
            }
            node = parent;
        }
        *(TreeNode**)a = node;
    }

    /// <summary>
    /// Moves the cursor to the previous node in key order; from the head, to the last node.
    /// </summary>
    internal static unsafe void DecrementTreeCursor(TreeNodeCursor* a)
    {
        TreeNode* node = *(TreeNode**)a;
        if (node->Isnil != 0)
        {
            node = node->Right;
        }
        else if (node->Left->Isnil == 0)
        {
            node = node->Left;
            while (node->Right->Isnil == 0)
            {
                node = node->Right;
            }
        }
        else
        {
            TreeNode* parent;
            while ((parent = node->Parent)->Isnil == 0 && node == parent->Left)
            {
                node = parent;
            }
            if (node->Isnil == 0)
            {
                node = parent;
            }
        }
        *(TreeNode**)a = node;
    }
}
