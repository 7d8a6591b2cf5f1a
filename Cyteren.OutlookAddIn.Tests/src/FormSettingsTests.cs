/*
 * Tests FormSettings on the running add-in. Each test sets Settings, opens the dialog with
 * OpenDialog, changes controls found by name, clicks OK, and then checks what was stored and
 * whether the phone number cache was read again. The add-in is started once for the fixture, with
 * XDG_CONFIG_HOME pointing at a temporary directory, and a counter tracks
 * PhoneNumberCacheInitialized events. CacheReread counts as a reread either a load that is still
 * running or any cache event since OpenDialog reset the counter. CloseDialog disposes the form and
 * waits for any load to finish, so the next test starts with an idle cache.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using OutlookHost;

namespace Cyteren.OutlookAddIn.Tests
{
    /// <summary>
    /// The settings dialog on the Outlook stand-in's data: what OK stores, and which changes make the phone number
    /// cache read its folders and address lists again.
    /// </summary>
    [TestFixture]
    public class FormSettingsTests
    {
        private string m_dir;
        private AddInHost m_host;
        private FormSettings m_form;
        /// <summary>
        /// Incremented with Interlocked from whichever thread raises the cache event, and reset to
        /// zero by the test thread.
        /// </summary>
        private int m_cacheEvents;

        private static Settings Settings => AddInModule.CurrentInstance.Settings;
        private static PhoneNumberCache Cache => AddInModule.m_phoneNumberCache;
        /// <summary>
        /// A reread is seen either while the load runs or through the events it raised, so a quick
        /// load that has already ended still counts.
        /// </summary>
        private bool CacheReread => Cache.IsInitializing || m_cacheEvents > 0;

        [OneTimeSetUp]
        public void StartAddIn()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "form-settings-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
            m_host = AddInHost.Start(Path.Combine(TestContext.CurrentContext.TestDirectory, "sample-data.xml"));
            Cache.PhoneNumberCacheInitialized += (initialized, synchronized, text, tooltip) => Interlocked.Increment(ref m_cacheEvents);
        }

        [OneTimeTearDown]
        public void StopAddIn()
        {
            m_host.Dispose();
            Directory.Delete(m_dir, true);
        }

        [TearDown]
        public void CloseDialog()
        {
            m_form?.Dispose();
            // A load still running would write into the next test's (or fixture's) settings and cache file.
            WaitFor(() => !Cache.IsInitializing);
        }

        [Test]
        public void Ok_StoresTheOptions_CapsTheCallListAt75_AndKeepsTheCacheWhenTheScopeIsTheSame()
        {
            // Starting from 1, the interval is changed to once per week, which is stored as 2.
            // Unlike leaving SyncNever, this change must not reread the cache.
            Settings.SyncInterval = 1;
            OpenDialog();
            // 100 is above the cap, so 75 is stored.
            Get<TextBox>("textBoxCountOfCallerListEntries").Text = "100";
            Get<CheckBox>("checkBoxShowGroupCalls").Checked = false;
            Get<CheckBox>("checkBoxParseEMailsInPreview").Checked = false;
            Get<ComboBox>("comboBoxSyncTime").SelectedIndex = (int)ContactSyncInterval.SyncOncePerWeek;

            Get<Button>("buttonOk").PerformClick();

            Assert.IsFalse(CacheReread);
            // The settings file under Constants.AppDataPath is read as text, so element names and
            // values are checked exactly as written.
            var stored = File.ReadAllText(Path.Combine(Constants.AppDataPath, "settings.xml"));
            StringAssert.Contains("<MaxCallLogEntries>75</MaxCallLogEntries>", stored);
            StringAssert.Contains("<ShowGroupCallsInProtocol>false</ShowGroupCallsInProtocol>", stored);
            StringAssert.Contains("<ParseEMailsForPhoneNumbersInPreview>false</ParseEMailsForPhoneNumbersInPreview>", stored);
            StringAssert.Contains("<SyncInterval>2</SyncInterval>", stored);
        }

        [Test]
        public void Ok_WithACountThatIsNoNumber_Stores20()
        {
            // Starts at 50 so that the expected 20 cannot simply be the old value.
            Settings.MaxCallLogEntries = 50;
            OpenDialog();
            Get<TextBox>("textBoxCountOfCallerListEntries").Text = "abc";

            Get<Button>("buttonOk").PerformClick();

            Assert.AreEqual(20, Settings.MaxCallLogEntries);
        }

        [Test]
        public void Ok_AfterCheckingAFolderOfALazilyExpandedNode_AddsItAndRereadsTheCache()
        {
            OpenDialog();
            var root = Get<TreeView>("treeViewFolders").Nodes.Cast<TreeNode>().Single(n => n.Text == "Public Folders");
            // The test waits for a Tag on the first child as the sign that the lazily loaded nodes
            // are in place.
            root.Expand();
            WaitFor(() => root.Nodes[0].Tag != null);
            var folder = root.Nodes.Cast<TreeNode>().Single(n => n.Text == "Company Contacts");
            // Toggled rather than set, so the test works whatever state earlier tests left. The
            // assert compares against the new state.
            folder.Checked = !folder.Checked;

            Get<Button>("buttonOk").PerformClick();

            Assert.AreEqual(folder.Checked, Settings.SearchFolders.Any(f => f.EntryId == "F-PUBCONTACTS"));
            WaitFor(() => CacheReread);
        }

        [Test]
        public void Ok_AfterTogglingAnAddressList_ChangesTheListsAndRereadsTheCache()
        {
            OpenDialog();
            var lists = Get<CheckedListBox>("checkedListBoxAddressLists");
            // The same toggle pattern is used for the global list's checkbox.
            int index = lists.Items.Cast<OutlookAddressList>().ToList().FindIndex(l => l.Id == "AL-GAL");
            bool check = !lists.GetItemChecked(index);
            lists.SetItemChecked(index, check);

            Get<Button>("buttonOk").PerformClick();

            Assert.AreEqual(check, Settings.SearchAddressLists.Any(l => l.Id == "AL-GAL"));
            WaitFor(() => CacheReread);
        }

        [Test]
        public void Ok_AfterMovingAField_StoresTheFieldsAndRereadsTheCache()
        {
            OpenDialog();
            // The field lists are on the fourth tab, which is selected before the move.
            Get<TabControl>("tabControl1").SelectedIndex = 3;
            var available = Get<ListBox>("listBoxAvailableFields");
            available.SelectedItem = OutlookAddInStrings.PhoneNumberPager;
            Get<Button>("buttonMoveRight").PerformClick();

            Get<Button>("buttonOk").PerformClick();

            // The pager entry shown in the list is stored under the field name PagerNumber.
            CollectionAssert.Contains(Settings.SearchFields, "PagerNumber");
            WaitFor(() => CacheReread);
        }

        [Test]
        public void Ok_AfterLeavingSyncIntervalNever_RereadsTheCache()
        {
            Settings.SyncInterval = (int)ContactSyncInterval.SyncNever;
            OpenDialog();
            Get<ComboBox>("comboBoxSyncTime").SelectedIndex = (int)ContactSyncInterval.SyncOncePerDay;

            Get<Button>("buttonOk").PerformClick();

            WaitFor(() => CacheReread);
        }

        [Test]
        public void RefreshContactsCache_ResetsTheCache_AndOkRereadsIt()
        {
            Settings.SyncInterval = 1;
            OpenDialog();
            Get<Button>("buttonClearCache").PerformClick();
            // The clear button resets the cache at once, before OK. The counter is zeroed
            // afterwards so that only a reread caused by OK counts.
            Assert.IsFalse(Cache.IsInitialized);
            m_cacheEvents = 0;

            Get<Button>("buttonOk").PerformClick();

            WaitFor(() => CacheReread);
        }

        private void OpenDialog()
        {
            // Waits for any load from startup or an earlier test, so it cannot be mistaken for one
            // caused by this test.
            WaitFor(() => !Cache.IsInitializing);
            m_form = new FormSettings(Settings, Cache);
            m_form.Show();
            // The dialog is used only once its folder tree and address list both have items. The
            // counter is then reset to drop any events from opening.
            WaitFor(() => Get<TreeView>("treeViewFolders").Nodes.Count > 0 && Get<CheckedListBox>("checkedListBoxAddressLists").Items.Count > 0);
            m_cacheEvents = 0;
        }

        /// <summary>
        /// Also searches nested controls. Single fails if the name is missing or appears twice.
        /// </summary>
        private T Get<T>(string name) where T : Control => (T)m_form.Controls.Find(name, true).Single();

        private static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.Less(DateTime.Now, end, "timed out");
                // DoEvents keeps processing this thread's window messages while waiting, because
                // the dialog lives on the test thread.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
