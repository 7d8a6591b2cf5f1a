using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Contains the open Explorer windows.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("0006300A-0000-0000-C000-000000000046")]
public interface Explorers : System.Collections.IEnumerable {
    /// <summary>
    ///   <para>Returns the count of open explorer windows; it is 0 once the last one closed.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    int Count { get; }
}

/// <summary>
///   <para>Represents the window in which the contents of a folder are displayed.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063003-0000-0000-C000-000000000046")]
public interface Explorer {
    /// <summary>
    ///   <para>Returns the folder displayed in the explorer.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(8450)]
    MAPIFolder CurrentFolder { get; }

    /// <summary>
    ///   <para>Returns the items selected in the explorer.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(8452)]
    Selection Selection { get; }

    /// <summary>
    ///   <para>Occurs when the user selects a different item or folder; read Selection for the new items.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61447)]
    event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
}

public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

/// <summary>
///   <para>Contains the items selected in an explorer; enumerate it to get the items.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063087-0000-0000-C000-000000000046")]
public interface Selection : System.Collections.IEnumerable {
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    int Count { get; }
}

/// <summary>
///   <para>Represents the window in which an Outlook item is displayed.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063005-0000-0000-C000-000000000046")]
public interface Inspector {
    /// <summary>
    ///   <para>Returns the item displayed in the inspector, e.g. a ContactItem or MailItem.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(8450)]
    object CurrentItem { [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
}
}
