/*
 * Provides the low-level helpers a MIME parser builds on: raw-offset accessors for wide and narrow
 * strings, container nodes and iterators, MIME error and field objects, plus line trimming and
 * charset conversion. Strings share one small-buffer layout: size at offset 16, capacity at offset
 * 20, and characters either inline at offset 0 or reached through a heap pointer stored there once
 * capacity reaches 8 wide or 16 narrow characters. Constructors first put that layout into the
 * empty inline state (capacity 7 or 15, size 0, leading NUL) and only then call the assign
 * helpers, so those helpers never read uninitialized fields. Parsed text passes through the
 * trimming helpers and ConvertCharset, which sends one code page through DecodeIso2022Kr before
 * converting to UTF-16 with MultiByteToWideChar.
 */
using std;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideStringOwnsPointer(WideString* a, char* _Ptr)
	{
		if (_Ptr != null)
		{
			// A capacity of 8 or more means the first word holds a heap pointer; a smaller
			// capacity means the characters sit inline at offset 0.
			char* first = *(uint*)((byte*)a + 20) >= 8u ? *(char**)a : (char*)a;
			if (_Ptr >= first && first + *(int*)((byte*)a + 16) > _Ptr)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The count is not used; the whole block goes to delete.
	/// </summary>
	internal static unsafe void DeallocateWideChars(WideAllocator* a, char* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Returns the address of the single byte at offset 69 of a hash node, leaving its meaning to
	/// the callers.
	/// </summary>
	internal static unsafe sbyte* GetNodeFlagAddress(HashNodeMap._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 69);
	}

	/// <summary>
	/// The head, left and right links sit at offsets 0, 4 and 8, one 4-byte pointer each, so these
	/// accessors return addresses that callers can write through to relink nodes.
	/// </summary>
	internal static unsafe HashNodeMap._Node** GetNodeHeadLink(HashNodeMap._Node* _Pnode)
	{
		return (HashNodeMap._Node**)_Pnode;
	}

	internal static unsafe HashNodeMap._Node** GetNodeLeftLink(HashNodeMap._Node* _Pnode)
	{
		return (HashNodeMap._Node**)((byte*)_Pnode + 4);
	}

	internal static unsafe HashNodeMap._Node** GetNodeRightLink(HashNodeMap._Node* _Pnode)
	{
		return (HashNodeMap._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// The node's payload starts right after the three link words, at offset 12.
	/// </summary>
	internal static unsafe NodeHeader* GetNodeValueField(HashNodeMap._Node* _Pnode)
	{
		return (NodeHeader*)((byte*)_Pnode + 12);
	}

	internal static unsafe HashComparator* AssignFromIterator(HashComparator* a, HashComparator* b)
	{
		return a;
	}

	/// <summary>
	/// The iterator is just the node pointer stored in its first word; the list argument is not
	/// stored. The other Init…Iterator helpers below follow the same pattern for their container
	/// types.
	/// </summary>
	internal static unsafe Bookmark* InitMapIterator(Bookmark* a, HashNodeMap._Node* _Pnode, HashAllocator* _Plist)
	{
		*(HashNodeMap._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe SetIterator* InitSetIterator(SetIterator* a, SetContainer._Node* _Pnode, SetAllocList* _Plist)
	{
		*(SetContainer._Node**)a = _Pnode;
		return a;
	}

	/// <summary>
	/// List node payload begins after two link words, at offset 8.
	/// </summary>
	internal static unsafe _FIELD* GetListNodeDataField(ListContainer._Node* _Pnode)
	{
		return (_FIELD*)((byte*)_Pnode + 8);
	}

	internal static unsafe ListIterator* InitListIterator(ListIterator* a, ListContainer._Node* _Pnode, ListAllocList* _Plist)
	{
		*(ListContainer._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe _FILE* GetDequeNodeMetaField(DequeContainer._Node* _Pnode)
	{
		return (_FILE*)((byte*)_Pnode + 8);
	}

	internal static unsafe DequeIterator* InitDequeIterator(DequeIterator* a, DequeContainer._Node* _Pnode, DequeAllocList* _Plist)
	{
		*(DequeContainer._Node**)a = _Pnode;
		return a;
	}

	/// <summary>
	/// Clears the iterator's first word, leaving it holding no node.
	/// </summary>
	internal static unsafe NullableIterator* ResetIterator(NullableIterator* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe VectorIterator* InitVectorIterator(VectorIterator* a, TreeContainer._Node* _Pnode, TreeAllocList* _Plist)
	{
		*(TreeContainer._Node**)a = _Pnode;
		return a;
	}

	/// <summary>
	/// Narrow counterpart of WideStringOwnsPointer; the inline buffer holds 16 bytes here, so the
	/// heap pointer is used once capacity is 16 or more.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NarrowStringOwnsPointer(NarrowString* a, sbyte* _Ptr)
	{
		if (_Ptr != null)
		{
			sbyte* first = *(uint*)((byte*)a + 20) >= 16u ? *(sbyte**)a : (sbyte*)a;
			if (_Ptr >= first && first + *(int*)((byte*)a + 16) > _Ptr)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns a fixed size ceiling rather than deriving one from the allocator.
	/// </summary>
	internal static unsafe uint GetWideStringMaxSize(WideString* a)
	{
		return 2147483646u;
	}

	internal static unsafe ContainerHeadB* InitHashIterator(ContainerHeadB* a, HashNodeMap._Node* _Pnode, HashAllocator* _Plist)
	{
		*(HashNodeMap._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe TreeIterator* InitTreeIterator(TreeIterator* a, SetContainer._Node* _Pnode, SetAllocList* _Plist)
	{
		*(SetContainer._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe StringIterator* InitStringIterator(StringIterator* a, ListContainer._Node* _Pnode, ListAllocList* _Plist)
	{
		*(ListContainer._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe NullableIterator* ResetIteratorToNode(NullableIterator* a, DequeContainer._Node* _Pnode, DequeAllocList* _Plist)
	{
		*(DequeContainer._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe FastIterator* InitFastIterator(FastIterator* a, TreeContainer._Node* _Pnode, TreeAllocList* _Plist)
	{
		*(TreeContainer._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe uint GetNarrowStringMaxSize(NarrowString* a)
	{
		return 4294967294u;
	}

	/// <summary>
	/// Capacity is counted in characters, not bytes.
	/// </summary>
	internal static unsafe char* AllocateWideChars(WideAllocator* a, uint _Count)
	{
		return AllocateCharArray(_Count, null);
	}

	internal static unsafe uint GetWideAllocatorMaxCount(WideAllocator* a)
	{
		return 2147483647u;
	}

	internal static unsafe IteratorHolder* InitOrderedIterator(IteratorHolder* a, TreeContainer._Node* _Pnode, TreeAllocList* _Plist)
	{
		*(TreeContainer._Node**)a = _Pnode;
		return a;
	}

	internal static unsafe uint GetMaxIndex(IndexLimit* a)
	{
		return uint.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideStringEqualsLiteral(WideString* _Left, char* _Right)
	{
		char* end = _Right;
		while (*end != '\0')
		{
			end++;
		}
		uint length = (uint)(end - _Right);
		return CompareWideSubstring(_Left, 0u, *(uint*)((byte*)_Left + 16), _Right, length) == 0;
	}

	internal static unsafe WideString* AsWideString(WideString* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CMimeError* AsMimeError(CMimeError* _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AllocatorNotEqual(WideAllocator* _Left, WideAllocator* _Right)
	{
		return false;
	}

	internal static unsafe WideString* AsWideStringFromBuffer(NodeHeader* _Val)
	{
		return (WideString*)_Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideStringLessThan(WideString* _Left, WideString* _Right)
	{
		uint rightSize = *(uint*)((byte*)_Right + 16);
		// The right string's characters are resolved through the same inline-or-heap rule on its
		// capacity field.
		char* rightChars = *(uint*)((byte*)_Right + 20) >= 8u ? *(char**)_Right : (char*)_Right;
		return CompareWideSubstring(_Left, 0u, *(uint*)((byte*)_Left + 16), rightChars, rightSize) < 0;
	}

	internal static unsafe WideAllocator* AsWideAllocator(WideAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe WideString* AssignWideLiteral(WideString* a, char* _Ptr)
	{
		char* end = _Ptr;
		while (*end != '\0')
		{
			end++;
		}
		uint length = (uint)(end - _Ptr);
		return AppendWideBuffer(a, _Ptr, length);
	}

	internal static unsafe void ReserveWideString(WideString* a, uint _Newcap)
	{
		uint size = *(uint*)((byte*)a + 16);
		if (size <= _Newcap && *(uint*)((byte*)a + 20) != _Newcap)
		{
			// After GrowWideString succeeds, the saved size is written back and a NUL is placed at
			// that index, because the buffer may now be a different block.
			if (GrowWideString(a, _Newcap, true))
			{
				*(uint*)((byte*)a + 16) = size;
				char* chars = *(uint*)((byte*)a + 20) >= 8u ? *(char**)a : (char*)a;
				chars[size] = '\0';
			}
		}
	}

	internal static unsafe int CompareWideStrings(WideString* a, WideString* _Right)
	{
		uint rightSize = *(uint*)((byte*)_Right + 16);
		char* rightChars = *(uint*)((byte*)_Right + 20) >= 8u ? *(char**)_Right : (char*)_Right;
		return CompareWideSubstring(a, 0u, *(uint*)((byte*)a + 16), rightChars, rightSize);
	}

	internal static unsafe int CompareWideStringToLiteral(WideString* a, char* _Ptr)
	{
		char* end = _Ptr;
		while (*end != '\0')
		{
			end++;
		}
		uint length = (uint)(end - _Ptr);
		return CompareWideSubstring(a, 0u, *(uint*)((byte*)a + 16), _Ptr, length);
	}

	/// <summary>
	/// Tree nodes use the same link layout as hash nodes: head at offset 0, left at offset 4.
	/// </summary>
	internal static unsafe TreeContainer._Node** GetTreeHeadLink(TreeContainer._Node* _Pnode)
	{
		return (TreeContainer._Node**)_Pnode;
	}

	internal static unsafe TreeContainer._Node** GetTreeLeftLink(TreeContainer._Node* _Pnode)
	{
		return (TreeContainer._Node**)((byte*)_Pnode + 4);
	}

	internal static unsafe TreeContainer._Node* GetIteratorNode(IteratorHolder* a)
	{
		return *(TreeContainer._Node**)a;
	}

	internal static unsafe WideString* AppendWideLiteral(WideString* a, char* _Ptr)
	{
		char* end = _Ptr;
		while (*end != '\0')
		{
			end++;
		}
		uint length = (uint)(end - _Ptr);
		return AppendWideBuffer(a, _Ptr, length);
	}

	/// <summary>
	/// Both limits return the same fixed ceiling without consulting the container.
	/// </summary>
	internal static unsafe uint GetMaxElementCount(ElementLimit* a)
	{
		return 134217727u;
	}

	internal static unsafe uint GetMaxNodeCount(NodeAllocator* a)
	{
		return 134217727u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AllocatorEquals(WideAllocator* a, WideAllocator* b)
	{
		return true;
	}

	/// <summary>
	/// The error payload of a tree node starts at offset 8, after the two link words it shares with
	/// the layout above.
	/// </summary>
	internal static unsafe CMimeError* GetTreeErrorField(TreeContainer._Node* _Pnode)
	{
		return (CMimeError*)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// The count is not used; the block is released as a whole.
	/// </summary>
	internal static unsafe void DeallocateNode(NodeAllocatorAlt* a, TreeContainer._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe TreeContainer._Node* AllocateNodes(NodeAllocatorAlt* a, uint _Count)
	{
		return AllocateNodeArray(_Count, null);
	}

	internal static unsafe CMimeError* AsMimeErrorRef(CMimeError* _Val)
	{
		return _Val;
	}

	internal static unsafe void ConstructMimeErrorCopy(NodeAllocator* _Alval, CMimeError* _Pdest, CMimeError* _Src)
	{
		bool constructed = false;
		// The flag only becomes true once construction finishes, so the finally block calls the
		// matching delete hook only when an exception escaped.
		try
		{
			if (_Pdest != null)
			{
				*(int*)_Pdest = *(int*)_Src;
				// The reset of capacity, size and first character has to happen before
				// AssignWideSubstring, since the destination memory is raw and would otherwise be
				// read as a string.
				WideString* message = (WideString*)((byte*)_Pdest + 4);
				*(int*)((byte*)message + 20) = 7;
				*(int*)((byte*)message + 16) = 0;
				*(char*)message = '\0';
				AssignWideSubstring(message, (WideString*)((byte*)_Src + 4), 0u, uint.MaxValue);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	internal static unsafe void ConstructMimeErrorFromValue(NodeAllocator* a, CMimeError* _Ptr, CMimeError* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
				WideString* message = (WideString*)((byte*)_Ptr + 4);
				*(int*)((byte*)message + 20) = 7;
				*(int*)((byte*)message + 16) = 0;
				*(char*)message = '\0';
				AssignWideSubstring(message, (WideString*)((byte*)_Val + 4), 0u, uint.MaxValue);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static unsafe CMimeError* AssignMimeError(CMimeError* a, CMimeError* b)
	{
		*(int*)a = *(int*)b;
		WideString* message = (WideString*)((byte*)a + 4);
		*(int*)((byte*)message + 20) = 7;
		*(int*)((byte*)message + 16) = 0;
		*(char*)message = '\0';
		AssignWideSubstring(message, (WideString*)((byte*)b + 4), 0u, uint.MaxValue);
		return a;
	}

	internal static unsafe void delete(void* a, void* b)
	{
	}

	/// <summary>
	/// Allocates nothing and returns the address it was given, so objects are built in memory the
	/// caller already owns.
	/// </summary>
	internal static unsafe void* PlacementAllocate(uint size, void* _Where)
	{
		return _Where;
	}

	internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)memmove(_S1, _S2, _N << 1);
	}

	internal static unsafe char* wmemchr(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
	{
		while (_N > 0u)
		{
			if (*_S == _C)
			{
				return _S;
			}
			_S++;
			_N--;
		}
		return null;
	}

	internal static unsafe int CompareWideCharBuffers(char* _S1, char* _S2, uint _N)
	{
		while (_N > 0u)
		{
			if (*_S1 != *_S2)
			{
				return *_S1 < *_S2 ? -1 : 1;
			}
			_S1++;
			_S2++;
			_N--;
		}
		return 0;
	}

	internal static unsafe void WriteOutputData(CMimeParserOutput* a, sbyte* Data, int Size)
	{
		fwrite(Data, 1u, (uint)Size, (_iobuf*)((byte*)__iob_func() + 32));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CanSkipPosition(CMimeParserOutput* a, int* skipPosition)
	{
		return true;
	}

	/// <summary>
	/// The start and end positions are kept in the output object's second and third words, offsets
	/// 4 and 8.
	/// </summary>
	internal static unsafe void SetOutputStartPosition(CMimeParserOutput* a, int pos)
	{
		*(int*)((byte*)a + 4) = pos;
	}

	internal static unsafe void SetOutputEndPosition(CMimeParserOutput* a, int pos)
	{
		*(int*)((byte*)a + 8) = pos;
	}

	internal static unsafe char* FillWideChars(char* _First, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		char* p = _First;
		uint counter = _Count;
		while (counter > 0u)
		{
			*p = _Ch;
			p++;
			counter--;
		}
		return _First;
	}

	internal static unsafe int CompareUnsignedBytes(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		byte* left = (byte*)_First1;
		byte* right = (byte*)_First2;
		while (_Count != 0u)
		{
			if (*left != *right)
			{
				return *left > *right ? 1 : -1;
			}
			left++;
			right++;
			_Count--;
		}
		return 0;
	}

	internal static unsafe std._Container_proxy* InitContainerProxy(std._Container_proxy* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		return a;
	}

	internal static unsafe std._Iterator_base12* InitIteratorBase(std._Iterator_base12* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		return a;
	}

	internal static unsafe void DestroyIteratorBase(std._Iterator_base12* a)
	{
	}

	internal static unsafe WideString* GetAttrValue(CMimeFieldAttrEx* a)
	{
		return (WideString*)((byte*)a + 28);
	}

	internal static unsafe WideString* FindAttrValue(CMimeFieldEx* a, WideString* AttrName)
	{
		CMimeFieldAttrEx* attr = FindAttribute(a, AttrName);
		if (attr != null)
		{
			return (WideString*)((byte*)attr + 28);
		}
		return (WideString*)((byte*)a + 68);
	}

	internal static unsafe void* DestroyFieldAttr(CMimeFieldAttrEx* a, uint flags)
	{
		DestroyFieldAttrMembers(a);
		if ((flags & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe int GetContentCodePage(CMimeContentEx* a)
	{
		return *(int*)a;
	}

	internal static unsafe void SetContentCodePage(CMimeContentEx* a, int CP)
	{
		*(int*)a = CP;
	}

	internal static unsafe void* DestroyField(CMimeFieldEx* a, uint flags)
	{
		DestroyFieldMembers(a);
		if ((flags & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe CMimeParserErrorEx* InitParserError(CMimeParserErrorEx* a, CMimeParserErrorEx.MPERROR Err, int nLine, WideString* Line)
	{
		*(int*)a = (int)Err;
		*(int*)((byte*)a + 4) = nLine;
		WideString* message = (WideString*)((byte*)a + 8);
		*(int*)((byte*)message + 20) = 7;
		*(int*)((byte*)message + 16) = 0;
		*(char*)message = '\0';
		AssignWideSubstring(message, Line, 0u, uint.MaxValue);
		return a;
	}

	internal static unsafe void ResetContentNames(CMimeParserEx* a, WideString* names)
	{
		ResetNames((CMimeContentEx*)((byte*)a + 12), names);
	}

	internal static unsafe void DestroyListProxy(ListProxy* a)
	{
		DestroyHashTable((HashTable*)a);
	}

	internal static unsafe void DestroyVectorProxy(PairArgs* a)
	{
		DestroyPairArgs((PairArgsBase*)a);
	}

	internal static unsafe void ClearParserErrorLine(CMimeParserErrorEx* a)
	{
		WideString* message = (WideString*)((byte*)a + 8);
		if (*(uint*)((byte*)message + 20) >= 8u)
		{
			delete(*(char**)message);
		}
		*(int*)((byte*)message + 20) = 7;
		*(int*)((byte*)message + 16) = 0;
		*(char*)message = '\0';
	}

	internal static unsafe void TrimLineEnding(CMimeParserEx* a, sbyte* str)
	{
		sbyte* end = str;
		while (*end != 0)
		{
			end++;
		}
		int index = (int)(end - str) - 1;
		if (index >= 0 && str[index] == 10)
		{
			str[index] = 0;
		}
		// The index steps back whether or not the previous byte matched, so each check looks at a
		// fixed position from the end.
		index--;
		if (index >= 0 && str[index] == 13)
		{
			str[index] = 0;
		}
		index--;
		if (index >= 0 && str[index] == 13)
		{
			str[index] = 0;
		}
	}

	internal static unsafe void TrimTrailingNewlines(CMimeParserEx* a, NarrowString* str)
	{
		uint size = *(uint*)((byte*)str + 16);
		int length = (int)size;
		while (length >= 1)
		{
			// The character pointer is read again on every pass because erasing may change the
			// buffer.
			sbyte* chars = *(uint*)((byte*)str + 20) >= 16u ? *(sbyte**)str : (sbyte*)str;
			if (chars[length - 1] != 10)
			{
				break;
			}
			int cut = 1;
			if (length >= 2 && chars[length - 2] == 13)
			{
				cut = 2;
			}
			uint newSize = (uint)(length - cut);
			if (newSize <= size)
			{
				EraseNarrow(str, newSize, uint.MaxValue);
			}
			else
			{
				AppendNarrowRepeat(str, newSize - size, 0);
			}
			size = *(uint*)((byte*)str + 16);
			length = (int)size;
		}
	}

	internal static unsafe void TrimTrailingNewlinesWide(CMimeParserEx* a, WideString* str)
	{
		uint size = *(uint*)((byte*)str + 16);
		int length = (int)size;
		while (length >= 1)
		{
			char* chars = *(uint*)((byte*)str + 20) >= 8u ? *(char**)str : (char*)str;
			if (chars[length - 1] != '\n')
			{
				break;
			}
			int cut = 1;
			if (length >= 2 && chars[length - 2] == '\r')
			{
				cut = 2;
			}
			uint newSize = (uint)(length - cut);
			if (newSize <= size)
			{
				EraseWide(str, newSize, uint.MaxValue);
			}
			else
			{
				AppendWideRepeat(str, newSize - size, '\0');
			}
			size = *(uint*)((byte*)str + 16);
			length = (int)size;
		}
	}

	internal static unsafe void TrimCharacters(CMimeParserEx* a, WideString* str, WideString* trimstr)
	{
		uint trimLength = *(uint*)((byte*)trimstr + 16);
		char* trimChars = *(uint*)((byte*)trimstr + 20) >= 8u ? *(char**)trimstr : (char*)trimstr;
		EraseWide(str, FindLastCharOfCount(str, trimChars, uint.MaxValue, trimLength) + 1u, uint.MaxValue);
		// The trim characters are read again before the second erase instead of reusing the
		// earlier pointer.
		trimLength = *(uint*)((byte*)trimstr + 16);
		trimChars = *(uint*)((byte*)trimstr + 20) >= 8u ? *(char**)trimstr : (char*)trimstr;
		EraseWide(str, 0u, FindFirstNotOfCount(str, trimChars, 0u, trimLength));
	}

	internal static unsafe uint ConvertCharset(char* Charset, sbyte* pInput, char* pOutput, int cchOutput)
	{
		uint codePage = GetCodePageFromCharset(Charset);
		if (codePage == 50225u)
		{
			// This code page is first rewritten by DecodeIso2022Kr into a malloc'd buffer of
			// cchOutput bytes, which is then converted with code page 949 rather than the original
			// one. The buffer is freed on both the failure and the success path.
			sbyte* decoded = (sbyte*)malloc((uint)cchOutput);
			DecodeIso2022Kr(pInput, decoded, cchOutput);
			if (MultiByteToWideChar(949u, 0u, decoded, -1, pOutput, cchOutput) == 0)
			{
				free(decoded);
				return GetLastError();
			}
			free(decoded);
		}
		else if (MultiByteToWideChar(codePage, 0u, pInput, -1, pOutput, cchOutput) == 0)
		{
			return GetLastError();
		}
		return 0u;
	}

	internal static unsafe void DecodeIso2022Kr(sbyte* srcbuf, sbyte* dstbuf, int dstlen)
	{
		int written = 0;
		sbyte current = *srcbuf;
		if (current != 0)
		{
			sbyte* scan = srcbuf;
			while (*scan != 0 && *scan != 27)
			{
				scan++;
			}
			if (*scan == 27)
			{
				// copy the plain text in front of the first escape sequence
				int limit = dstlen - 1;
				bool reachedEscape = false;
				while (written < limit)
				{
					if (current == 27)
					{
						reachedEscape = true;
						break;
					}
					dstbuf[written] = current;
					written++;
					srcbuf++;
					current = *srcbuf;
					if (current == 0)
					{
						break;
					}
				}
				if (reachedEscape)
				{
					// SkipEscapeBytes stops on the last escape byte, and the +1 moves to the first
					// byte after the sequence.
					srcbuf = SkipEscapeBytes(srcbuf, 3) + 1;
				}
			}
		}

		// shift out / shift in: bytes inside a shifted block get their high bit set, escape sequences are skipped
		bool shifted = false;
		sbyte value = *srcbuf;
		if (value != 0)
		{
			int limit = dstlen - 1;
			while (written < limit)
			{
				// While shifted, only printable bytes 33 to 126 are emitted; SI (15) or an escape
				// ends the block, and any other byte is dropped.
				if (shifted)
				{
					if (value >= 33 && value <= 126)
					{
						dstbuf[written] = (sbyte)(value | -128);
						written++;
					}
					else if (value == 15)
					{
						shifted = false;
					}
					else if (value == 27)
					{
						srcbuf = SkipEscapeBytes(srcbuf, 3);
						shifted = false;
					}
				}
				else if (value == 14)
				{
					shifted = true;
				}
				else if (value == 27)
				{
					srcbuf = SkipEscapeBytes(srcbuf, 3);
				}
				else
				{
					dstbuf[written] = value;
					written++;
				}
				srcbuf++;
				value = *srcbuf;
				if (value == 0)
				{
					break;
				}
			}
		}
		// The terminator goes at the final count, which is at most dstlen - 1.
		dstbuf[written] = 0;
	}

	private static unsafe sbyte* SkipEscapeBytes(sbyte* p, int count)
	{
		while (count > 0 && p[1] != 0)
		{
			p++;
			count--;
		}
		return p;
	}

	internal static unsafe byte HexDigitValue(CMimeParserEx* b, [MarshalAs(UnmanagedType.U2)] char a)
	{
		byte value = 0;
		if (a >= '0' && a <= '9')
		{
			value = (byte)(a - '0');
		}
		else if (a >= 'A' && a <= 'F')
		{
			value = (byte)(a - 'A' + 10);
		}
		return value;
	}

	internal static unsafe NarrowString* AssignNarrowString(NarrowString* a, NarrowString* _Right)
	{
		*(int*)((byte*)a + 20) = 15;
		*(int*)((byte*)a + 16) = 0;
		*(sbyte*)a = 0;
		AssignNarrowSubstring(a, _Right, 0u, uint.MaxValue);
		return a;
	}

	internal static unsafe NarrowString* ClearNarrowString(NarrowString* a)
	{
		*(int*)((byte*)a + 20) = 15;
		*(int*)((byte*)a + 16) = 0;
		*(sbyte*)a = 0;
		return a;
	}

	internal static unsafe NarrowString* AssignNarrowBuffer(NarrowString* a, sbyte* _Ptr, uint _Count)
	{
		*(int*)((byte*)a + 20) = 15;
		*(int*)((byte*)a + 16) = 0;
		*(sbyte*)a = 0;
		AssignNarrowChars(a, _Ptr, _Count);
		return a;
	}

	internal static unsafe NarrowString* ConstructNarrowStringCopy(NarrowString* a, NarrowString* _Right)
	{
		*(int*)((byte*)a + 20) = 15;
		*(int*)((byte*)a + 16) = 0;
		*(sbyte*)a = 0;
		MoveAssignNarrow(a, _Right);
		return a;
	}

	internal static unsafe NarrowString* AppendNarrowString(NarrowString* a, NarrowString* _Right)
	{
		return AssignNarrowSubstring(a, _Right, 0u, uint.MaxValue);
	}

	internal static unsafe NarrowString* AssignNarrowLiteral(NarrowString* a, sbyte* _Ptr)
	{
		sbyte* end = _Ptr;
		while (*end != 0)
		{
			end++;
		}
		int length = (int)(end - _Ptr);
		return AppendNarrowBuffer(a, _Ptr, (uint)length);
	}

	internal static unsafe NarrowString* AppendNarrowLiteral(NarrowString* a, sbyte* _Ptr)
	{
		sbyte* end = _Ptr;
		while (*end != 0)
		{
			end++;
		}
		int length = (int)(end - _Ptr);
		return AppendNarrowBuffer(a, _Ptr, (uint)length);
	}

	internal static unsafe NarrowCharPtr* GetNarrowStringBegin(NarrowString* a, NarrowCharPtr* b)
	{
		sbyte* chars = *(uint*)((byte*)a + 20) >= 16u ? *(sbyte**)a : (sbyte*)a;
		*(sbyte**)b = chars;
		return b;
	}

	internal static unsafe NarrowCharPtr* GetNarrowStringEnd(NarrowString* a, NarrowCharPtr* b)
	{
		sbyte* chars = *(uint*)((byte*)a + 20) >= 16u ? *(sbyte**)a : (sbyte*)a;
		*(sbyte**)b = chars + *(int*)((byte*)a + 16);
		return b;
	}

	internal static unsafe void ResizeNarrowString(NarrowString* a, uint _Newsize)
	{
		uint size = *(uint*)((byte*)a + 16);
		if (_Newsize <= size)
		{
			EraseNarrow(a, _Newsize, uint.MaxValue);
		}
		else
		{
			AppendNarrowRepeat(a, _Newsize - size, 0);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NarrowStringIsEmpty(NarrowString* a)
	{
		return *(int*)((byte*)a + 16) == 0;
	}

	internal static unsafe int CompareNarrowStrings(NarrowString* a, NarrowString* _Right)
	{
		uint rightSize = *(uint*)((byte*)_Right + 16);
		sbyte* rightChars = *(uint*)((byte*)_Right + 20) >= 16u ? *(sbyte**)_Right : (sbyte*)_Right;
		return CompareNarrowSubstring(a, 0u, *(uint*)((byte*)a + 16), rightChars, rightSize);
	}

	internal static unsafe int CompareNarrowStringToLiteral(NarrowString* a, sbyte* _Ptr)
	{
		sbyte* end = _Ptr;
		while (*end != 0)
		{
			end++;
		}
		int length = (int)(end - _Ptr);
		return CompareNarrowSubstring(a, 0u, *(uint*)((byte*)a + 16), _Ptr, (uint)length);
	}

	internal static unsafe WideString* AssignWideChars(WideString* a, char* _Ptr, uint _Count)
	{
		*(int*)((byte*)a + 20) = 7;
		*(int*)((byte*)a + 16) = 0;
		*(char*)a = '\0';
		AssignWideBuffer(a, _Ptr, _Count);
		return a;
	}

	internal static unsafe WideString* AssignWideLiteralResult(WideString* a, char* _Ptr)
	{
		char* end = _Ptr;
		while (*end != '\0')
		{
			end++;
		}
		uint length = (uint)(end - _Ptr);
		return AssignWideBuffer(a, _Ptr, length);
	}

	internal static unsafe WideCharPtr* GetWideStringBegin(WideString* a, WideCharPtr* b)
	{
		char* chars = *(uint*)((byte*)a + 20) >= 8u ? *(char**)a : (char*)a;
		*(char**)b = chars;
		return b;
	}

	internal static unsafe WideCharPtrOut* GetWideStringBeginOut(WideString* a, WideCharPtrOut* b)
	{
		char* chars = *(uint*)((byte*)a + 20) >= 8u ? *(char**)a : (char*)a;
		*(char**)b = chars;
		return b;
	}

	internal static unsafe WideCharPtr* GetWideStringEnd(WideString* a, WideCharPtr* b)
	{
		char* chars = *(uint*)((byte*)a + 20) >= 8u ? *(char**)a : (char*)a;
		*(char**)b = chars + *(int*)((byte*)a + 16);
		return b;
	}

	internal static unsafe WideCharPtrOut* GetWideStringEndOut(WideString* a, WideCharPtrOut* b)
	{
		char* chars = *(uint*)((byte*)a + 20) >= 8u ? *(char**)a : (char*)a;
		*(char**)b = chars + *(int*)((byte*)a + 16);
		return b;
	}
}
