// Stand-in for Outlook's stores: reads the Outlook stand-in's folders, items and address lists from an XML file
// (see sample-data.xml). Times may be given as "now" or "today" with an optional +/- time span, e.g. "now-0:30".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public static class OutlookData
    {
        public static OlApplication Load(string path)
        {
            var root = XDocument.Load(path).Root;
            OlApplication application = null;
            var folders = root.Elements("folder").Select(f => ReadFolder(f, (string)f.Attribute("store"), null, () => application)).ToList();
            var contacts = folders.SelectMany(f => f.WithSubFolders).ToDictionary(f => f.EntryID, f => f.ItemList.OfType<OlContact>());
            var addressLists = root.Elements("addressList").Select(l => new OlAddressList((string)l.Attribute("id"), (string)l.Attribute("name"), Enum<OlAddressListType>(l, "type"),
                l.Attribute("folder") != null
                    ? contacts[(string)l.Attribute("folder")].Select(c => new OlAddressEntry("AE-" + c.EntryID, c.Title, null, c))
                    : l.Elements("entry").Select(e => new OlAddressEntry((string)e.Attribute("id"), (string)e.Attribute("name"), new OlExchangeUser
                    {
                        Name = (string)e.Attribute("name"),
                        FirstName = (string)e.Attribute("FirstName") ?? string.Empty,
                        LastName = (string)e.Attribute("LastName") ?? string.Empty,
                        CompanyName = (string)e.Attribute("CompanyName") ?? string.Empty,
                        BusinessTelephoneNumber = (string)e.Attribute("BusinessTelephoneNumber") ?? string.Empty,
                        MobileTelephoneNumber = (string)e.Attribute("MobileTelephoneNumber") ?? string.Empty
                    }, null)))).ToList();
            // Without a connectionMode attribute the session reports olNoExchange whatever the
            // data holds, unlike real Outlook, where ExchangeConnectionMode follows the profile's
            // Exchange account.
            var session = new OlNameSpace(folders, addressLists, root.Attribute("connectionMode") == null ? OlExchangeConnectionMode.olNoExchange : Enum<OlExchangeConnectionMode>(root, "connectionMode"));
            application = new OlApplication(session, (string)root.Attribute("version") ?? "16.0.0.0");
            return application;
        }

        private static OlFolder ReadFolder(XElement element, string storeId, OlFolder parent, Func<OlApplication> application)
        {
            var folder = new OlFolder((string)element.Attribute("id"), storeId, (string)element.Attribute("name"),
                element.Attribute("type") == null ? OlItemType.olMailItem : Enum<OlItemType>(element, "type"))
            {
                Parent = parent,
                IsSharePointFolder = (bool?)element.Attribute("sharePoint") ?? false,
                DefaultFor = element.Attribute("default") == null ? (OlDefaultFolders?)null : Enum<OlDefaultFolders>(element, "default")
            };
            foreach (var child in element.Elements())
            {
                var id = (string)child.Attribute("id");
                switch (child.Name.LocalName)
                {
                    case "folder":
                        folder.SubFolders.List.Add(ReadFolder(child, storeId, folder, application));
                        break;
                    case "contact":
                        folder.ItemList.Add(new OlContact(application, id, child.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value)));
                        break;
                    case "mail":
                        var body = child.Value.Trim();
                        // Without a size attribute, Size is only the UTF-8 byte count of the
                        // trimmed body, unlike real Outlook, whose MailItem.Size counts the whole
                        // item with its properties and attachments.
                        folder.ItemList.Add(new OlMail
                        {
                            EntryID = id,
                            Subject = (string)child.Attribute("subject") ?? string.Empty,
                            Body = body,
                            ReceivedByName = (string)child.Attribute("receivedBy") ?? string.Empty,
                            Size = (int?)child.Attribute("size") ?? Encoding.UTF8.GetByteCount(body)
                        });
                        break;
                    case "appointment":
                        folder.ItemList.Add(new OlAppointment
                        {
                            EntryID = id,
                            Subject = (string)child.Attribute("subject") ?? string.Empty,
                            Start = Time((string)child.Attribute("start")),
                            End = Time((string)child.Attribute("end")),
                            BusyStatus = child.Attribute("busy") == null ? OlBusyStatus.olBusy : Enum<OlBusyStatus>(child, "busy"),
                            AllDayEvent = (bool?)child.Attribute("allDay") ?? false
                        });
                        break;
                }
            }
            return folder;
        }

        private static T Enum<T>(XElement element, string attribute) => (T)System.Enum.Parse(typeof(T), (string)element.Attribute(attribute));

        private static DateTime Time(string text)
        {
            var match = Regex.Match(text, @"^(now|today)(?:([+-])(.+))?$");
            if (!match.Success)
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            var time = match.Groups[1].Value == "now" ? DateTime.Now : DateTime.Today;
            if (!match.Groups[2].Success)
                return time;
            var span = TimeSpan.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
            return match.Groups[2].Value == "-" ? time - span : time + span;
        }
    }
}
