using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using OutlookHost;

namespace Cyteren.OutlookAddIn.Tests
{
    /// <summary>
    /// The add-in started the way Outlook starts it (OutlookHost.AddInHost) on the sample data: settings, first-run
    /// defaults, the ribbon's Show Panel and opened inspectors.
    /// </summary>
    [TestFixture]
    public class StartupTests
    {
        private string m_dir;
        private AddInHost m_host;

        private static string SampleData => Path.Combine(TestContext.CurrentContext.TestDirectory, "sample-data.xml");

        [SetUp]
        public void SetUp()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "startup-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
        }

        [TearDown]
        public void TearDown()
        {
            Stop();
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void FirstStart_WritesSettingsWithTheContactFoldersGlobalListsAndDefaultFieldsFoundInOutlook()
        {
            Start();

            var settings = new SettingsStore().Load("none");
            Assert.IsFalse(settings.IsFirstRun);
            // The tree is stored flat: no mailbox root, no SharePoint list, nothing of the public folder store.
            CollectionAssert.AreEqual(new[] { "F-CONTACTS", "F-CUSTOMERS" }, settings.SearchFolders.Select(f => f.EntryId));
            Assert.IsTrue(settings.SearchFolders.All(f => f.StoreId == "STORE-MAIL" && f.IsContactFolder));
            CollectionAssert.AreEqual(new[] { "AL-GAL" }, settings.SearchAddressLists.Select(l => l.Id));
            CollectionAssert.AreEqual(ContactController.GetDefaultPhoneNumberFields(), settings.SearchFields);
        }

        [Test]
        public void SecondStart_KeepsChangedSettings()
        {
            Start();
            var settings = m_host.AddIn.Settings;
            settings.SearchFolders.RemoveAt(0);
            settings.SearchAddressLists.Clear();
            settings.SearchFields = new[] { "MobileTelephoneNumber" }.ToList();
            m_host.AddIn.StoreSettings();
            Stop();

            Start();

            settings = new SettingsStore().Load("none");
            CollectionAssert.AreEqual(new[] { "F-CUSTOMERS" }, settings.SearchFolders.Select(f => f.EntryId));
            CollectionAssert.IsEmpty(settings.SearchAddressLists);
            CollectionAssert.AreEqual(new[] { "MobileTelephoneNumber" }, settings.SearchFields);
        }

        [Test]
        public void ShowPanel_CreatesCyterenFormForTheActiveExplorer()
        {
            Start();

            // The button is found by the caption the add-in sets at start. WPF cannot run under Mono, so the form's
            // creation fails there, at its ElementHost field: reaching it is what is checked.
            Assert.That(() => m_host.ShowPanel(), Throws.Exception.With.Message.Contains("CyterenForm:elementHost1"));
        }

        [Test]
        public void OpenMailOrContact_CreatesInspectorForm()
        {
            Start();

            Assert.That(() => m_host.Open("Rückruf"), Throws.Exception.With.Message.Contains("InspectorForm:elementHost1"));
            m_host.Select("Contacts");
            Assert.That(() => m_host.Open("Bernd Meier"), Throws.Exception.With.Message.Contains("InspectorForm:elementHost1"));
            // An appointment matches no inspector form.
            m_host.Select("Calendar");
            Assert.DoesNotThrow(() => m_host.Open("1"));
        }

        private void Start()
        {
            m_host = AddInHost.Start(SampleData);
        }

        private void Stop()
        {
            m_host?.Dispose();
            m_host = null;
        }
    }
}
