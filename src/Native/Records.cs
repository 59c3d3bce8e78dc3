using System.Runtime.InteropServices;

/// <summary>
/// A parsed attachment: a kind word, four text fields (at 4, 524, 782 and 1302), two counters at
/// 1824 and 1828 and two positions at 1832 and 1836.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1840)]
internal struct TAttachContentEx { }

/// <summary>
/// A recipient: its address (128 wide characters) at offset 0 and its name at 256.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 512)]
internal struct TRecipientEx { }

/// <summary>
/// A message's recipient: its name and its address, each a wide string.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct Recipient { }

/// <summary>
/// An extra header: its name and its value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct _FIELD { }

/// <summary>
/// A file to attach: its path, display name, MIME type and extra Content-Type attributes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct _FILE { }

internal partial class Module1
{
    internal static unsafe void CopyRecipientRecord(Recipient* a, Recipient* _Right) => CopyWideStrings(a, _Right, 2);
    internal static unsafe void DestroyRecipientRecord(Recipient* a) => ReleaseWideStrings(a, 2);
    internal static unsafe void CopyFieldRecord(_FIELD* a, _FIELD* _Right) => CopyWideStrings(a, _Right, 2);
    internal static unsafe void DestroyFieldRecord(_FIELD* a) => ReleaseWideStrings(a, 2);
    internal static unsafe void CopyFileRecord(_FILE* a, _FILE* _Right) => CopyWideStrings(a, _Right, 4);
    internal static unsafe void DestroyFileRecord(_FILE* a) => ReleaseWideStrings(a, 4);
}
