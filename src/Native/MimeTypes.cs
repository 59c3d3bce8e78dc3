using System.Runtime.InteropServices;
using System;
using std;

/// <summary>
/// A parse error: the error code at offset 0, the line number at 4 and the line's text at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CMimeParserErrorEx
{
    internal enum MPERROR
    {
        MPE_NONE,
        MPE_HEADER,
        MPE_BOUNDARY,
        MPE_ENCODING
    }
}

/// <summary>
/// An error code at offset 0 and its message at 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct CMimeError { }

/// <summary>
/// A header attribute: its name at offset 0 and its value at 28.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct CMimeFieldAttrEx { }

/// <summary>
/// A header field: its name at offset 0, its value at 28, the list of its attributes at 56 and the
/// empty string handed out for a missing attribute at 68.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 96)]
internal struct CMimeFieldEx { }

/// <summary>
/// A MIME part's content: its code page is the word at offset 0, its names the string at 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CMimeContentEx { }

/// <summary>
/// The MIME parser; its content sits at offset 12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
internal struct CMimeParserEx { }

/// <summary>
/// Output of a parse: the start position at offset 4 and the end position at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CMimeParserOutput { }

/// <summary>
/// Output gathered in memory: the narrow text at offset 12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CMimeBufferOutput { }

/// <summary>
/// Builds a MIME message; the body type is the word at offset 132 and the encoding at 136.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 140)]
internal struct CMimeMaker
{
    internal struct CCharset { }

    internal enum BODYTYPE
    {
        BT_TEXT,
        BT_HTML
    }

    internal enum ENCODING
    {
        EN_BASE64,
        EN_QUOTEDPRINTABLE,
        EN_8BIT
    }
}

internal partial class Module1
{
    internal static unsafe void DestroyFieldAttrMembers(CMimeFieldAttrEx* a) => ReleaseWideStrings(a, 2);

    private static unsafe void DestroyAttrValue(byte* value) => DestroyFieldAttr(*(CMimeFieldAttrEx**)value, 1u);

    internal static unsafe void DestroyFieldMembers(CMimeFieldEx* a)
    {
        ReleaseWideStrings(a, 2);
        ClearList((byte*)a + 56, &DestroyAttrValue, true);
        WideString.ReleaseBuffer((WideString*)((byte*)a + 68));
    }

    /// <summary>
    /// The field's attribute of that name, the case of letters aside, or null.
    /// </summary>
    internal static unsafe CMimeFieldAttrEx* FindAttribute(CMimeFieldEx* a, WideString* AttrName)
    {
        ListNode* head = *(ListNode**)((byte*)a + 56);
        string name = new string(WideStringData(AttrName), 0, (int)StringSize(AttrName));
        for (ListNode* node = head == null ? null : head->Next; node != head; node = node->Next)
        {
            CMimeFieldAttrEx* attr = *(CMimeFieldAttrEx**)(node + 1);
            WideString* attrName = (WideString*)attr;
            if (string.Equals(new string(WideStringData(attrName), 0, (int)StringSize(attrName)), name, StringComparison.OrdinalIgnoreCase))
            {
                return attr;
            }
        }
        return null;
    }

    internal static unsafe void ResetNames(CMimeContentEx* a, WideString* names)
    {
        AssignWideSubstring((WideString*)((byte*)a + 4), names, 0u, uint.MaxValue);
    }

    /// <summary>
    /// The Windows code page of a charset name, or 0 (the system's code page) for a name that is
    /// not known.
    /// </summary>
    internal static unsafe uint GetCodePageFromCharset(char* Charset)
    {
        try
        {
            return (uint)System.Text.Encoding.GetEncoding(new string(Charset).Trim()).CodePage;
        }
        catch (Exception e) when (e is ArgumentException || e is NotSupportedException)
        {
            return 0u;
        }
    }

    internal static unsafe void AppendOutputText(CMimeBufferOutput* a, sbyte* pText)
    {
        AppendNarrowLiteral((NarrowString*)((byte*)a + 12), pText);
    }

    internal static unsafe void AssignCharsetName(CMimeMaker.CCharset* a, char* Charset)
    {
        AssignWideLiteralResult((WideString*)a, Charset);
    }
}
