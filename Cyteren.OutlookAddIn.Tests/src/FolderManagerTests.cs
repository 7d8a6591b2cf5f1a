/*
 * Tests how FolderManager finds contact folders and global address lists in Outlook data loaded
 * from XML, and tests MapiFolderCache.Initialize with the add-in running. SetUp gives each test
 * its own temporary directory, and TearDown removes it. Load writes variants of the data there as
 * data.xml and reads them through OutlookData.Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using OutlookHost;

namespace Cyteren.OutlookAddIn.Tests
{
    /// <summary>FolderManager and MapiFolderCache over the Outlook stand-in's sample data.</summary>
    [TestFixture]
    public class FolderManagerTests
    {
        private string m_dir;

        /// <summary>
        /// The sample data is read from the directory that holds the test assembly.
        /// </summary>
        private static string SampleData => Path.Combine(TestContext.CurrentContext.TestDirectory, "sample-data.xml");

        [SetUp]
        public void SetUp()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "folder-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void GetDefaultContactFolders_FindsNestedContactFolders_SkipsPublicAndSharePointFolders()
        {
            var folders = new FolderManager(OutlookData.Load(SampleData)).GetDefaultContactFolders();

            // The mailbox root holds no contacts but is kept as the parent of the contact folders below it.
            Assert.AreEqual("anna.berg@example.com", folders.Single().Name);
            Assert.IsFalse(folders[0].IsContactFolder);
            var contacts = folders[0].SubFolders.Single();
            Assert.AreEqual("Contacts", contacts.Name);
            Assert.IsTrue(contacts.IsContactFolder);
            Assert.AreEqual("Customers", contacts.SubFolders.Single().Name);
        }

        [Test]
        public void GetDefaultContactFolders_WhenOffline_CannotTellThePublicStoreAndKeepsIt()
        {
            // A plain text replacement switches the data's connection mode to olCachedOffline, and
            // with it the public folder store stays in the result next to the mailbox.
            var folders = new FolderManager(Load(File.ReadAllText(SampleData).Replace("olCachedConnectedFull", "olCachedOffline"))).GetDefaultContactFolders();

            CollectionAssert.AreEqual(new[] { "anna.berg@example.com", "Public Folders" }, folders.Select(f => f.Name));
        }

        [Test]
        public void GetDefaultAddressLists_TakesOnlyGlobalLists_NotTheOfflineOne()
        {
            // Of the two olExchangeGlobalAddressList entries, only AL-GAL is expected. The
            // container and the LDAP list have other types.
            var lists = new FolderManager(Load(@"<outlook>
  <addressList id='AL-OFF' name='Offline Global Address List' type='olExchangeGlobalAddressList' />
  <addressList id='AL-GAL' name='Global Address List' type='olExchangeGlobalAddressList' />
  <addressList id='AL-SALES' name='Sales' type='olExchangeContainer' />
  <addressList id='AL-LDAP' name='Directory' type='olOutlookLdapAddressList' />
</outlook>")).GetDefaultAddressLists();

            CollectionAssert.AreEqual(new[] { new OutlookAddressList("AL-GAL", "Global Address List") }, lists);
        }

        [Test]
        public void MapiFolderCache_Initialize_OpensConfiguredFoldersAndLists_SkipsUnknownOnes()
        {
            // MapiFolderCache needs the running add-in. The host is started with its config in
            // this test's directory, and finally disposes it even when an assert fails.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
            var host = AddInHost.Start(SampleData);
            try
            {
                var cache = new MapiFolderCache();
                cache.Initialize(
                    new List<OutlookFolder> { new OutlookFolder("STORE-MAIL", "F-CUSTOMERS", "Customers", true), new OutlookFolder("STORE-MAIL", "F-GONE", "Deleted", true) },
                    new List<OutlookAddressList> { new OutlookAddressList("AL-CONTACTS", "Contacts"), new OutlookAddressList("AL-GONE", "Gone") });

                // F-GONE is not in the data, so no folder is opened for it. Both requested entry
                // ids are still kept, and the shared store id appears once.
                Assert.AreEqual("Customers", cache.CachedFolders.Single().Name);
                CollectionAssert.AreEquivalent(new[] { "F-CUSTOMERS", "F-GONE" }, cache.CachedPrivateFolderEntryIds);
                CollectionAssert.AreEquivalent(new[] { "STORE-MAIL" }, cache.CachedStoreIds);
                // AL-GONE is skipped in the same way.
                Assert.AreEqual("AL-CONTACTS", cache.CachedAddressLists.Single().ID);
            }
            finally
            {
                host.Dispose();
            }
        }

        private OlApplication Load(string xml)
        {
            var file = Path.Combine(m_dir, "data.xml");
            File.WriteAllText(file, xml);
            return OutlookData.Load(file);
        }
    }
}
