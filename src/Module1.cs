using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
	/// <summary>
	/// Each field marked this way stays at one memory address for its lifetime, so native calls
	/// such as InterlockedIncrement can be given its address without pinning. Moving any of these
	/// to an ordinary static would leave such a pointer stale once the garbage collector relocates
	/// it.
	/// </summary>
	[FixedAddressValueType]
	internal static int PendingCount;

	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State CurrentProgress;

	[FixedAddressValueType]
	internal static bool IsCancelled;

	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State SavedProgress;

	[FixedAddressValueType]
	internal static int StepCount;

	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State LastProgress;

	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State FinalProgress;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Each of these points into a table of parameterless native function pointers. Callers walk
	/// from begin to end.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static unsafe void* ExitTableHandle;

	[FixedAddressValueType]
	internal static int FlagValue;

	/// <summary>
	/// Reverses EncodePointer for this process only. A value encoded by another process, or never
	/// encoded, decodes to an unusable address.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* Ptr);

	/// <summary>
	/// Gives the encoded form of null, so an encoded slot can be tested for emptiness without
	/// decoding it.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* _encoded_null();

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* Ptr);

	/// <summary>
	/// The returned distinguished name belongs to the caller and is freed with ldap_memfreeW, not
	/// free.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_get_dnW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_get_dnW(ldap* p0, ldapmsg* p1);

	[DllImport("wldap32.dll", EntryPoint = "ldap_delete_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_delete_sW(ldap* p0, char* p1);

	/// <summary>
	/// p2 is a null-terminated array of modification pointers. A result of 0 means success; other
	/// values are LDAP codes, not Win32 errors.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_modify_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_modify_sW(ldap* p0, char* p1, ldapmodW** p2);

	/// <summary>
	/// Same array rule as ldap_modify_sW. The entry must not already exist.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_add_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_add_sW(ldap* p0, char* p1, ldapmodW** p2);

	/// <summary>
	/// The @ lets the C# keyword new serve as the method name.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* @new(uint p0);

	[DllImport("wldap32.dll", EntryPoint = "ldap_next_entry", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ldapmsg* ldap_next_entry(ldap* p0, ldapmsg* p1);

	[DllImport("wldap32.dll", EntryPoint = "ldap_value_freeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_value_freeW(char** p0);

	[DllImport("wldap32.dll", EntryPoint = "ber_free", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ber_free(berelement* p0, int p1);

	/// <summary>
	/// Returns null after the last attribute. Each non-null name must be freed with ldap_memfreeW
	/// before the next call or the end of the loop.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_next_attributeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_next_attributeW(ldap* p0, ldapmsg* p1, berelement* p2);

	[DllImport("wldap32.dll", EntryPoint = "ldap_memfreeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ldap_memfreeW(char* p0);

	/// <summary>
	/// The returned array is null-terminated and must be freed with ldap_value_freeW. A null return
	/// means the attribute has no values on this entry.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_get_valuesW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char** ldap_get_valuesW(ldap* p0, ldapmsg* p1, char* p2);

	/// <summary>
	/// The BerElement written to p2 must later be released with ber_free, passing 0 as the second
	/// argument. Each returned name is freed with ldap_memfreeW.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_first_attributeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_first_attributeW(ldap* p0, ldapmsg* p1, berelement** p2);

	[DllImport("wldap32.dll", EntryPoint = "ldap_first_entry", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ldapmsg* ldap_first_entry(ldap* p0, ldapmsg* p1);

	/// <summary>
	/// Returns 0xFFFFFFFF (-1 as a signed value) on error, so a loop bound taken from it must be
	/// checked first.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_count_entries", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_count_entries(ldap* p0, ldapmsg* p1);

	/// <summary>
	/// p2 is the scope: 0 is the base object, 1 is one level, 2 is the subtree. p4 is a
	/// null-terminated list of attribute names, or null for all attributes. A nonzero p5 returns
	/// names without values. Free the result in p6 with ldap_msgfree even when this fails, because
	/// a partial result can still be returned.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_search_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_search_sW(ldap* p0, char* p1, uint p2, char* p3, char** p4, uint p5, ldapmsg** p6);

	[DllImport("wldap32.dll", EntryPoint = "ldap_msgfree", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_msgfree(ldapmsg* p0);

	[DllImport("wldap32.dll", EntryPoint = "ldap_simple_bind_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_simple_bind_sW(ldap* p0, char* p1, char* p2);

	/// <summary>
	/// The returned text is owned by the library and must not be freed.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_err2stringW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_err2stringW(uint p0);

	/// <summary>
	/// Reports the last LDAP error on the calling thread, so read it before making another LDAP
	/// call.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "LdapGetLastError", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint LdapGetLastError();

	/// <summary>
	/// This frees the session even if no bind happened. The handle must not be used or unbound
	/// again afterwards.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_unbind_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_unbind_s(ldap* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "__CxxUnregisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("MSVCR100.dll", EntryPoint = "__CxxQueryExceptionSize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("MSVCR100.dll", EntryPoint = "__CxxDetectRethrow", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "__CxxRegisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "__CxxExceptionFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// A null p1 uses the library's default timeout.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_connect", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_connect(ldap* p0, l_timeval* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "_CxxThrowException", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// p2 points at the option value. For an integer option, pass the address of an int, not the
	/// value itself.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_set_optionW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_set_optionW(ldap* p0, int p1, void* p2);

	/// <summary>
	/// This only creates the session handle. No connection is made until ldap_connect or the first
	/// operation, so errors in the host or port surface later.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_initW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ldap* ldap_initW(char* p0, uint p1);

	[DllImport("MSVCR100.dll", EntryPoint = "_wcsicmp", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wcsicmp(char* p0, char* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void free(void* p0);

	/// <summary>
	/// p2 is the radix, 2 to 36. Radix 2 can need 33 characters (32 digits plus the terminator), so
	/// size p1 for the widest radix used.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_ltow", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* _ltow(int p0, char* p1, int p2);

	[DllImport("MSVCR100.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* malloc(uint p0);

	[DllImport("MSVCR100.dll", EntryPoint = "dgf", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ReleaseBlock(void* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "??_U@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* AllocateBlock(uint p0);

	/// <summary>
	/// The copy is allocated by the C runtime heap and must be released with free from this same
	/// runtime.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wcsdup", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* _wcsdup(char* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "??_GId@std@@UAEPAXI@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyLocaleFacet(locale.facet* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "??_F_Mbstatet@@QAEXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyNarrowString(sbyte* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "GetLastError", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetLastError();

	/// <summary>
	/// Returns 0 when the zone has no daylight saving, 1 in standard time, 2 in daylight time, and
	/// 0xFFFFFFFF on failure.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetTimeZoneInformation", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetTimeZoneInformation(_TIME_ZONE_INFORMATION* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "GetLocalTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "RegCloseKey", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RegCloseKey(HKEY__* p0);

	/// <summary>
	/// p5 is in/out: the buffer size in bytes going in, the data size coming out. String data may
	/// lack a terminator. Errors come back as the return value, not through GetLastError.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "RegQueryValueExW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

	/// <summary>
	/// Returns a Win32 error code directly, with 0 on success. An opened key must be closed with
	/// RegCloseKey.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "RegOpenKeyExW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

	/// <summary>
	/// Pass null for any component that is not wanted. Each output buffer must be large enough for
	/// the longest component it may receive.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wsplitpath", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _wsplitpath(char* p0, char* p1, char* p2, char* p3, char* p4);

	[DllImport("MSVCR100.dll", EntryPoint = "iswascii", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int iswascii(ushort p0);

	[DllImport("MSVCR100.dll", EntryPoint = "fclose", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fclose(_iobuf* p0);

	/// <summary>
	/// Returns the number of whole items read, not bytes. A short count means end of file or an
	/// error; tell them apart with feof.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fread", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

	[DllImport("MSVCR100.dll", EntryPoint = "_wfopen", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _iobuf* _wfopen(char* p0, char* p1);

	[DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CloseHandle(void* p0);

	/// <summary>
	/// Only the low 32 bits are returned; the high part goes to p1. 0xFFFFFFFF is also a valid low
	/// part, so failure is known only when GetLastError is nonzero as well.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetFileSize", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetFileSize(void* p0, uint* p1);

	/// <summary>
	/// Failure returns INVALID_HANDLE_VALUE (-1), not null. Compare against that before using or
	/// closing the handle.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "CreateFileW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

	[DllImport("KERNEL32.dll", EntryPoint = "IsDBCSLeadByte", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int IsDBCSLeadByte(byte p0);

	[DllImport("MSVCR100.dll", EntryPoint = "stricmp", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int stricmp(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Passing -1 as p3 converts through the terminator, and passing 0 as p5 returns the size
	/// needed. For example, "abc" needs 4 bytes including the terminator. The return value counts
	/// bytes.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcessId", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetCurrentProcessId();

	/// <summary>
	/// Returns the incremented value. The target must not move during the call, which the
	/// fixed-address fields above ensure.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "InterlockedIncrement", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int InterlockedIncrement(int* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "??_V@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DisposeByteString(sbyte* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "??0exception@std@@QAE@ABV01@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe exception* AssignException(exception* p0, exception* p1);

	[DllImport("MSVCP100.dll", EntryPoint = "??0_Lockit@std@@QAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void AcquireLock(_Lockit* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "??0_Lockit@std@@QAE@H@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _Lockit* ConstructLock(_Lockit* p0, int p1);

	/// <summary>
	/// Unlike a plain copy, this stays correct when source and destination overlap.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

	[DllImport("MSVCR100.dll", EntryPoint = "__ExceptionPtrCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

	[DllImport("MSVCP100.dll", EntryPoint = "??1exception@std@@UAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyException(exception* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "??0exception@std@@QAE@ABQBD@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe exception* ConstructException(exception* p0, sbyte** p1);

	/// <summary>
	/// Seconds since 1 January 1970 UTC. A null argument is allowed and only the return value is
	/// used.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_time64", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe long _time64(long* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "??0_Container_base12@std@@QAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _Container_base12* ConstructContainerBase(_Container_base12* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "?_Orphan_all@_Container_base12@std@@QAEXXZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyContainerBase(_Container_base12* p0);

	[DllImport("MSVCP100.dll", EntryPoint = "?_Swap_all@_Container_base12@std@@QAEXAAU12@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ResetContainerBase(_Container_base12* p0);

	/// <summary>
	/// Counts characters, excluding the terminator.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "lstrlenW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int lstrlenW(char* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "lstrlenA", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int lstrlenA(sbyte* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "iswalnum", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int iswalnum(ushort p0);

	/// <summary>
	/// The argument must be EOF or a value in unsigned char range. A negative sbyte other than -1
	/// passed directly is out of range.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "toupper", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int toupper(int p0);

	[DllImport("MSVCR100.dll", EntryPoint = "towupper", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern ushort towupper(ushort p0);

	[DllImport("MSVCR100.dll", EntryPoint = "strstr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* FindSubstringNative(sbyte* p0, sbyte* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "strchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* FindCharNative(sbyte* p0, int p1);

	/// <summary>
	/// With p3 as -1 and p5 as 0, this returns the needed size in characters including the
	/// terminator. For example, "abc" yields 4.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "MultiByteToWideChar", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	/// <summary>
	/// Returns the standard stream array, with stdin, stdout and stderr at indexes 0, 1 and 2.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__iob_func", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _iobuf* __iob_func();

	[DllImport("MSVCR100.dll", EntryPoint = "fwrite", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

	/// <summary>
	/// The block is zeroed. p0 is the element count and p1 is the element size.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "calloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* calloc(uint p0, uint p1);

	/// <summary>
	/// On failure this returns null and leaves the old block allocated and unchanged. Assigning the
	/// result straight over the only pointer to that block loses it. Bytes added by growing the
	/// block are zeroed.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_recalloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* _recalloc(void* p0, uint p1, uint p2);

	/// <summary>
	/// p1 is the destination size in characters, not bytes. For a buffer of 260 chars, pass 260,
	/// not 520.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcscat_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcscat_s(char* p0, uint p1, char* p2);

	/// <summary>
	/// p3 reports how many bytes were actually written, which can be fewer than p2.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "WriteFile", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

	/// <summary>
	/// With a null p4 the read is synchronous. Success with 0 bytes in p3 means end of file, not an
	/// error.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "ReadFile", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

	/// <summary>
	/// Like GetFileSize, a return of 0xFFFFFFFF may be a valid low offset when p2 is used. Only a
	/// nonzero GetLastError confirms failure.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SetFilePointer", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

	/// <summary>
	/// A null pointer for any of the three times leaves that time unchanged.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SetFileTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

	/// <summary>
	/// Gives UTC, whereas GetLocalTime gives the local time.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetSystemTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void GetSystemTime(_SYSTEMTIME* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "FindClose", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int FindClose(void* p0);

	/// <summary>
	/// Failure returns INVALID_HANDLE_VALUE, not null. A successful handle must be closed with
	/// FindClose, not CloseHandle.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "FindFirstFileW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* FindFirstFileW(char* p0, _WIN32_FIND_DATAW* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "wcschr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* FindWideCharInString(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[DllImport("KERNEL32.dll", EntryPoint = "CreateDirectoryW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CreateDirectoryW(char* p0, _SECURITY_ATTRIBUTES* p1);

	/// <summary>
	/// Reads at most p1 - 1 characters and keeps the newline if it fits. A null return means end of
	/// file or an error.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fgets", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);

	/// <summary>
	/// A null p0 uses the current time-zone settings. The input is UTC and the output is local time
	/// for that zone.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SystemTimeToTzSpecificLocalTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SystemTimeToTzSpecificLocalTime(_TIME_ZONE_INFORMATION* p0, _SYSTEMTIME* p1, _SYSTEMTIME* p2);

	/// <summary>
	/// A FILETIME counts 100-nanosecond ticks since 1 January 1601 UTC. The conversion fails for
	/// values above 0x7FFFFFFFFFFFFFFF.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "FileTimeToSystemTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int FileTimeToSystemTime(_FILETIME* p0, _SYSTEMTIME* p1);

	[DllImport("KERNEL32.dll", EntryPoint = "SystemTimeToFileTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SystemTimeToFileTime(_SYSTEMTIME* p0, _FILETIME* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "setvbuf", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);

	[DllImport("KERNEL32.dll", EntryPoint = "DeleteFileW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int DeleteFileW(char* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "_wtoi", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wtoi(char* p0);

	/// <summary>
	/// p2 is the origin: 0 for the start, 1 for the current position, 2 for the end.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fseek", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fseek(_iobuf* p0, int p1, int p2);

	/// <summary>
	/// Returns a 32-bit offset, so it cannot report positions past 2 GB. It returns -1 on failure.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "ftell", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ftell(_iobuf* p0);

	/// <summary>
	/// This is set only after a read has already hit the end, so it cannot predict that the next
	/// read will fail.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "feof", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int feof(_iobuf* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "wcsncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* wcsncpy(char* p0, char* p1, uint p2);

	/// <summary>
	/// Variant time counts days since 30 December 1899 as a double, with the fraction as the time
	/// of day. For example, 1.5 is noon on 31 December 1899. This call returns nonzero on success
	/// rather than an HRESULT, so do not test its result with FAILED.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "VariantTimeToSystemTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "tolower", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int tolower(int p0);

	/// <summary>
	/// Like VariantTimeToSystemTime, this returns nonzero on success and zero on failure, not an
	/// HRESULT. Milliseconds in the input are not carried into the double.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "SystemTimeToVariantTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "_strupr_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _strupr_s(sbyte* p0, uint p1);

	[DllImport("MSVCR100.dll", EntryPoint = "memchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memchr(void* p0, int p1, uint p2);

	[DllImport("MSVCR100.dll", EntryPoint = "strrchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* FindByteInString(sbyte* p0, int p1);

	[DllImport("MSVCR100.dll", EntryPoint = "_close", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int _close(int p0);

	/// <summary>
	/// Returns 0 at end of file and -1 on error, otherwise the number of bytes read.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_read", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _read(int p0, void* p1, uint p2);

	[DllImport("MSVCR100.dll", EntryPoint = "_open", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _open(sbyte* p0, int p1, int p2);

	[DllImport("MSVCR100.dll", EntryPoint = "fopen", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

	[DllImport("KERNEL32.dll", EntryPoint = "GetCurrentThreadId", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetCurrentThreadId();

	/// <summary>
	/// p1 is in/out: the buffer size in characters going in, and on success the length without the
	/// terminator coming out.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GetComputerNameW(char* p0, uint* p1);

	/// <summary>
	/// The critical section must not be owned or waited on when it is deleted.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DeleteCriticalSection", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Counts bytes, excluding the terminator.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "SysStringByteLen", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint SysStringByteLen(char* p0);

	/// <summary>
	/// Copies p1 bytes from p0 into a new BSTR and adds a terminator. A null p0 leaves the contents
	/// uninitialized.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "SysAllocStringByteLen", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[DllImport("oleaut32.dll", EntryPoint = "VariantCopy", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[DllImport("MSVCP100.dll", EntryPoint = "?_Orphan_all@_Container_base0@std@@QAEXXZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyContainerBase0(_Container_base0* p0);

	/// <summary>
	/// p1 counts characters, as for wcscat_s. If the source does not fit, the destination becomes
	/// an empty string and an error is returned.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcscpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);

	/// <summary>
	/// A null p1 only queries the current locale without changing it.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "setlocale", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* setlocale(int p0, sbyte* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	[DllImport("MSVCR100.dll", EntryPoint = "_wstat64i32", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wstat64i32(char* p0, _stat64i32* p1);

	[DllImport("MSVCR100.dll", EntryPoint = "mbstowcs", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint mbstowcs(char* p0, sbyte* p1, uint p2);

	/// <summary>
	/// p1 is the destination size in bytes, including room for the terminator.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "strcpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	/// <summary>
	/// Returns an errno value, 0 on success. The stream written to p0 is null on failure.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fopen_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

	[DllImport("MSVCR100.dll", EntryPoint = "wcstombs", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint wcstombs(sbyte* p0, char* p1, uint p2);

	/// <summary>
	/// p0 receives the converted count including the terminator. p2 is the destination size in
	/// bytes.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcstombs_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);

	/// <summary>
	/// This declaration carries no DllImport, so it binds to native code inside this image rather
	/// than to a DLL export.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("MSVCR100.dll", EntryPoint = "_amsg_exit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _amsg_exit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Sleep(0) gives up the rest of the time slice without a fixed delay.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "Sleep", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// Runs exit-time cleanup but leaves the process running.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("msvcrt.dll", EntryPoint = "__FrameUnwindFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("MSVCR100.dll", EntryPoint = "terminate", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();
}
