/*
 * Declares the native entry points the program calls and a set of static values pinned at fixed
 * addresses. The LDAP functions come from wldap32. C runtime and C++ library calls come from
 * MSVCR100 and MSVCP100, file, time, registry and string calls from KERNEL32, and BSTR and variant
 * helpers from oleaut32. Every method here is extern with no managed body, so arguments go to
 * native code exactly as declared, and a wrong calling convention or parameter size damages the
 * stack instead of raising a managed error. Memory a native function returns must be released with
 * that same library's matching free call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static at one address for the process lifetime. A pointer
	/// taken to it, such as the int* that InterlockedIncrement expects, therefore stays valid while
	/// the garbage collector runs.
	/// </summary>
	[FixedAddressValueType]
	internal static int PendingCount;

	/// <summary>
	/// The layout of this value comes from NativeRuntime.Progress.State, so any native code that
	/// reads it through a pointer must agree with that struct's field order and sizes.
	/// </summary>
	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State CurrentProgress;

	/// <summary>
	/// A managed bool takes one byte in memory, so native code that reads this field through a
	/// pointer must read one byte, not a four-byte BOOL.
	/// </summary>
	[FixedAddressValueType]
	internal static bool IsCancelled;

	/// <summary>
	/// This is its own fixed-address State value and shares no storage with CurrentProgress.
	/// Assigning one to the other copies the whole struct by value.
	/// </summary>
	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State SavedProgress;

	/// <summary>
	/// A plain 32-bit signed counter at a fixed address. Unchecked increments past 2147483647 wrap
	/// to -2147483648.
	/// </summary>
	[FixedAddressValueType]
	internal static int StepCount;

	/// <summary>
	/// Another independent State value with its own pinned address.
	/// </summary>
	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State LastProgress;

	/// <summary>
	/// Also a separate State value. Writes to it do not affect CurrentProgress, SavedProgress or
	/// LastProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static NativeRuntime.Progress.State FinalProgress;

	/// <summary>
	/// Unsigned, so an unchecked decrement from 0 wraps to 4294967295 instead of going negative.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Points at slots that each hold a function pointer taking no arguments and returning nothing.
	/// Stepping it by one moves by one pointer size.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Same pointer type as the field above. Subtracting one from the other gives a count of slots,
	/// not bytes.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// An untyped native pointer. Its pinned address lets native code write a pointer into it
	/// directly.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* ExitTableHandle;

	/// <summary>
	/// A 32-bit signed value at a fixed address, readable by native code through a pointer.
	/// </summary>
	[FixedAddressValueType]
	internal static int FlagValue;

	/// <summary>
	/// Takes a value produced by EncodePointer and gives back the original pointer. The encoding is
	/// specific to the process, so only values encoded in this process decode correctly. The
	/// ReliabilityContract lets it run inside constrained execution regions.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* Ptr);

	/// <summary>
	/// Returns the encoded form of null, so an encoded slot can be compared against it without
	/// decoding it first.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* _encoded_null();

	/// <summary>
	/// The result is not a usable address: anything stored this way must go through DecodePointer
	/// before it is dereferenced or called.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* Ptr);

	/// <summary>
	/// Returns the distinguished name of one search entry. The string belongs to the caller and is
	/// released with ldap_memfreeW; a null return signals an error.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_get_dnW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_get_dnW(ldap* ld, ldapmsg* entry);

	/// <summary>
	/// Removes the entry named by dn. The return value is an LDAP result code in which 0 means
	/// success.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_delete_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_delete_sW(ldap* ld, char* dn);

	/// <summary>
	/// mods is a null-terminated array of modification pointers. A result of 0 means success; other
	/// values are LDAP codes, not Win32 errors.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_modify_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_modify_sW(ldap* ld, char* dn, ldapmodW** mods);

	/// <summary>
	/// attrs is a null-terminated array of attribute descriptions, like mods for ldap_modify_sW. An
	/// entry that already exists makes the call fail with a nonzero LDAP code.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_add_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_add_sW(ldap* ld, char* dn, ldapmodW** attrs);

	/// <summary>
	/// Bound by a mangled export name with Cdecl, and size is a uint. A uint matches the native
	/// size argument only in a 32-bit process.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* @new(uint size);

	/// <summary>
	/// Advances from one entry of a search result to the next and returns null after the last one,
	/// which ends an entry loop started with ldap_first_entry.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_next_entry", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ldapmsg* ldap_next_entry(ldap* ld, ldapmsg* entry);

	/// <summary>
	/// Releases the whole array returned by ldap_get_valuesW, strings included. The individual
	/// strings must not be freed first.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_value_freeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_value_freeW(char** vals);

	/// <summary>
	/// Releases the BerElement that ldap_first_attributeW wrote out. Call it once per attribute
	/// walk, after the last ldap_next_attributeW call.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ber_free", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ber_free(berelement* pBerElement, int fbuf);

	/// <summary>
	/// Continues the attribute walk with the same BerElement that ldap_first_attributeW filled in,
	/// and returns null when no attributes remain. Each name it returns is freed with
	/// ldap_memfreeW.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_next_attributeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_next_attributeW(ldap* ld, ldapmsg* entry, berelement* ptr);

	/// <summary>
	/// Frees strings the LDAP library allocated, such as distinguished names and attribute names.
	/// Memory from malloc or _wcsdup must not go here.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_memfreeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ldap_memfreeW(char* Block);

	/// <summary>
	/// Returns a null-terminated array of the attribute's string values, or null if the entry has
	/// none. Free the array with ldap_value_freeW, not ldap_memfreeW.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_get_valuesW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char** ldap_get_valuesW(ldap* ld, ldapmsg* entry, char* attr);

	/// <summary>
	/// The BerElement written to ptr must later be released with ber_free, passing 0 as the second
	/// argument. Each returned name is freed with ldap_memfreeW.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_first_attributeW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_first_attributeW(ldap* ld, ldapmsg* entry, berelement** ptr);

	/// <summary>
	/// Returns the first entry in a search result, or null for an empty result. The entry lives
	/// inside res and is released only when res is freed with ldap_msgfree.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_first_entry", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ldapmsg* ldap_first_entry(ldap* ld, ldapmsg* res);

	/// <summary>
	/// The count of entries in the result. On error it returns -1, which this uint declaration
	/// shows as 4294967295, so compare against that value rather than testing for a negative.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_count_entries", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_count_entries(ldap* ld, ldapmsg* res);

	/// <summary>
	/// scope: 0 is the base object, 1 is one level, 2 is the subtree. attrs is a null-terminated
	/// list of attribute names, or null for all attributes. A nonzero attrsonly returns names
	/// without values. Free the result in res with ldap_msgfree even when this fails, because a
	/// partial result can still be returned.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_search_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_search_sW(ldap* ld, char* searchBase, uint scope, char* filter, char** attrs, uint attrsonly, ldapmsg** res);

	/// <summary>
	/// Releases a whole search result, including every entry and message reached through it. After
	/// this, no pointer obtained from those entries may be used.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_msgfree", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_msgfree(ldapmsg* res);

	/// <summary>
	/// Binds with a distinguished name and a password. The call blocks until the server answers and
	/// returns an LDAP code in which 0 means the bind succeeded.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_simple_bind_sW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_simple_bind_sW(ldap* ld, char* dn, char* passwd);

	/// <summary>
	/// The returned text belongs to the library and must not be freed. It describes LDAP result
	/// codes, not Win32 errors.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_err2stringW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* ldap_err2stringW(uint err);

	/// <summary>
	/// Reports the last LDAP error on the calling thread. It is needed after calls such as
	/// ldap_initW, whose return value is a pointer rather than a code.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "LdapGetLastError", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint LdapGetLastError();

	/// <summary>
	/// Closes the connection and frees the handle. This happens even when the call returns an
	/// error, so the handle must not be used or unbound again afterwards.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_unbind_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_unbind_s(ldap* ld);

	/// <summary>
	/// Like the other __Cxx* functions below, this is bound by export name with Cdecl and its
	/// arguments are raw pointers, so every pointer must have the exact layout the runtime expects.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__CxxUnregisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* frameInfo, int frameNotUsed);

	/// <summary>
	/// Takes no arguments and returns an int.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__CxxQueryExceptionSize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __CxxQueryExceptionSize();

	/// <summary>
	/// Receives exception information as an untyped pointer and returns an int.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__CxxDetectRethrow", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	/// <summary>
	/// Takes two untyped pointers and returns an int.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__CxxRegisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* frameInfo);

	/// <summary>
	/// Takes four arguments: three untyped pointers and an int flag.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__CxxExceptionFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);

	/// <summary>
	/// A null timeout uses the library's default timeout.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_connect", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_connect(ldap* ld, l_timeval* timeout);

	/// <summary>
	/// Declared StdCall, unlike the surrounding runtime imports. Under the library's usual
	/// behaviour it raises a native exception and does not return to the caller.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_CxxThrowException", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _CxxThrowException(void* pExceptionObject, _s__ThrowInfo* pThrowInfo);

	/// <summary>
	/// invalue points at the option value. For an integer option, pass the address of an int, not
	/// the value itself.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_set_optionW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ldap_set_optionW(ldap* ld, int option, void* invalue);

	/// <summary>
	/// Creates a session handle without contacting the server; the connection is made by
	/// ldap_connect or by the first operation. A null result means failure, and LdapGetLastError
	/// gives the reason.
	/// </summary>
	[DllImport("wldap32.dll", EntryPoint = "ldap_initW", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ldap* ldap_initW(char* HostName, uint PortNumber);

	/// <summary>
	/// Compares two wide strings without regard to case and returns a negative, zero or positive
	/// int. For example, "Abc" against "aBC" gives 0.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wcsicmp", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wcsicmp(char* string1, char* string2);

	/// <summary>
	/// Frees a block from malloc, calloc, _recalloc or _wcsdup in this same runtime. Passing null
	/// does nothing.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void free(void* memblock);

	/// <summary>
	/// radix runs from 2 to 36. Radix 2 can need 33 characters (32 digits plus the terminator), so
	/// size str for the widest radix used.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_ltow", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* _ltow(int value, char* str, int radix);

	/// <summary>
	/// Returns null when the memory cannot be allocated, and the contents are not initialized. size
	/// is a uint, matching the native size argument only in a 32-bit process.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* malloc(uint size);

	/// <summary>
	/// The C# name is arbitrary and its entry point is an unusual export name. Go only by the
	/// signature: it takes one untyped pointer and returns nothing.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "dgf", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ReleaseBlock(void* block);

	/// <summary>
	/// Bound by a mangled export name with Cdecl. It takes one pointer and returns nothing.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* block);

	/// <summary>
	/// Bound by a mangled export name; it takes a uint size and returns an untyped pointer.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "??_U@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* AllocateBlock(uint size);

	/// <summary>
	/// Copies a wide string into a new block that must be released with free from this runtime. A
	/// null return means the allocation failed.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wcsdup", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* _wcsdup(char* strSource);

	/// <summary>
	/// ThisCall passes the first argument as the object pointer, so facet must point at a live
	/// native object of the expected type.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??_GId@std@@UAEPAXI@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyLocaleFacet(locale.facet* facet);

	/// <summary>
	/// Bound by a mangled export name with Cdecl. The single argument is a byte pointer.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "??_F_Mbstatet@@QAEXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyNarrowString(sbyte* str);

	/// <summary>
	/// With SetLastError = true on every import, the runtime saves the error code after each call,
	/// and Marshal.GetLastWin32Error reads that saved value.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetLastError", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetLastError();

	/// <summary>
	/// Fills the structure and returns which zone setting is in effect. 0xFFFFFFFF signals failure.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetTimeZoneInformation", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetTimeZoneInformation(_TIME_ZONE_INFORMATION* lpTimeZoneInformation);

	/// <summary>
	/// Fills the structure with local time, including the time zone and daylight adjustment.
	/// GetSystemTime is the UTC counterpart.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetLocalTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void GetLocalTime(_SYSTEMTIME* lpSystemTime);

	/// <summary>
	/// Closes a key from RegOpenKeyExW. It returns 0 on success or a Win32 error code; it does not
	/// set the last error.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "RegCloseKey", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RegCloseKey(HKEY__* hKey);

	/// <summary>
	/// lpcbData is in/out: the buffer size in bytes going in, the data size coming out. String data
	/// may lack a terminator. Errors come back as the return value, not through GetLastError.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "RegQueryValueExW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RegQueryValueExW(HKEY__* hKey, char* lpValueName, uint* lpReserved, uint* lpType, byte* lpData, uint* lpcbData);

	/// <summary>
	/// Writes the opened key to phkResult and returns 0 on success. samDesired must include the
	/// access later calls need, such as query access before RegQueryValueExW, and the key must be
	/// closed with RegCloseKey.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "RegOpenKeyExW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RegOpenKeyExW(HKEY__* hKey, char* lpSubKey, uint ulOptions, uint samDesired, HKEY__** phkResult);

	/// <summary>
	/// Splits a path into its parts. For example, C:\dir\file.txt gives drive C:, directory \dir\,
	/// name file and extension .txt. Each output buffer may be null when that part is not wanted.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wsplitpath", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _wsplitpath(char* path, char* drive, char* dir, char* fname, char* ext);

	/// <summary>
	/// Returns nonzero only for values 0 through 0x7F.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "iswascii", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int iswascii(ushort c);

	/// <summary>
	/// Flushes and closes the stream and returns 0 on success; the pointer must not be used
	/// afterwards.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fclose", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fclose(_iobuf* stream);

	/// <summary>
	/// Returns the number of whole items read, not bytes. For example, size 4 and count 10 on a
	/// stream with 22 bytes left returns 5. Use feof to tell end of file from an error.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fread", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint fread(void* buffer, uint size, uint count, _iobuf* stream);

	/// <summary>
	/// Returns null when the file cannot be opened. The mode string is wide, as the file name is.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wfopen", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _iobuf* _wfopen(char* filename, char* mode);

	/// <summary>
	/// Closes handles such as those from CreateFileW and returns nonzero on success. Search handles
	/// from FindFirstFileW need FindClose instead.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CloseHandle(void* hObject);

	/// <summary>
	/// Only the low 32 bits are returned; the high part goes to lpFileSizeHigh. 0xFFFFFFFF is also
	/// a valid low part, so failure is known only when GetLastError is nonzero as well.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetFileSize", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetFileSize(void* hFile, uint* lpFileSizeHigh);

	/// <summary>
	/// On failure this returns INVALID_HANDLE_VALUE, which is all bits set, not null. Compare
	/// against that value before using the handle.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "CreateFileW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* CreateFileW(char* lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile);

	/// <summary>
	/// Tests against the system ANSI code page. A nonzero result means the byte starts a two-byte
	/// character, so the next byte belongs to the same character.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "IsDBCSLeadByte", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int IsDBCSLeadByte(byte TestChar);

	/// <summary>
	/// A case-insensitive comparison of narrow strings that returns a negative, zero or positive
	/// int.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "stricmp", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int stricmp(sbyte* string1, sbyte* string2);

	/// <summary>
	/// Passing -1 as cchWideChar converts through the terminator, and passing 0 as cbMultiByte
	/// returns the size needed. For example, "abc" needs 4 bytes including the terminator. The
	/// return value counts bytes.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

	/// <summary>
	/// The ID is unique only while the process runs and may be reused by a later process.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcessId", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetCurrentProcessId();

	/// <summary>
	/// Adds one atomically and returns the new value; for example, a value of 4 becomes 5 and 5 is
	/// returned. The target must stay at a fixed, aligned address during the call.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "InterlockedIncrement", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int InterlockedIncrement(int* Addend);

	/// <summary>
	/// Bound by a mangled export name with Cdecl. It takes one byte pointer and returns nothing.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "??_V@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DisposeByteString(sbyte* block);

	/// <summary>
	/// ThisCall passes target as the object pointer. The native code expects target to point at
	/// storage large enough for the native type.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??0exception@std@@QAE@ABV01@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe exception* AssignException(exception* target, exception* source);

	/// <summary>
	/// ThisCall: the caller supplies the storage for the native object through lockit.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??0_Lockit@std@@QAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void AcquireLock(_Lockit* lockit);

	/// <summary>
	/// Also ThisCall with caller-owned storage. The int argument is passed through as declared.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??0_Lockit@std@@QAE@H@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _Lockit* ConstructLock(_Lockit* lockit, int kind);

	/// <summary>
	/// Unlike a plain copy, this gives a correct result even when the source and destination
	/// overlap, and it returns dest. count is in bytes.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memmove(void* dest, void* src, uint count);

	/// <summary>
	/// Both arguments are untyped pointers, so their layout is not checked here.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__ExceptionPtrCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __ExceptionPtrCopy(void* dest, void* src);

	/// <summary>
	/// ThisCall with target as the object pointer. After it returns, the storage must not be used
	/// as that object again.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??1exception@std@@UAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyException(exception* target);

	/// <summary>
	/// ThisCall. message is passed by address, as a pointer to a byte-string pointer, not as the
	/// string itself.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??0exception@std@@QAE@ABQBD@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe exception* ConstructException(exception* target, sbyte** message);

	/// <summary>
	/// Returns the current time as seconds since the Unix epoch. When destTime is not null, the
	/// same value is also stored there.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_time64", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe long _time64(long* destTime);

	/// <summary>
	/// ThisCall on caller-supplied storage; the call returns the same container pointer it was
	/// given.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "??0_Container_base12@std@@QAE@XZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _Container_base12* ConstructContainerBase(_Container_base12* container);

	/// <summary>
	/// ThisCall on the container object; it returns nothing.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "?_Orphan_all@_Container_base12@std@@QAEXXZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyContainerBase(_Container_base12* container);

	/// <summary>
	/// ThisCall. Only one container pointer is declared here.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "?_Swap_all@_Container_base12@std@@QAEXAAU12@@Z", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ResetContainerBase(_Container_base12* container);

	/// <summary>
	/// Counts characters up to the terminator, not including it. A null pointer gives 0.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "lstrlenW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int lstrlenW(char* lpString);

	/// <summary>
	/// Counts bytes, not characters, so a double-byte character adds 2.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "lstrlenA", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int lstrlenA(sbyte* lpString);

	/// <summary>
	/// Nonzero for letters and digits. The argument is the 16-bit code unit.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "iswalnum", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int iswalnum(ushort c);

	/// <summary>
	/// The argument must be EOF or a value that fits in an unsigned char. For example, 97 ('a')
	/// returns 65 ('A'), and values that are not lowercase letters come back unchanged.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "toupper", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int toupper(int c);

	/// <summary>
	/// Wide-character counterpart of toupper; it works on 16-bit code units.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "towupper", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern ushort towupper(ushort c);

	/// <summary>
	/// Returns a pointer into str at the first match, or null if there is none. An empty strSearch
	/// returns str itself.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "strstr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* FindSubstringNative(sbyte* str, sbyte* strSearch);

	/// <summary>
	/// Returns a pointer to the first byte equal to c, or null. A c of 0 finds the terminator
	/// rather than failing.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "strchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* FindCharNative(sbyte* str, int c);

	/// <summary>
	/// With cbMultiByte as -1 and cchWideChar as 0, this returns the needed size in characters
	/// including the terminator. For example, "abc" yields 4.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "MultiByteToWideChar", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int MultiByteToWideChar(uint CodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte, char* lpWideCharStr, int cchWideChar);

	/// <summary>
	/// Returns the runtime's array of standard streams, with input, output and error at indexes 0,
	/// 1 and 2. The array belongs to the runtime and must not be closed or freed as a block.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "__iob_func", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _iobuf* __iob_func();

	/// <summary>
	/// Returns the number of whole items written. A result below count means an error occurred
	/// partway through.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fwrite", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint fwrite(void* buffer, uint size, uint count, _iobuf* stream);

	/// <summary>
	/// The block is zeroed. number is the element count and size is the element size.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "calloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* calloc(uint number, uint size);

	/// <summary>
	/// Resizes a calloc block and zeroes any bytes added. On failure it returns null and leaves the
	/// original block valid, so keep the old pointer until the result is checked.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_recalloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* _recalloc(void* memblock, uint num, uint size);

	/// <summary>
	/// numberOfElements is the destination size in characters, not bytes. For a buffer of 260
	/// chars, pass 260, not 520.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcscat_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcscat_s(char* strDestination, uint numberOfElements, char* strSource);

	/// <summary>
	/// lpNumberOfBytesWritten reports how many bytes were actually written, which can be fewer than
	/// nNumberOfBytesToWrite.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "WriteFile", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int WriteFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten, _OVERLAPPED* lpOverlapped);

	/// <summary>
	/// With a null lpOverlapped the read is synchronous. Success with 0 bytes in
	/// lpNumberOfBytesRead means end of file, not an error.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "ReadFile", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ReadFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead, _OVERLAPPED* lpOverlapped);

	/// <summary>
	/// Like GetFileSize, a return of 0xFFFFFFFF may be a valid low offset when lpDistanceToMoveHigh
	/// is used. Only a nonzero GetLastError confirms failure.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SetFilePointer", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint SetFilePointer(void* hFile, int lDistanceToMove, int* lpDistanceToMoveHigh, uint dwMoveMethod);

	/// <summary>
	/// Each time pointer may be null to leave that time unchanged. The handle must have been opened
	/// with permission to write attributes.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SetFileTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SetFileTime(void* hFile, _FILETIME* lpCreationTime, _FILETIME* lpLastAccessTime, _FILETIME* lpLastWriteTime);

	/// <summary>
	/// Fills the structure with the current time in UTC, unlike GetLocalTime.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetSystemTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void GetSystemTime(_SYSTEMTIME* lpSystemTime);

	/// <summary>
	/// Closes a search handle from FindFirstFileW. CloseHandle is not a substitute.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "FindClose", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int FindClose(void* hFindFile);

	/// <summary>
	/// Returns INVALID_HANDLE_VALUE, not null, when nothing matches or the path is invalid. A valid
	/// handle must later go to FindClose.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "FindFirstFileW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* FindFirstFileW(char* lpFileName, _WIN32_FIND_DATAW* lpFindFileData);

	/// <summary>
	/// The parameter is marshalled as a 16-bit value by the MarshalAs attribute. Without it, the
	/// default ANSI marshalling would pass a char as a single byte and the native wchar_t
	/// comparison would see the wrong value.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcschr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* FindWideCharInString(char* str, [MarshalAs(UnmanagedType.U2)] char c);

	/// <summary>
	/// Creates only the last path component, so the parent must already exist. An existing
	/// directory makes it fail with error 183.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "CreateDirectoryW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CreateDirectoryW(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes);

	/// <summary>
	/// Reads at most numChars - 1 characters and keeps the newline if it fits. A null return means
	/// end of file or an error.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fgets", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* fgets(sbyte* str, int numChars, _iobuf* stream);

	/// <summary>
	/// A null lpTimeZoneInformation uses the current time-zone settings. The input is UTC and the
	/// output is local time for that zone.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SystemTimeToTzSpecificLocalTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SystemTimeToTzSpecificLocalTime(_TIME_ZONE_INFORMATION* lpTimeZoneInformation, _SYSTEMTIME* lpUniversalTime, _SYSTEMTIME* lpLocalTime);

	/// <summary>
	/// Converts the fields without any time-zone shift, so UTC input gives UTC output.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "FileTimeToSystemTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int FileTimeToSystemTime(_FILETIME* lpFileTime, _SYSTEMTIME* lpSystemTime);

	/// <summary>
	/// Fails and returns 0 when a field is out of range, such as a month of 13.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "SystemTimeToFileTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SystemTimeToFileTime(_SYSTEMTIME* lpSystemTime, _FILETIME* lpFileTime);

	/// <summary>
	/// Must be called before any read or write on the stream. buffer may be null to let the runtime
	/// allocate one of the given size.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "setvbuf", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int setvbuf(_iobuf* stream, sbyte* buffer, int mode, uint size);

	/// <summary>
	/// Returns nonzero on success. A read-only file or a file that is open without delete sharing
	/// makes it fail.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DeleteFileW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int DeleteFileW(char* lpFileName);

	/// <summary>
	/// Returns 0 both for "0" and for text that is not a number, such as "abc", so the two cannot
	/// be told apart. Leading whitespace is skipped.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wtoi", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wtoi(char* str);

	/// <summary>
	/// origin is 0 for the start, 1 for the current position, 2 for the end.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fseek", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fseek(_iobuf* stream, int offset, int origin);

	/// <summary>
	/// Returns the position as a 32-bit int, or -1 on error, so offsets past 2147483647 cannot be
	/// reported.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "ftell", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ftell(_iobuf* stream);

	/// <summary>
	/// Becomes nonzero only after a read has tried to go past the end, not when the position merely
	/// reaches it.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "feof", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int feof(_iobuf* stream);

	/// <summary>
	/// Copies at most count characters. When the source is that long or longer, no terminator is
	/// written; when it is shorter, the rest is padded with nulls.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcsncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* wcsncpy(char* strDest, char* strSource, uint count);

	/// <summary>
	/// The input is a variant date: whole days as the integer part and the time of day as the
	/// fraction, so a fraction of .5 is noon. It returns nonzero on success.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "VariantTimeToSystemTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int VariantTimeToSystemTime(double vtime, _SYSTEMTIME* lpSystemTime);

	/// <summary>
	/// Like toupper, the argument must fit in an unsigned char or be EOF. For example, 65 ('A')
	/// returns 97.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "tolower", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int tolower(int c);

	/// <summary>
	/// Produces the variant date format described at VariantTimeToSystemTime, and returns 0 when
	/// the SYSTEMTIME fields are invalid.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "SystemTimeToVariantTime", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* lpSystemTime, double* pvtime);

	/// <summary>
	/// Uppercases in place. numberOfElements is the buffer size in bytes including the terminator,
	/// and a string longer than that fails instead of being cut.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_strupr_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _strupr_s(sbyte* str, uint numberOfElements);

	/// <summary>
	/// Searches exactly count bytes, ignoring terminators, for c converted to an unsigned char. It
	/// returns null if the byte is absent.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "memchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memchr(void* buffer, int c, uint count);

	/// <summary>
	/// Returns a pointer to the last byte equal to c, or null. This is the usual way to find the
	/// final separator in a path.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "strrchr", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* FindByteInString(sbyte* str, int c);

	/// <summary>
	/// Closes a descriptor from _open and returns 0, or -1 on error. Descriptors are separate from
	/// the streams returned by fopen.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_close", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int _close(int fd);

	/// <summary>
	/// Returns the number of bytes read, 0 at end of file, or -1 on error; count is in bytes.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_read", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _read(int fd, void* buffer, uint count);

	/// <summary>
	/// Returns a descriptor or -1. pmode applies only when oflag asks for the file to be created.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_open", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _open(sbyte* filename, int oflag, int pmode);

	/// <summary>
	/// Narrow-path counterpart of _wfopen; it returns null on failure.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fopen", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe _iobuf* fopen(sbyte* filename, sbyte* mode);

	/// <summary>
	/// The ID identifies the calling thread only while that thread exists.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetCurrentThreadId", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetCurrentThreadId();

	/// <summary>
	/// nSize is in/out: the buffer size in characters going in, and on success the length without
	/// the terminator coming out.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "GetComputerNameW", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GetComputerNameW(char* lpBuffer, uint* nSize);

	/// <summary>
	/// Releases the resources of a critical section that no thread owns. The structure must not be
	/// used again until it is initialized afresh.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DeleteCriticalSection", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// Returns the length in bytes without the terminator, and 0 for a null BSTR.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "SysStringByteLen", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint SysStringByteLen(char* bstr);

	/// <summary>
	/// Copies len bytes from psz into a new BSTR and adds a terminator. A null psz leaves the
	/// contents uninitialized.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "SysAllocStringByteLen", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* psz, uint len);

	/// <summary>
	/// Clears the destination first, then deep-copies strings and arrays and adds references to
	/// interfaces. It returns an HRESULT in which 0 means success.
	/// </summary>
	[DllImport("oleaut32.dll", EntryPoint = "VariantCopy", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc);

	/// <summary>
	/// ThisCall on the container object; it returns nothing.
	/// </summary>
	[DllImport("MSVCP100.dll", EntryPoint = "?_Orphan_all@_Container_base0@std@@QAEXXZ", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DestroyContainerBase0(_Container_base0* container);

	/// <summary>
	/// numberOfElements counts characters, as for wcscat_s. If the source does not fit, the
	/// destination becomes an empty string and an error is returned.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcscpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcscpy_s(char* strDestination, uint numberOfElements, char* strSource);

	/// <summary>
	/// A null localeName only queries the current locale without changing it.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "setlocale", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* setlocale(int category, sbyte* localeName);

	/// <summary>
	/// Same truncation rule as wcsncpy: no terminator is written when the source has count or more
	/// bytes.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* strncpy(sbyte* strDest, sbyte* strSource, uint count);

	/// <summary>
	/// Fills buffer with file information and returns 0, or -1 when the path cannot be examined.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_wstat64i32", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wstat64i32(char* path, _stat64i32* buffer);

	/// <summary>
	/// Converts using the current C locale. A null wcstr returns the character count needed without
	/// the terminator, and invalid input returns all bits set.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "mbstowcs", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint mbstowcs(char* wcstr, sbyte* mbstr, uint count);

	/// <summary>
	/// numberOfElements is the destination size in bytes, including room for the terminator.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "strcpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int strcpy_s(sbyte* strDestination, uint numberOfElements, sbyte* strSource);

	/// <summary>
	/// Returns an errno value, 0 on success. The stream written to pFile is null on failure.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "fopen_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fopen_s(_iobuf** pFile, sbyte* filename, sbyte* mode);

	/// <summary>
	/// A null mbstr returns the byte count needed without the terminator. The result depends on the
	/// C locale set through setlocale.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcstombs", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint wcstombs(sbyte* mbstr, char* wcstr, uint count);

	/// <summary>
	/// pReturnValue receives the converted count including the terminator. sizeInBytes is the
	/// destination size in bytes.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "wcstombs_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcstombs_s(uint* pReturnValue, sbyte* mbstr, uint sizeInBytes, char* wcstr, uint count);

	/// <summary>
	/// Has no DllImport, so it is not bound to a DLL export by name. MethodImplOptions.Unmanaged
	/// marks the body as native code, and PreserveSig keeps the return value as declared.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// Reports the runtime error number and ends the process; control does not come back to the
	/// caller.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_amsg_exit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _amsg_exit(int rterrnum);

	/// <summary>
	/// Declared like _getFiberPtrId: native code without a DLL binding. Under the usual runtime
	/// behaviour it sets up the stack-check value and must run before code that depends on that
	/// value.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Suspends the calling thread for at least the given number of milliseconds. A value of 0 only
	/// gives up the rest of the current time slice.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "Sleep", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint dwMilliseconds);

	/// <summary>
	/// Runs the registered exit handlers and flushes streams, but leaves the process running.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	/// <summary>
	/// Bound to msvcrt.dll, unlike the other runtime imports, which go to MSVCR100.dll. It receives
	/// the exception record as a pointer to _EXCEPTION_POINTERS.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "__FrameUnwindFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	/// <summary>
	/// Ends the process through the runtime's termination handler and does not return.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "terminate", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();
}
