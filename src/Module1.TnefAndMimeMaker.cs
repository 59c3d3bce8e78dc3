/*
 * Gathers low-level helpers for TNEF decoding and MIME building. These are an MD4 block transform,
 * host-order integer reads, a UTF-16 to UTF-8 converter, and TNEF attachment and MAPI bookkeeping.
 * The rest are small construct, destroy, allocate and forward routines for the node containers
 * that hold errors, recipients, fields and files. Structures are reached through fixed byte
 * offsets, with pointers stored as 32-bit integers, so every offset assumes that layout.
 * Attachments form a list linked through the word 92 bytes into each record, which
 * TNEFAttachmentMAPI and TNEFFree both walk; container nodes keep their value 8 bytes past the
 * node start.
 */
using std;
internal partial class Module1
{
    /// <summary>
    /// Applies the MD4 compression function to num consecutive 64-byte blocks at data, updating the
    /// four 32-bit chaining words at the start of the context in place. Message words are read as
    /// native uint values with no byte swapping. A num of 0 leaves the state unchanged; the caller
    /// must supply num*64 readable bytes, since no length is checked.
    /// </summary>
    internal static unsafe void md4_block_host_order(MD4_CTX* c, void* data, int num)
    {
        // The first four uint words of the context are taken as the chaining values A, B, C and D.
        uint* state = (uint*)c;
        uint* X = (uint*)data;
        uint A = state[0];
        uint B = state[1];
        uint C = state[2];
        uint D = state[3];
        // Each pass consumes one block of 16 words; num counts blocks, not bytes.
        while (num != 0)
        {
            num = num - 1;

            // Round 1: ((C^D)&B)^D takes each bit from C where B has a 1 and from D where B has a
            // 0, so for C=0, D=1 the bit is 0 when B=1 and 1 when B=0. Words are used in order 0
            // to 15, and the steps rotate by 3, 7, 11 and 19 in turn.
            A = ((C ^ D) & B ^ D) + X[0] + A;
            // A << 3 | A >> 29 is a 32-bit left rotation by 3; in every rotation here the two
            // shift counts add to 32, so no bit is lost.
            A = A << 3 | A >> 29;
            D = ((B ^ C) & A ^ C) + X[1] + D;
            D = D << 7 | D >> 25;
            C = ((A ^ B) & D ^ B) + X[2] + C;
            C = C << 11 | C >> 21;
            B = ((D ^ A) & C ^ A) + X[3] + B;
            B = B << 19 | B >> 13;
            A = ((C ^ D) & B ^ D) + X[4] + A;
            A = A << 3 | A >> 29;
            D = ((B ^ C) & A ^ C) + X[5] + D;
            D = D << 7 | D >> 25;
            C = ((A ^ B) & D ^ B) + X[6] + C;
            C = C << 11 | C >> 21;
            B = ((D ^ A) & C ^ A) + X[7] + B;
            B = B << 19 | B >> 13;
            A = ((C ^ D) & B ^ D) + X[8] + A;
            A = A << 3 | A >> 29;
            D = ((B ^ C) & A ^ C) + X[9] + D;
            D = D << 7 | D >> 25;
            C = ((A ^ B) & D ^ B) + X[10] + C;
            C = C << 11 | C >> 21;
            B = ((D ^ A) & C ^ A) + X[11] + B;
            B = B << 19 | B >> 13;
            A = ((C ^ D) & B ^ D) + X[12] + A;
            A = A << 3 | A >> 29;
            D = ((B ^ C) & A ^ C) + X[13] + D;
            D = D << 7 | D >> 25;
            C = ((A ^ B) & D ^ B) + X[14] + C;
            C = C << 11 | C >> 21;
            B = ((D ^ A) & C ^ A) + X[15] + B;
            B = B << 19 | B >> 13;

            // Round 2: ((B|C)&D)|(B&C) is the bitwise majority, set where at least two inputs are
            // set, e.g. B=1, C=0, D=1 gives 1. Words go column-wise (0, 4, 8, 12, then 1, 5, 9, 13
            // and so on), each step adds the same round constant, and rotations are 3, 5, 9 and
            // 13.
            A = ((B | C) & D | B & C) + X[0] + A + 0x5A827999u;
            A = A << 3 | A >> 29;
            D = ((A | B) & C | A & B) + X[4] + D + 0x5A827999u;
            D = D << 5 | D >> 27;
            C = ((D | A) & B | D & A) + X[8] + C + 0x5A827999u;
            C = C << 9 | C >> 23;
            B = ((C | D) & A | C & D) + X[12] + B + 0x5A827999u;
            B = B << 13 | B >> 19;
            A = ((B | C) & D | B & C) + X[1] + A + 0x5A827999u;
            A = A << 3 | A >> 29;
            D = ((A | B) & C | A & B) + X[5] + D + 0x5A827999u;
            D = D << 5 | D >> 27;
            C = ((D | A) & B | D & A) + X[9] + C + 0x5A827999u;
            C = C << 9 | C >> 23;
            B = ((C | D) & A | C & D) + X[13] + B + 0x5A827999u;
            B = B << 13 | B >> 19;
            A = ((B | C) & D | B & C) + X[2] + A + 0x5A827999u;
            A = A << 3 | A >> 29;
            D = ((A | B) & C | A & B) + X[6] + D + 0x5A827999u;
            D = D << 5 | D >> 27;
            C = ((D | A) & B | D & A) + X[10] + C + 0x5A827999u;
            C = C << 9 | C >> 23;
            B = ((C | D) & A | C & D) + X[14] + B + 0x5A827999u;
            B = B << 13 | B >> 19;
            A = ((B | C) & D | B & C) + X[3] + A + 0x5A827999u;
            A = A << 3 | A >> 29;
            D = ((A | B) & C | A & B) + X[7] + D + 0x5A827999u;
            D = D << 5 | D >> 27;
            C = ((D | A) & B | D & A) + X[11] + C + 0x5A827999u;
            C = C << 9 | C >> 23;
            B = ((C | D) & A | C & D) + X[15] + B + 0x5A827999u;
            B = B << 13 | B >> 19;

            // Round 3: plain XOR of the other three words, with words in the order 0, 8, 4, 12, 2,
            // 10, 6, 14, 1, 9, 5, 13, 3, 11, 7, 15, a second round constant, and rotations of 3,
            // 9, 11 and 15.
            A = (B ^ C ^ D) + X[0] + A + 0x6ED9EBA1u;
            A = A << 3 | A >> 29;
            D = (A ^ B ^ C) + X[8] + D + 0x6ED9EBA1u;
            D = D << 9 | D >> 23;
            C = (D ^ A ^ B) + X[4] + C + 0x6ED9EBA1u;
            C = C << 11 | C >> 21;
            B = (C ^ D ^ A) + X[12] + B + 0x6ED9EBA1u;
            B = B << 15 | B >> 17;
            A = (B ^ C ^ D) + X[2] + A + 0x6ED9EBA1u;
            A = A << 3 | A >> 29;
            D = (A ^ B ^ C) + X[10] + D + 0x6ED9EBA1u;
            D = D << 9 | D >> 23;
            C = (D ^ A ^ B) + X[6] + C + 0x6ED9EBA1u;
            C = C << 11 | C >> 21;
            B = (C ^ D ^ A) + X[14] + B + 0x6ED9EBA1u;
            B = B << 15 | B >> 17;
            A = (B ^ C ^ D) + X[1] + A + 0x6ED9EBA1u;
            A = A << 3 | A >> 29;
            D = (A ^ B ^ C) + X[9] + D + 0x6ED9EBA1u;
            D = D << 9 | D >> 23;
            C = (D ^ A ^ B) + X[5] + C + 0x6ED9EBA1u;
            C = C << 11 | C >> 21;
            B = (C ^ D ^ A) + X[13] + B + 0x6ED9EBA1u;
            B = B << 15 | B >> 17;
            A = (B ^ C ^ D) + X[3] + A + 0x6ED9EBA1u;
            A = A << 3 | A >> 29;
            D = (A ^ B ^ C) + X[11] + D + 0x6ED9EBA1u;
            D = D << 9 | D >> 23;
            C = (D ^ A ^ B) + X[7] + C + 0x6ED9EBA1u;
            C = C << 11 | C >> 21;
            B = (C ^ D ^ A) + X[15] + B + 0x6ED9EBA1u;
            B = B << 15 | B >> 17;

            // The block result is added into the saved state modulo 2^32 and the locals are
            // reloaded from it, so the next block starts from the updated chaining words.
            state[0] = state[0] + A;
            A = state[0];
            state[1] = state[1] + B;
            B = state[1];
            state[2] = state[2] + C;
            C = state[2];
            state[3] = state[3] + D;
            D = state[3];
            // X is a uint pointer, so adding 16 moves 64 bytes forward to the next block.
            X = X + 16;
        }
    }

