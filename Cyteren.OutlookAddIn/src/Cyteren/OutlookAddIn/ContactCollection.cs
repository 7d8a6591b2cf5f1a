/*
 * Root object of an XML contact cache: a sync timestamp attribute, plus contacts and synchronized
 * folders written as repeated elements without a wrapper element.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Cyteren.OutlookAddIn
{
    public class ContactCollection
    {
        public ContactCollection()
        {
            Contacts = new List<Contact>();
            SynchronizedFolders = new List<SynchronizedFolder>();
        }

        [XmlAttribute("LastSyncTimestamp")]
        public string LastSyncTimestamp { get; set; }

        [XmlElement]
        public List<Contact> Contacts { get; set; }

        [XmlElement]
        public List<SynchronizedFolder> SynchronizedFolders { get; set; }
    }
}
