// Stand-in for the structures of the TNEF decoding library and its MD4 context. Layout shells
// only: Module1 reaches their fields through byte offsets.
internal struct TNEFStruct { }
internal struct Attachment { }
internal struct MAPIProps { }
internal struct _TNEFIOStruct { }
internal struct TNEFMemInfo { }
internal struct MD4_CTX { }

internal partial class Module1
{
    /// <summary>
    /// Decodes a block of MAPI properties into props. This stand-in decodes none: props is left
    /// holding no properties.
    /// </summary>
    internal static unsafe int TNEFFillMapi(TNEFStruct* TNEF, byte* data, uint size, MAPIProps* props)
    {
        TNEFInitMapi(props);
        return 0;
    }

    /// <summary>
    /// Frees the property array (count at offset 0, array at 4) and leaves none.
    /// </summary>
    internal static unsafe void TNEFFreeMapiProps(MAPIProps* props)
    {
        void* array = *(void**)((byte*)props + 4);
        if (array != null)
        {
            free(array);
        }
        TNEFInitMapi(props);
    }
}
