// Stand-in for the C++/CLI start-up runtime's types that the module start-up code names. Nothing
// starts that code in this library; these only let it compile.
namespace NativeRuntime
{
    internal struct LanguageSupport { }
    internal struct NativeErrorSink { }
    internal class ThisModule { }

    namespace Progress
    {
        internal enum State
        {
            NotStarted,
            Started,
            Finished
        }
    }
}

namespace NativeRuntime
{
    /// <summary>
    /// Raised when the module's start-up fails; the failure that caused it is the inner exception.
    /// </summary>
    internal class ModuleLoadException : System.Exception
    {
        internal ModuleLoadException(string message, System.Exception inner) : base(message, inner) { }
    }
}

internal partial class Module1
{
    /// <summary>
    /// How many times the module has been started and not yet stopped.
    /// </summary>
    internal static int ModuleStartCount;

    /// <summary>
    /// The process exit table: its capacity, and its encoded begin and end pointers.
    /// </summary>
    internal static uint __exit_list_size;

    internal static unsafe delegate*<void>* __onexitbegin_m;

    internal static unsafe delegate*<void>* __onexitend_m;

    private static object lockObject;

    /// <summary>
    /// Starts the module: sets up its process exit table.
    /// </summary>
    internal static unsafe void InitializeModule(NativeRuntime.LanguageSupport* a)
    {
        _initatexit_m();
        ReleaseInitLockRef();
    }

    /// <summary>
    /// Stops the module after its last start: the exit table is forgotten.
    /// </summary>
    internal static unsafe void UninitializeModule()
    {
        __onexitbegin_m = null;
        __onexitend_m = null;
        __exit_list_size = 0;
    }

    internal static void InvokeAppExitCallback()
    {
    }

    internal static void SetLockObject(object value)
    {
        lockObject = value;
    }

    internal static object GetLockObject()
    {
        return lockObject;
    }

    internal static void ClearLockObject()
    {
        lockObject = null;
    }

    internal static void ThrowModuleLoadErrorWithInner(string message, System.Exception inner)
    {
        throw new NativeRuntime.ModuleLoadException(message, inner);
    }

    internal static void ThrowNestedLoadError(System.Exception inner, System.Exception nested)
    {
        throw new NativeRuntime.ModuleLoadException(nested.Message, inner);
    }
}
