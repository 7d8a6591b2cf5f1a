using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents the entire Outlook application.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063001-0000-0000-C000-000000000046")]
public interface Application {
    /// <summary>
    ///   <para>Returns the topmost Explorer object on the desktop, or null when none is open.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(273)]
    Explorer ActiveExplorer();

    /// <summary>
    ///   <para>Returns a NameSpace object of the specified type; only "MAPI" is supported.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(272)]
    NameSpace GetNamespace([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Type);

    /// <summary>
    ///   <para>Returns the NameSpace object for the current session.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61451)]
    NameSpace Session { get; }

    /// <summary>
    ///   <para>Returns the number of version and build of the Outlook application.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(278)]
    string Version { get; }

    /// <summary>
    ///   <para>Returns an Explorers collection object that contains the open explorer windows.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(280)]
    Explorers Explorers { get; }
}

/// <summary>
///   <para>Second name of the application interface; the add-in holds the host application under this name.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063001-0000-0000-C000-000000000046")]
public interface _Application : Application {
}
}
