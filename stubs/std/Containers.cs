// Stand-in for the C++ standard library's template code (containers, iterators, allocators and
// strings) that the native half of the image was compiled against. These are layout shells only:
// Module1 reaches them through pointers and byte offsets, and the members that act
// on them live in Module1 (Strings.cs and Members.cs beside this file). Not the library itself.
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// The narrow string: a 16-byte buffer (inline characters, or the heap pointer once the
    /// capacity reaches 16), the size at offset 16 and the capacity at offset 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct NarrowString { }

    /// <summary>
    /// Conversion buffers: the result pointer at offset 0, then 4096 bytes of inline storage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4100)]
    internal struct WideConvertBuffer { }

    [StructLayout(LayoutKind.Sequential, Size = 4100)]
    internal struct NarrowConvertBuffer { }

    /// <summary>
    /// A vector of whole entries: its first element and the end of its last one.
    /// </summary>
    internal unsafe struct AttachmentVector
    {
        internal byte* First;
        internal byte* Last;
    }

    internal struct Allocator { }
    internal struct AllocatorAdapter { }
    internal struct AllocatorBase { [StructLayout(LayoutKind.Sequential, Size = 520)] internal struct _Node { } }
    internal struct AllocatorWrapper { }
    internal struct AttachmentConstIterator { }
    internal struct AttachmentIterator { }
    internal struct AttachmentList { }
    internal struct AttachmentListNodes { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Node { } }
    internal struct AttachmentListProxy { }
    internal struct AttachmentNodeAllocator { }
    internal struct AttachmentSetIterator { }
    internal struct Bookmark { }
    internal struct ComparableHandle { }
    internal struct ComparerHolder { }
    internal struct ConstIteratorRange { }
    internal struct ConstTreeIterator { }
    internal struct ContainerHead { }
    internal struct ContainerHeadB { }
    internal struct DequeAllocList { }
    internal struct DequeContainer { [StructLayout(LayoutKind.Sequential, Size = 120)] internal struct _Node { } }
    internal struct DequeIterator { }
    internal struct ElementLimit { }
    internal struct FastIterator { }
    internal struct ForwardIteratorBase { }
    internal struct HashAllocator { }
    internal struct HashAllocatorC { }
    internal struct HashNodeMap { [StructLayout(LayoutKind.Sequential, Size = 72)] internal struct _Node { } }
    internal struct HashTable { }
    internal struct IteratorHolder { }
    internal struct IteratorHolder2 { }
    internal struct KeyComparer { }
    internal struct KeySetBase { }
    internal struct KeyValue { }
    internal struct LinkedIterator { }
    internal struct ListAllocList { }
    internal struct ListAllocator { }
    internal struct ListAllocator2 { }
    internal struct ListComparatorB { }
    internal struct ListContainer { [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct _Node { } }
    internal struct ListIterator { }
    internal struct ListIterator2 { }
    internal struct ListMap { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Node { } }
    internal struct ListProxy { }
    internal struct MapAllocator { }
    internal struct MapBase { }
    internal struct MapIterator { }
    internal struct MapIteratorBase { }
    internal struct MapKeyRef { }
    internal struct MapNodeHandle { }
    internal struct MapValueRef { }
    internal struct NarrowCharPtr { }
    internal struct NodeAllocator2 { }
    internal struct NodeAllocator3 { }
    internal struct NodeAllocatorAlt { }
    internal struct NodeArray { }
    /// <summary>
    /// A pair of wide strings, as stored in the hash map's nodes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct NodeHeader { }
    internal struct NodeHolder { }
    internal struct NodeIterator { }
    internal struct NodeIteratorRange { }
    internal struct NodeSizeLimit { }
    internal struct NullableIterator { }
    internal struct PairArgs { }
    internal struct PairHolder { }
    internal struct PairHolder2 { }
    internal struct PairResult { }
    internal struct PointerIterator { }
    internal struct ProxyAllocator { }
    internal struct QueueHolder { }
    internal struct ResourceHandle { }
    internal struct SetAllocList { }
    internal struct SetAllocator { }
    internal struct SetAllocator2 { }
    internal struct SetComparator { }
    internal struct SetContainer { [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct _Node { } }
    internal struct SetIterator { }
    internal struct SetIterator2 { }
    internal struct SetIteratorB { }
    internal struct SetIteratorC { }
    internal struct SetTree { [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct _Node { } }
    internal struct SizeTraits { }
    internal struct StringIterator { }
    internal struct StringMap { }
    internal struct StringMapCopy { }
    internal struct StringNodeAllocator { }
    internal struct TextIterator { }
    internal struct TextList { }
    internal struct TextListHandle { }
    internal struct TextListIterator { }
    internal struct TextListNodes { [StructLayout(LayoutKind.Sequential, Size = 36)] internal struct _Node { } }
    internal struct TextListProxy { }
    internal struct TextNodeAllocator { }
    internal struct TreeAllocList { }
    internal struct TreeAllocator { }
    internal struct TreeContainer { [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct _Node { } }
    internal struct TreeHeaderAllocator { }
    internal struct TreeIterator { }
    internal struct TreeIterator2 { }
    internal struct TreeIterator3 { }
    internal struct TreeMap { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Node { } }
    internal struct TreeMap2 { }
    internal struct TreeNodeAllocator { }
    internal struct TreeNodeCursor { }
    /// <summary>
    /// A pair of narrow strings, as stored in the string map's nodes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct TreeNodeValue { }
    internal struct VectorBase { }
    internal struct VectorCore { }
    internal struct VectorIterator { }
    internal struct WideCharPtr { }
    internal struct WideCharPtrOut { }
    internal struct _Container_proxy { }
    internal struct _Iterator_base12 { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct AttachmentPointerList { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Node { } }
    internal struct WideStringList { [StructLayout(LayoutKind.Sequential, Size = 36)] internal struct _Node { } }
    internal struct StringMapTree { [StructLayout(LayoutKind.Sequential, Size = 72)] internal struct _Node { } }
    internal struct NodeHeaderBase { }
    internal struct PairArgsBase { }
    internal struct StringMapBase { }
    internal struct TreeValueBase { }
}
