using System.Runtime.InteropServices;

internal struct CVCardMaker { }

internal struct CVCardParser
{
    /// <summary>
    /// Reads from a file: the FILE pointer in slot 1 and the saved line position in slot 2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct CFileInput { }

    /// <summary>
    /// Reads from memory: the start in slot 1, the read pointer in slot 2, the line start in slot 3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct CMemInput { }
}

/// <summary>
/// A tokenizer over a string (slot 0) with a delimiter set (slot 1).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CMiniLex { }
