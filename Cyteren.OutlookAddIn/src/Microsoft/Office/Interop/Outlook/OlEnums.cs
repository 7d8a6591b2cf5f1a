namespace Microsoft.Office.Interop.Outlook
{
/// <summary>
///   <para>The default folders of GetDefaultFolder (Outlook's values).</para>
/// </summary>
public enum OlDefaultFolders {
    olFolderOutbox = 4,
    olFolderInbox = 6,
    olFolderCalendar = 9,
    olFolderContacts = 10,
    olPublicFoldersAllPublicFolders = 18
}

/// <summary>
///   <para>The item types of a folder's DefaultItemType (Outlook's values).</para>
/// </summary>
public enum OlItemType {
    olMailItem = 0,
    olAppointmentItem = 1,
    olContactItem = 2
}

/// <summary>
///   <para>The busy states of an appointment, ordered from free to out of office (Outlook's values).</para>
/// </summary>
public enum OlBusyStatus {
    olFree = 0,
    olTentative = 1,
    olBusy = 2,
    olOutOfOffice = 3,
    olWorkingElsewhere = 4
}

/// <summary>
///   <para>The connection modes to the Exchange server (Outlook's values).</para>
/// </summary>
public enum OlExchangeConnectionMode {
    olNoExchange = 0,
    olOffline = 100,
    olCachedOffline = 200,
    olDisconnected = 300,
    olCachedDisconnected = 400,
    olCachedConnectedHeaders = 500,
    olCachedConnectedDrizzle = 600,
    olCachedConnectedFull = 700,
    olOnline = 800
}

/// <summary>
///   <para>The types of address lists (Outlook's values).</para>
/// </summary>
public enum OlAddressListType {
    olExchangeGlobalAddressList = 0,
    olExchangeContainer = 1,
    olOutlookAddressList = 2,
    olOutlookLdapAddressList = 3,
    olCustomAddressList = 4
}
}
