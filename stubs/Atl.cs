// Stand-in for the ATL conversion helpers: each holds its result pointer at offset 0 and a fixed
// inline buffer from offset 4 (128 characters), as Module1 reads them.
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 260)]
    internal struct AnsiToWideText { }

    /// <summary>
    /// The wide-to-narrow buffer: 128 bytes inline.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 132)]
    internal struct WideToAnsiText { }

    internal struct CAtlException { }
}

internal partial class Module1
{
    /// <summary>
    /// ATL's throw of a failed HRESULT.
    /// </summary>
    internal static void AtlThrow(int hr)
    {
        throw Marshal.GetExceptionForHR(hr);
    }
}
