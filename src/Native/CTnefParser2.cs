using System.Runtime.InteropServices;

/// <summary>
/// The native TNEF parser behind AuxTnefParser2: a 4664-byte block whose attachment vector sits at
/// offset 4648. Each attachment entry is 1048 bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4664)]
internal struct CTnefParser2
{
    [FieldOffset(4648)]
    internal std.AttachmentVector attachments_;

    /// <summary>
    /// One attachment: its file name (wide, NUL-terminated) at 0, the saved file's name at 522 and
    /// its size at 1044.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1048)]
    internal struct TnefAttachment2 { }
}

internal partial class Module1
{
    /// <summary>
    /// Sets up an empty parser in the raw block: every byte zeroed, so the attachment vector is
    /// empty.
    /// </summary>
    internal static unsafe CTnefParser2* ConstructTnefParser2(CTnefParser2* a)
    {
        byte* bytes = (byte*)a;
        for (int i = 0; i < sizeof(CTnefParser2); i++)
        {
            bytes[i] = 0;
        }
        return a;
    }

    /// <summary>
    /// Frees the attachment entries and leaves the vector empty.
    /// </summary>
    internal static unsafe void ClearAttachments(CTnefParser2* a)
    {
        if (a->attachments_.First != null)
        {
            delete(a->attachments_.First);
        }
        a->attachments_.First = null;
        a->attachments_.Last = null;
    }
}