    /// <summary>
    /// Reads 16 bits at p in the machine's native byte order with no bytes reordered, so the stored
    /// value comes back unchanged on a little-endian host and byte-reversed on a big-endian one.
    /// </summary>
    internal static unsafe ushort SwapWord(byte* p)
    {
        return *(ushort*)p;
    }

    /// <summary>
    /// Reads 32 bits at p the same way and reinterprets the signed read as uint, so stored bytes FF
    /// FF FF FF come back as 4294967295, not -1.
    /// </summary>
    internal static unsafe uint SwapDWord(byte* p)
    {
        return (uint)(*(int*)p);
    }

    /// <summary>
    /// Reads 64 bits at p in native byte order and reinterprets the signed value as ulong.
    /// </summary>
    internal static unsafe ulong SwapDDWord(byte* p)
    {
        return (ulong)(*(long*)p);
    }

    /// <summary>
    /// Converts len bytes of UTF-16 code units into a newly malloc'd, zero-terminated UTF-8 string
    /// that the caller must free. Each 16-bit unit is encoded on its own in one, two or three
    /// bytes. The buffer is len*3/2+1 bytes because each 2-byte unit yields at most 3 bytes, plus
    /// the terminator; len=4 gives 7 bytes for at most 6 bytes of text.
    /// </summary>
    internal static unsafe sbyte* to_utf8(int len, sbyte* buf)
    {
        int outPos = 0;
        uint ch;
        sbyte* result = (sbyte*)malloc((uint)(len * 3 / 2 + 1));
        int inPos = 0;
        // The loop runs only when at least two bytes exist. With len 0 or 1 the result is an empty
        // string, and with odd len the final lone byte is ignored: len=5 reads units at 0 and 2,
        // then stops at inPos 4.
        int last = len - 1;
        if (0 < last)
        {
            do
            {
                // Reads one unit in native byte order at byte offset inPos.
                ch = *(ushort*)((byte*)buf + inPos);
                // Values up to 127 are copied as a single byte.
                if (ch <= 127u)
                {
                    result[outPos] = (sbyte)(ch & 127);
                    outPos = outPos + 1;
                }
                else if (ch < 2047u)
                {
                    // Two-byte form: the bits above the low six, masked to five, go after the 110
                    // prefix (192), and the low six bits go after the 10 prefix (128). For 0xE9
                    // (233) this gives 233>>6 = 3, so 0xC3, then 233&63 = 0x29, so 0xA9.
                    result[outPos] = (sbyte)(ch >> 6 & 31 | 192);
                    outPos = outPos + 1;
                    result[outPos] = (sbyte)(ch & 63 | 128);
                    outPos = outPos + 1;
                }
                else
                {
                    // Three-byte form: the top four bits follow the 1110 prefix (224), then two
                    // groups of six bits each follow a 10 prefix.
                    result[outPos] = (sbyte)(ch >> 12 & 15 | 224);
                    outPos = outPos + 1;
                    result[outPos] = (sbyte)(ch >> 6 & 63 | 128);
                    outPos = outPos + 1;
                    result[outPos] = (sbyte)(ch & 63 | 128);
                    outPos = outPos + 1;
                }
                inPos = inPos + 2;
            } while (inPos < last);
        }
        // Terminates the output; outPos stays within the allocation because each 2-byte unit adds
        // at most 3 bytes.
        result[outPos] = 0;
        return result;
    }

