using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents a mail message.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063034-0000-0000-C000-000000000046")]
public interface MailItem {
    [global::System.Runtime.InteropServices.DispIdAttribute(61470)]
    string EntryID { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(55)]
    string Subject { get; }

    /// <summary>
    ///   <para>Returns the clear-text body of the mail.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(37120)]
    string Body { get; }

    /// <summary>
    ///   <para>Returns the display name of the true recipient; empty for mails that were not received.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64)]
    string ReceivedByName { get; }

    /// <summary>
    ///   <para>Returns the size of the mail in bytes.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(3592)]
    int Size { get; }
}
}
