using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Contains the properties of an Outlook item; the indexer takes the property name.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("000630A8-0000-0000-C000-000000000046")]
public interface ItemProperties {
    [global::System.Runtime.InteropServices.DispIdAttribute(0)]
    ItemProperty this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] { get; }
}

/// <summary>
///   <para>Represents one property of an Outlook item.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("000630A9-0000-0000-C000-000000000046")]
public interface ItemProperty {
    /// <summary>
    ///   <para>Returns the value of the property; an empty telephone field gives an empty string.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(0)]
    object Value { get; }
}

/// <summary>
///   <para>Contains the attachments of an Outlook item; the indexer takes a position or a file name.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("0006303C-0000-0000-C000-000000000046")]
public interface Attachments {
    [global::System.Runtime.InteropServices.DispIdAttribute(0)]
    Attachment this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] { get; }
}

/// <summary>
///   <para>Represents a document or link to a document contained in an Outlook item.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063007-0000-0000-C000-000000000046")]
public interface Attachment {
    /// <summary>
    ///   <para>Saves the attachment to the specified path.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(104)]
    void SaveAsFile([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path);
}
}
