using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// Instanzen dieser Klasse beschreiben einen Outlook-Folder
    /// im hierarchischen Outlook-Zusammenhang. Zwei dieser Instanzen
    /// sind gleich, wenn EntryId und StoreId identisch sind.
    /// </summary>
    public class OutlookFolder
    {
        #region Properties

        public string StoreId { get; set; }

        /// <summary>
        /// Liefert die Outlook-EntryID des Folders (keine Id). Unter
        /// Exchange/Outlook sind die EntryIDs einzigartig eindeutig.
        /// </summary>
        public string EntryId { get; set; }

        /// <summary>
        /// Liefert den angezeigten Namen des Folders (Titel)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Stellt dar, ob der Folder Kontaktdaten enthält.
        /// </summary>
        public bool IsContactFolder { get; set; }
        #endregion

        #region SubFolders

        /// <summary>
        /// Optional liefert diese Property die Liste der Unterordner des Ordners.
        /// </summary>
        [XmlIgnore]
        public IList<OutlookFolder> SubFolders
        {
            get;
            private set;
        }

        /// <summary>
        /// Liefert, ob dieser Ordner Unterordner hat
        /// </summary>
        [XmlIgnore]
        public bool HasSubFolders
        {
            get { return this.SubFolders != null && this.SubFolders.Any(); }
        }
        #endregion

        #region Construction

        public OutlookFolder()
        {
        }

        public OutlookFolder(string storeId, string entryId, string name, bool isContactFolder)
        {
            StoreId = storeId;
            this.EntryId = entryId;
            this.Name = name;
            this.IsContactFolder = isContactFolder;
        }

        /// <summary>
        /// Entfernt alle Unterordner
        /// </summary>
        public void ClearSubFolders()
        {
            this.SubFolders = null;
        }

        /// <summary>
        /// Fügt der Folder-Kollektion einen neuen Unterordner hinzu.
        /// </summary>
        /// <param name="folder">Der hinzuzufügende Ordner.</param>
        public void AddSubFolder(OutlookFolder folder)
        {
            InitializeSubFolders();
            this.SubFolders.Add(folder);
        }

        /// <summary>
        /// Fügt die angegebenen Unterordner hinzu.
        /// </summary>
        public void AddSubFolders(IList<OutlookFolder> folders)
        {
            InitializeSubFolders();
            foreach (OutlookFolder folder in folders)
                this.SubFolders.Add(folder);
        }

        private void InitializeSubFolders()
        {
            if (this.SubFolders == null)
            {
                lock (this)
                {
                    this.SubFolders = new List<OutlookFolder>();
                }
            }
        }

        /// <summary>
        /// Überschriebene Objekt-Gleichheit (identifiziert über EntryID/StoreID)
        /// </summary>
        /// <param name="obj">Zu vergleichendes Objekt</param>
        /// <returns>true bzw. false</returns>
        public override bool Equals(object obj)
        {
            OutlookFolder other = obj as OutlookFolder;
            if (other == null)
                return false;

            return other.EntryId == this.EntryId && other.StoreId == this.StoreId;
        }

        /// <summary>
        /// Überschriebene Hash-Code-Berechnung (summiert EntryID plus StoreID)
        /// um die Eindeutigkeit zu erhalten.
        /// </summary>
        /// <returns>Berechneter Wert</returns>
        public override int GetHashCode()
        {
            int hash = 0;
            if (this.EntryId != null)
                hash += this.EntryId.GetHashCode();

            if (this.StoreId != null)
                hash += this.StoreId.GetHashCode();

            return hash;
        }
        #endregion
    }
}