    internal static unsafe int TNEFRecipTable(TNEFStruct* TNEF, int id, byte* data, int size)
    {
        return 0;
    }

    /// <summary>
    /// Parses a block of MAPI properties onto the most recently added attachment and always returns
    /// 0. The walk starts at the attachment record embedded 288 bytes into the TNEF structure and
    /// follows the link word at offset 92 until it is null. With no further attachments the
    /// properties land on that embedded record. TNEFFillMapi writes them into the property block 84
    /// bytes into the chosen attachment.
    /// </summary>
    internal static unsafe int TNEFAttachmentMAPI(TNEFStruct* TNEF, int id, byte* data, int size)
    {
        Attachment* attachment = (Attachment*)((byte*)TNEF + 288);
        // The link is stored as a 32-bit integer and cast back to a pointer.
        Attachment* next = (Attachment*)(*(int*)((byte*)attachment + 92));
        while (next != null)
        {
            attachment = next;
            next = (Attachment*)(*(int*)((byte*)attachment + 92));
        }
        TNEFFillMapi(TNEF, data, ((uint)size), (MAPIProps*)((byte*)attachment + 84));
        return 0;
    }

    /// <summary>
    /// Parses message-level MAPI properties into the block 416 bytes into the TNEF structure, the
    /// same block TNEFFree releases, and always returns 0.
    /// </summary>
    internal static unsafe int TNEFMapiProperties(TNEFStruct* TNEF, int id, byte* data, int size)
    {
        TNEFFillMapi(TNEF, data, ((uint)size), (MAPIProps*)((byte*)TNEF + 416));
        return 0;
    }

