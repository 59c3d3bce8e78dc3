/*
 * Low-level helpers that work directly on raw memory layouts through fixed byte offsets. The
 * layouts are text objects with inline or heap buffers, list and tree nodes, iterators that hold
 * one node pointer, parser error records, input sources over a C file or a memory range, and an
 * ANSI-to-wide conversion buffer. Many helpers share one text convention: a capacity word at byte
 * 20, a length word at byte 16, and character data or a heap pointer at byte 0. Construct helpers
 * write into memory the caller provides and do nothing for a null destination. Destroy helpers
 * free any heap buffer and put the text back into its empty inline state.
 */
using std;
internal partial class Module1 {
/// <summary>
/// Empties the text stored in a set-tree node. The node holds a parser error record at byte 8, and
/// that record holds its text 8 bytes further in, so the text starts 16 bytes into the node.
/// </summary>
internal static unsafe void ClearNodeText(std.SetAllocator* _Alval, std.SetTree._Node* _Pdest) {
std.WideString* text;
CMimeParserErrorEx* error = (CMimeParserErrorEx*)((nint)_Pdest + 8);
text = (std.WideString*)((nint)error + 8);
// A capacity of 8 or more means byte 0 holds a heap pointer that must be deleted. With capacity 7,
// the text is inline and there is nothing to free. After the reset, capacity is 7, length is 0 and
// the first character is a terminator.
if (8u <= (uint)(*(int*)((nint)text + 20))) {
delete((void*)*(int*)text);
}
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
}
/// <summary>
/// Returns false for every pair of limits, so under this ordering no limit ever sorts before
/// another.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool IsLessThan(std.IndexLimit* _Left, std.IndexLimit* _Right) {
return false;
}
/// <summary>
/// Copy-constructs a text object in place at _Pdest from _Src. The destination is first set up as
/// an empty inline text, then filled from the source.
/// </summary>
internal static unsafe void CopyConstructText(std.SetRangeTraits* _Alval, std.WideString* _Pdest, std.WideString* _Src) {
std.WideString* target;
void* place = (void*)_Pdest;
target = _Pdest;
bool constructed = false;
try {
// A null destination gets nothing written. Setting constructed to true first keeps the finally
// block from deleting anything.
if (_Pdest == null) {
constructed = true;
return;
}
*(int*)((nint)_Pdest + 20) = 7;
*(int*)((nint)_Pdest + 16) = 0;
*(short*)_Pdest = 0;
// Offset 0 with a count of uint.MaxValue asks for the source from its start with no length cap.
AssignWideSubstring(_Pdest, _Src, 0u, uint.MaxValue);
constructed = true;
} finally {
// If the assignment throws, constructed stays false, so the destination is passed to placement
// delete before the exception propagates.
if (!constructed) {
delete((void*)target, place);
}
}
}
/// <summary>
/// Performs the same release-and-empty sequence as ClearNodeText, but on a text object passed
/// directly rather than one found inside a node.
/// </summary>
internal static unsafe void ResetText(std.SetRangeTraits* _Alval, std.WideString* _Pdest) {
if (8u <= (uint)(*(int*)((nint)_Pdest + 20))) {
delete((void*)*(int*)_Pdest);
}
*(int*)((nint)_Pdest + 20) = 7;
*(int*)((nint)_Pdest + 16) = 0;
*(short*)_Pdest = 0;
}
internal static unsafe void ReleaseSlot(std.NodeArray* _Alval, std.WideString** _Pdest) {
}
internal static unsafe std.ProxyAllocator* GetAllocatorRef(std.ProxyAllocator* self, std.SetRangeTraits* other) {
return self;
}
internal static unsafe void ReleaseProxy(std.ProxyAllocator* _Alval, std._Container_proxy* _Pdest) {
}
internal static unsafe void ReleaseMapNode(std.TreeAllocator* _Alval, std.TreeMap._Node* _Pdest) {
}
internal static unsafe CMimeFieldAttrEx** AddressOfAttrSlot(CMimeFieldAttrEx** _Val) {
return _Val;
}
/// <summary>
/// Stores a copy of the 4-byte pointer value from _Src into the slot at _Pdest. A null slot is left
/// alone. If the write throws, the slot goes to placement delete.
/// </summary>
internal static unsafe void AssignAttrSlot(std.ComparatorBase* _Alval, CMimeFieldAttrEx** _Pdest, CMimeFieldAttrEx** _Src) {
CMimeFieldAttrEx** target;
void* place = (void*)_Pdest;
target = _Pdest;
bool constructed = false;
try {
if (_Pdest == null) {
constructed = true;
return;
}
*(int*)_Pdest = *(int*)_Src;
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe std.TreeAllocator* GetMapAllocator(std.TreeAllocator* self, std.ComparatorBase* other) {
return self;
}
internal static unsafe CMimeFieldEx** AddressOfFieldSlot(CMimeFieldEx** _Val) {
return _Val;
}
internal static unsafe void AssignFieldSlot(std.ListComparator* _Alval, CMimeFieldEx** _Pdest, CMimeFieldEx** _Src) {
CMimeFieldEx** target;
void* place = (void*)_Pdest;
target = _Pdest;
bool constructed = false;
try {
if (_Pdest == null) {
constructed = true;
return;
}
*(int*)_Pdest = *(int*)_Src;
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe std.ListAllocator* GetFieldAllocator(std.ListAllocator* self, std.ListComparator* other) {
return self;
}
/// <summary>
/// Copies the pointer elements in [_First, _Last) to _Dest and returns the slot just past the last
/// one written. For _First at 0x1000 and _Last at 0x100C, the difference is 12, which shifts to 3
/// elements and gives 12 bytes, so the result is _Dest plus 12.
/// </summary>
internal static unsafe std.WideString** CopyPointerRange(std.WideString** _First, std.WideString** _Last, std.WideString** _Dest, std.NodeArray* _Al) {
uint byteCount = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
// memmove copies correctly even when the source and destination ranges overlap.
return (std.WideString**)((nint)memmove((void*)_Dest, (void*)_First, byteCount) + (int)byteCount);
}
internal static unsafe void FreePointerRange(std.WideString** _First, std.WideString** _Last, std.NodeArray* _Al) {
}
internal static unsafe std.NodeArray* GetPointerAllocator(std.NodeArray* self, std.SetRangeTraits* other) {
return self;
}
internal static unsafe CMimeParserErrorEx* AddressOfParserError(CMimeParserErrorEx* _Val) {
return _Val;
}
/// <summary>
/// Forwards to AssignParserErrorFields. The allocator argument is not used.
/// </summary>
internal static unsafe void AssignParserError(std.ProxyTraits* _Alval, CMimeParserErrorEx* _Pdest, CMimeParserErrorEx* _Src) {
AssignParserErrorFields(_Pdest, _Src);
}
internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right) {
sbyte temp = *_Left;
*_Left = *_Right;
*_Right = temp;
}
internal static unsafe std.NodeHeader* AddressOfEntry(std.NodeHeader* _Val) {
return _Val;
}
/// <summary>
/// Runs DestroyNodeHeader on the entry but does not free the entry's own memory.
/// </summary>
internal static unsafe void DestroyEntry(std.HashComparator* _Alval, std.NodeHeader* _Pdest) {
DestroyNodeHeader((std.NodeHeaderBase*)_Pdest);
}
internal static unsafe std.HashAllocatorC* GetEntryAllocator(std.HashAllocatorC* self, std.HashComparator* other) {
return self;
}
internal static unsafe void ConstructAttrSlot(std.ComparatorBase* allocator, CMimeFieldAttrEx** _Ptr, CMimeFieldAttrEx** _Val) {
CMimeFieldAttrEx** target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)_Ptr = *(int*)_Val;
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe void DestroyMapNode(std.TreeAllocator* allocator, std.TreeMap._Node* _Ptr) {
}
internal static unsafe void ConstructFieldSlot(std.ListComparator* allocator, CMimeFieldEx** _Ptr, CMimeFieldEx** _Val) {
CMimeFieldEx** target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)_Ptr = *(int*)_Val;
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe void DestroyFieldNode(std.ListAllocator* allocator, std.ListMap._Node* _Ptr) {
}
/// <summary>
/// Constructs a text copy in place, following the same steps and failure handling as
/// CopyConstructText.
/// </summary>
internal static unsafe void ConstructTextCopy(std.SetRangeTraits* allocator, std.WideString* _Ptr, std.WideString* _Val) {
std.WideString* target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)((nint)_Ptr + 20) = 7;
*(int*)((nint)_Ptr + 16) = 0;
*(short*)_Ptr = 0;
AssignWideSubstring(_Ptr, _Val, 0u, uint.MaxValue);
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe void ClearTextBuffer(std.SetRangeTraits* allocator, std.WideString* _Ptr) {
if (8u <= (uint)(*(int*)((nint)_Ptr + 20))) {
delete((void*)*(int*)_Ptr);
}
*(int*)((nint)_Ptr + 20) = 7;
*(int*)((nint)_Ptr + 16) = 0;
*(short*)_Ptr = 0;
}
internal static unsafe void ReleaseSlotPointer(std.NodeArray* allocator, std.WideString** _Ptr) {
}
internal static unsafe void ConstructParserError(std.ProxyTraits* allocator, CMimeParserErrorEx* _Ptr, CMimeParserErrorEx* _Val) {
AssignParserErrorFields(_Ptr, _Val);
}
internal static unsafe void ClearNodeBuffer(std.SetAllocator* allocator, std.SetTree._Node* _Ptr) {
std.WideString* text;
CMimeParserErrorEx* error = (CMimeParserErrorEx*)((nint)_Ptr + 8);
text = (std.WideString*)((nint)error + 8);
if (8u <= (uint)(*(int*)((nint)text + 20))) {
delete((void*)*(int*)text);
}
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
}
internal static unsafe void DestroyEntryValue(std.HashComparator* allocator, std.NodeHeader* _Ptr) {
DestroyNodeHeader((std.NodeHeaderBase*)_Ptr);
}
internal static unsafe void DestroyProxy(std.ProxyAllocator* allocator, std._Container_proxy* _Ptr) {
}
/// <summary>
/// Runs ConstructContainerHead on self and hands back the same pointer, so the call can be chained.
/// </summary>
internal static unsafe std.ContainerHead* GetBaseIterator(std.ContainerHead* self) {
ConstructContainerHead((std.ContainerHeadB*)self);
return self;
}
/// <summary>
/// Returns a fixed bound that does not depend on the table's contents.
/// </summary>
internal static unsafe uint GetHashTableMaxSize(std.HashTable* self) {
return 76695844u;
}
internal static unsafe std.Bookmark* GetBaseIteratorAlt(std.Bookmark* self) {
ConstructContainerHead((std.ContainerHeadB*)self);
return self;
}
internal static unsafe uint GetHashComparatorMaxSize(std.HashComparator* self) {
return 76695844u;
}
/// <summary>
/// Reports whether a narrow text object exactly equals a null-terminated C string. It first
/// measures the C string, then compares the object's whole length, read from byte 16, against that
/// many characters.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool MatchesCString(std.NarrowString* _Left, sbyte* _Right) {
sbyte* end = _Right;
// For an empty C string, the loop is skipped and the length stays 0. For "abc", end advances three
// times before reaching the terminator, giving a length of 3.
if (*_Right != 0) {
do {
end = (sbyte*)((nint)end + 1);
} while (*end != 0);
}
int length = (int)((nint)end - (nint)_Right);
// The comparison returns 0 only when the two spans are equal, so any other result counts as a
// mismatch.
return CompareNarrowSubstring(_Left, 0u, (uint)(*(int*)((nint)_Left + 16)), _Right, (uint)length) == 0;
}
internal static unsafe std.WideString* IdentityText(std.WideString* _Arg) {
return _Arg;
}
internal static unsafe std.PairArgs* IdentitySource(std.PairArgs* _Arg) {
return _Arg;
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool IsEqualAlways(std.IndexLimit* left, std.IndexLimit* right) {
return true;
}
internal static unsafe std.WideString* IdentityTextAlt(std.WideString* _Arg) {
return _Arg;
}
internal static unsafe CMimeFieldAttrEx** IdentityAttrSlot(CMimeFieldAttrEx** _Arg) {
return _Arg;
}
internal static unsafe CMimeFieldEx** IdentityFieldSlot(CMimeFieldEx** _Arg) {
return _Arg;
}
internal static unsafe std._Scalar_ptr_iterator_tag GetIteratorTag(std.WideString** first, std.WideString** last) {
std._Scalar_ptr_iterator_tag tag = default(std._Scalar_ptr_iterator_tag);
return tag;
}
/// <summary>
/// Copies a pointer range exactly like CopyPointerRange. The iterator tag only selects this
/// overload.
/// </summary>
internal static unsafe std.WideString** CopyPointerRangeTagged(std.WideString** _First, std.WideString** _Last, std.WideString** _Dest, std.NodeArray* allocator, std._Scalar_ptr_iterator_tag tag) {
uint byteCount = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
return (std.WideString**)((nint)memmove((void*)_Dest, (void*)_First, byteCount) + (int)byteCount);
}
/// <summary>
/// Returns null whatever pointer is passed in.
/// </summary>
internal static unsafe std.WideString** GetNullPointer(std.WideString** value) {
return null;
}
internal static unsafe void FreePointerRangeTagged(std.WideString** _First, std.WideString** _Last, std.NodeArray* _Al, std._Scalar_ptr_iterator_tag tag) {
}
internal static unsafe std._Container_proxy* IdentityProxy(std._Container_proxy* _Arg) {
return _Arg;
}
internal static unsafe CMimeParserErrorEx* IdentityParserError(CMimeParserErrorEx* _Arg) {
return _Arg;
}
internal static unsafe sbyte* IdentityCString(sbyte* _Arg) {
return _Arg;
}
/// <summary>
/// Copies an attribute pointer value into a slot, using the same null check and
/// placement-delete-on-failure pattern as AssignAttrSlot, but without an allocator argument.
/// </summary>
internal static unsafe void AssignAttrPointer(CMimeFieldAttrEx** _Ptr, CMimeFieldAttrEx** _Val) {
CMimeFieldAttrEx** target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)_Ptr = *(int*)_Val;
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe void DestroyMapNodeAlt(std.TreeMap._Node* _Ptr) {
}
internal static unsafe void AssignFieldPointer(CMimeFieldEx** _Ptr, CMimeFieldEx** _Val) {
CMimeFieldEx** target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)_Ptr = *(int*)_Val;
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe void DestroyFieldNodeAlt(std.ListMap._Node* _Ptr) {
}
/// <summary>
/// Builds a text object in place from another text object, in the same way as CopyConstructText but
/// without an allocator argument.
/// </summary>
internal static unsafe void ConstructTextFromText(std.WideString* _Ptr, std.WideString* _Val) {
std.WideString* target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)((nint)_Ptr + 20) = 7;
*(int*)((nint)_Ptr + 16) = 0;
*(short*)_Ptr = 0;
AssignWideSubstring(_Ptr, _Val, 0u, uint.MaxValue);
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, place);
}
}
}
internal static unsafe void ResetTextAlt(std.WideString* _Ptr) {
if (8u <= (uint)(*(int*)((nint)_Ptr + 20))) {
delete((void*)*(int*)_Ptr);
}
*(int*)((nint)_Ptr + 20) = 7;
*(int*)((nint)_Ptr + 16) = 0;
*(short*)_Ptr = 0;
}
internal static unsafe void ReleasePointerSlot(std.WideString** _Ptr) {
}
/// <summary>
/// Constructs a parser error record in place from _Val. It copies the two 4-byte words at bytes 0
/// and 4, then builds the text member that starts at byte 8.
/// </summary>
internal static unsafe void AssignParserErrorFields(CMimeParserErrorEx* _Ptr, CMimeParserErrorEx* _Val) {
std.WideString* text;
CMimeParserErrorEx* target;
void* place = (void*)_Ptr;
target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
*(int*)_Ptr = *(int*)_Val;
*(int*)((nint)_Ptr + 4) = *(int*)((nint)_Val + 4);
// The target text is put into the empty inline state first, so the assignment starts from a valid
// string rather than from whatever bytes were already there.
text = (std.WideString*)((nint)_Ptr + 8);
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
AssignWideSubstring(text, (std.WideString*)((nint)_Val + 8), 0u, uint.MaxValue);
constructed = true;
} finally {
// If copying the text throws, the whole record goes to placement delete, including the two words
// already copied.
if (!constructed) {
delete((void*)target, place);
}
}
}
/// <summary>
/// Empties the text of a set-tree node 16 bytes in, the same way as ClearNodeText but without an
/// allocator argument.
/// </summary>
internal static unsafe void ClearNodeTextAlt(std.SetTree._Node* _Ptr) {
std.WideString* text;
CMimeParserErrorEx* error = (CMimeParserErrorEx*)((nint)_Ptr + 8);
text = (std.WideString*)((nint)error + 8);
if (8u <= (uint)(*(int*)((nint)text + 20))) {
delete((void*)*(int*)text);
}
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
}
internal static unsafe void DestroyEntryAlt(std.NodeHeader* _Ptr) {
DestroyNodeHeader((std.NodeHeaderBase*)_Ptr);
}
internal static unsafe void ReleaseProxyAlt(std._Container_proxy* _Ptr) {
}
internal static unsafe std.ContainerHead* IdentityBaseIterator(std.ContainerHead* _Arg) {
return _Arg;
}
internal static unsafe bool* IdentityFlag(bool* _Arg) {
return _Arg;
}
/// <summary>
/// Empties the text and, when bit 0 of flags is set, also deletes the object itself. The same
/// address is returned either way, so a caller that sets the bit must not use the result as a live
/// object.
/// </summary>
internal static unsafe void* ReleaseText(std.WideString* self, uint flags) {
if (8u <= (uint)(*(int*)((nint)self + 20))) {
delete((void*)*(int*)self);
}
*(int*)((nint)self + 20) = 7;
*(int*)((nint)self + 16) = 0;
*(short*)self = 0;
if ((flags & 1u) != 0u) {
delete((void*)self);
}
return (void*)self;
}
/// <summary>
/// Copies a parser error record into self the same way as AssignParserErrorFields, but it has no
/// null check and no cleanup if the copy throws. Returns self so that assignments can be chained.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
internal static unsafe CMimeParserErrorEx* CopyFrom(CMimeParserErrorEx* self, CMimeParserErrorEx* source) {
*(int*)self = *(int*)source;
*(int*)((nint)self + 4) = *(int*)((nint)source + 4);
std.WideString* text = (std.WideString*)((nint)self + 8);
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
AssignWideSubstring(text, (std.WideString*)((nint)source + 8), 0u, uint.MaxValue);
return self;
}
/// <summary>
/// Empties the node's text at byte 16. When bit 0 of flags is set, it also deletes the node. It
/// returns the node's address either way.
/// </summary>
internal static unsafe void* ReleaseNode(std.SetTree._Node* self, uint flags) {
std.WideString* text;
CMimeParserErrorEx* error = (CMimeParserErrorEx*)((nint)self + 8);
text = (std.WideString*)((nint)error + 8);
if (8u <= (uint)(*(int*)((nint)text + 20))) {
delete((void*)*(int*)text);
}
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
if ((flags & 1u) != 0u) {
delete((void*)self);
}
return (void*)self;
}
/// <summary>
/// Destroys the entry's header state. When bit 0 of flags is set, it also deletes the entry's own
/// memory.
/// </summary>
internal static unsafe void* ReleaseEntry(std.NodeHeader* self, uint flags) {
DestroyNodeHeader((std.NodeHeaderBase*)self);
if ((flags & 1u) != 0u) {
delete((void*)self);
}
return (void*)self;
}
internal static unsafe void ClearNodeBufferAlt(std.SetTree._Node* node) {
std.WideString* text;
CMimeParserErrorEx* error = (CMimeParserErrorEx*)((nint)node + 8);
text = (std.WideString*)((nint)error + 8);
if (8u <= (uint)(*(int*)((nint)text + 20))) {
delete((void*)*(int*)text);
}
*(int*)((nint)text + 20) = 7;
*(int*)((nint)text + 16) = 0;
*(short*)text = 0;
}
internal static unsafe void DestroyEntryPlain(std.NodeHeader* entry) {
DestroyNodeHeader((std.NodeHeaderBase*)entry);
}
/// <summary>
/// Builds a pair into the entry at _Pdest from _Src. A null destination does nothing. If
/// ConstructPair throws, the destination goes to placement delete.
/// </summary>
internal static unsafe void ConstructEntryFromSource(std.HashComparator* _Alval, std.NodeHeader* _Pdest, std.PairArgs* _Src) {
std.NodeHeader* target = _Pdest;
bool constructed = false;
try {
if (_Pdest == null) {
constructed = true;
return;
}
ConstructPair(_Pdest, _Src);
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, (void*)_Pdest);
}
}
}
/// <summary>
/// Writes the same pointer value into _Count consecutive 4-byte slots. With a count of 3, it writes
/// to _Dest+0, +4 and +8. A count of 0 writes nothing.
/// </summary>
internal static unsafe void FillPointerRange(std.WideString** _Dest, uint _Count, std.WideString** _Val) {
if (0u < _Count) {
do {
*(int*)_Dest = *(int*)_Val;
_Count = _Count - 1u;
_Dest = (std.WideString**)((nint)_Dest + 4);
} while (_Count > 0u);
}
}
internal static unsafe std.ContainerHead* IdentityBaseIteratorAlt(std.ContainerHead* _Arg) {
return _Arg;
}
internal static unsafe bool* IdentityFlagAlt(bool* _Arg) {
return _Arg;
}
internal static unsafe void ConstructEntryValue(std.HashComparator* allocator, std.NodeHeader* _Ptr, std.PairArgs* _Val) {
std.NodeHeader* target = _Ptr;
bool constructed = false;
try {
if (_Ptr == null) {
constructed = true;
return;
}
ConstructPair(_Ptr, _Val);
constructed = true;
} finally {
if (!constructed) {
delete((void*)target, (void*)_Ptr);
}
}
}
/// <summary>
/// Delegates to FindSubstringNative and returns its result unchanged.
/// </summary>
internal static unsafe sbyte* FindSubstring(sbyte* _Str, sbyte* _SubStr) {
return FindSubstringNative(_Str, _SubStr);
}
/// <summary>
/// Frees a block that was tagged by _MarkAllocaS. The tag word sits 8 bytes before the pointer the
/// caller received.
/// </summary>
internal static unsafe void _freea(void* _Memory) {
if (_Memory != null) {
_Memory = (void*)((nint)_Memory - 8);
// free runs only when the tag word holds this marker. A block tagged with any other value is left
// alone, and so is a null pointer.
if (*(int*)_Memory == 56797) {
free(_Memory);
}
}
}
/// <summary>
/// Writes the marker into the first word of a block and returns the address 8 bytes past it, so the
/// tag stays hidden in front of the caller's data. Null is returned unchanged.
/// </summary>
internal static unsafe void* _MarkAllocaS(void* _Ptr, uint _Marker) {
if (_Ptr != null) {
*(int*)_Ptr = (int)_Marker;
_Ptr = (void*)((nint)_Ptr + 8);
}
return _Ptr;
}
/// <summary>
/// Fills _N wide characters starting at _S with _C and returns _S. With _N of 0, nothing is
/// written.
/// </summary>
internal static unsafe char* wmemset(char* _S, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _C, uint _N) {
char* cursor = _S;
if (0u < _N) {
do {
*cursor = _C;
cursor = (char*)((nint)cursor + 2);
_N = _N - 1u;
} while (_N > 0u);
}
return _S;
}
/// <summary>
/// Copies a name and an address into the two fixed wide-character fields of a recipient. The
/// address field starts at byte 0 and the name field at byte 256. Each field takes at most 127
/// characters.
/// </summary>
internal static unsafe TRecipientEx* SetRecipientNames(TRecipientEx* self, char* Name, char* Address) {
// wcsncpy leaves the result unterminated when the source has 127 or more characters, so a
// terminator is written at 256 + 127*2 = 510. For the address field, it goes at 127*2 = 254.
wcsncpy((char*)((nint)self + 256), Name, 127u);
*(short*)((nint)self + 510) = 0;
wcsncpy((char*)self, Address, 127u);
*(short*)((nint)self + 254) = 0;
return self;
}
/// <summary>
/// Resets an attachment record. It sets the first word to 1 and empties the wide-character fields
/// at bytes 4, 524, 782 and 1302 by zeroing their first character. It zeroes the words at 1824 and
/// 1828 and sets the words at 1832 and 1836 to -1.
/// </summary>
internal static unsafe TAttachContentEx* ResetAttachContent(TAttachContentEx* self) {
*(int*)self = 1;
*(short*)((nint)self + 1302) = 0;
*(short*)((nint)self + 782) = 0;
*(short*)((nint)self + 524) = 0;
*(short*)((nint)self + 4) = 0;
*(int*)((nint)self + 1824) = 0;
*(int*)((nint)self + 1828) = 0;
*(int*)((nint)self + 1836) = -1;
*(int*)((nint)self + 1832) = -1;
return self;
}
/// <summary>
/// The C file handle of an input source is stored at byte 4. This call and the two after it pass
/// that handle straight to feof, ftell and fseek.
/// </summary>
internal static unsafe int IsInputAtEnd(CMsgParserEx.CInput* self) {
return feof((_iobuf*)*(int*)((nint)self + 4));
}
internal static unsafe int GetInputPosition(CMsgParserEx.CInput* self) {
return ftell((_iobuf*)*(int*)((nint)self + 4));
}
/// <summary>
/// Origin 0 is SEEK_SET, so fp is an absolute offset from the start of the file.
/// </summary>
internal static unsafe void SetInputPosition(CMsgParserEx.CInput* self, int fp) {
fseek((_iobuf*)*(int*)((nint)self + 4), fp, 0);
}
/// <summary>
/// Returns the current position at byte 8 minus the base at byte 4. This is the same relative
/// offset that SetMemInputPosition accepts: with a base of 100 and a position of 20, byte 8 holds
/// 120 and this method returns 20.
/// </summary>
internal static unsafe int GetMemInputRemaining(CMsgParserEx.CMemInput* self) {
return *(int*)((nint)self + 8) - *(int*)((nint)self + 4);
}
/// <summary>
/// Moves the memory input to base plus pos.
/// </summary>
internal static unsafe void SetMemInputPosition(CMsgParserEx.CMemInput* self, int pos) {
*(int*)((nint)self + 8) = *(int*)((nint)self + 4) + pos;
}
internal static unsafe void OnContentSize(CMsgParserEx.CMimeParserOutput2* self, int ContentSize) {
}
/// <summary>
/// Outputs the word at byte 8 as the skip position. Returns true only when the word at byte 16 is
/// nonzero.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool GetSkipPosition(CMsgParserEx.CFileOutput* self, int* skipPosition) {
*skipPosition = *(int*)((nint)self + 8);
int result;
if (*(int*)((nint)self + 16) == 0) {
result = 0;
} else {
result = 1;
}
return (byte)result != 0;
}
/// <summary>
/// Outputs -1 as the skip position and returns true.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool SkipUnsavedOutput(CMsgParserEx.CFileNoSaveOutput* self, int* skipPosition) {
*skipPosition = -1;
return true;
}
/// <summary>
/// Returns the address 160 bytes into the parser, where its attachment list is stored.
/// </summary>
internal static unsafe std.AttachmentList* GetInnerState(CMsgParserEx* self) {
return (std.AttachmentList*)((nint)self + 160);
}
/// <summary>
/// Stores only the delimiter pointer, not a copy of its characters, so the caller's string must
/// stay valid for as long as the lexer uses it.
/// </summary>
internal static unsafe void SetDelimiter(CMiniLex* self, char* Delimeter) {
*(int*)((nint)self + 4) = (int)Delimeter;
}
/// <summary>
/// Reads one line with fgets into Line, storing at most Size - 1 characters. Returns false when
/// there is no file or when fgets returns null, which happens at end of file or on a read error.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool ReadInputLine(CMsgParserEx.CInput* self, sbyte* Line, int Size) {
// Saving the position before the read lets RestoreInputPosition seek back to the start of the line
// just read, so the caller can put that line back.
uint file = (uint)(*(int*)((nint)self + 4));
if (file == 0u) {
return false;
}
*(int*)((nint)self + 8) = ftell((_iobuf*)file);
int result;
if ((nint)fgets(Line, Size, (_iobuf*)*(int*)((nint)self + 4)) == 0) {
result = 0;
} else {
result = 1;
}
return (byte)result != 0;
}
/// <summary>
/// Seeks back to the position that ReadInputLine saved at byte 8.
/// </summary>
internal static unsafe void RestoreInputPosition(CMsgParserEx.CInput* self) {
fseek((_iobuf*)*(int*)((nint)self + 4), *(int*)((nint)self + 8), 0);
}
/// <summary>
/// Copies the word at byte 12 into the current position at byte 8.
/// </summary>
internal static unsafe void ResetMemInputPosition(CMsgParserEx.CMemInput* self) {
*(int*)((nint)self + 8) = *(int*)((nint)self + 12);
}
/// <summary>
/// Copies the list's first word, its head node pointer, into the iterator, which holds nothing
/// else.
/// </summary>
internal static unsafe std.AttachmentConstIterator* CopyIteratorState(std.AttachmentList* self, std.AttachmentConstIterator* result) {
*(int*)result = *(int*)self;
return result;
}
internal static unsafe std.AttachmentIterator* CopyIteratorStateAlt(std.AttachmentList* self, std.AttachmentIterator* result) {
*(int*)result = *(int*)self;
return result;
}
/// <summary>
/// The list's element count is kept in the word at byte 4.
/// </summary>
internal static unsafe uint GetStateSize(std.AttachmentList* self) {
return (uint)(*(int*)((nint)self + 4));
}
internal static unsafe std.TextListIterator* CopyIteratorHandle(std.TextList* self, std.TextListIterator* result) {
*(int*)result = *(int*)self;
return result;
}
internal static unsafe std.AttachmentIterator* ResetIterator(std.AttachmentIterator* self) {
*(int*)self = 0;
return self;
}
/// <summary>
/// List nodes keep their value at byte 8. Byte 4 holds the link that GetNextNodePointer returns.
/// </summary>
internal static unsafe TAttachContentEx** GetIteratorValuePointer(std.AttachmentIterator* self) {
return (TAttachContentEx**)(*(int*)self + 8);
}
/// <summary>
/// Iterators are a single node pointer, so two iterators are unequal exactly when they point at
/// different nodes.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool NotEquals(std.AttachmentIterator* self, std.AttachmentIterator* _Right) {
return *(int*)self != *(int*)_Right;
}
internal static unsafe uint GetLength(std.SizeTraits* self) {
return (uint)(*(int*)((nint)self + 4));
}
internal static unsafe std.WideString* GetDataPointer(std.TextIterator* self) {
return (std.WideString*)(*(int*)self + 8);
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool NotEqualsAlt(std.TextIterator* self, std.TextIterator* _Right) {
return *(int*)self != *(int*)_Right;
}
/// <summary>
/// Points the buffer word at the inline storage that starts at byte 4, then converts psz into it.
/// The conversion may switch the buffer to heap memory if the text does not fit.
/// </summary>
internal static unsafe ATL.AnsiToWideText* InitFromAnsi(ATL.AnsiToWideText* self, sbyte* psz) {
*(int*)self = (int)((nint)self + 4);
ConvertAnsiToWide(self, psz, 3u);
return self;
}
/// <summary>
/// Frees the buffer only when it no longer points at the inline storage, so an inline buffer is
/// never passed to free.
/// </summary>
internal static unsafe void ReleaseBuffer(ATL.AnsiToWideText* self) {
char* buffer = (char*)*(int*)self;
if ((nint)buffer != (nint)self + 4) {
free((void*)buffer);
}
}
internal static unsafe char* GetBuffer(ATL.AnsiToWideText* self) {
return (char*)*(int*)self;
}
/// <summary>
/// Deletes the block whose address is stored in the proxy's first word.
/// </summary>
internal static unsafe void ReleaseStorage(std.AttachmentListProxy* self) {
delete((void*)*(int*)self);
}
/// <summary>
/// The node's first word is itself a node link, so the node's address can be used as the address of
/// that link.
/// </summary>
internal static unsafe std.AttachmentListNodes._Node** ToNodePointer(std.AttachmentListNodes._Node* _Pnode) {
return (std.AttachmentListNodes._Node**)_Pnode;
}
internal static unsafe TAttachContentEx** GetNodeValuePointer(std.AttachmentListNodes._Node* _Pnode) {
return (TAttachContentEx**)((nint)_Pnode + 8);
}
internal static unsafe std.AttachmentAllocator* GetAllocator(std.AttachmentAllocator* self) {
return self;
}
[System.Runtime.CompilerServices.SpecialName]
internal static unsafe std.AttachmentAllocator* CopyAllocator(std.AttachmentAllocator* self, std.AttachmentAllocator* other) {
return self;
}
internal static unsafe void DestroyList(std.TextList* self) {
TidyTextList(self);
}
internal static unsafe void ReleaseBlock(std.TextListProxy* self) {
delete((void*)*(int*)self);
}
internal static unsafe std.TextListNodes._Node** ToListNodePointer(std.TextListNodes._Node* _Pnode) {
return (std.TextListNodes._Node**)_Pnode;
}
internal static unsafe std.WideString* GetListNodeValue(std.TextListNodes._Node* _Pnode) {
return (std.WideString*)((nint)_Pnode + 8);
}
/// <summary>
/// Stores only the node pointer. The list proxy argument is not kept.
/// </summary>
internal static unsafe std.AttachmentIterator* InitIteratorNode(std.AttachmentIterator* self, std.AttachmentListNodes._Node* _Pnode, std.AttachmentListProxy* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool Equals(std.AttachmentIterator* self, std.AttachmentIterator* _Right) {
return *(int*)self == *(int*)_Right;
}
internal static unsafe std.AttachmentSetIterator* ResetSetIterator(std.AttachmentSetIterator* self) {
*(int*)self = 0;
return self;
}
internal static unsafe std.AttachmentConstIterator* InitNodeIterator(std.AttachmentConstIterator* self, std.AttachmentListNodes._Node* _Pnode, std.AttachmentListProxy* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
internal static unsafe void ClearBuffer(std.SizeTraits* self) {
FreeSizeTraitsStorage(self);
}
internal static unsafe void ReleaseHandle(std.SetComparator* self) {
delete((void*)*(int*)self);
}
internal static unsafe std.ProxyTraits* GetParserAllocator(std.ProxyTraits* self) {
return self;
}
[System.Runtime.CompilerServices.SpecialName]
internal static unsafe std.ProxyTraits* CopyParserAllocator(std.ProxyTraits* self, std.ProxyTraits* other) {
return self;
}
internal static unsafe std.MapIterator* CopyIteratorRef(std.MapIteratorBase* self, std.MapIterator* result) {
*(int*)result = *(int*)self;
return result;
}
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal static unsafe bool Equals2(std.TextIterator* self, std.TextIterator* _Right) {
return *(int*)self == *(int*)_Right;
}
internal static unsafe std.TextListIterator* InitListIterator(std.TextListIterator* self, std.TextListNodes._Node* _Pnode, std.TextListProxy* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
/// <summary>
/// Converts an ANSI string to wide characters in the given code page. A null input leaves the
/// buffer pointer null.
/// </summary>
internal static unsafe void ConvertAnsiToWide(ATL.AnsiToWideText* self, sbyte* psz, uint nCodePage) {
if (psz == null) {
*(int*)self = 0;
} else {
// The length includes the terminator, so the wide result comes back null-terminated.
int length = lstrlenA(psz) + 1;
// Sizes the buffer for the length. The inline storage at byte 4 holds up to 128 characters.
ConvAllocMemory((char**)self, length, (char*)((nint)self + 4), 128);
if (0 == MultiByteToWideChar(nCodePage, 0u, psz, length, (char*)*(int*)self, length)) {
bool converted = false;
// Only when the last error is 122 does the code ask MultiByteToWideChar for the required length,
// by passing a null buffer and a size of 0, then grow the buffer and convert again.
if (GetLastError() == 122u) {
int required = MultiByteToWideChar(nCodePage, 0u, psz, length, null, 0);
ConvAllocMemory((char**)self, required, (char*)((nint)self + 4), 128);
converted = 0 != MultiByteToWideChar(nCodePage, 0u, psz, length, (char*)*(int*)self, required);
}
// Any other error, or a failed retry, raises the last Win32 error as an exception.
if (!converted) {
ThrowLastWin32();
}
}
}
}
internal static unsafe std.AttachmentListNodes._Node** GetNextNodePointer(std.AttachmentListNodes._Node* _Pnode) {
return (std.AttachmentListNodes._Node**)((nint)_Pnode + 4);
}
internal static unsafe std.AttachmentListNodes* GetTreeAllocator(std.AttachmentListNodes* self, std.AttachmentAllocator* _Al) {
return self;
}
/// <summary>
/// Deletes the node block. The count is not used.
/// </summary>
internal static unsafe void FreeTreeNode(std.AttachmentNodeAllocator* self, std.AttachmentListNodes._Node* _Ptr, uint count) {
delete((void*)_Ptr);
}
/// <summary>
/// Allocates room for _Count attachment nodes through AllocateAttachmentNodeArray.
/// </summary>
internal static unsafe std.AttachmentListNodes._Node* AllocateTreeNodes(std.AttachmentNodeAllocator* self, uint _Count) {
return AllocateAttachmentNodeArray(_Count, null);
}
internal static unsafe std.TextListNodes._Node** GetListNextPointer(std.TextListNodes._Node* _Pnode) {
return (std.TextListNodes._Node**)((nint)_Pnode + 4);
}
internal static unsafe std.TextListNodes* GetListAllocator(std.TextListNodes* self, std.SetRangeTraits* _Al) {
return self;
}
internal static unsafe void FreeListNode(std.TextNodeAllocator* self, std.TextListNodes._Node* _Ptr, uint count) {
delete((void*)_Ptr);
}
internal static unsafe std.TextListNodes._Node* AllocateListNodes(std.TextNodeAllocator* self, uint _Count) {
return AllocateTextNodeArray(_Count, null);
}
internal static unsafe std.AttachmentSetIterator* InitSetIterator(std.AttachmentSetIterator* self, std.AttachmentListNodes._Node* _Pnode, std.AttachmentListProxy* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
/// <summary>
/// Reads back the node pointer that InitSetIterator stored.
/// </summary>
internal static unsafe std.AttachmentListNodes._Node* GetSetNodeValue(std.AttachmentSetIterator* self) {
return (std.AttachmentListNodes._Node*)*(int*)self;
}
internal static unsafe std.SetTree* GetNodeAllocator(std.SetTree* self, std.ProxyTraits* _Al) {
return self;
}
internal static unsafe std.TextIterator* InitListHandle(std.TextIterator* self, std.TextListNodes._Node* _Pnode, std.TextListProxy* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
internal static unsafe std.TextListNodes._Node* GetListHandleNode(std.TextListHandle* self) {
return (std.TextListNodes._Node*)*(int*)self;
}
internal static unsafe std.MapIterator* InitMapIterator(std.MapIterator* self, std.AllocatorBase._Node* _Pnode, std.ResourceHandle* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
/// <summary>
/// Returns a fixed maximum element count. The list argument is not used.
/// </summary>
internal static unsafe uint GetMaxStateSize(std.AttachmentList* self) {
return 1073741823u;
}
internal static unsafe uint GetTextListMaxSize(std.TextList* self) {
return 153391689u;
}
internal static unsafe std.TextListHandle* InitListHandleAlt(std.TextListHandle* self, std.TextListNodes._Node* _Pnode, std.TextListProxy* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
internal static unsafe std.ComparableHandle* InitMapHandle(std.ComparableHandle* self, std.AllocatorBase._Node* _Pnode, std.ResourceHandle* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
internal static unsafe uint GetMaxAllocatorSize(std.AttachmentAllocator* self) {
return 1073741823u;
}
internal static unsafe std.MapNodeHandle* InitMapNodeHandle(std.MapNodeHandle* self, std.AllocatorBase._Node* _Pnode, std.ResourceHandle* _Plist) {
*(int*)self = (int)_Pnode;
return self;
}
internal static unsafe TRecipientEx* IdentityRecipient(TRecipientEx* _Arg) {
return _Arg;
}
/// <summary>
/// Frees pBuff only when it is not the fixed buffer, following the same rule as ReleaseBuffer.
/// </summary>
internal static unsafe void FreeIfHeapAllocated(char* pBuff, char* pszFixedBuffer, int nFixedBufferLength) {
if ((nint)pBuff != (nint)pszFixedBuffer) {
free((void*)pBuff);
}
}
}
