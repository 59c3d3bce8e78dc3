/*
 * Supports the lifetime of a mixed native and managed module, and defines plain data types for
 * mail composition and LDAP contacts. A reference count (ModuleStartCount) records successful
 * module loads: TryLoadNativeModule raises it, and DecrementAndCleanup lowers it and uninitializes
 * only on the last release. A GC handle stored in the first four bytes of a native block carries
 * the error message used when loading fails. A lazily created lock object, counted by FlagValue,
 * guards growth of the encoded exit-function tables that _initatexit_m and _initatexit_app_domain
 * set up and _atexit_helper appends to. The remaining types are property bags and native struct
 * shims that hold no logic beyond field copies and resets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Security;
using System.Security.Principal;
using Microsoft.VisualC;
using Microsoft.Win32.SafeHandles;

using std;

using NativeRuntime;

internal partial class Module1
{
    /// <summary>
    /// Drops one reference from ModuleStartCount. The exit callback runs on every call, but UninitializeModule runs only for
    /// the caller whose decrement reaches zero. Any exception raised here is rethrown together with
    /// innerException.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void DecrementAndCleanup(LanguageSupport* a, Exception innerException)
    {
        try
        {
            // The zero test uses the value Interlocked.Decrement returns, not a later read of ModuleStartCount.
            // Exactly one caller therefore sees the last reference, even under concurrency.
            bool isLast = 0 == Interlocked.Decrement(ref ModuleStartCount);
            // Runs before the isLast check acts, so the exit callback fires on every decrement,
            // including ones that leave other references alive.
            InvokeAppExitCallback();
            if (isLast)
            {
                UninitializeModule();
            }
        }
        catch (Exception exception)
        {
            // innerException is the failure that started this cleanup (TryLoadNativeModule passes
            // its caught exception), and exception is the one raised during cleanup; both are
            // handed on together so neither is lost.
            ThrowNestedLoadError(innerException, exception);
        }
    }

    /// <summary>
    /// Treats the block as a NativeErrorSink and places a fresh GC handle in its first four bytes,
    /// then returns the same pointer so the call can be chained. TryLoadNativeModule depends on
    /// this having run first, because it writes through that handle.
    /// </summary>
    [SecurityCritical]
    internal unsafe static LanguageSupport* AllocLanguageSupport(LanguageSupport* a)
    {
        Module1.AllocGcHandle((NativeErrorSink*)((void*)a));
        return a;
    }

    /// <summary>
    /// Releases the handle created by AllocLanguageSupport; it should run once for each allocation,
    /// after the stored message is no longer needed.
    /// </summary>
    [SecurityCritical]
    internal unsafe static void FreeLanguageSupport(LanguageSupport* a)
    {
        Module1.FreeGcHandle((NativeErrorSink*)((void*)a));
    }

    /// <summary>
    /// Loads the module in three steps: store a default failure message in the block's GC handle,
    /// raise ModuleStartCount, then call InitializeModule. On any exception the count is undone
    /// only if it was raised, and a load error is thrown that carries the message read back from
    /// the handle, with the original exception as its inner exception.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void TryLoadNativeModule(LanguageSupport* a)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Writes the message before anything that can fail, so the catch block always finds a
            // string in the handle when it builds the load error.
            Module1.SetGcHandleTarget((NativeErrorSink*)((void*)a), "The C++ module failed to load.\n");
            // The increment sits in the finally of an empty try inside a constrained region. The
            // runtime does not interrupt finally blocks there, so the count and flag change
            // together and flag stays true only when the increment really happened.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref ModuleStartCount);
                flag = true;
            }
            // Runs only after the count has been raised, so a failure here leaves one reference
            // that the catch block must release.
            InitializeModule(a);
        }
        catch (Exception ex)
        {
            // The count is undone only when it was actually raised. Otherwise ModuleStartCount would fall below
            // the number of successful increments.
            if (flag)
                Module1.DecrementAndCleanup(a, ex);
            // Reached on every failure path, including when the increment never ran, so callers
            // always see the load error and never the raw exception.
            Module1.ThrowModuleLoadErrorWithInner(Module1.GetGcHandleTarget((NativeErrorSink*)((void*)a)), ex);
        }
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target yet and stores its value as a 32-bit int in the
    /// first four bytes of the block. Set, Get and Free all rebuild the handle from those same
    /// bytes.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static NativeErrorSink* AllocGcHandle(NativeErrorSink* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *((int*)a) = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// Rebuilds the handle from the stored int and frees it, then zeroes the slot so the block no
    /// longer names a handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeGcHandle(NativeErrorSink* a)
    {
        IntPtr ptr = new IntPtr(*((int*)a));
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *((int*)a) = 0;
    }

    /// <summary>
    /// Points the existing handle at the string t without allocating a new handle; it returns the
    /// same block pointer for chaining.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static NativeErrorSink* SetGcHandleTarget(NativeErrorSink* a, string t)
    {
        IntPtr ptr = new IntPtr(*((int*)a));
        GCHandle handle = (GCHandle)ptr;
        handle.Target = (object)t;
        return a;
    }

    /// <summary>
    /// Reads the handle's target back as a string. A null target returns null, and a non-string
    /// target makes the cast throw InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string GetGcHandleTarget(NativeErrorSink* a)
    {
        IntPtr ptr = new IntPtr(*((int*)a));
        GCHandle handle = (GCHandle)ptr;
        return (string)handle.Target;
    }

    /// <summary>
    /// Converts the stored ExitTableHandle pointer back into a GCHandle and returns it boxed; it
    /// returns null when no handle is stored, so callers must test the result before unboxing it.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ValueType GetExitTableHandle()
    {
        if (ExitTableHandle != null)
        {
            IntPtr ptr = new IntPtr(ExitTableHandle);
            return (ValueType)GCHandle.FromIntPtr(ptr);
        }
        return null;
    }

    /// <summary>
    /// Clears the stored exit-table handle before installing value through SetLockObject, so the
    /// two are replaced as a pair.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void ResetExitTable(object value)
    {
        ExitTableHandle = null;
        SetLockObject(value);
    }

    /// <summary>
    /// The presence of a lock object is the test used by every Try method and by InitLockAndCheck.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLockObject()
    {
        return GetLockObject() != null;
    }

    /// <summary>
    /// Keeps a reference count on the lock object. When none exists, the first caller creates a new
    /// object and restarts FlagValue at 0, and every call then adds one. Two calls from a clean
    /// state leave FlagValue at 2 with a single shared lock object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AcquireInitLock()
    {
        if (!HasLockObject())
        {
            ResetExitTable(new object());
            FlagValue = 0;
        }
        FlagValue++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseInitLock()
    {
        // ClearLockObject runs only on the release that brings the count back to exactly 0.
        FlagValue--;
        // From 2, one release leaves 1 and keeps the lock; the next release reaches 0 and clears
        // it, so the next AcquireInitLock starts over with a fresh object.
        if (FlagValue == 0)
        {
            ClearLockObject();
        }
    }

    /// <summary>
    /// Monitor.Enter throws ArgumentNullException if GetLockObject returns null, so callers that
    /// are unsure a lock exists should use TryEnterLock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        Monitor.Enter(GetLockObject());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(GetLockObject());
    }

    /// <summary>
    /// Enters the monitor only when a lock object exists and reports whether it did; a false result
    /// means nothing was locked and no exit is owed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (HasLockObject())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Mirrors TryEnterLock; it is called from a finally block so the monitor is released even when
    /// table growth throws.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (HasLockObject())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Takes an init-lock reference, then reports whether a lock object is present. Both atexit
    /// initializers allocate their table only when this returns true.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitLockAndCheck()
    {
        AcquireInitLock();
        return HasLockObject();
    }

    /// <summary>
    /// Gives back one reference taken by InitLockAndCheck, letting the lock object be cleared once
    /// all references are released.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseInitLockRef()
    {
        ReleaseInitLock();
    }

    /// <summary>
    /// Appends func to an exit-function table of 4-byte entries. The table's begin and end are
    /// stored encoded and the capacity is held as an entry count. It returns 0 when func was
    /// stored, and -1 for a null func, no lock object or an unrecoverable out-of-memory failure; in
    /// those failure cases the stored pointers are left unchanged.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void>* endPtr;
        delegate*<void>* beginPtr;
        int usedBytes;
        delegate*<void> registered = null;
        if (null == func)
        {
            return -1;
        }
        if (TryEnterLock())
        {
            try
            {
                try
                {
                    // The stored begin and end pass through DecodePointer before use and are
                    // written back through EncodePointer, so raw pointers never stay in the shared
                    // fields.
                    beginPtr = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    endPtr = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // usedBytes >> 2 is the number of entries used, because each entry occupies
                    // four bytes.
                    usedBytes = (int)((byte*)endPtr - (byte*)beginPtr);
                    // Grows when the entries used reach the capacity. With capacity 32 and 32
                    // entries (128 bytes), 31 < 32, so the table grows before the new entry is
                    // written.
                    if (*__pexit_list_size - 1u < ((uint)usedBytes >> 2))
                    {
                        try
                        {
                            // Doubles the byte size, but adds at most 2048 bytes. Capacity 32
                            // gives 128 + 128 = 256 bytes and a count of 64. Capacity 1024 gives
                            // 4096 + 2048 = 6144 bytes and a count of 1024 + 512 = 1536, which
                            // matches the 512-entry cap on the count.
                            uint size = *__pexit_list_size * 4;
                            uint growBy = size < 2048u ? size : 2048u;
                            IntPtr newSize = new IntPtr((int)(size + growBy));
                            IntPtr hglobal = new IntPtr(beginPtr);
                            IntPtr newTable = Marshal.ReAllocHGlobal(hglobal, newSize);
                            endPtr = (delegate*<void>*)((byte*)newTable.ToPointer() + usedBytes);
                            beginPtr = (delegate*<void>*)newTable.ToPointer();
                            uint count = *__pexit_list_size;
                            uint countToAdd = 512u < count ? 512u : count;
                            *__pexit_list_size = count + countToAdd;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Retries with a much smaller reallocation when the large one fails: 8 more bytes,
                            // which is two more entries.
                            IntPtr newSize = new IntPtr((int)(*__pexit_list_size * 4 + 8));
                            IntPtr hglobal = new IntPtr(beginPtr);
                            IntPtr newTable = Marshal.ReAllocHGlobal(hglobal, newSize);
                            // The first reallocation threw, so beginPtr and endPtr still describe
                            // the old table, and their difference gives the offset to carry over.
                            // If this smaller reallocation also fails, the outer catch swallows it
                            // and the call returns -1.
                            endPtr = (delegate*<void>*)((byte*)newTable.ToPointer() + ((byte*)endPtr - (byte*)beginPtr));
                            beginPtr = (delegate*<void>*)newTable.ToPointer();
                            *__pexit_list_size += 2;
                        }
                    }
                    *endPtr = func;
                    endPtr++;
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer((void*)beginPtr);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer((void*)endPtr);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // Releases the monitor whether the append succeeded, swallowed an out-of-memory
                // error or threw something else.
                TryExitLock();
            }
            // registered is set only after the entry has been stored and the pointers re-encoded,
            // so 0 is returned only for a completed append.
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Creates the empty exit table: 128 bytes holds 32 four-byte entries, which matches
    /// __exit_list_size, and end starts equal to begin. It returns 1 only when a lock object is
    /// present and 0 otherwise. Each call also takes an init-lock reference.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (InitLockAndCheck())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup as _initatexit_m for the app-domain table, except that it returns 1 even when no
    /// lock object exists and no table was allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        if (InitLockAndCheck())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines ThisModule, which is the scope used to resolve
    /// method tokens.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Reads the function pointer's value as a metadata method token and resolves it in this
    /// module, then returns the method's native entry point. The (int) cast keeps the low 32 bits,
    /// where the token lives.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr pointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }
}

namespace std
{
    /// <summary>
    /// A 28-byte native layout handled only through raw offsets. Both of its methods write the same
    /// state: 7 at offset 20, 0 at offset 16 and a zero first 16-bit value.
    /// </summary>
    [NativeCppClass]
    [DebugInfoInPDB]
    [UnsafeValueType]
    [MiscellaneousBits(64)]
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct WideString
    {
        /// <summary>
        /// Puts target into that reset state before copying, then copies all of source through
        /// AssignWideSubstring. Offset 0 with a uint.MaxValue count asks for everything from the
        /// start.
        /// </summary>
        [SpecialName]
        public unsafe static void CopyFrom(WideString* target, WideString* source)
        {
            *(int*)((byte*)target + 20) = 7;
            *(int*)((byte*)target + 16) = 0;
            *(short*)target = 0;
            Module1.AssignWideSubstring(target, source, 0u, uint.MaxValue);
        }

        [SpecialName]
        public unsafe static void ReleaseBuffer(WideString* target)
        {
            // A value of 8 or more at offset 20 means the first field holds a pointer that must go
            // to delete; below 8, nothing is freed before the reset.
            if (8u <= *(uint*)((byte*)target + 20))
            {
                Module1.delete(*(void**)target);
            }

            *(int*)((byte*)target + 20) = 7;
            *(int*)((byte*)target + 16) = 0;
            *(short*)target = 0;
        }
    }

    /// <summary>
    /// CopyFrom is empty here and in the other field-less structs of this namespace, because they
    /// have no data to copy.
    /// </summary>
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct IndexLimit
    {
        [SpecialName]
        public unsafe static void CopyFrom(IndexLimit* target, IndexLimit* source)
        {
        }
    }

    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct WideAllocator
    {
        [SpecialName]
        public unsafe static void CopyFrom(WideAllocator* target, WideAllocator* source)
        {
        }
    }

    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct HashComparator
    {
        [SpecialName]
        public unsafe static void CopyFrom(HashComparator* target, HashComparator* source)
        {
        }
    }

    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct NodeAllocator
    {
        [SpecialName]
        public unsafe static void CopyFrom(NodeAllocator* target, NodeAllocator* source)
        {
        }
    }

    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct ComparatorBase
    {
        [SpecialName]
        public unsafe static void CopyFrom(ComparatorBase* target, ComparatorBase* source)
        {
        }
    }

    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct ListComparator
    {
        [SpecialName]
        public unsafe static void CopyFrom(ListComparator* target, ListComparator* source)
        {
        }
    }

    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct SetRangeTraits
    {
        [SpecialName]
        public unsafe static void CopyFrom(SetRangeTraits* target, SetRangeTraits* source)
        {
        }
    }

    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct ProxyTraits
    {
        [SpecialName]
        public unsafe static void CopyFrom(ProxyTraits* target, ProxyTraits* source)
        {
        }
    }

    [MiscellaneousBits(64)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct AttachmentAllocator
    {
        [SpecialName]
        public unsafe static void CopyFrom(AttachmentAllocator* target, AttachmentAllocator* source)
        {
        }
    }

    [MiscellaneousBits(64)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct NodeRef
    {
        [SpecialName]
        public unsafe static void CopyFrom(NodeRef* target, NodeRef* source)
        {
        }
    }

    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct TreeAllocator2
    {
        [SpecialName]
        public unsafe static void CopyFrom(TreeAllocator2* target, TreeAllocator2* source)
        {
        }
    }
}

namespace TORVINIA.MailCarrier.AuxNet
{
    /// <summary>
    /// Holds a uid, password and common name as plain strings. The parameterless constructor leaves
    /// all three null.
    /// </summary>
    public class McLdapUser
    {
        private string _uid;

        private string _password;

        private string _commonName;

        public McLdapUser(string uid, string password, string commonName)
        {
            _uid = uid;
            _password = password;
            _commonName = commonName;
        }

        public McLdapUser()
        {
        }

        public string Uid
        {
            get
            {
                return _uid;
            }
            set
            {
                _uid = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public string CommonName
        {
            get
            {
                return _commonName;
            }
            set
            {
                _commonName = value;
            }
        }
    }


    /// <summary>
    /// Holds one directory contact as independent string fields, none of which are checked. Only
    /// the ID gets a value at construction.
    /// </summary>
    public class McLdapContact
    {
        private string _surName;

        private string _displayName;

        private string _givenName;

        private string _nickName;

        private string _postalCode;

        private string _stateProvince;

        private string _streetAddress;

        private string _postalAddress;

        private string _company;

        private string _title;

        private string _ou;

        private string _telephoneNumber;

        private string _homePhone;

        private string _mail;

        private string _mobile;

        private string _pager;

        private string _fax;

        /// <summary>
        /// Typed as ValueType, so any boxed value type can be assigned. Reading it as a Guid needs
        /// an unbox cast, which throws InvalidCastException if a different type was stored.
        /// </summary>
        private ValueType _id;
        public McLdapContact()
        {
            _id = Guid.Empty;
        }

        public ValueType ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string SurName
        {
            get
            {
                return _surName;
            }
            set
            {
                _surName = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        public string GivenName
        {
            get
            {
                return _givenName;
            }
            set
            {
                _givenName = value;
            }
        }

        public string NickName
        {
            get
            {
                return _nickName;
            }
            set
            {
                _nickName = value;
            }
        }

        public string PostalCode
        {
            get
            {
                return _postalCode;
            }
            set
            {
                _postalCode = value;
            }
        }

        public string StateProvince
        {
            get
            {
                return _stateProvince;
            }
            set
            {
                _stateProvince = value;
            }
        }

        public string StreetAddress
        {
            get
            {
                return _streetAddress;
            }
            set
            {
                _streetAddress = value;
            }
        }

        public string PostalAddress
        {
            get
            {
                return _postalAddress;
            }
            set
            {
                _postalAddress = value;
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        public string OU
        {
            get
            {
                return _ou;
            }
            set
            {
                _ou = value;
            }
        }

        public string TelephoneNumber
        {
            get
            {
                return _telephoneNumber;
            }
            set
            {
                _telephoneNumber = value;
            }
        }

        public string HomePhone
        {
            get
            {
                return _homePhone;
            }
            set
            {
                _homePhone = value;
            }
        }

        public string Mail
        {
            get
            {
                return _mail;
            }
            set
            {
                _mail = value;
            }
        }

        public string Mobile
        {
            get
            {
                return _mobile;
            }
            set
            {
                _mobile = value;
            }
        }

        public string Pager
        {
            get
            {
                return _pager;
            }
            set
            {
                _pager = value;
            }
        }

        public string Fax
        {
            get
            {
                return _fax;
            }
            set
            {
                _fax = value;
            }
        }
    }

    
    public partial class McLdapClient : IDisposable
    {
        /// <summary>
        /// Owned native client. It stays null when allocation returned null, so code that uses it
        /// must allow for null.
        /// </summary>
        private unsafe CLdapClient *_ldap;

        /// <summary>
        /// Stored unsigned but exposed as int through LastErrorCode.
        /// </summary>
        private uint _lastErrorCode;
        /// <summary>
        /// If ConstructLdapClient throws, constructed stays false and the finally frees the raw 16-byte block. On
        /// success, ownership passes to _ldap. When new returns null, ConstructLdapClient is skipped and _ldap
        /// stays null.
        /// </summary>
        public unsafe McLdapClient()
        {
            CLdapClient* ptr = (CLdapClient*)Module1.@new(16u);
            bool constructed = false;
            CLdapClient* result;
            try
            {
                if (ptr != null)
                {
                    result = Module1.ConstructLdapClient(ptr);
                }
                else
                {
                    result = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)ptr);
                }
            }
            this._ldap = result;
        }

        /// <summary>
        /// Hands the native client to DestroyLdapClient.
        /// </summary>
        public unsafe void Close()
        {
            Module1.DestroyLdapClient(this._ldap);
        }

        public int LastErrorCode
        {
            get
            {
                return (int)this._lastErrorCode;
            }
        }

        /// <summary>
        /// GC.SuppressFinalize stops the runtime from calling a finalizer on this object once it
        /// has been disposed explicitly.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// The constructor takes the address first and the name second. The one-argument form sets the
    /// name to an empty string, while the parameterless form leaves both fields null.
    /// </summary>
    public class AuxRcpt
    {
        private string _name;
        private string _address;

        public AuxRcpt(string address, string name)
        {
            _name = name;
            _address = address;
        }

        public AuxRcpt(string address)
        {
            _name = "";
            _address = address;
        }

        public AuxRcpt()
        {
        }

        public string Name { get { return _name; } set { _name = value; } }
        public string Address {
            get { return _address; }
            set { _address = value; }
        }
    }

    /// <summary>
    /// Describes one file to attach. Each shorter constructor sets the strings it does not take to
    /// "", so new AuxAttachFile(path, name) has an empty MimeType and
    /// AdditionalContentTypeAttribute. The parameterless constructor leaves all four null.
    /// </summary>
    public class AuxAttachFile
    {
        protected string _filePath;
        protected string _dispName;
        protected string _mimeType;
        protected string _addCntTypeAttr;

        public AuxAttachFile(string filePath, string dispName, string mimeType, string addCntTypeAttr)
        {
            _filePath = filePath;
            _dispName = dispName;
            _mimeType = mimeType;
            _addCntTypeAttr = addCntTypeAttr;
        }

        public AuxAttachFile(string filePath, string dispName, string mimeType)
        {
            _addCntTypeAttr = "";
            _filePath = filePath;
            _dispName = dispName;
            _mimeType = mimeType;
        }

        public AuxAttachFile(string filePath, string dispName)
        {
            _mimeType = _addCntTypeAttr = "";
            _filePath = filePath;
            _dispName = dispName;
        }

        public AuxAttachFile()
        {
        }

        public string FilePath { get { return _filePath; } set { _filePath = value; } }
        public string DispName { get { return _dispName; } set { _dispName = value; } }
        public string MimeType { get { return _mimeType; } set { _mimeType = value; } }
        public string AdditionalContentTypeAttribute { get { return _addCntTypeAttr; } set { _addCntTypeAttr = value; } }
    }

    /// <summary>
    /// Collects the settings for one message. The constructor runs Init, which creates the
    /// collections and then calls Reset to load defaults. Reset can be called again later to reuse
    /// the same object.
    /// </summary>
    public class AuxMailMaker : IDisposable
    {
        public enum BodyFormatType
        {
            Html = 1,
            Text = 0
        }

        public enum EncodingType
        {
            En8Bit = 2,
            QuotedPrintable = 1,
            Base64 = 0
        }

        public enum ErrorCode
        {
            UnknownError = 7,
            InvalidInputData = 6,
            NotFoundFile = 5,
            NoSupportCharset = 4,
            InvalidExtHeader = 3,
            NoRcpts = 2,
            NoFrom = 1,
            Sucess = 0
        }

        /// <summary>
        /// The values are 1, 3 and 5, not consecutive, so code converting to or from int must use
        /// these exact numbers.
        /// </summary>
        public enum PriorityType
        {
            Low = 5,
            High = 1,
            Normal = 3
        }

        protected string _alterBody;

        protected string _alterBodyContentType;

        protected BodyFormatType _bodyFormat;

        protected string _charset;

        protected EncodingType _encoding;

        protected ErrorCode _lastErrorCode;

        protected string _lastErrorDesc;

        protected string _body;

        protected PriorityType _priority;

        protected string _replyTo;

        protected string _replyToName;

        protected DateTime _scheduleTime;

        protected string _readNotificationAddress;

        protected string _fromName;

        protected string _fromAddress;

        protected string _subject;

        protected List<AuxAttachFile> _attachFiles;

        protected List<AuxAttachFile> _relateFiles;

        protected List<AuxRcpt> _to;

        protected List<AuxRcpt> _cc;

        protected Dictionary<string, string> _extHeaders;

        /// <summary>
        /// Reset does not touch this field, so a new object keeps default(DateTime) until
        /// DateHeader is set.
        /// </summary>
        protected DateTime _dateHeader;

        protected string _out;
        
        public AuxMailMaker()
        {
            Init();
        }

        public string AlterBody
        {
            get
            {
                return _alterBody;
            }
            set
            {
                _alterBody = value;
            }
        }

        public string AlterBodyContentType
        {
            get
            {
                return _alterBodyContentType;
            }
            set
            {
                _alterBodyContentType = value;
            }
        }

        public BodyFormatType BodyFormat
        {
            get
            {
                return _bodyFormat;
            }
            set
            {
                _bodyFormat = value;
            }
        }

        public string Charset
        {
            get
            {
                return _charset;
            }
            set
            {
                _charset = value;
            }
        }

        public EncodingType Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                _encoding = value;
            }
        }

        public ErrorCode LastErrorCode
        {
            get
            {
                return _lastErrorCode;
            }
            set
            {
                _lastErrorCode = value;
            }
        }

        public string LastErrorDesc
        {
            get
            {
                return _lastErrorDesc;
            }
            set
            {
                _lastErrorDesc = value;
            }
        }

        public string Body
        {
            get
            {
                return _body;
            }
            set
            {
                _body = value;
            }
        }

        public PriorityType Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
            }
        }

        public string ReplyTo
        {
            get
            {
                return _replyTo;
            }
            set
            {
                _replyTo = value;
            }
        }

        public string ReplyToName
        {
            get
            {
                return _replyToName;
            }
            set
            {
                _replyToName = value;
            }
        }

        public DateTime ScheduleTime
        {
            get
            {
                return _scheduleTime;
            }
            set
            {
                _scheduleTime = value;
            }
        }

        public string ReadNotificationAddress
        {
            get
            {
                return _readNotificationAddress;
            }
            set
            {
                _readNotificationAddress = value;
            }
        }

        public string FromName
        {
            get
            {
                return _fromName;
            }
            set
            {
                _fromName = value;
            }
        }

        public string FromAddress
        {
            get
            {
                return _fromAddress;
            }
            set
            {
                _fromAddress = value;
            }
        }

        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                _subject = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy. Callers add attachments straight into it, and
        /// Reset clears this same instance, so references that were handed out stay valid.
        /// </summary>
        public List<AuxAttachFile> AttachFiles
        {
            get
            {
                return _attachFiles;
            }
        }

        public List<AuxAttachFile> RelateFiles
        {
            get
            {
                return _relateFiles;
            }
        }

        public List<AuxRcpt> To
        {
            get
            {
                return _to;
            }
        }

        public List<AuxRcpt> Cc
        {
            get
            {
                return _cc;
            }
        }

        public DateTime DateHeader
        {
            get
            {
                return _dateHeader;
            }
            set
            {
                _dateHeader = value;
            }
        }

        /// <summary>
        /// The indexer overwrites an existing value under the same name instead of adding a second
        /// one. The default comparer is case-sensitive, so names that differ only in case are kept
        /// as separate entries.
        /// </summary>
        public void AddExtHeader(string name, string value)
        {
            this._extHeaders[name] = value;
        }

        public void Reset()
        {
            _alterBody = "";
            _alterBodyContentType = "";
            _bodyFormat = BodyFormatType.Text;
            _charset = "";
            _encoding = EncodingType.Base64;
            _lastErrorCode = ErrorCode.Sucess;
            _lastErrorDesc = "";
            _priority = PriorityType.Normal;
            _replyTo = "";
            _replyToName = "";
            // Day and month are both 1, so either day-month order parses to the same date.
            DateTime time =  DateTime.Parse("1/1/1900 00:00:00");
            _scheduleTime = time;
            _readNotificationAddress = "";
            _fromName = "";
            _fromAddress = "";
            _subject = "";
            _body = "";
            _attachFiles.Clear();
            _relateFiles.Clear();
            _to.Clear();
            _cc.Clear();
            _extHeaders.Clear();
            // Added back right after Clear, so every reset object carries this header unless a
            // caller overwrites it.
            _extHeaders["X-Mailer"] = "MailCarrier Mail Server";
            _out = "";
        }

        /// <summary>
        /// The collections must exist before Reset runs, because Reset calls Clear on each of them
        /// and would throw NullReferenceException on a null one.
        /// </summary>
        protected void Init()
        {
            _attachFiles = new List<AuxAttachFile>(1);
            _relateFiles = new List<AuxAttachFile>(1);
            _to = new List<AuxRcpt>(1);
            _cc = new List<AuxRcpt>(1);
            _extHeaders = new Dictionary<string, string>(10);
            Reset();
        }

        protected void UnInit()
        {
        }

        /// <summary>
        /// Has an empty body; subclasses can override it to release their own resources when
        /// Dispose runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace std
{
    /// <summary>
    /// Another field-less struct whose CopyFrom has nothing to copy.
    /// </summary>
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct AllocatorBase2
    {
        [SpecialName]
        public unsafe static void CopyFrom(AllocatorBase2* target, AllocatorBase2* source)
        {
        }
    }

    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct BaseAllocator
    {
        [SpecialName]
        public unsafe static void CopyFrom(BaseAllocator* target, BaseAllocator* source)
        {
        }
    }

    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct FacadeBase
    {
        [SpecialName]
        public unsafe static void CopyFrom(FacadeBase* target, FacadeBase* source)
        {
        }
    }
}

namespace TORVINIA.MailCarrier.AuxNet
{
    /// <summary>
    /// Unlike the parameterless AuxRcpt constructor, this one starts both strings as "" rather than
    /// null.
    /// </summary>
    public class AuxRecipient
    {
        private string _name;

        private string _address;

        public AuxRecipient()
        {
            _name = (_address = "");
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }
    }

    public class AuxAttachContent
    {
        public enum AttachType
        {
            Inline = 2,
            Attachment = 1
        }

        private AttachType _attachType;

        private string _contentId;

        private string _contentType;

        private string _fileName;

        private string _saveFileName;

        private int _fileSize;

        private bool _deleted;

        private int _beginPos;

        private int _endPos;

        /// <summary>
        /// Defaults to an attachment that is not deleted. Both positions start at -1 and all
        /// strings start empty, while FileSize starts at 0.
        /// </summary>
        public AuxAttachContent()
        {
            _attachType = AttachType.Attachment;
            _deleted = false;
            _endPos = -1;
            _beginPos = -1;
            _fileName = (_contentId = (_contentType = (_saveFileName = "")));
        }

        public AttachType Type
        {
            get
            {
                return _attachType;
            }
            set
            {
                _attachType = value;
            }
        }

        public string ContentId
        {
            get
            {
                return _contentId;
            }
            set
            {
                _contentId = value;
            }
        }

        public string ContentType
        {
            get
            {
                return _contentType;
            }
            set
            {
                _contentType = value;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        public string SaveFileName
        {
            get
            {
                return _saveFileName;
            }
            set
            {
                _saveFileName = value;
            }
        }

        public int FileSize
        {
            get
            {
                return _fileSize;
            }
            set
            {
                _fileSize = value;
            }
        }

        public bool Deleted
        {
            // MarshalAs U1 marshals the bool as a single byte in both directions.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _deleted;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _deleted = value;
            }
        }

        public int BeginPos
        {
            get
            {
                return _beginPos;
            }
            set
            {
                _beginPos = value;
            }
        }

        public int EndPos
        {
            get
            {
                return _endPos;
            }
            set
            {
                _endPos = value;
            }
        }
    }
}
