// Stand-in for the Windows and C runtime structures that the native imports of Module1 name.
// Layout shells only: nothing in AuxNet reads their fields.
namespace std
{
    internal struct exception { }
    internal struct _Lockit { }
    internal struct locale { internal struct facet { } }
    internal struct _Container_base12 { }
    internal struct _Container_base0 { }
}

internal struct _iobuf { }
internal struct _FILETIME { }
internal struct _SYSTEMTIME { }
internal struct _TIME_ZONE_INFORMATION { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _OVERLAPPED { }
internal struct _WIN32_FIND_DATAW { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _EXCEPTION_POINTERS { }
internal struct _s__ThrowInfo { }
internal struct _stat64i32 { }
internal struct HKEY__ { }
internal struct tagVARIANT { }

internal partial class Module1
{
    /// <summary>
    /// The C runtime's wcschr over 2-byte characters (this machine's C library has 4-byte ones):
    /// the first _Ch in _Str (the terminator included), or null.
    /// </summary>
    internal static unsafe char* FindUtf16Char(char* _Str, char _Ch)
    {
        for (; *_Str != _Ch; _Str++)
        {
            if (*_Str == '\0')
            {
                return null;
            }
        }
        return _Str;
    }
}
