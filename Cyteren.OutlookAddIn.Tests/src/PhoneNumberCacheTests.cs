/*
 * Tests the add-in's phone number cache end to end. Most tests write settings and an Outlook data
 * file built from the Data template, start the add-in through AddInHost and wait until the cache
 * has loaded. They then send resolve and find commands to the UC client, or call the cache
 * directly. SetUp gives each test its own configuration directory and TearDown stops the host and
 * removes it. The last tests check IsSyncDue, Contact and MapToContact alone, without a running
 * host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NUnit.Framework;
using OutlookHost;

namespace Cyteren.OutlookAddIn.Tests
{
    [TestFixture]
    public class PhoneNumberCacheTests
    {
        /// <summary>
        /// Template for string.Format in Start: {0} adds a contact to the Contacts folder and {1}
        /// adds an entry to the global address list. AL-CONTACTS points at F-CONTACTS, so the
        /// folder's contacts are met a second time through that address list.
        /// </summary>
        private const string Data = @"<outlook version='16.0.0.0'>
  <folder store='S1' id='F-ROOT' name='me@example.com'>
    <folder id='F-CAL' name='Calendar' type='olAppointmentItem' default='olFolderCalendar' />
    <folder id='F-CONTACTS' name='Contacts' type='olContactItem' default='olFolderContacts'>
      <contact id='C-1' FullName='Bernd Meier' CompanyName='Meier GmbH'
               BusinessTelephoneNumber='+49 (721) 9876-543' MobileTelephoneNumber='0171 2345678' BusinessFaxNumber='+49 721 9876599' />
      <contact id='C-2' FullName='Hotline Berlin' BusinessTelephoneNumber='+49 30 1234567' />
      {0}
    </folder>
  </folder>
  <addressList id='AL-GAL' name='Global Address List' type='olExchangeGlobalAddressList'>
    <entry id='AE-1' name='Clara Weber' CompanyName='Example AG' BusinessTelephoneNumber='+49 721 9876-210' />
    {1}
  </addressList>
  <addressList id='AL-CONTACTS' name='Contacts' type='olOutlookAddressList' folder='F-CONTACTS' />
</outlook>";

        /// <summary>
        /// Per-test directory, set as XDG_CONFIG_HOME and deleted in TearDown.
        /// </summary>
        private string m_dir;
        /// <summary>
        /// The running add-in host; null before Start and after Stop.
        /// </summary>
        private AddInHost m_host;

        /// <summary>
        /// The cache held by the running add-in, reached through AddInModule's static field.
        /// </summary>
        private static PhoneNumberCache Cache => AddInModule.m_phoneNumberCache;

        /// <summary>
        /// The same file name ContactCacheStore uses, so tests can check whether the cache file was
        /// written or deleted.
        /// </summary>
        private string CacheFile => Path.Combine(Constants.AppDataPath, "contacts.xml");

        [SetUp]
        public void SetUp()
        {
            // A GUID in N form keeps the directories of repeated runs apart.
            m_dir = Path.Combine(Path.GetTempPath(), "cache-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
        }

        [TearDown]
        public void TearDown()
        {
            // The host is disposed before its directory is removed.
            Stop();
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void Start_LoadsFoldersAndLists_AndResolvesNumbersWrittenAnotherWay()
        {
            Start();
            // Each of these succeeds only through normalization. 00497219876543 and the stored +49
            // (721) 9876-543 both become +497219876543. 0171 2345678 is read in DE and meets
            // +491712345678. 9876210 is taken as a number in the own area 721 and meets Clara
            // Weber's +49 721 9876-210. The fax number is not among the cached numbers, so it
            // finds nothing.
            StringAssert.Contains("Bernd Meier (Meier GmbH) +49 (721) 9876-543 [BusinessTelephoneNumber]", Uc("resolve 00497219876543"));
            StringAssert.Contains("Bernd Meier", Uc("resolve +491712345678"));
            StringAssert.Contains("Clara Weber (Example AG)", Uc("resolve 9876210"));
            StringAssert.Contains("no match", Uc("resolve 07219876599"));

            // The line config the UC client sends replaces the own area code.
            Uc("lineconfig change 49 30 3");
            // WaitFor polls until the call controller holds the new area code. GetNumberConverter
            // then copies it into the converter, the index key changes and the index is built
            // again, so 1234567 now becomes +49301234567.
            WaitFor(() => AddInModule.m_callController.AreaCode == "30");
            StringAssert.Contains("Hotline Berlin", Uc("resolve 1234567"));

            // With normalization off, numbers are only trimmed, so only the exact written form
            // finds the contact.
            m_host.AddIn.Settings.UsePhoneNumberNormalization = false;
            Assert.IsFalse(Cache.GetContactForNumber("07219876543", null, out _, out _, false));
            Assert.IsTrue(Cache.GetContactForNumber("+49 (721) 9876-543", null, out var type, out _, false));
            Assert.AreEqual("BusinessTelephoneNumber", type);

            // The log's call site column names the method that resolved the number.
            UccNlog.NLogConfigurator.SetLogLevel(4);
            Cache.GetContactForNumber("+49 (721) 9876-543", "CALL-1", out _, out _, false);
            UccNlog.NLogConfigurator.SetLogLevel(3);
            // The log file lies under the logging base for the add-in's name. The last line
            // carrying CALL-1 is the Debug line written by the lookup above.
            var log = Path.Combine(UccNlog.NLogConfigurator.GetLoggingBase("Cyteren.OutlookAddIn", true), "Cyteren.OutlookAddIn.log");
            StringAssert.Contains("| GetContactForNumber ", File.ReadLines(log).Last(l => l.Contains("CALL-1 |")));
        }

        [Test]
        public void Find_ListsEachNumberOfContactsMatchingNameOrCompany()
        {
            Start();
            // Business and mobile, no fax; the contact met again in the Outlook address list is kept once.
            var byName = Uc("find MEIER");
            // Two results, business and mobile; keeping the AL-CONTACTS copy as well would make
            // four.
            StringAssert.Contains("found 2", byName);
            StringAssert.Contains("[MobileTelephoneNumber]", byName);
            // Matches Clara Weber's company, which has one number; the search ignores case.
            StringAssert.Contains("found 1", Uc("find example ag"));
        }

        [Test]
        public void SecondStart_ReadsCacheFile_AndSynchronizesOnlyWhatIsDue()
        {
            Start();
            Stop();
            // The cache file is read, its global address list record is backdated by two days and
            // the file is written back. That list is then the only source due at the next start
            // under the daily interval.
            var store = new ContactCacheStore();
            var cached = store.Load(string.Empty);
            cached.SynchronizedFolders.Single(f => f.AddressbookId == "AL-GAL").Timestamp = DateTime.UtcNow.AddDays(-2).ToString("u");
            store.Store(cached);

            // A new contact goes into the folder and a new entry into the list. Only the list is
            // read again, so Dora Neu is found, the new folder contact is not, and Bernd Meier
            // still comes from the cached folder contents.
            Start("<contact id='C-9' FullName='Neu' BusinessTelephoneNumber='0721 5550009' />",
                "<entry id='AE-9' name='Dora Neu' BusinessTelephoneNumber='0721 5550019' />");
            StringAssert.Contains("Dora Neu", Uc("resolve 5550019"));
            StringAssert.Contains("no match", Uc("resolve 5550009"));
            StringAssert.Contains("Bernd Meier", Uc("resolve 9876543"));
        }

        [Test]
        public void SyncNever_KeepsNoCacheFile()
        {
            // With SyncNever, Synchronize deletes the cache file instead of storing it, while
            // contacts are still read from Outlook.
            Start(syncInterval: (int)ContactSyncInterval.SyncNever);
            Assert.IsFalse(File.Exists(CacheFile));
            StringAssert.Contains("Bernd Meier", Uc("resolve 9876543"));
        }

        [Test]
        public void Reset_DropsCacheFileAndContacts()
        {
            Start();
            Assert.IsTrue(File.Exists(CacheFile));
            // Reset aborts any load, empties the contacts and index, and deletes the file, so
            // nothing resolves any more.
            Cache.ResetPhoneNumberCache();
            Assert.IsFalse(File.Exists(CacheFile));
            Assert.IsFalse(Cache.IsInitialized);
            StringAssert.Contains("no match", Uc("resolve 9876543"));
        }

        [Test]
        public void Cancel_StopsTheSynchronization_AndKeepsTheContacts()
        {
            Start();
            var events = new List<Tuple<bool, string, string>>();
            // The handler runs on the load's background thread, hence the lock around the list.
            Cache.PhoneNumberCacheInitialized += (initialized, synchronized, status, tooltip) =>
            {
                lock (events)
                {
                    // The panel's cancel button, pressed while the first folder is read.
                    if (events.Count == 0)
                        Cache.CancelInitialization(false);
                    events.Add(Tuple.Create(synchronized, status, tooltip));
                }
            };
            // A fresh folder cache built from the current settings. With forceSynchronization and
            // no local cache, all three sources are due and nothing is published early. The first
            // event is therefore the progress report for the Contacts folder.
            var folderCache = new MapiFolderCache();
            folderCache.Initialize(m_host.AddIn.Settings.SearchFolders, m_host.AddIn.Settings.SearchAddressLists);
            Cache.InitializePhoneNumberCache(folderCache, false, true);
            // Two events are expected: that progress report and the final one. The cancelled load
            // stops before the address lists and takes their contacts from the ones in memory.
            WaitFor(() => events.Count == 2);

            // Final event: not synchronized, with the cancelled status. The global address list
            // was never started, so it keeps the Unsynchronized state in the tooltip.
            Assert.IsFalse(events[1].Item1);
            Assert.AreEqual(OutlookAddInStrings.MessageSyncStatusCancelled, events[1].Item2);
            StringAssert.Contains("Global Address List: " + OutlookAddInStrings.MessageSyncStatusUnsynchronized, events[1].Item3);
            StringAssert.Contains("Bernd Meier", Uc("resolve 9876543"));
        }

        [TestCase(ContactSyncInterval.SyncOncePerDay, 0, true, false)]
        [TestCase(ContactSyncInterval.SyncOncePerDay, 1, true, true)]
        [TestCase(ContactSyncInterval.SyncOncePerDay, 0, false, true)]
        [TestCase(ContactSyncInterval.SyncOncePerWeek, 6, true, false)]
        [TestCase(ContactSyncInterval.SyncOncePerWeek, 7, true, true)]
        [TestCase(ContactSyncInterval.SyncOncePerMonth, 27, true, false)]
        [TestCase(ContactSyncInterval.SyncOncePerMonth, 32, true, true)]
        [TestCase(ContactSyncInterval.SyncNever, 0, true, true)]
        public void SyncIsDueOncePerInterval(ContactSyncInterval interval, int daysAgo, bool completed, bool expected)
        {
            // The last sync is now minus daysAgo plus two hours. With 0 days it lies later on the
            // same day than now and counts as today, because only calendar dates are compared. For
            // the monthly case, 27 days back is less than a month and 32 days back is more than
            // any month. SyncNever is always due.
            var now = new DateTime(2024, 3, 15, 9, 0, 0, DateTimeKind.Local);
            var folder = new SynchronizedFolder(null, "F", null, now.AddDays(-daysAgo).AddHours(2), completed, 1, 1);
            Assert.AreEqual(expected, PhoneNumberCache.IsSyncDue(folder, interval, now));
        }

        [TestCase("Bernd Meier (bernd@example.com)", "", "", "", "Bernd Meier")]
        [TestCase("Bernd Meier <bernd@example.com>", "", "", "", "Bernd Meier")]
        [TestCase("bernd@example.com", "Bernd", "Meier", "Meier GmbH", "Bernd Meier")]
        [TestCase("info@example.com", "", "", "Meier GmbH", "Meier GmbH")]
        [TestCase("Lee (Sales)", "", "", "", "Lee (Sales)")]
        public void CleanFullNameDropsMailAddresses(string fullName, string firstName, string lastName, string company, string expected)
        {
            // A mail address in parentheses or angle brackets is cut off. A name that is only an
            // address gives way to first plus last name, or else to the company. Parentheses
            // holding no address stay.
            var contact = new Contact { FullName = fullName, FirstName = firstName, LastName = lastName, CompanyName = company };
            contact.CleanFullName();
            Assert.AreEqual(expected, contact.FullName);
            Assert.IsTrue(contact.MatchesSearchString(expected.ToLower()));
        }

        [Test]
        public void IsSameByAddressBookId_ByStoreAndEntryId_OrByNameAndSortedNumbers()
        {
            // Entries with the same address book entry id, or the same store and entry id, are the
            // same contact even when their names differ.
            Assert.IsTrue(new Contact { FullName = "A", AddressbookEntryId = "AE-1" }.IsSame(new Contact { FullName = "B", AddressbookEntryId = "AE-1" }));
            Assert.IsTrue(new Contact { FullName = "A", MapiStoreId = "S", MapiEntryId = "E" }.IsSame(new Contact { FullName = "B", MapiStoreId = "S", MapiEntryId = "E" }));
            // Each contact gets a mobile and a business number, sorted, so IsSame compares name
            // and numbers in sorted order.
            Contact Make(string name, string mobile)
            {
                var contact = new Contact { FullName = name };
                contact.Numbers.Add(new ContactPhoneNumber("MobileTelephoneNumber", mobile));
                contact.Numbers.Add(new ContactPhoneNumber("BusinessTelephoneNumber", "0721 1"));
                contact.SortNumbers();
                return contact;
            }
            // The same name with the same numbers is the same contact; one different mobile digit
            // or one different name letter is not.
            Assert.IsTrue(Make("Bernd", "0171 2").IsSame(Make("Bernd", "0171 2")));
            Assert.IsFalse(Make("Bernd", "0171 2").IsSame(Make("Bernd", "0171 3")));
            Assert.IsFalse(Make("Bernd", "0171 2").IsSame(Make("Berndt", "0171 2")));
        }

        [Test]
        public void SortNumbersPutsBusinessAndMobileFirst_ThenFaxes_ThenTheRest()
        {
            var contact = new Contact();
            foreach (var type in new[] { "Unknown", "PagerNumber", "BusinessFaxNumber", "HomeTelephoneNumber", "MobileTelephoneNumber", "BusinessTelephoneNumber" })
                contact.Numbers.Add(new ContactPhoneNumber(type, "1"));
            contact.SortNumbers();
            // Business, mobile and home come first, then the fax, then pager and unknown.
            CollectionAssert.AreEqual(new[] { "BusinessTelephoneNumber", "MobileTelephoneNumber", "HomeTelephoneNumber", "BusinessFaxNumber", "PagerNumber", "Unknown" },
                contact.Numbers.Select(n => n.NumberType));
        }

        [Test]
        public void MapToContact_FallsBackToFileAs_DropsCompanyShownInName_AndExcludesFaxes()
        {
            // No FullName is given, so the contact's name has to come from FileAs.
            var item = new OlContact(() => null, "X?C-1 ", new Dictionary<string, string>
            {
                { "FileAs", "Meier GmbH, Karlsruhe" }, { "CompanyName", "Meier GmbH" },
                { "BusinessFaxNumber", "0721 1" }, { "MobileTelephoneNumber", "0171 2" }, { "BusinessTelephoneNumber", "0721 3" }
            });
            // FileAs becomes the name. The company shown in that name is cleared from CompanyName.
            // The fax is not mapped, and the remaining numbers come out business first.
            var contact = item.MapToContact(ContactController.GetDefaultPhoneNumberFields(), "S1", "F1", false, false);
            Assert.AreEqual("Meier GmbH, Karlsruhe", contact.FullName);
            Assert.AreEqual("", contact.CompanyName);
            Assert.AreEqual("C-1", contact.MapiEntryId);
            CollectionAssert.AreEqual(new[] { "BusinessTelephoneNumber", "MobileTelephoneNumber" }, contact.Numbers.Select(n => n.NumberType));
        }

        private void Start(string contact = "", string entry = "", int syncInterval = (int)ContactSyncInterval.SyncOncePerDay)
        {
            // Settings are stored before the host starts. IsFirstRun false means the given folder,
            // both address lists and the default fields are used as they are.
            new SettingsStore().Store(new Settings
            {
                IsFirstRun = false,
                SearchFolders = new List<OutlookFolder> { new OutlookFolder("S1", "F-CONTACTS", "Contacts", true) },
                SearchAddressLists = new List<OutlookAddressList> { new OutlookAddressList("AL-GAL", "Global Address List"), new OutlookAddressList("AL-CONTACTS", "Contacts") },
                SearchFields = ContactController.GetDefaultPhoneNumberFields(),
                SyncInterval = syncInterval
            });
            var dataFile = Path.Combine(m_dir, "data.xml");
            // The extra contact and entry are filled into the template; empty strings leave both
            // placeholders empty.
            File.WriteAllText(dataFile, string.Format(Data, contact, entry));
            m_host = AddInHost.Start(dataFile);
            // Synchronize clears IsInitializing only after writing or deleting the cache file, so
            // this wait also covers the file.
            WaitFor(() => Cache.IsInitialized && !Cache.IsInitializing);
        }

        private void Stop()
        {
            m_host?.Dispose();
            m_host = null;
        }

        private string Uc(string command)
        {
            var output = new StringWriter();
            // A command the UC client does not handle fails the test.
            Assert.IsTrue(m_host.UcClient.HandleCommand(command, output));
            return output.ToString();
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls every 20 ms and fails after 20 seconds.
            var until = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.Less(DateTime.Now, until, "timed out");
                Thread.Sleep(20);
            }
        }
    }
}
