using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Represents the Outlook interface to a 'NameSpace' object.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063002-0000-0000-C000-000000000046")]
public interface _NameSpace {
    /// <summary>
    ///   <para>Returns the Folders collection that represents all the folders of the namespace.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(8451)]
    Folders Folders {
    // The folder tree is returned as a COM interface, which the caller then walks.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(8451)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    get;
    }

    /// <summary>
    ///   <para>Returns an AddressLists object. See _AddressList for a description of its properties, methods, and events.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(8461)]
    AddressLists AddressLists {
    // The address lists are exposed as a COM interface through dispatch id 8461.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(8461)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    get;
    }

    /// <summary>
    ///   <para>Returns a default Outlook folder, such as the Inbox or the Calendar folder, specified by the constants listed in OlDefaultFolders enumeration.</para>
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(8459)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    MAPIFolder GetDefaultFolder([global::System.Runtime.InteropServices.InAttribute()] Microsoft.Office.Interop.Outlook.OlDefaultFolders FolderType);

    /// <summary>
    ///   <para>Returns a MAPIFolder object from the specified entry identifier and store identifier.</para>
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(8456)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    MAPIFolder GetFolderFromID([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryIDFolder, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object EntryIDStore);

    /// <summary>
    ///   <para>Returns an item from the current Session based on its entry identifier.</para>
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(8457)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    object GetItemFromID([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string EntryIDItem, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object EntryIDStore);

    /// <summary>
    ///   <para>Returns the current connection mode to the Exchange server.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64193)]
    OlExchangeConnectionMode ExchangeConnectionMode {
    // The connection mode is a read-only enum value, and its getter has no setter.
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(64193)]
    get;
    }

    /// <summary>
    ///   <para>Returns the Address object that is the member of the Address Book with the specified entry ID.</para>
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [global::System.Runtime.InteropServices.DispIdAttribute(64260)]
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
    AddressEntry GetAddressEntryFromID([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);
}
}
