/*
 * Records the sync state of one contact source as XML attributes. The source is either an Outlook
 * contact folder, identified by store and folder IDs, or an address list, identified by its ID.
 * The address-list and folder constructors fix the two kind flags. The combined constructor
 * derives each flag from a non-empty ID, so both or neither can be true. Timestamps are stored as
 * UTC strings in the "u" format and read back as local time.
 */
using System;
using System.Xml.Serialization;

namespace Cyteren.OutlookAddIn
{
    public class SynchronizedFolder
    {
        /// <summary>
        /// Used by XmlSerializer; the flags start false and the IDs null until the stored
        /// attributes are applied.
        /// </summary>
        public SynchronizedFolder()
        {
        }

        /// <summary>
        /// ToUniversalTime treats a timestamp of Unspecified kind as local time before converting
        /// it.
        /// </summary>
        public SynchronizedFolder(string addressbookId, DateTime timestamp, bool syncCompleted, int syncItemCount, int itemCount)
        {
            IsContactFolder = false;
            IsAddressList = true;
            AddressbookId = addressbookId;
            Timestamp = timestamp.ToUniversalTime().ToString("u"); // format: 2017-05-06 09:20:00Z
            IsSyncCompleted = syncCompleted;
            SyncItemCount = syncItemCount;
            ItemCount = itemCount;
        }

        public SynchronizedFolder(string mapiStoreId, string mapiFolderId, DateTime timestamp, bool syncCompleted, int syncItemCount, int itemCount)
        {
            IsContactFolder = true;
            IsAddressList = false;
            MapiStoreId = mapiStoreId;
            MapiFolderId = mapiFolderId;
            Timestamp = timestamp.ToUniversalTime().ToString("u"); // format: 2017-05-06 09:20:00Z
            IsSyncCompleted = syncCompleted;
            SyncItemCount = syncItemCount;
            ItemCount = itemCount;
        }

        public SynchronizedFolder(string mapiStoreId, string mapiFolderId, string addressbookId, DateTime timestamp, bool syncCompleted, int syncItemCount, int itemCount)
        {
            IsContactFolder = !string.IsNullOrEmpty(mapiFolderId);
            IsAddressList = !string.IsNullOrEmpty(addressbookId);
            MapiStoreId = mapiStoreId;
            MapiFolderId = mapiFolderId;
            AddressbookId = addressbookId;
            Timestamp = timestamp.ToUniversalTime().ToString("u"); // format: 2017-05-06 09:20:00Z
            IsSyncCompleted = syncCompleted;
            SyncItemCount = syncItemCount;
            ItemCount = itemCount;
        }

        /// <summary>
        /// For a "u" string ending in Z, TryParse already returns local time of Local kind, so
        /// ToLocalTime leaves it unchanged. An empty or unparsable value gives DateTime.MinValue.
        /// </summary>
        public DateTime GetLastSyncTimeStampAsLocalTime()
        {
            if (string.IsNullOrEmpty(Timestamp))
            {
                return DateTime.MinValue;
            }
            var result = DateTime.MinValue;
            DateTime timeStampAsUtc;
            if (DateTime.TryParse(Timestamp, out timeStampAsUtc))
            {
                result = timeStampAsUtc.ToLocalTime();
            }
            return result;
        }

        [XmlAttribute("IsContactFolder")]
        public bool IsContactFolder { get; set; }

        [XmlAttribute("IsAddressList")]
        public bool IsAddressList { get; set; }

        [XmlAttribute("MapiStoreId")]
        public string MapiStoreId { get; set; }

        [XmlAttribute("MapiFolderId")]
        public string MapiFolderId { get; set; }

        [XmlAttribute("AddressbookId")]
        public string AddressbookId { get; set; }

        [XmlAttribute("Timestamp")]
        public string Timestamp { get; set; }

        [XmlAttribute("IsSyncCompleted")]
        public bool IsSyncCompleted { get; set; }

        [XmlAttribute("SyncItemCount")]
        public int SyncItemCount { get; set; }

        [XmlAttribute("ItemCount")]
        public int ItemCount { get; set; }
    }
}
