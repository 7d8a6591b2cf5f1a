using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents an Outlook folder.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063006-0000-0000-C000-000000000046")]
public interface MAPIFolder {
    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    string Name { get; }

    /// <summary>
    ///   <para>Returns the MAPI entry identifier of the folder; with StoreID it reopens the folder through GetFolderFromID.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61470)]
    string EntryID { get; }

    /// <summary>
    ///   <para>Returns the identifier of the store that holds the folder.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(12552)]
    string StoreID { get; }

    /// <summary>
    ///   <para>Returns the default type of the items in the folder.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(12550)]
    OlItemType DefaultItemType { get; }

    /// <summary>
    ///   <para>Returns the subfolders of the folder.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(8451)]
    Folders Folders { get; }

    /// <summary>
    ///   <para>Returns the items in the folder.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(12544)]
    Items Items { get; }

    /// <summary>
    ///   <para>Returns whether the folder is a linked SharePoint list.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64125)]
    bool IsSharePointFolder { get; }
}

/// <summary>
///   <para>Second name of the folder interface.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063006-0000-0000-C000-000000000046")]
public interface Folder : MAPIFolder {
}

/// <summary>
///   <para>Contains the folders of a namespace or of a parent folder.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063040-0000-0000-C000-000000000046")]
public interface Folders : System.Collections.IEnumerable {
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    int Count { get; }

    /// <summary>
    ///   <para>Returns the first folder of the collection, or null when it is empty.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(86)]
    MAPIFolder GetFirst();
}
}
