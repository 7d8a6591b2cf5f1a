/*
 * Loads contacts in the background and answers phone number and name lookups from them.
 * InitializePhoneNumberCache makes a new run current and starts Synchronize on the thread pool.
 * Synchronize takes cached contacts for sources that are not due, publishes them at once, then
 * reads each due source with progress events. It then fills unfinished sources from the previous
 * contacts, publishes the result, stores or deletes the cache file, ends the run and raises the
 * final event. m_lock guards the current run, the published collection and the number index; only
 * the current run may publish, report progress or end. Lookups go through a number index that is
 * built lazily and rebuilt after each publish or line config change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using UccAPI;
using UccNlog;
using UccWrapper.UccWcfService;

namespace Cyteren.OutlookAddIn
{
    using System.Threading.Tasks;

    using Microsoft.Office.Interop.Outlook;

    using Exception = System.Exception;

    /// <summary>
    /// Holds the contacts of the configured contact folders and address lists, for finding the
    /// contact of a phone number and the contacts matching a name. Loading runs in the background;
    /// the result is kept in a local cache file, and on start only the folders and address lists
    /// whose sync interval has passed are read again.
    /// </summary>
    public class PhoneNumberCache
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Used only by LookForPicture, to open a contact item by its ids.
        /// </summary>
        private readonly _Application m_outlookApp;

        private readonly ContactCacheStore m_store = new ContactCacheStore();

        /// <summary>
        /// Guards m_currentRun, IsInitializing, the swap of m_collection and the number index with
        /// its key.
        /// </summary>
        private readonly object m_lock = new object();

        /// <summary>
        /// Replaced as a whole by Publish. Synchronize adds nothing to a list after publishing it,
        /// so lookups never see a list that is changing.
        /// </summary>
        private ContactCollection m_collection = new ContactCollection();

        /// <summary>
        /// Normalized number to contact and number; null means it is built again at the next
        /// lookup.
        /// </summary>
        private Dictionary<string, Tuple<Contact, ContactPhoneNumber>> m_numberIndex;

        /// <summary>
        /// The converter line config the index was built with; empty when numbers are compared as
        /// written.
        /// </summary>
        private string m_numberIndexKey;

        /// <summary>
        /// The running load; a load that is no longer the current one publishes nothing.
        /// </summary>
        private CancellationTokenSource m_currentRun;

        /// <summary>
        /// initialized, synchronized, status text, tooltip.
        /// </summary>
        public event Action<bool, bool, string, string> PhoneNumberCacheInitialized;

        public bool IsInitialized { get; private set; }

        public bool IsInitializing { get; private set; }

        public PhoneNumberCache(_Application outlookApp)
        {
            m_outlookApp = outlookApp;
        }

        /// <summary>
        /// Starts loading the contacts of the folder cache's folders and address lists and returns
        /// at once. With loadLocalCache the cache file's contacts are used for every folder or list
        /// whose last sync is not due; otherwise, or with forceSynchronization, all are read again.
        /// A load still running is dropped.
        /// </summary>
        public void InitializePhoneNumberCache(MapiFolderCache folderCache, bool loadLocalCache, bool forceSynchronization)
        {
            m_logger.Info("loadLocalCache: {0}, forceSynchronization: {1}", loadLocalCache, forceSynchronization);
            // Each run gets its own source. Publish, EndRun and RaiseProgress compare it by
            // reference, so only the run that is current may act.
            var run = new CancellationTokenSource();
            lock (m_lock)
            {
                // The replaced run sees its token cancelled and stops reading. Its later Publish
                // and EndRun calls then fail the identity check.
                m_currentRun?.Cancel();
                m_currentRun = run;
                IsInitializing = true;
            }
            // Not awaited; Synchronize catches its own exceptions and reports them through the
            // event.
            Task.Run(() => Synchronize(run, folderCache, loadLocalCache, forceSynchronization));
        }

        /// <summary>
        /// Stops a running load. It then publishes what it has with the cancelled status, unless
        /// abortRequests is set (the add-in is unloading): then it publishes nothing.
        /// </summary>
        public void CancelInitialization(bool abortRequests)
        {
            lock (m_lock)
            {
                if (m_currentRun == null)
                {
                    return;
                }
                m_logger.Info("Cancel loading, abortRequests: {0}", abortRequests);
                // Without abortRequests, m_currentRun stays set. The run then breaks off,
                // publishes what it has and clears IsInitializing itself in EndRun.
                m_currentRun.Cancel();
                if (abortRequests)
                {
                    // Clearing the current run makes every later Publish, EndRun and RaiseProgress
                    // of that run return false, so it publishes nothing.
                    m_currentRun = null;
                    IsInitializing = false;
                }
            }
        }

        public void ResetPhoneNumberCache()
        {
            // The running load is aborted first, so it cannot publish contacts after the reset.
            CancelInitialization(true);
            lock (m_lock)
            {
                m_collection = new ContactCollection();
                m_numberIndex = null;
                IsInitialized = false;
            }
            try
            {
                // A failed delete is only logged; the contacts in memory are already gone.
                m_store.Delete();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not delete the contact cache file", ex);
            }
            PhoneNumberCacheInitialized?.Invoke(false, false, OutlookAddInStrings.MessageSyncStatusUnsynchronized, string.Empty);
        }

        /// <summary>
        /// Finds the contact of a number; with number normalization on, numbers are compared in
        /// their international form, so "0721 123456" finds "+49 (721) 123456".
        /// </summary>
        public bool GetContactForNumber(string number, string uciCallId, out string numberType, out UccResolvedContact resolvedContact, bool lookForPicture)
        {
            numberType = null;
            resolvedContact = null;
            if (string.IsNullOrWhiteSpace(number))
            {
                return false;
            }

            var converter = GetNumberConverter();
            Tuple<Contact, ContactPhoneNumber> match;
            // Both sides are compared in the same normalized form. With DE and area 721, the
            // lookup 0721 9876543 and the stored +49 (721) 9876-543 both become +497219876543.
            if (!GetNumberIndex(converter).TryGetValue(NormalizeNumber(number, converter), out match))
            {
                m_logger.LogWithUciCallId(LogLevel.Debug, uciCallId, "No contact for number {0}", number);
                return false;
            }

            var contact = match.Item1;
            // The picture path found is kept on the contact, so each contact is looked up at most
            // once while that path stays set.
            if (lookForPicture && string.IsNullOrEmpty(contact.PicturePath) && !string.IsNullOrEmpty(contact.MapiEntryId))
            {
                contact.PicturePath = LookForPicture(contact);
            }
            numberType = match.Item2.NumberType;
            // The resolved contact carries the number as stored on the contact, not the normalized
            // lookup key.
            resolvedContact = ToResolvedContact(contact, match.Item2);
            m_logger.LogWithUciCallId(LogLevel.Debug, uciCallId, "Number {0} resolved to {1}", number, contact.FullName);
            return true;
        }

        /// <summary>
        /// One result per number of every contact whose full name or company contains the search
        /// text, case-insensitive.
        /// </summary>
        public bool GetContactsForSearchString(out UccResolvedContact[] contacts, string searchString)
        {
            contacts = null;
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return false;
            }

            // MatchesSearchString gets the trimmed, lower-cased text.
            var searchText = searchString.Trim().ToLower();
            // The collection reference is read once, so a publish during the query cannot mix two
            // collections.
            var collection = m_collection;
            contacts = collection.Contacts
                .Where(contact => contact.MatchesSearchString(searchText))
                .SelectMany(contact => contact.Numbers.Select(number => ToResolvedContact(contact, number)))
                .ToArray();
            return contacts.Length > 0;
        }

        /// <summary>
        /// A folder or list synchronized completely is due again once the interval's days have
        /// passed (calendar days, so a daily sync runs at the first start of each day); one never
        /// synchronized or left incomplete is always due, and SyncNever keeps no cache, so always.
        /// </summary>
        internal static bool IsSyncDue(SynchronizedFolder synchronizedFolder, ContactSyncInterval interval, DateTime now)
        {
            if (synchronizedFolder == null || !synchronizedFolder.IsSyncCompleted)
            {
                return true;
            }

            // Only dates are compared, never times of day.
            var lastSyncDate = synchronizedFolder.GetLastSyncTimeStampAsLocalTime().Date;
            switch (interval)
            {
                case ContactSyncInterval.SyncOncePerDay:
                    // Example: last sync at 23:00 one day and a start at 01:00 the next day is
                    // due, though two hours have passed. A sync earlier the same day is not due.
                    return now.Date >= lastSyncDate.AddDays(1);
                case ContactSyncInterval.SyncOncePerWeek:
                    return now.Date >= lastSyncDate.AddDays(7);
                case ContactSyncInterval.SyncOncePerMonth:
                    // AddMonths keeps the day of the month, so the month length decides when a
                    // monthly sync is due again.
                    return now.Date >= lastSyncDate.AddMonths(1);
                default:
                    return true;
            }
        }

        private void Synchronize(CancellationTokenSource run, MapiFolderCache folderCache, bool loadLocalCache, bool forceSynchronization)
        {
            try
            {
                // Settings are read once, at the start of the run.
                var settings = AddInModule.CurrentInstance.Settings;
                var interval = (ContactSyncInterval)settings.SyncInterval;

                var sources = new List<ContactSource>();
                // Folders are added before address lists. This order decides the progress
                // numbering, the tooltip lines and which duplicate AddContact keeps.
                foreach (MAPIFolder folder in folderCache.CachedFolders)
                {
                    sources.Add(new ContactSource { Folder = folder, Name = folder.Name, StoreId = folder.StoreID, FolderId = folder.EntryID });
                }
                foreach (AddressList list in folderCache.CachedAddressLists)
                {
                    sources.Add(new ContactSource { AddressList = list, Name = list.Name, AddressbookId = list.ID });
                }

                // Without the cache file, the contacts in memory stand in for the folders this load
                // does not finish.
                var previous = loadLocalCache && interval != ContactSyncInterval.SyncNever ? m_store.Load(string.Empty) : m_collection;
                var result = new ContactCollection();
                var contactsByName = new Dictionary<string, List<Contact>>();

                var due = new List<ContactSource>();
                foreach (var source in sources)
                {
                    // A source never synchronized finds no record, which IsSyncDue treats as due.
                    var synchronizedFolder = previous.SynchronizedFolders.FirstOrDefault(source.Matches);
                    // Without loadLocalCache every source is read again, whatever its interval.
                    if (forceSynchronization || !loadLocalCache || IsSyncDue(synchronizedFolder, interval, DateTime.Now))
                    {
                        source.State = OutlookAddInStrings.MessageSyncStatusUnsynchronized;
                        due.Add(source);
                        continue;
                    }
                    m_logger.Info("Use cached contacts of {0}", source.Name);
                    // Cached contacts and the old sync record are carried over unchanged, so the
                    // record's timestamp is not renewed.
                    TakeContacts(previous, source, result, contactsByName);
                    result.SynchronizedFolders.Add(synchronizedFolder);
                    source.State = OutlookAddInStrings.MessageLocalCacheLoaded;
                    source.Completed = true;
                }

                // The cached contacts answer at once while the due folders are read.
                if (result.Contacts.Count > 0 && !Publish(run, new ContactCollection { Contacts = new List<Contact>(result.Contacts) }))
                {
                    return;
                }

                foreach (var source in due)
                {
                    // Break instead of return: a cancelled run still fills its unfinished sources
                    // and publishes, unless it was aborted.
                    if (run.IsCancellationRequested)
                    {
                        break;
                    }
                    // Numbering counts only due sources of the same kind. For due = [folder A,
                    // folder B, list C], C is shown as 1 of 1 and B as 2 of 2.
                    var sameKind = due.Where(s => s.IsAddressList == source.IsAddressList).ToList();
                    var step = string.Format(
                        "{0} {1} {2} {3}",
                        source.IsAddressList ? OutlookAddInStrings.MessageSyncAddresslist : OutlookAddInStrings.MessageSyncFolder,
                        sameKind.IndexOf(source) + 1,
                        source.IsAddressList ? OutlookAddInStrings.MessageSyncAddresslistProgress : OutlookAddInStrings.MessageSyncFolderProgress,
                        sameKind.Count);
                    // False when the run was replaced or aborted while reading the previous
                    // source.
                    if (!RaiseProgress(run, string.Format(OutlookAddInStrings.MessageSyncStatusSynchronizingWithStatus, step), MakeTooltip(sources, result)))
                    {
                        return;
                    }

                    m_logger.Info("Synchronize {0}", source.Name);
                    int itemCount;
                    int syncItemCount;
                    // ReadContacts adds directly into result, so a source broken off midway keeps
                    // the contacts it read so far.
                    source.Completed = ReadContacts(run.Token, source, settings.SearchFields, result, contactsByName, out itemCount, out syncItemCount);
                    // A record is written even for an incomplete read. IsSyncDue treats it as due,
                    // so the next start reads that source again.
                    result.SynchronizedFolders.Add(new SynchronizedFolder(source.StoreId, source.FolderId, source.AddressbookId, DateTime.Now, source.Completed, syncItemCount, itemCount));
                    source.State = run.IsCancellationRequested
                        ? OutlookAddInStrings.MessageSyncCancelled
                        : string.Format(source.IsAddressList ? OutlookAddInStrings.MessageCacheLoadedSyncAddresslist : OutlookAddInStrings.MessageCacheLoadedSyncFolder, syncItemCount, itemCount);
                }

                // Folders this load did not finish keep the contacts and sync state they had.
                foreach (var source in due.Where(s => !s.Completed))
                {
                    // The previous contacts of an unfinished source are added too; AddContact
                    // drops those already read in this run.
                    TakeContacts(previous, source, result, contactsByName);
                    var synchronizedFolder = previous.SynchronizedFolders.FirstOrDefault(source.Matches);
                    // A source read but left incomplete already has its new record from above, so
                    // only sources never started get their old record back.
                    if (synchronizedFolder != null && !result.SynchronizedFolders.Any(source.Matches))
                    {
                        result.SynchronizedFolders.Add(synchronizedFolder);
                    }
                }

                var cancelled = run.IsCancellationRequested;
                // The collection's timestamp moves only when at least one due source finished
                // reading.
                result.LastSyncTimestamp = due.Any(s => s.Completed) ? DateTime.Now.ToUniversalTime().ToString("u") : previous.LastSyncTimestamp;
                if (!Publish(run, result))
                {
                    return;
                }

                try
                {
                    // With SyncNever no cache file is kept, so any old one is removed. A failure
                    // to store or delete is only logged.
                    if (interval == ContactSyncInterval.SyncNever)
                    {
                        m_store.Delete();
                    }
                    else
                    {
                        m_store.Store(result);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Could not store the contact cache file", ex);
                }
                // The run ends only after the file is written, so IsInitializing stays true until
                // the cache file is on disk.
                if (!EndRun(run))
                {
                    return;
                }

                var statusText = cancelled
                    ? OutlookAddInStrings.MessageSyncStatusCancelled
                    : due.Count == 0 ? OutlookAddInStrings.MessageLocalCacheLoaded : OutlookAddInStrings.MessageSyncStatusDone;
                m_logger.Info("Phone number cache loaded: {0} contacts, {1}", result.Contacts.Count, statusText);
                // Synchronized only when not cancelled and every source finished, whether read now
                // or taken from the cache file.
                PhoneNumberCacheInitialized?.Invoke(true, !cancelled && sources.All(s => s.Completed), statusText, MakeTooltip(sources, result));
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Loading the phone number cache failed", ex);
                // After a failure, IsInitialized still tells whether earlier published contacts
                // remain for lookups.
                if (!EndRun(run))
                {
                    return;
                }
                PhoneNumberCacheInitialized?.Invoke(IsInitialized, false, OutlookAddInStrings.MessageSyncStatusUnsynchronized, string.Empty);
            }
        }

        /// <summary>
        /// Makes the collection the one lookups use; a run that is no longer current (superseded,
        /// aborted) publishes nothing.
        /// </summary>
        private bool Publish(CancellationTokenSource run, ContactCollection collection)
        {
            lock (m_lock)
            {
                if (m_currentRun != run)
                {
                    return false;
                }
                // Clearing the index makes the next lookup build it from the new contacts.
                m_collection = collection;
                m_numberIndex = null;
                IsInitialized = true;
                return true;
            }
        }

        private bool EndRun(CancellationTokenSource run)
        {
            lock (m_lock)
            {
                if (m_currentRun != run)
                {
                    return false;
                }
                m_currentRun = null;
                IsInitializing = false;
                return true;
            }
        }

        private bool RaiseProgress(CancellationTokenSource run, string statusText, string tooltip)
        {
            // The check is made under the lock and the event is raised outside it, so handlers do
            // not run while lookups wait for m_lock.
            lock (m_lock)
            {
                if (m_currentRun != run)
                {
                    return false;
                }
            }
            PhoneNumberCacheInitialized?.Invoke(IsInitialized, false, statusText, tooltip);
            return true;
        }

        private bool ReadContacts(CancellationToken token, ContactSource source, List<string> searchFields, ContactCollection result, Dictionary<string, List<Contact>> contactsByName, out int itemCount, out int syncItemCount)
        {
            itemCount = 0;
            syncItemCount = 0;
            try
            {
                IEnumerable entries;
                if (source.IsAddressList)
                {
                    var addressEntries = source.AddressList.AddressEntries;
                    // itemCount is every entry of the source. syncItemCount counts those mapped to
                    // a contact, including contacts without numbers, which are not kept.
                    itemCount = addressEntries.Count;
                    entries = addressEntries;
                }
                else
                {
                    var items = source.Folder.Items;
                    itemCount = items.Count;
                    entries = items;
                }

                foreach (object entry in entries)
                {
                    // Checked per entry; returning false marks the source incomplete.
                    if (token.IsCancellationRequested)
                    {
                        return false;
                    }

                    Contact contact;
                    if (source.IsAddressList)
                    {
                        contact = MapAddressEntry((AddressEntry)entry, source.AddressbookId, searchFields);
                    }
                    else
                    {
                        // Folder items that are not contact items give null and are skipped.
                        var contactItem = entry as ContactItem;
                        contact = contactItem?.MapToContact(searchFields, source.StoreId, source.FolderId, false, false);
                    }
                    if (contact == null)
                    {
                        continue;
                    }

                    syncItemCount++;
                    if (contact.Numbers.Count == 0)
                    {
                        continue;
                    }
                    contact.CleanFullName();
                    contact.SortNumbers();
                    AddContact(result, contactsByName, contact);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure leaves the source incomplete, and the contacts added before it stay
                // in result.
                m_logger.ErrorException("Could not read the contacts of " + source.Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Exchange users give their business and mobile numbers; other entries that stand for a
        /// contact are read like one. Both keep the address book entry id to be opened by.
        /// </summary>
        private static Contact MapAddressEntry(AddressEntry entry, string addressbookId, List<string> searchFields)
        {
            Contact contact;
            // Address entries that are neither an Exchange user nor a contact give null and are
            // skipped by ReadContacts.
            var exchangeUser = entry.GetExchangeUser();
            if (exchangeUser != null)
            {
                contact = new Contact
                {
                    FullName = exchangeUser.Name ?? string.Empty,
                    FirstName = exchangeUser.FirstName,
                    LastName = exchangeUser.LastName,
                    CompanyName = exchangeUser.CompanyName
                };
                foreach (string field in searchFields)
                {
                    // Only business and mobile numbers are taken from an Exchange user. With
                    // search fields [Business, Mobile, Home], Home yields nothing.
                    string number = field == "BusinessTelephoneNumber" ? exchangeUser.BusinessTelephoneNumber
                        : field == "MobileTelephoneNumber" ? exchangeUser.MobileTelephoneNumber
                        : null;
                    if (!string.IsNullOrWhiteSpace(number))
                    {
                        contact.Numbers.Add(new ContactPhoneNumber(field, number));
                    }
                }
            }
            else
            {
                var contactItem = entry.GetContact();
                if (contactItem == null)
                {
                    return null;
                }
                // Mapped without store or folder ids; AddressbookId set below lets Owns assign the
                // contact to this list.
                contact = contactItem.MapToContact(searchFields, null, null, false, false);
            }
            contact.AddressbookEntryId = entry.ID;
            contact.AddressbookId = addressbookId;
            return contact;
        }

        private static void TakeContacts(ContactCollection from, ContactSource source, ContactCollection result, Dictionary<string, List<Contact>> contactsByName)
        {
            // Takes the contacts that belong to the source, by list id or by store and folder id.
            foreach (var contact in from.Contacts.Where(source.Owns))
            {
                AddContact(result, contactsByName, contact);
            }
        }

        /// <summary>
        /// A contact met twice (a folder's contact also in an Outlook address list) is kept once.
        /// </summary>
        private static void AddContact(ContactCollection result, Dictionary<string, List<Contact>> contactsByName, Contact contact)
        {
            var name = contact.FullName ?? string.Empty;
            List<Contact> sameName;
            // Contacts are grouped by full name, so IsSame is checked only against contacts of the
            // same name. The one added first stays.
            if (!contactsByName.TryGetValue(name, out sameName))
            {
                sameName = new List<Contact>();
                contactsByName.Add(name, sameName);
            }
            if (sameName.Any(known => known.IsSame(contact)))
            {
                return;
            }
            sameName.Add(contact);
            result.Contacts.Add(contact);
        }

        private static string MakeTooltip(IEnumerable<ContactSource> sources, ContactCollection collection)
        {
            // One line per source in source order, showing its state, followed by the count of
            // contacts.
            var lines = sources.Select(source => source.Name + ": " + source.State).ToList();
            lines.Add(OutlookAddInStrings.TooltipCountSynchronizedContacts + ": " + collection.Contacts.Count);
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// The add-in's converter, with the line config the UC client gave the call controller; null
        /// when numbers are compared as written.
        /// </summary>
        private static UccPhoneNumberConverter GetNumberConverter()
        {
            if (!AddInModule.CurrentInstance.Settings.UsePhoneNumberNormalization)
            {
                return null;
            }
            // The shared converter is changed in place. An empty country or area code from the
            // call controller leaves the converter's own value, while the extension length is
            // always copied.
            var converter = AddInModule.CurrentInstance.PhoneNumberConverter;
            var callController = AddInModule.m_callController;
            if (callController != null)
            {
                if (!string.IsNullOrEmpty(callController.CountryCode))
                {
                    converter.CountryCode = callController.CountryCode;
                }
                if (!string.IsNullOrEmpty(callController.AreaCode))
                {
                    converter.AreaCode = callController.AreaCode;
                }
                converter.InternalNumberLength = callController.InternalNumberLength;
            }
            return converter;
        }

        private static string NormalizeNumber(string number, UccPhoneNumberConverter converter)
        {
            // Without a converter the number is only trimmed, so lookups must match the written
            // form.
            return converter == null ? number.Trim() : converter.ConvertNumber(number, UccPhoneNumberFormat.PhoneNumberInternational);
        }

        /// <summary>
        /// Numbers of all contacts by their compared form; built again when the contacts or the
        /// converter's line config change. The first contact with a number wins.
        /// </summary>
        private Dictionary<string, Tuple<Contact, ContactPhoneNumber>> GetNumberIndex(UccPhoneNumberConverter converter)
        {
            // Country code, area code and extension length joined by a bar. A new line config
            // gives a new key and forces a rebuild.
            var indexKey = converter == null ? string.Empty : converter.CountryCode + "|" + converter.AreaCode + "|" + converter.InternalNumberLength;
            lock (m_lock)
            {
                if (m_numberIndex != null && m_numberIndexKey == indexKey)
                {
                    return m_numberIndex;
                }
                var index = new Dictionary<string, Tuple<Contact, ContactPhoneNumber>>();
                foreach (var contact in m_collection.Contacts)
                {
                    foreach (var number in contact.Numbers)
                    {
                        var key = NormalizeNumber(number.NumberValue, converter);
                        // Later contacts with the same normalized number are ignored, in
                        // collection order.
                        if (!index.ContainsKey(key))
                        {
                            index.Add(key, Tuple.Create(contact, number));
                        }
                    }
                }
                m_numberIndex = index;
                m_numberIndexKey = indexKey;
                return index;
            }
        }

        private string LookForPicture(Contact contact)
        {
            try
            {
                // The contact is opened by its entry and store id. A failure gives no picture and
                // is only logged as a warning.
                var contactItem = m_outlookApp.Session.GetItemFromID(contact.MapiEntryId, contact.MapiStoreId) as ContactItem;
                return contactItem?.SavePicture();
            }
            catch (Exception ex)
            {
                m_logger.WarnException("Could not get the contact picture", ex);
                return null;
            }
        }

        private static UccResolvedContact ToResolvedContact(Contact contact, ContactPhoneNumber number)
        {
            return new UccResolvedContact
            {
                Name = contact.FullName,
                CompanyName = contact.CompanyName,
                Number = number.NumberValue,
                NumberType = number.NumberType,
                MapiEntryId = contact.MapiEntryId,
                MapiStoreId = contact.MapiStoreId,
                AddressbookEntryId = contact.AddressbookEntryId,
                PicturePath = contact.PicturePath
            };
        }

        /// <summary>
        /// A configured contact folder or address list and how far this load got with it.
        /// </summary>
        private class ContactSource
        {
            /// <summary>
            /// Exactly one of Folder and AddressList is set. For a folder AddressbookId stays null,
            /// and for a list StoreId and FolderId do.
            /// </summary>
            public MAPIFolder Folder;
            public AddressList AddressList;
            public string Name;
            public string StoreId;
            public string FolderId;
            public string AddressbookId;
            /// <summary>
            /// Text shown for this source in the tooltip.
            /// </summary>
            public string State;
            /// <summary>
            /// True once the source was read to its end or taken from the cache file.
            /// </summary>
            public bool Completed;

            public bool IsAddressList => AddressList != null;

            public bool Matches(SynchronizedFolder synchronizedFolder)
            {
                // All three ids must match, so a folder record never matches a list and the other
                // way round.
                return synchronizedFolder.MapiStoreId == StoreId && synchronizedFolder.MapiFolderId == FolderId && synchronizedFolder.AddressbookId == AddressbookId;
            }

            public bool Owns(Contact contact)
            {
                return IsAddressList ? contact.AddressbookId == AddressbookId : contact.MapiStoreId == StoreId && contact.MapiFolderId == FolderId;
            }
        }
    }
}
