using System.Runtime.InteropServices;

/// <summary>
/// The native LDAP client behind McLdapClient: a 16-byte block holding the session handle, which
/// stays null until a session is opened.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe struct CLdapClient
{
    internal ldap* session_;
}

internal partial class Module1
{
    /// <summary>
    /// Constructs the client in the block that McLdapClient allocated: no session is open yet.
    /// </summary>
    internal static unsafe CLdapClient* ConstructLdapClient(CLdapClient* a)
    {
        a->session_ = null;
        return a;
    }

    /// <summary>
    /// Ends the open session, if there is one, and forgets it. A null client (failed allocation)
    /// does nothing.
    /// </summary>
    internal static unsafe void DestroyLdapClient(CLdapClient* a)
    {
        if (a != null && a->session_ != null)
        {
            ldap_unbind_s(a->session_);
            a->session_ = null;
        }
    }
}

namespace TORVINIA.MailCarrier.AuxNet
{
    public partial class McLdapClient
    {
        /// <summary>
        /// Closes the session and frees the native client. _ldap is set to null, so a second call
        /// does nothing.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            CLdapClient* client = _ldap;
            if (client != null)
            {
                Module1.DestroyLdapClient(client);
                Module1.delete(client);
                _ldap = null;
            }
        }
    }
}
