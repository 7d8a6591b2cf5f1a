/*
 * Resolves the configured contact folders and address lists against the running Outlook session,
 * and keeps the live COM objects and their ids in public collections. Initialize must run before
 * any collection is read. Each call replaces every collection with a new empty one, so results
 * from an earlier call are dropped. Folders are looked up by entry id and store id through the
 * MAPI namespace. Address lists are matched against the session's lists by ID alone. A folder that
 * fails to resolve is logged and skipped, and a failure while reading the session lists keeps
 * whatever was collected before it.
 */
using System;
using System.Collections.Generic;
using NLog;
using Microsoft.Office.Interop.Outlook;

namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// Instanzen dieser Klasse halten die MAPI-Folder und AddressLists
    /// vor, auf die zugegriffen werden soll. Der Zugriff auf die
    /// jeweils ermittelten MAPI-Folder erfolgt über <see cref="CachedFolders"/>.
    /// </summary>
    public class MapiFolderCache
    {
        #region Properties
        /// <summary>
        /// Holds the folder objects resolved in Initialize, in the order they were configured; it
        /// stays null until Initialize first runs.
        /// </summary>
        public List<Microsoft.Office.Interop.Outlook.MAPIFolder> CachedFolders
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// These public sets and the list below are null until Initialize runs, and are filled only
        /// by it.
        /// </summary>
        public HashSet<string> CachedPrivateFolderEntryIds;
        public HashSet<string> CachedStoreIds;
        public HashSet<string> CachedAddressListIds;
        public HashSet<string> CachedAddressListNames;
        public List<Microsoft.Office.Interop.Outlook.AddressList> CachedAddressLists;

        #region Construction

        public MapiFolderCache()
        {
        }

        /// <summary>
        /// Initialisiert die Instanz mit den übergebenen Konfigurationsdaten
        /// und ermittelt dabei die zugehörigen MAPIFolder-Instanzen.
        /// </summary>
        public void Initialize(List<OutlookFolder> configuredContactFolders, List<OutlookAddressList> configuredAddressLists)
        {
            // All six collections are recreated before any early return, so after Initialize they
            // are non-null even when Outlook or its session is unavailable; in that case they stay
            // empty.
            CachedFolders = new List<Microsoft.Office.Interop.Outlook.MAPIFolder>();
            CachedPrivateFolderEntryIds = new HashSet<string>();
            CachedStoreIds = new HashSet<string>();
            CachedAddressListIds = new HashSet<string>();
            CachedAddressListNames = new HashSet<string>();
            CachedAddressLists = new List<Microsoft.Office.Interop.Outlook.AddressList>();

            if (AddInModule.CurrentInstance.OutlookApp == null)
                return;

            try
            {
                var session = AddInModule.CurrentInstance.OutlookApp.GetNamespace("MAPI");
                if (session == null)
                    return;

                var outlookSession = AddInModule.CurrentInstance.OutlookApp.Session;
                if (outlookSession == null)
                    return;

                var outlookAddressLists = outlookSession.AddressLists;
                if (outlookAddressLists == null)
                    return;

                // A null configuration list throws here and ends in the outer catch, which leaves
                // the folder and address-list collections empty.
                foreach(OutlookFolder folder in configuredContactFolders)
                {
                    logger.Trace("Configured contact folder: {0}, {1}", folder.Name, folder.EntryId);

                    try
                    {
                        // Empty or null ids are skipped, and each store id is kept only once even
                        // when several configured folders share a store.
                        if (!string.IsNullOrEmpty(folder.StoreId))
                            if (!CachedStoreIds.Contains(folder.StoreId))
                                CachedStoreIds.Add(folder.StoreId);

                        if (!string.IsNullOrEmpty(folder.EntryId))
                            if (!CachedStoreIds.Contains(folder.EntryId))
                                CachedPrivateFolderEntryIds.Add(folder.EntryId);

                        // The ids above are recorded before this lookup, so a folder whose lookup
                        // throws still leaves its ids in the sets while being absent from
                        // CachedFolders.
                        CachedFolders.Add(session.GetFolderFromID(folder.EntryId, folder.StoreId));
                    }
                    catch(System.Exception err)
                    {
                        logger.WarnException("Could not get mapi folder for configured folder", err);
                    }
                }

                // Only the configured ids and names are recorded here; unlike the folders, no
                // Outlook lookup happens per entry.
                foreach (OutlookAddressList list in configuredAddressLists)
                {
                    logger.Trace("Configured address list: {0}, {1}", list.Name, list.Id);

                    if (!string.IsNullOrEmpty(list.Id))
                        if (!CachedStoreIds.Contains(list.Id))
                            CachedAddressListIds.Add(list.Id);

                    if (!string.IsNullOrEmpty(list.Name))
                        if (!CachedStoreIds.Contains(list.Name))
                            CachedAddressListNames.Add(list.Name);
                }

                try
                {
                    // A session list is kept only if its ID was configured; names play no part in
                    // the match. For example, configured ids {A, B} against session lists A and C
                    // leave only A in CachedAddressLists.
                    foreach (AddressList list in outlookAddressLists)
                    {
                        if (!CachedAddressListIds.Contains(list.ID))
                        {
                            logger.Trace("Ignore available address list: {0}, {1}", list.Name, list.ID);
                            continue;
                        }

                        logger.Trace("Use available address list: {0}, {1}", list.Name, list.ID);
                        CachedAddressLists.Add(list);
                    }
                }
                catch(System.Exception err)
                {
                    // Lists added before the failure stay in CachedAddressLists.
                    logger.WarnException("Could not read the available address lists", err);
                }
            }
            catch(System.Exception ex)
            {
                // Anything collected before the exception stays cached.
                logger.ErrorException("", ex);
            }
        }
        #endregion
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
