using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// Verwaltung und Zugriff auf Folders sowie Outlook-Folder-Konfiguration.
    /// </summary>
    public class FolderManager
    {
        #region Members

        private readonly _Application outlookApp;

        #endregion


        #region Constructor

        public FolderManager(_Application outlookApp)
        {
            this.outlookApp = outlookApp;
        }
        #endregion


        #region Public Interface

        /// <summary>
        /// Liefert den von Outlook verwendeten Folder-Baum. Diese Methode
        /// durchsucht rekursiv alle Folders der MAPI-Session nach vorhandenen
        /// Kontaktfoldern.
        /// </summary>
        /// <returns><see cref="List&lt;OutlookFolder&gt;"/> Instanz mit gefundenen
        /// Folders.</returns>
        /// <remarks>Kann auf den Folder-Baum nicht zugegriffen werden, wird
        /// eine leere Liste geliefert.</remarks>
        public List<OutlookFolder> GetDefaultContactFolders()
        {
            try
            {
                NameSpace session = outlookApp.GetNamespace("MAPI");
                return this.GetPrivateContactsFoldersRecursively(session.Folders);
            }
            catch (System.Exception err)
            {
                m_logger.ErrorException("Error accessing MAPI folder tree", err);
                return new List<OutlookFolder>();
            }
        }

        /// <summary>
        /// Liefert die von Outlook verwendeten globalen Exchange-AddressLists.
        /// </summary>
        /// <returns>Liste von Id/Name-Paaren.</returns>
        public List<OutlookAddressList> GetDefaultAddressLists()
        {
            List<OutlookAddressList> availableAddressLists = new List<OutlookAddressList>();

            try
            {
                foreach (AddressList list in outlookApp.Session.AddressLists)
                {
                    //-- Offline GAL überspringen
                    if (list.Name.Equals("Offline Global Address List"))
                        continue;

                    //-- nur die globale Exchange-Adressliste verwenden
                    if (list.AddressListType != OlAddressListType.olExchangeGlobalAddressList)
                        continue;

                    availableAddressLists.Add(new OutlookAddressList { Id = list.ID, Name = list.Name });
                }
            }
            catch (System.Exception err)
            {
                m_logger.ErrorException("Error accessing Outlook address lists", err);
            }
                
            return availableAddressLists;
        }
        #endregion


        #region Retrieve MAPI Folder

        /// <summary>
        /// Durchläuft rekursiv den gesamten Folder-Baum (abzählbares Ende angenommen...)
        /// und sammelt alle Kontakt-Folders, sowie einen entsprechenden Hierarchie-Baum auf.
        /// </summary>
        /// <param name="foldersToSearchIn">Parent-MAPI-Folder</param>
        /// <returns>Rekursive Hierarchie-Struktur von OutlookFolder-Instanzen</returns>
        private List<OutlookFolder> GetPrivateContactsFoldersRecursively(Folders foldersToSearchIn)
        {
            string publicFolderStoreId = GetPublicFolderStoreId();

            List<OutlookFolder> resultFolders = new List<OutlookFolder>();

            foreach (MAPIFolder folder in foldersToSearchIn)
            {
                // Bei Exchange-Konten muß auf die StoreID des öffentlichen Ordners geprüft werden,
                // ansonsten wird auch (ungefragt) der öffentliche Kontaktordner eingelesen
                try
                {
                    if (folder.StoreID == publicFolderStoreId || folder.IsSharePointFolder)
                        continue;

                    OutlookFolder rootFolder = folder.ToPrivateFolder();

                    // Ist der  aktuelle Folder ein Kontaktordner?
                    if (rootFolder.IsContactFolder)
                    {
                        m_logger.Trace("RetrievePrivateContactsFoldersTree: Found contact folder {0}", rootFolder.Name);
                        resultFolders.Add(rootFolder);
                    }

                    // Ermittle ggf. vorhandene Unterordner
                    if (folder.Folders != null && folder.Folders.Count > 0)
                    {
                        List<OutlookFolder> resultSubFolders = this.GetPrivateContactsFoldersRecursively(folder.Folders);

                        if (resultSubFolders.Any())
                        {
                            if (!rootFolder.IsContactFolder)
                                resultFolders.Add(rootFolder);

                            rootFolder.AddSubFolders(resultSubFolders);
                        }
                    }
                }
                catch (System.Runtime.InteropServices.COMException err)
                {
                    string folderName = "";

                    try
                    {
                        folderName = folder.Name;
                    }
                    catch
                    {
                        // ignore, we only want to log an error with a folder name, but this name could
                        // not be retrieved.
                    }

                    m_logger.WarnException(string.Format("RetrievePrivateContactsFoldersTree: Error accessing folder {0}", folderName), err);
                }
            }

            return resultFolders;
        }

        /// <summary>
        /// Liefert die StoreID des Öffentlichen Ordners
        /// </summary>
        private string GetPublicFolderStoreId()
        {
            NameSpace session = outlookApp.GetNamespace("MAPI");

            // bei cached oder offline-Konten ist der öffentliche Ordner nicht erreichbar.
            // Dies würde sonst zu einem COM-Fehler führen.
            try
            {
                if (session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedDisconnected ||
                    session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedOffline ||
                    session.ExchangeConnectionMode == OlExchangeConnectionMode.olDisconnected ||
                    session.ExchangeConnectionMode == OlExchangeConnectionMode.olNoExchange ||
                    session.ExchangeConnectionMode == OlExchangeConnectionMode.olOffline)
                {
                    return null;
                }

                MAPIFolder publicFolder = session.GetDefaultFolder(OlDefaultFolders.olPublicFoldersAllPublicFolders);
                if (publicFolder != null)
                    return publicFolder.StoreID;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return null;
            }

            return null;
        }
        #endregion
        
        #region Members
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        #endregion
    }
}