    /// <summary>
    /// Returns 0 when sig equals the expected signature constant and -2 otherwise.
    /// </summary>
    internal static int TNEFCheckForSignature(uint sig)
    {
        int result;
        if (574529400U != sig)
        {
            result = -2;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Sets the two leading 32-bit words of a property block to zero.
    /// </summary>
    internal static unsafe void TNEFInitMapi(MAPIProps* p)
    {
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = 0;
    }

    /// <summary>
    /// Releases what a TNEF structure owns, but not the structure itself. Each owned buffer is a
    /// pointer word followed by a length word. A buffer is freed only when its length is above
    /// zero, and the length is then set to 0 so a repeat call skips it. After the fixed buffers and
    /// the message MAPI block, the separately allocated attachments are released one by one.
    /// </summary>
    internal static unsafe void TNEFFree(TNEFStruct* TNEF)
    {
        // Length at offset 16, pointer at offset 12; the same pointer-then-length pairing holds
        // for each block below.
        if (*(int*)((byte*)TNEF + 16) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 12)));
            *(int*)((byte*)TNEF + 16) = 0;
        }
        if (*(int*)((byte*)TNEF + 24) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 20)));
            *(int*)((byte*)TNEF + 24) = 0;
        }
        if (*(int*)((byte*)TNEF + 272) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 268)));
            *(int*)((byte*)TNEF + 272) = 0;
        }
        if (*(int*)((byte*)TNEF + 428) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 424)));
            *(int*)((byte*)TNEF + 428) = 0;
        }
        if (*(int*)((byte*)TNEF + 436) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 432)));
            *(int*)((byte*)TNEF + 436) = 0;
        }
        if (*(int*)((byte*)TNEF + 444) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 440)));
            *(int*)((byte*)TNEF + 444) = 0;
        }
        if (*(int*)((byte*)TNEF + 452) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 448)));
            *(int*)((byte*)TNEF + 452) = 0;
        }
        if (*(int*)((byte*)TNEF + 460) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 456)));
            *(int*)((byte*)TNEF + 460) = 0;
        }
        if (*(int*)((byte*)TNEF + 496) > 0)
        {
            free((void*)(*(int*)((byte*)TNEF + 492)));
            *(int*)((byte*)TNEF + 496) = 0;
        }
        // Releases the message-level property block that TNEFMapiProperties filled.
        TNEFFreeMapiProps((MAPIProps*)((byte*)TNEF + 416));
        // Offset 380 is the link word of the attachment embedded at 288 (288 + 92). The walk
        // therefore starts at the first separately allocated attachment and leaves the embedded
        // record, which lives inside the structure, in place.
        Attachment* attachment = (Attachment*)(*(int*)((byte*)TNEF + 380));
        if (attachment != null)
        {
            Attachment* next;
            do
            {
                TNEFFreeAttachment(attachment);
                // The link is read before free, since the attachment's memory must not be touched
                // afterwards.
                next = (Attachment*)(*(int*)((byte*)attachment + 92));
                free((void*)attachment);
                attachment = next;
            } while (next != null);
        }
    }

    /// <summary>
    /// Frees the five length-guarded buffers of one attachment, zeroing each length, then its MAPI
    /// property block at offset 84. The attachment record itself stays allocated; TNEFFree frees it
    /// after this returns.
    /// </summary>
    internal static unsafe void TNEFFreeAttachment(Attachment* p)
    {
        if (*(int*)((byte*)p + 20) > 0)
        {
            free((void*)(*(int*)((byte*)p + 16)));
            *(int*)((byte*)p + 20) = 0;
        }
        if (*(int*)((byte*)p + 28) > 0)
        {
            free((void*)(*(int*)((byte*)p + 24)));
            *(int*)((byte*)p + 28) = 0;
        }
        if (*(int*)((byte*)p + 64) > 0)
        {
            free((void*)(*(int*)((byte*)p + 60)));
            *(int*)((byte*)p + 64) = 0;
        }
        if (*(int*)((byte*)p + 100) > 0)
        {
            free((void*)(*(int*)((byte*)p + 96)));
            *(int*)((byte*)p + 100) = 0;
        }
        if (*(int*)((byte*)p + 108) > 0)
        {
            free((void*)(*(int*)((byte*)p + 104)));
            *(int*)((byte*)p + 108) = 0;
        }
        TNEFFreeMapiProps((MAPIProps*)((byte*)p + 84));
    }

    /// <summary>
    /// Takes the memory-source record whose pointer sits 12 bytes into the IO structure and copies
    /// its first word into its second, so each Open sets the second word equal to the first; always
    /// returns 0.
    /// </summary>
    internal static unsafe int TNEFMemory_Open(_TNEFIOStruct* IO)
    {
        TNEFMemInfo* info = (TNEFMemInfo*)(*(int*)((byte*)IO + 12));
        *(int*)((byte*)info + 4) = *(int*)info;
        return 0;
    }

    /// <summary>
    /// Performs no work and reports success with 0.
    /// </summary>
    internal static unsafe int TNEFMemory_Close(_TNEFIOStruct* IO)
    {
        return 0;
    }

    internal static unsafe void WriteBufferText(CMimeBufferOutput* output, sbyte* pText)
    {
        AppendOutputText(output, pText);
    }

    internal static unsafe void ResetCharset(CMimeMaker.CCharset* charset)
    {
    }

    internal static unsafe void ResetMaker(CMimeMaker* maker)
    {
    }

    /// <summary>
    /// Stores the body type as an int at offset 132 of the maker.
    /// </summary>
    internal static unsafe void SetBodyType(CMimeMaker* maker, CMimeMaker.BODYTYPE bodytype)
    {
        *(int*)((byte*)maker + 132) = ((int)bodytype);
    }

    /// <summary>
    /// Stores the encoding as an int at offset 136, directly after the body type.
    /// </summary>
    internal static unsafe void SetEncoding(CMimeMaker* maker, CMimeMaker.ENCODING encoding)
    {
        *(int*)((byte*)maker + 136) = ((int)encoding);
    }

    /// <summary>
    /// The maker pointer is passed as the charset object, which relies on that object sitting at
    /// offset 0 of the maker.
    /// </summary>
    internal static unsafe void SetCharsetName(CMimeMaker* maker, char* charset)
    {
        AssignCharsetName((CMimeMaker.CCharset*)maker, charset);
    }

    /// <summary>
    /// Releases the maker's storage only when bit 0 of flags is set; other bits are ignored and
    /// flags 0 does nothing. The same pointer is returned either way, so after a deleting call it
    /// must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyMaker(CMimeMaker* maker, uint flags)
    {
        if ((flags & 1U) != 0)
        {
            delete(maker);
        }
        return maker;
    }

    /// <summary>
    /// Reports empty when the word at offset 4 is zero; the attribute marshals the result as a
    /// one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(ElementLimit* self)
    {
        return *(int*)((byte*)self + 4) == 0;
    }

    /// <summary>
    /// Reads the current node pointer from the iterator and returns the address 8 bytes past it,
    /// where each node keeps its CMimeError value. The 8 is added to the integer before the cast,
    /// so it moves 8 bytes, not 8 CMimeError elements.
    /// </summary>
    internal static unsafe CMimeError* GetErrorBase(VectorIterator* iterator)
    {
        return (CMimeError*)(*(int*)iterator + 8);
    }

    internal static unsafe void ClearEntries(ElementLimit* self)
    {
        ClearMimeErrorList(self);
    }

    /// <summary>
    /// Deletes the buffer whose pointer is in the holder's first word; that word is not cleared.
    /// </summary>
    internal static unsafe void FreeBufferHolder(TreeAllocList* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Returns self unchanged; the other Forward* routines here likewise return their first
    /// argument.
    /// </summary>
    internal static unsafe NodeAllocator* ForwardHandle(NodeAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// Assignment leaves self untouched, ignores other, and returns self.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe NodeAllocator* AssignHandle(NodeAllocator* self, NodeAllocator* other)
    {
        return self;
    }

    internal static unsafe void ClearKeySet(KeySetBase* self)
    {
        ClearRecipientList(self);
    }

    /// <summary>
    /// Deletes the buffer pointed to by the first word, as FreeBufferHolder does.
    /// </summary>
    internal static unsafe void FreeNodeBuffer(SetAllocList* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe AllocatorBase2* ForwardAllocator(AllocatorBase2* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe AllocatorBase2* AssignAllocator(AllocatorBase2* self, AllocatorBase2* other)
    {
        return self;
    }

    internal static unsafe void ClearPairs(PairHolder2* self)
    {
        ClearFieldList(self);
    }

    internal static unsafe void FreeHeapBlock(ListAllocList* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe BaseAllocator* ForwardBaseAllocator(BaseAllocator* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe BaseAllocator* AssignBaseAllocator(BaseAllocator* self, BaseAllocator* other)
    {
        return self;
    }

    internal static unsafe void ClearQueue(QueueHolder* self)
    {
        ClearFileList(self);
    }

    internal static unsafe void FreeRecordBuffer(DequeAllocList* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static unsafe FacadeBase* ForwardFacade(FacadeBase* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe FacadeBase* AssignFacade(FacadeBase* self, FacadeBase* other)
    {
        return self;
    }

    /// <summary>
    /// Same node-plus-8 computation as GetErrorBase.
    /// </summary>
    internal static unsafe CMimeError* GetErrorRange(VectorIterator* iterator)
    {
        return (CMimeError*)(*(int*)iterator + 8);
    }

    /// <summary>
    /// Returns self without touching it or the allocator, as do the other Construct*Base routines.
    /// </summary>
    internal static unsafe TreeContainer* ConstructNodeStorage(TreeContainer* self, NodeAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Returns the address of the link word at offset 4 of a node, so the caller can read or
    /// rewrite that link in place.
    /// </summary>
    internal static unsafe SetContainer._Node** GetListNodeNext(SetContainer._Node* _Pnode)
    {
        return (SetContainer._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe SetContainer* ConstructListBase(SetContainer* self, AllocatorBase2* _Al)
    {
        return self;
    }

    /// <summary>
    /// Frees the node storage with a single delete; count is not consulted.
    /// </summary>
    internal static unsafe void DeallocateListNode(ListAllocator2* self, SetContainer._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Hands allocation of _Count nodes to AllocateSetContainerNodeArray; self is not used.
    /// </summary>
    internal static unsafe SetContainer._Node* AllocateListNodes(ListAllocator2* self, uint _Count)
    {
        return AllocateSetContainerNodeArray(_Count, 0);
    }

    /// <summary>
    /// Address of the link word at offset 4 of a map node, as for list nodes.
    /// </summary>
    internal static unsafe ListContainer._Node** GetMapNodeNext(ListContainer._Node* _Pnode)
    {
        return (ListContainer._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe ListContainer* ConstructMapBase(ListContainer* self, BaseAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Single delete of the node storage; count is not consulted.
    /// </summary>
    internal static unsafe void DeallocateMapNode(MapAllocator* self, ListContainer._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Hands allocation of _Count nodes to AllocateListContainerNodeArray; self is not used.
    /// </summary>
    internal static unsafe ListContainer._Node* AllocateMapNodes(MapAllocator* self, uint _Count)
    {
        return AllocateListContainerNodeArray(_Count, 0);
    }

    /// <summary>
    /// Address of the link word at offset 4, as for the other node kinds.
    /// </summary>
    internal static unsafe DequeContainer._Node** GetSetNodeNext(DequeContainer._Node* _Pnode)
    {
        return (DequeContainer._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe DequeContainer* ConstructSetBase(DequeContainer* self, FacadeBase* _Al)
    {
        return self;
    }

    /// <summary>
    /// Single delete of the node storage; count is not consulted.
    /// </summary>
    internal static unsafe void DeallocateSetNode(SetAllocator2* self, DequeContainer._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Hands allocation of _Count nodes to AllocateDequeContainerNodeArray; self is not used.
    /// </summary>
    internal static unsafe DequeContainer._Node* AllocateSetNodes(SetAllocator2* self, uint _Count)
    {
        return AllocateDequeContainerNodeArray(_Count, 0);
    }

    /// <summary>
    /// Same node-plus-8 computation as GetErrorBase, through a FastIterator.
    /// </summary>
    internal static unsafe CMimeError* GetErrorCode(FastIterator* iterator)
    {
        return (CMimeError*)(*(int*)iterator + 8);
    }

    /// <summary>
    /// Reads the node pointer held in the iterator's first word.
    /// </summary>
    internal static unsafe SetContainer._Node* GetListHead(TreeIterator* iterator)
    {
        return (SetContainer._Node*)(*(int*)iterator);
    }

    internal static unsafe ListContainer._Node* GetMapHead(StringIterator* iterator)
    {
        return (ListContainer._Node*)(*(int*)iterator);
    }

    internal static unsafe DequeContainer._Node* GetSetHead(NullableIterator* iterator)
    {
        return (DequeContainer._Node*)(*(int*)iterator);
    }

    /// <summary>
    /// Returns a fixed element limit regardless of self. AllocatorBase2 reports the same value, as
    /// do PairHolder2 with BaseAllocator and QueueHolder with FacadeBase, so each container agrees
    /// with its paired allocator.
    /// </summary>
    internal static unsafe uint GetKeySetMaxSize(KeySetBase* self)
    {
        return 71582788U;
    }

    internal static unsafe uint GetPairHolderMaxSize(PairHolder2* self)
    {
        return 76695844U;
    }

    internal static unsafe uint GetQueueMaxSize(QueueHolder* self)
    {
        return 27531841U;
    }

    internal static unsafe uint GetAllocatorBaseMaxSize(AllocatorBase2* self)
    {
        return 71582788U;
    }

    internal static unsafe uint GetBaseAllocatorMaxSize(BaseAllocator* self)
    {
        return 76695844U;
    }

    internal static unsafe uint GetFacadeMaxSize(FacadeBase* self)
    {
        return 27531841U;
    }

    /// <summary>
    /// Builds the pair in place from two wide-character pointers passed by reference and returns
    /// self.
    /// </summary>
    internal static unsafe NodeHeader* ConstructStringFromRange(NodeHeader* self, char** _Val1, char** _Val2)
    {
        ConstructWidePairFromChars((NodeHeaderBase*)self, _Val1, _Val2);
        return self;
    }

    /// <summary>
    /// Copies _Val into a newly bought hash node, inserts that node with the flag false, and
    /// returns the result record InsertHashNode filled in.
    /// </summary>
    internal static unsafe PairResult* InsertStringValue(HashTable* self, PairResult* result, NodeHeader* _Val)
    {
        InsertHashNode((HashTable*)self, result, BuyHashNodeCopy((HashAllocator*)self, _Val), false);
        return result;
    }

    /// <summary>
    /// Resets the wide string held 4 bytes into the error value, which itself starts 8 bytes into
    /// the node. A word of 8 or more at offset 20 means offset 0 holds a heap pointer, which is
    /// deleted; below that the characters sit in place. The string is then left empty: 7 at offset
    /// 20, 0 at offset 16 and a zero character at offset 0. The node is not freed.
    /// </summary>
    internal static unsafe void DestroyErrorNode(NodeAllocatorAlt* _Alval, TreeContainer._Node* _Pdest)
    {
        WideString* text;
        CMimeError* error = (CMimeError*)((byte*)_Pdest + 8);
        text = (WideString*)((byte*)error + 4);
        if (*(uint*)((byte*)text + 20) >= 8)
        {
            delete((void*)(*(int*)text));
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    internal static unsafe NodeAllocatorAlt* ForwardStringAllocator(NodeAllocatorAlt* self, NodeAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Tears down the Recipient value stored 8 bytes into the node; the node memory stays
    /// allocated.
    /// </summary>
    internal static unsafe void DestroyRecipientNode(ListAllocator2* _Alval, SetContainer._Node* _Pdest)
    {
        DestroyRecipientRecord((Recipient*)((byte*)_Pdest + 8));
    }

    internal static unsafe Recipient* ForwardRecipient(Recipient* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copy-constructs *_Src into the storage at _Pdest. A null destination skips the copy but
    /// still counts as success. If CopyRecipientRecord throws, constructed stays false and the
    /// finally block calls delete(target, place) before the exception continues outward.
    /// </summary>
    internal static unsafe void ConstructRecipientAt(AllocatorBase2* _Alval, Recipient* _Pdest, Recipient* _Src)
    {
        Recipient* target;
        void* place = _Pdest;
        target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                CopyRecipientRecord(_Pdest, _Src);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    internal static unsafe ListAllocator2* ForwardListAllocator(ListAllocator2* self, AllocatorBase2* other)
    {
        return self;
    }

    /// <summary>
    /// Tears down the _FIELD value 8 bytes into the node, leaving the node allocated.
    /// </summary>
    internal static unsafe void DestroyFieldNode(MapAllocator* _Alval, ListContainer._Node* _Pdest)
    {
        DestroyFieldRecord((_FIELD*)((byte*)_Pdest + 8));
    }

    internal static unsafe _FIELD* ForwardField(_FIELD* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copy-constructs a _FIELD in place with the same null skip and throw handling as
    /// ConstructRecipientAt.
    /// </summary>
    internal static unsafe void ConstructFieldAt(BaseAllocator* _Alval, _FIELD* _Pdest, _FIELD* _Src)
    {
        _FIELD* target;
        void* place = _Pdest;
        target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                CopyFieldRecord(_Pdest, _Src);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    internal static unsafe MapAllocator* ForwardMapAllocator(MapAllocator* self, BaseAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Tears down the _FILE value 8 bytes into the node, leaving the node allocated.
    /// </summary>
    internal static unsafe void DestroyFileNode(SetAllocator2* _Alval, DequeContainer._Node* _Pdest)
    {
        DestroyFileRecord((_FILE*)((byte*)_Pdest + 8));
    }

    internal static unsafe _FILE* ForwardFile(_FILE* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copy-constructs a _FILE in place with the same null skip and throw handling as
    /// ConstructRecipientAt.
    /// </summary>
    internal static unsafe void ConstructFileAt(FacadeBase* _Alval, _FILE* _Pdest, _FILE* _Src)
    {
        _FILE* target;
        void* place = _Pdest;
        target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                CopyFileRecord(_Pdest, _Src);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    internal static unsafe SetAllocator2* ForwardSetAllocator(SetAllocator2* self, FacadeBase* other)
    {
        return self;
    }

    /// <summary>
    /// Same string reset as DestroyErrorNode; self is not used.
    /// </summary>
    internal static unsafe void DestroyErrorNodeValue(NodeAllocatorAlt* self, TreeContainer._Node* _Ptr)
    {
        WideString* text;
        CMimeError* error = (CMimeError*)((byte*)_Ptr + 8);
        text = (WideString*)((byte*)error + 4);
        if (*(uint*)((byte*)text + 20) >= 8)
        {
            delete((void*)(*(int*)text));
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    /// <summary>
    /// Same in-place copy as ConstructRecipientAt, with the allocator unused.
    /// </summary>
    internal static unsafe void ConstructRecipientAtPtr(AllocatorBase2* self, Recipient* _Ptr, Recipient* _Val)
    {
        Recipient* target;
        void* place = _Ptr;
        target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyRecipientRecord(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    /// <summary>
    /// Same teardown as DestroyRecipientNode.
    /// </summary>
    internal static unsafe void DestroyRecipientNodeValue(ListAllocator2* self, SetContainer._Node* _Ptr)
    {
        DestroyRecipientRecord((Recipient*)((byte*)_Ptr + 8));
    }

    /// <summary>
    /// Same in-place copy as ConstructFieldAt.
    /// </summary>
    internal static unsafe void ConstructFieldAtPtr(BaseAllocator* self, _FIELD* _Ptr, _FIELD* _Val)
    {
        _FIELD* target;
        void* place = _Ptr;
        target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyFieldRecord(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    /// <summary>
    /// Same teardown as DestroyFieldNode.
    /// </summary>
    internal static unsafe void DestroyFieldNodeValue(MapAllocator* self, ListContainer._Node* _Ptr)
    {
        DestroyFieldRecord((_FIELD*)((byte*)_Ptr + 8));
    }

    /// <summary>
    /// Same in-place copy as ConstructFileAt.
    /// </summary>
    internal static unsafe void ConstructFileAtPtr(FacadeBase* self, _FILE* _Ptr, _FILE* _Val)
    {
        _FILE* target;
        void* place = _Ptr;
        target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyFileRecord(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    /// <summary>
    /// Same teardown as DestroyFileNode.
    /// </summary>
    internal static unsafe void DestroyFileNodeValue(SetAllocator2* self, DequeContainer._Node* _Ptr)
    {
        DestroyFileRecord((_FILE*)((byte*)_Ptr + 8));
    }

    internal static unsafe char** ForwardCharPointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe NodeHeader* ForwardStringValue(NodeHeader* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Recipient* ForwardRecipientArg(Recipient* _Arg)
    {
        return _Arg;
    }

    internal static unsafe _FIELD* ForwardFieldArg(_FIELD* _Arg)
    {
        return _Arg;
    }

    internal static unsafe _FILE* ForwardFileArg(_FILE* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same string reset as DestroyErrorNode, without an allocator argument.
    /// </summary>
    internal static unsafe void DestroyErrorHead(TreeContainer._Node* _Ptr)
    {
        WideString* text;
        CMimeError* error = (CMimeError*)((byte*)_Ptr + 8);
        text = (WideString*)((byte*)error + 4);
        if (*(uint*)((byte*)text + 20) >= 8)
        {
            delete((void*)(*(int*)text));
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    /// <summary>
    /// Same in-place copy as ConstructRecipientAt, without an allocator argument.
    /// </summary>
    internal static unsafe void ConstructRecipientDefault(Recipient* _Ptr, Recipient* _Val)
    {
        Recipient* target;
        void* place = _Ptr;
        target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyRecipientRecord(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    /// <summary>
    /// Tears down the Recipient value 8 bytes into the node.
    /// </summary>
    internal static unsafe void DestroyRecipientHead(SetContainer._Node* _Ptr)
    {
        DestroyRecipientRecord((Recipient*)((byte*)_Ptr + 8));
    }

    /// <summary>
    /// Same in-place copy as ConstructFieldAt, without an allocator argument.
    /// </summary>
    internal static unsafe void ConstructFieldDefault(_FIELD* _Ptr, _FIELD* _Val)
    {
        _FIELD* target;
        void* place = _Ptr;
        target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyFieldRecord(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    /// <summary>
    /// Tears down the _FIELD value 8 bytes into the node.
    /// </summary>
    internal static unsafe void DestroyFieldHead(ListContainer._Node* _Ptr)
    {
        DestroyFieldRecord((_FIELD*)((byte*)_Ptr + 8));
    }

    /// <summary>
    /// Same in-place copy as ConstructFileAt, without an allocator argument.
    /// </summary>
    internal static unsafe void ConstructFileDefault(_FILE* _Ptr, _FILE* _Val)
    {
        _FILE* target;
        void* place = _Ptr;
        target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyFileRecord(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, place);
            }
        }
    }

    /// <summary>
    /// Tears down the _FILE value 8 bytes into the node.
    /// </summary>
    internal static unsafe void DestroyFileHead(DequeContainer._Node* _Ptr)
    {
        DestroyFileRecord((_FILE*)((byte*)_Ptr + 8));
    }

    /// <summary>
    /// Clears the error node's string as DestroyErrorNode does, then deletes the node itself only
    /// when bit 0 of flags is set. The pointer is returned in both cases and must not be used after
    /// a deleting call.
    /// </summary>
    internal static unsafe void* DestroyErrorNodeDelete(TreeContainer._Node* node, uint flags)
    {
        WideString* text;
        CMimeError* error = (CMimeError*)((byte*)node + 8);
        text = (WideString*)((byte*)error + 4);
        if (*(uint*)((byte*)text + 20) >= 8)
        {
            delete((void*)(*(int*)text));
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
        if ((flags & 1U) != 0)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Tears down the Recipient value, then deletes the node only when bit 0 of flags is set,
    /// returning the pointer either way.
    /// </summary>
    internal static unsafe void* DestroyRecipientNodeDelete(SetContainer._Node* node, uint flags)
    {
        DestroyRecipientRecord((Recipient*)((byte*)node + 8));
        if ((flags & 1U) != 0)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Field counterpart of DestroyRecipientNodeDelete: value teardown, then a delete gated by bit
    /// 0.
    /// </summary>
    internal static unsafe void* DestroyFieldNodeDelete(ListContainer._Node* node, uint flags)
    {
        DestroyFieldRecord((_FIELD*)((byte*)node + 8));
        if ((flags & 1U) != 0)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// File counterpart of DestroyRecipientNodeDelete: value teardown, then a delete gated by bit
    /// 0.
    /// </summary>
    internal static unsafe void* DestroyFileNodeDelete(DequeContainer._Node* node, uint flags)
    {
        DestroyFileRecord((_FILE*)((byte*)node + 8));
        if ((flags & 1U) != 0)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Same string reset as DestroyErrorNode; the node stays allocated.
    /// </summary>
    internal static unsafe void DestroyErrorAt(TreeContainer._Node* node)
    {
        WideString* text;
        CMimeError* error = (CMimeError*)((byte*)node + 8);
        text = (WideString*)((byte*)error + 4);
        if (*(uint*)((byte*)text + 20) >= 8)
        {
            delete((void*)(*(int*)text));
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    internal static unsafe void DestroyRecipientAt(SetContainer._Node* node)
    {
        DestroyRecipientRecord((Recipient*)((byte*)node + 8));
    }

    internal static unsafe void DestroyFieldAt(ListContainer._Node* node)
    {
        DestroyFieldRecord((_FIELD*)((byte*)node + 8));
    }

    internal static unsafe void DestroyFileAt(DequeContainer._Node* node)
    {
        DestroyFileRecord((_FILE*)((byte*)node + 8));
    }

    /// <summary>
    /// Constructs a pair of wide strings at _Pdest from the two strings in _Src, the second
    /// starting 28 bytes after the first. A null destination is skipped; if ConstructWidePair
    /// throws, the finally block calls delete(target, _Pdest).
    /// </summary>
    internal static unsafe void ConstructStringRange(HashComparator* _Alval, NodeHeader* _Pdest, NodeHeader* _Src)
    {
        NodeHeader* target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                ConstructWidePair((NodeHeaderBase*)_Pdest, (WideString*)_Src, (WideString*)((byte*)_Src + 28));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Pdest);
            }
        }
    }

    /// <summary>
    /// Same as ConstructStringRange, with the comparator argument unused.
    /// </summary>
    internal static unsafe void ConstructStringAt(HashComparator* self, NodeHeader* _Ptr, NodeHeader* _Val)
    {
        NodeHeader* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                ConstructWidePair((NodeHeaderBase*)_Ptr, (WideString*)_Val, (WideString*)((byte*)_Val + 28));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Overwrites self by constructing the pair again from _Right's two strings, the second at byte
    /// 28, and returns self.
    /// </summary>
    internal static unsafe NodeHeader* AssignStringValue(NodeHeader* self, NodeHeader* _Right)
    {
        ConstructWidePair((NodeHeaderBase*)self, (WideString*)_Right, (WideString*)((byte*)_Right + 28));
        return self;
    }

    internal static unsafe WideString* ForwardStringStorage(WideString* _Arg)
    {
        return _Arg;
    }

    internal static unsafe WideString* ForwardStringStorageArg(WideString* _Arg)
    {
        return _Arg;
    }

    internal static unsafe WideString* ForwardStringStorageArg2(WideString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empties two text fields by writing a zero wide character at byte 0 and at byte 256; nothing
    /// else in the record changes.
    /// </summary>
    internal static unsafe TRecipientEx* ClearRecipientEx(TRecipientEx* recipient)
    {
        *(short*)((byte*)recipient + 256) = 0;
        *(short*)recipient = 0;
        return recipient;
    }

    /// <summary>
    /// Counts the characters of zero-terminated Charset and assigns that many to the wide string 4
    /// bytes into the parser. Subtracting char pointers yields a character count, not bytes, so a
    /// 5-character name gives length 5.
    /// </summary>
    internal static unsafe void SetNameCharset(CMsgParserEx* parser, char* Charset)
    {
        char* end = Charset;
        // The scan starts only when the first character is non-zero, so an empty string leaves end
        // at Charset and gives length 0.
        if ((*(short*)Charset) != 0)
        {
            do
            {
                end = end + 1;
            } while (*(short*)end != 0);
        }
        uint length = (uint)(end - Charset);
        AssignWideBuffer((WideString*)((byte*)parser + 4), Charset, length);
    }

    /// <summary>
    /// Same scan as SetNameCharset, storing into the wide string 32 bytes into the parser, 28 bytes
    /// after the name field.
    /// </summary>
    internal static unsafe void SetValueCharset(CMsgParserEx* parser, char* Charset)
    {
        char* end = Charset;
        if ((*(short*)Charset) != 0)
        {
            do
            {
                end = end + 1;
            } while (*(short*)end != 0);
        }
        uint length = (uint)(end - Charset);
        AssignWideBuffer((WideString*)((byte*)parser + 32), Charset, length);
    }

    /// <summary>
    /// Same scan again, storing into the wide string at offset 96.
    /// </summary>
    internal static unsafe void SetTextCharset(CMsgParserEx* parser, char* Charset)
    {
        char* end = Charset;
        if ((*(short*)Charset) != 0)
        {
            do
            {
                end = end + 1;
            } while (*(short*)end != 0);
        }
        uint length = (uint)(end - Charset);
        AssignWideBuffer((WideString*)((byte*)parser + 96), Charset, length);
    }
}
