// Stand-in for Outlook: managed objects implementing the Outlook interop interfaces the add-in declares, over data
// held in memory (see OutlookData.cs for the XML file they are read from). Where Outlook fails with a COM error
// (an unknown entry id, a missing default folder) these throw COMException as well.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    /// <summary>An Outlook item of the stand-in: its entry id and the text the host names it by.</summary>
    public interface IOlItem
    {
        string EntryID { get; }
        string Title { get; }
    }

    public class OlApplication : _Application
    {
        public OlApplication(OlNameSpace session, string version)
        {
            Session = session;
            Version = version;
            session.Application = this;
            m_explorers.List.Add(new OlExplorer(session.FindDefaultFolder(OlDefaultFolders.olFolderInbox)));
        }

        private readonly OlCollection<OlExplorer> m_explorers = new OlCollection<OlExplorer>();

        public NameSpace Session { get; }
        public string Version { get; }
        public Explorers Explorers => m_explorers;

        /// <summary>Outlook's Inspectors.NewInspector: an item was opened in its own window.</summary>
        public event Action<OlInspector> NewInspector;

        /// <summary>Outlook's Explorer.Close: the explorer has left Explorers already.</summary>
        public event Action<OlExplorer> ExplorerClose;

        public Explorer ActiveExplorer() => m_explorers.List.LastOrDefault();

        /// <summary>
        /// Returns Session for any Type string, whereas Outlook supports only "MAPI".
        /// </summary>
        public NameSpace GetNamespace(string Type) => Session;

        public OlInspector Open(object item)
        {
            Console.WriteLine($"Outlook: opening '{((IOlItem)item).Title}' in an inspector");
            var inspector = new OlInspector(item);
            NewInspector?.Invoke(inspector);
            return inspector;
        }

        public void Close(OlExplorer explorer)
        {
            m_explorers.List.Remove(explorer);
            ExplorerClose?.Invoke(explorer);
        }
    }

    public class OlNameSpace : NameSpace
    {
        public OlNameSpace(IEnumerable<OlFolder> storeRoots, IEnumerable<OlAddressList> addressLists, OlExchangeConnectionMode connectionMode)
        {
            m_folders.List.AddRange(storeRoots);
            m_addressLists.List.AddRange(addressLists);
            ExchangeConnectionMode = connectionMode;
        }

        private readonly OlFolders m_folders = new OlFolders();
        private readonly OlCollection<OlAddressList> m_addressLists = new OlCollection<OlAddressList>();

        public OlApplication Application { get; internal set; }
        public Folders Folders => m_folders;
        public AddressLists AddressLists => m_addressLists;
        public OlExchangeConnectionMode ExchangeConnectionMode { get; }

        /// <summary>All folders, depth first.</summary>
        public IEnumerable<OlFolder> AllFolders => m_folders.List.SelectMany(f => f.WithSubFolders);

        internal OlFolder FindDefaultFolder(OlDefaultFolders type) => AllFolders.FirstOrDefault(f => f.DefaultFor == type);

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) =>
            FindDefaultFolder(FolderType) ?? throw new COMException("The default folder " + FolderType + " is not available.");

        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore) =>
            AllFolders.FirstOrDefault(f => f.EntryID == EntryIDFolder && (!(EntryIDStore is string store) || f.StoreID == store))
            ?? throw new COMException("The folder " + EntryIDFolder + " was not found.");

        public object GetItemFromID(string EntryIDItem, object EntryIDStore) =>
            AllFolders.Where(f => !(EntryIDStore is string store) || f.StoreID == store).SelectMany(f => f.ItemList.OfType<IOlItem>()).FirstOrDefault(i => i.EntryID == EntryIDItem)
            ?? throw new COMException("The item " + EntryIDItem + " was not found.");

        public AddressEntry GetAddressEntryFromID(string ID) =>
            m_addressLists.List.SelectMany(l => l.Entries).FirstOrDefault(e => e.ID == ID) ?? throw new COMException("The address entry " + ID + " was not found.");
    }

    public class OlFolder : Folder
    {
        public OlFolder(string entryId, string storeId, string name, OlItemType defaultItemType)
        {
            EntryID = entryId;
            StoreID = storeId;
            Name = name;
            DefaultItemType = defaultItemType;
        }

        internal readonly OlFolders SubFolders = new OlFolders();
        internal readonly OlItems ItemList = new OlItems(new List<object>());

        public string Name { get; }
        public string EntryID { get; }
        public string StoreID { get; }
        public OlItemType DefaultItemType { get; }
        public bool IsSharePointFolder { get; set; }
        public OlDefaultFolders? DefaultFor { get; set; }
        public OlFolder Parent { get; internal set; }
        public string Path => Parent == null ? Name : Parent.Path + "/" + Name;
        public Folders Folders => SubFolders;
        /// <summary>
        /// Returns the same OlItems on every read, so a Sort or an ItemAdd handler on it lasts.
        /// Outlook hands out a new Items object on each read of Folder.Items.
        /// </summary>
        public Items Items => ItemList;

        public IEnumerable<OlFolder> WithSubFolders => new[] { this }.Concat(SubFolders.List.SelectMany(f => f.WithSubFolders));
    }

    public class OlCollection<T> : Explorers, AddressLists, AddressEntries
    {
        public readonly List<T> List = new List<T>();

        public int Count => List.Count;

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();
    }

    public class OlFolders : OlCollection<OlFolder>, Folders
    {
        public MAPIFolder GetFirst() => List.FirstOrDefault();
    }

    public class OlSelection : OlCollection<object>, Selection
    {
    }

    public class OlItems : Items
    {
        public OlItems(List<object> items)
        {
            m_items = items;
        }

        private readonly List<object> m_items;

        public event ItemsEvents_ItemAddEventHandler ItemAdd;
        // Nothing in the stand-in changes or removes items; the add-in only subscribes.
#pragma warning disable 67
        public event ItemsEvents_ItemChangeEventHandler ItemChange;
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove;
#pragma warning restore 67

        public int Count => m_items.Count;
        /// <summary>
        /// Only numeric indexes work here: a string that is not a number makes Convert.ToInt32
        /// throw. Outlook's Items also accepts a string and matches it against each item's default
        /// property, such as a mail's subject.
        /// </summary>
        public object this[object Index] => m_items[Convert.ToInt32(Index) - 1];
        public bool IncludeRecurrences { get; set; }

        public IEnumerator GetEnumerator() => m_items.ToList().GetEnumerator();

        /// <summary>
        /// Appends the given object and raises ItemAdd. Outlook's Items.Add instead creates and
        /// returns a new item of the type it is given.
        /// </summary>
        public void Add(object item)
        {
            m_items.Add(item);
            ItemAdd?.Invoke(item);
        }

        /// <summary>Conditions "[Property] op value" joined by AND; quoted values are read in the current culture, as Outlook does.</summary>
        public Items Restrict(string Filter)
        {
            // Only comparisons on a bracketed property joined by AND are understood. Outlook also
            // accepts OR, NOT and "@SQL=" DASL filters, which fail here with COMException.
            var conditions = Regex.Split(Filter, @"\s+AND\s+", RegexOptions.IgnoreCase).Select(c =>
            {
                var match = Regex.Match(c, @"^\s*\[(\w+)\]\s*(>=|<=|<>|=|>|<)\s*'?(.*?)'?\s*$");
                if (!match.Success)
                    throw new COMException("Cannot parse condition: " + c);
                return match;
            }).ToList();
            return new OlItems(m_items.Where(item => conditions.All(c => Compare(item, c.Groups[1].Value, c.Groups[3].Value, c.Groups[2].Value))).ToList());
        }

        public void Sort(string Property, object Descending)
        {
            // Sorting reorders the underlying list itself. For a folder's ItemList this means the
            // folder's items stay in that order for every later reader and for FindItem's 1-based
            // indexes.
            var name = Property.Trim('[', ']');
            var sorted = Descending is bool descending && descending
                ? m_items.OrderByDescending(i => Value(i, name)).ToList()
                : m_items.OrderBy(i => Value(i, name)).ToList();
            m_items.Clear();
            m_items.AddRange(sorted);
        }

        private static object Value(object item, string property) =>
            (item.GetType().GetProperty(property) ?? throw new COMException("Unknown property: " + property)).GetValue(item);

        private static bool Compare(object item, string property, string text, string op)
        {
            var value = Value(item, property);
            var type = value.GetType();
            var wanted = type == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.CurrentCulture)
                : type.IsEnum ? Enum.Parse(type, text)
                : Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
            if (type == typeof(DateTime))
                value = ((DateTime)value).AddTicks(-(((DateTime)value).Ticks % TimeSpan.TicksPerMinute));
            int order = Comparer.Default.Compare(value, wanted);
            switch (op)
            {
                case "=": return order == 0;
                case "<>": return order != 0;
                case "<": return order < 0;
                case "<=": return order <= 0;
                case ">": return order > 0;
                default: return order >= 0;
            }
        }
    }

    public class OlContact : ContactItem, IOlItem
    {
        private static readonly HashSet<string> s_fields = new HashSet<string>(typeof(_ContactItem).GetProperties().Where(p => p.PropertyType == typeof(string)).Select(p => p.Name));

        public OlContact(Func<OlApplication> application, string entryId, IDictionary<string, string> fields)
        {
            m_application = application;
            EntryID = entryId;
            foreach (var field in fields.Where(f => s_fields.Contains(f.Key)))
                m_fields[field.Key] = field.Value;
        }

        private readonly Func<OlApplication> m_application;
        private readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();

        public string EntryID { get; }
        public string Title => string.IsNullOrEmpty(FullName) ? FileAs : FullName;

        // Contacts here carry no attachments and no picture.
        public Attachments Attachments => null;
        public bool HasPicture => false;

        /// <summary>Unknown property names give null, as in Outlook; known ones their value or "".</summary>
        public ItemProperties ItemProperties => new OlItemProperties(name => s_fields.Contains(name) ? Get(name) : null);

        /// <summary>
        /// Modal is ignored: the contact opens through OlApplication.Open, which raises
        /// NewInspector, whereas Outlook shows a modal window when Modal is true.
        /// </summary>
        public void Display(object Modal) => m_application().Open(this);

        private string Get([CallerMemberName] string name = null) => m_fields.TryGetValue(name, out var value) ? value : string.Empty;

        private void Set(string value, [CallerMemberName] string name = null) => m_fields[name] = value;

        public string AssistantTelephoneNumber { get => Get(); set => Set(value); }
        public string Business2TelephoneNumber { get => Get(); set => Set(value); }
        public string BusinessFaxNumber { get => Get(); set => Set(value); }
        public string BusinessTelephoneNumber { get => Get(); set => Set(value); }
        public string CallbackTelephoneNumber { get => Get(); set => Set(value); }
        public string CarTelephoneNumber { get => Get(); set => Set(value); }
        public string CompanyMainTelephoneNumber { get => Get(); set => Set(value); }
        public string CompanyName { get => Get(); set => Set(value); }
        public string FileAs { get => Get(); set => Set(value); }
        public string FirstName { get => Get(); set => Set(value); }
        public string FullName { get => Get(); set => Set(value); }
        public string Home2TelephoneNumber { get => Get(); set => Set(value); }
        public string HomeFaxNumber { get => Get(); set => Set(value); }
        public string HomeTelephoneNumber { get => Get(); set => Set(value); }
        public string LastName { get => Get(); set => Set(value); }
        public string MobileTelephoneNumber { get => Get(); set => Set(value); }
        public string OtherFaxNumber { get => Get(); set => Set(value); }
        public string OtherTelephoneNumber { get => Get(); set => Set(value); }
        public string PagerNumber { get => Get(); set => Set(value); }
        public string PrimaryTelephoneNumber { get => Get(); set => Set(value); }
        public string RadioTelephoneNumber { get => Get(); set => Set(value); }
        public string TTYTDDTelephoneNumber { get => Get(); set => Set(value); }
    }

    public class OlItemProperties : ItemProperties
    {
        public OlItemProperties(Func<string, object> read)
        {
            m_read = read;
        }

        private readonly Func<string, object> m_read;

        /// <summary>
        /// Index is read only as a property name, so a numeric index gives null here, whereas
        /// Outlook's ItemProperties also returns the property at that position. A known field
        /// holding "" still yields a property.
        /// </summary>
        public ItemProperty this[object Index] => m_read(Index as string) is object value ? new OlItemProperty(value) : null;
    }

    public class OlItemProperty : ItemProperty
    {
        public OlItemProperty(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class OlMail : MailItem, IOlItem
    {
        public string EntryID { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string ReceivedByName { get; set; }
        public int Size { get; set; }
        public string Title => Subject;
    }

    public class OlAppointment : AppointmentItem, IOlItem
    {
        public string EntryID { get; set; }
        public string Subject { get; set; }
        public OlBusyStatus BusyStatus { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public DateTime StartUTC => Start.ToUniversalTime();
        public DateTime EndUTC => End.ToUniversalTime();
        public bool AllDayEvent { get; set; }
        public string Title => Subject;
    }

    public class OlExplorer : Explorer
    {
        public OlExplorer(MAPIFolder folder)
        {
            CurrentFolder = folder;
        }

        public MAPIFolder CurrentFolder { get; private set; }
        public Selection Selection { get; private set; } = new OlSelection();

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        /// <summary>Shows the folder and selects the items, as the user does with a click; returns how many handlers were raised.</summary>
        public int Select(MAPIFolder folder, IEnumerable<object> items)
        {
            var selection = new OlSelection();
            selection.List.AddRange(items);
            CurrentFolder = folder;
            Selection = selection;
            var handler = SelectionChange;
            handler?.Invoke();
            return handler?.GetInvocationList().Length ?? 0;
        }
    }

    public class OlInspector : Inspector
    {
        public OlInspector(object item)
        {
            CurrentItem = item;
        }

        public object CurrentItem { get; }
    }

    public class OlAddressList : AddressList
    {
        public OlAddressList(string id, string name, OlAddressListType type, IEnumerable<OlAddressEntry> entries)
        {
            ID = id;
            Name = name;
            AddressListType = type;
            m_entries.List.AddRange(entries);
        }

        private readonly OlCollection<OlAddressEntry> m_entries = new OlCollection<OlAddressEntry>();

        public string Name { get; }
        public string ID { get; }
        public OlAddressListType AddressListType { get; }
        public AddressEntries AddressEntries => m_entries;
        public IEnumerable<OlAddressEntry> Entries => m_entries.List;
    }

    /// <summary>An entry is an Exchange user (from a global list) or stands for a contact (from an Outlook list).</summary>
    public class OlAddressEntry : AddressEntry
    {
        public OlAddressEntry(string id, string name, ExchangeUser user, ContactItem contact)
        {
            ID = id;
            Name = name;
            m_user = user;
            m_contact = contact;
        }

        private readonly ExchangeUser m_user;
        private readonly ContactItem m_contact;

        public string ID { get; }
        public string Name { get; }

        /// <summary>Outlook opens the entry's details dialog; the stand-in says so on the console.</summary>
        public void Details(object HWnd) => Console.WriteLine("Outlook: details of address entry " + Name);

        public ExchangeUser GetExchangeUser() => m_user;
        public ContactItem GetContact() => m_contact;
    }

    public class OlExchangeUser : ExchangeUser
    {
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }
}
