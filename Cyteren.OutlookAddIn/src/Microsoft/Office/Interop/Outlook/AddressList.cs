using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>Contains the address lists of the session's address book.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063048-0000-0000-C000-000000000046")]
public interface AddressLists : System.Collections.IEnumerable {
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    int Count { get; }
}

/// <summary>
///   <para>Represents one address book container, e.g. the Exchange Global Address List.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("00063049-0000-0000-C000-000000000046")]
public interface AddressList {
    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    string Name { get; }

    /// <summary>
    ///   <para>Returns the unique identifier of the address list.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61470)]
    string ID { get; }

    /// <summary>
    ///   <para>Returns the type of the address list; only olExchangeGlobalAddressList lists are chosen by default.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64144)]
    OlAddressListType AddressListType { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(256)]
    AddressEntries AddressEntries { get; }
}

/// <summary>
///   <para>Contains the entries of an address list.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("0006304A-0000-0000-C000-000000000046")]
public interface AddressEntries : System.Collections.IEnumerable {
    [global::System.Runtime.InteropServices.DispIdAttribute(80)]
    int Count { get; }
}

/// <summary>
///   <para>Represents a person or distribution list to which a message can be delivered.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("0006304B-0000-0000-C000-000000000046")]
public interface AddressEntry {
    /// <summary>
    ///   <para>Returns the identifier of the entry; GetAddressEntryFromID finds the entry again with it.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(61470)]
    string ID { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    string Name { get; }

    /// <summary>
    ///   <para>Displays a dialog box that shows the details of the entry; HWnd is optional.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(769)]
    void Details([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object HWnd);

    /// <summary>
    ///   <para>Returns the Exchange user of the entry, or null when the entry is no Exchange user.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64162)]
    ExchangeUser GetExchangeUser();

    /// <summary>
    ///   <para>Returns the contact item of the entry, or null when the entry is no contact of an Outlook address list.</para>
    /// </summary>
    [global::System.Runtime.InteropServices.DispIdAttribute(64161)]
    ContactItem GetContact();
}

/// <summary>
///   <para>Represents a Microsoft Exchange user.</para>
/// </summary>
[global::System.Runtime.InteropServices.ComImportAttribute()]
[global::System.Runtime.InteropServices.GuidAttribute("000630D5-0000-0000-C000-000000000046")]
public interface ExchangeUser {
    [global::System.Runtime.InteropServices.DispIdAttribute(12289)]
    string Name { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(14854)]
    string FirstName { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(14865)]
    string LastName { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(14870)]
    string CompanyName { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(14856)]
    string BusinessTelephoneNumber { get; }

    [global::System.Runtime.InteropServices.DispIdAttribute(14876)]
    string MobileTelephoneNumber { get; }
}
}
