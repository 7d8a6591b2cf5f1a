/*
 * Tests the panel's MainControlViewModel on an add-in started once for the fixture, with the UC
 * client driven by text commands and Outlook selections made through the host. StartAddIn waits
 * until the controller is connected and the phone number cache is initialized, then takes the
 * panel's view model and turns on explorer selection observing. Tests act on the view model or the
 * UC client and then poll with WaitFor. Once the view model exists, WaitFor runs each check on the
 * panel's thread through OnUi, and collection items are read through OnUi as well. Helpers create
 * incoming calls, find active calls by number and hang them up, so each test leaves no call open.
 * Tests that change Settings restore them in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cyteren.OutlookAddIn.ViewModels;
using NUnit.Framework;
using OutlookHost;

namespace Cyteren.OutlookAddIn.Tests
{
    /// <summary>
    /// The panel's jobs through MainControlViewModel, created as MainControl creates it, on the add-in started by the
    /// host example with the UC client stand-in. The view model's collections are read on its dispatcher's thread.
    /// </summary>
    [TestFixture]
    public class MainControlViewModelTests
    {
        private string m_dir;
        private AddInHost m_host;
        private MainControlViewModel m_viewModel;

        private Settings Settings => m_host.AddIn.Settings;

        [OneTimeSetUp]
        public void StartAddIn()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "panel-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
            m_host = AddInHost.Start(Path.Combine(TestContext.CurrentContext.TestDirectory, "sample-data.xml"));
            WaitFor(() => AddInModule.m_callController.IsConnected() && AddInModule.m_phoneNumberCache.IsInitialized);

            m_viewModel = m_host.Panel;
            // With the default settings, setting up selection observing must succeed.
            Assert.IsTrue(m_viewModel.ListenForExplorerSelectionChangeEventsIfConfigured());
        }

        [OneTimeTearDown]
        public void StopAddIn()
        {
            m_host.Dispose();
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void SearchBox_ChosenContactIsCalled_ShowsAsActiveCallUntilEnded()
        {
            m_viewModel.SearchText = "meier";
            // The search runs asynchronously, so the test waits for the matching contact's mobile
            // number to appear.
            WaitFor(() => m_viewModel.AutoCompleteItems.Any(i => i.NumberName == "MobileTelephoneNumber"));

            // The item is read on the panel's thread and passed in as the command parameter.
            m_viewModel.PlaceCallCommand.Execute(OnUi(() => m_viewModel.AutoCompleteItems.First(i => i.NumberName == "MobileTelephoneNumber")));

            // The active call shows the number as stored in the contact, and the UC client's call
            // list must show a call to it.
            var call = WaitForCall("+49 (171) 2345678");
            StringAssert.Contains("to +49 (171) 2345678", Uc("calls"));
            Assert.AreEqual("Bernd Meier", call.FullName);
            call.EndCallCommand.Execute(null);
            WaitFor(() => !m_viewModel.ActiveCalls.Contains(call));
        }

        [Test]
        public void IncomingCall_ShowsTheCachedNameAndRunsItsTimerWhenConnected_GoesWhenHungUp()
        {
            // The UC client gets a bare number. The name and company come from the cached contact
            // whose stored number matches it.
            Uc("incoming 07219876543");
            var call = WaitForCall("07219876543");
            Assert.AreEqual("Bernd Meier", call.FullName);
            Assert.AreEqual("Meier GmbH", call.CompanyName);

            Uc("connect " + call.CallId);
            // The call's timer runs only once connected, so at least one elapsed second shows it
            // is counting.
            WaitFor(() => call.Time.TotalSeconds >= 1);

            Uc("hangup " + call.CallId);
            WaitFor(() => !m_viewModel.ActiveCalls.Contains(call));
        }

        /// <summary>The call's name button: a folder contact opens in an inspector, an address list entry shows its details.</summary>
        [Test]
        public void ActiveCallsName_OpensItsContactOrAddressEntry()
        {
            // The Outlook side reports what it opens on the console, so Console.Out is swapped for
            // a writer and restored in finally.
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                var contactCall = WaitForCall(Incoming("07219876543"));
                contactCall.OpenContactCommand.Execute(null);
                StringAssert.Contains("Outlook: opening 'Bernd Meier' in an inspector", output.ToString());
                HangUp(contactCall);

                var entryCall = WaitForCall(Incoming("07219876210"));
                entryCall.OpenContactCommand.Execute(null);
                StringAssert.Contains("Outlook: details of address entry Clara Weber", output.ToString());
                HangUp(entryCall);

                var unknownCall = WaitForCall(Incoming("0721555"));
                // A number that matches no contact and no address entry leaves nothing to open.
                Assert.IsFalse(unknownCall.OpenContactCommand.CanExecute(null));
                HangUp(unknownCall);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Test]
        public void CallProtocol_EndsWithMoreEntry_ClickingItAsksForMore()
        {
            // Four incoming calls, each hung up, add protocol entries for numbers ending in 0 to
            // 3.
            for (var i = 0; i < 4; i++)
            {
                HangUp(WaitForCall(Incoming("0721987600" + i)));
            }
            try
            {
                // With the limit at 2, the list shows two entries followed by the "more" entry at
                // index 2.
                Settings.MaxCallLogEntries = 2;

                // A settings change from the UC client makes the panel load the protocol again
                // with the new limit.
                Uc("settings change");

                WaitFor(() => m_viewModel.CallLogEntries.Count == 3 && m_viewModel.CallLogEntries[2].IsMoreDataAvailable);
                Assert.AreEqual(OutlookAddInStrings.CallListMoreItemsButton, OnUi(() => m_viewModel.CallLogEntries[2].DisplayText));
                m_viewModel.CallLogEntryClicked(OnUi(() => m_viewModel.CallLogEntries[2]));
                // After the click, four ordinary entries are expected, which is twice the limit of
                // 2.
                WaitFor(() => m_viewModel.CallLogEntries.Count(e => !e.IsMoreDataAvailable) == 4);
            }
            finally
            {
                // Restores the limit for later tests, even if an assert failed.
                Settings.MaxCallLogEntries = 20;
            }
        }

        [Test]
        public void CallProtocol_NewEntryOnTop_DeletedEntryGoes_ClickedEntryIsCalled()
        {
            var call = WaitForCall(Incoming("07219876210"));
            HangUp(call);
            // New entries go on top, so index 0 is the call that was just hung up.
            WaitFor(() => m_viewModel.CallLogEntries.FirstOrDefault()?.CalledNumber == "07219876210");
            var entry = OnUi(() => m_viewModel.CallLogEntries[0]);
            Assert.AreEqual("Clara Weber", call.FullName);

            m_viewModel.CallLogEntryClicked(entry);
            // Clicking the entry places an outgoing call to its number. The condition skips any
            // incoming call with the same number.
            HangUp(WaitForCall("07219876210", c => !c.IsIncoming));

            // Deleting the CDR by the incoming call's id makes its entry leave the list.
            Uc("cdr delete " + call.CallId);
            WaitFor(() => !m_viewModel.CallLogEntries.Contains(entry));
        }

        [Test]
        public void SelectingContactsAndMail_FillsThePanelsNumbers_WhichCall()
        {
            // Select reports 2 while both contacts and mails are observed. Each kind that is no
            // longer observed lowers the count by one.
            Assert.AreEqual(2, m_host.Select("Contacts", "Bernd Meier"));
            WaitFor(() => m_viewModel.SelectedContacts.Count == 1);
            var contact = OnUi(() => m_viewModel.SelectedContacts[0]);
            Assert.AreEqual("Bernd Meier", contact.FullName);
            // Faxes are left out in the preview.
            CollectionAssert.AreEquivalent(new[] { "+49 (721) 9876-543", "+49 (171) 2345678" }, contact.Numbers.Select(n => n.Number));
            contact.Numbers.First(n => n.NumberName == "BusinessTelephoneNumber").CallCommand.Execute(null);
            HangUp(WaitForCall("+49 (721) 9876-543"));

            m_host.Select("Inbox", "Call back");
            // Selecting a mail shows its two parsed numbers and clears the selected contacts.
            WaitFor(() => m_viewModel.MailNumbers.Count == 2 && m_viewModel.SelectedContacts.Count == 0);
            var number = OnUi(() => m_viewModel.MailNumbers.First());
            number.CallCommand.Execute(null);
            HangUp(WaitForCall(number.Number));
        }

        [Test]
        public void ExplorerSelection_IsObservedOnlyAsTheSettingsSay()
        {
            try
            {
                Settings.ParseContactsForPhoneNumbersInPreview = false;
                Assert.IsTrue(m_viewModel.ListenForExplorerSelectionChangeEventsIfConfigured());
                // With contact parsing off, only mail selections are observed, so Select reports
                // 1. With both kinds off, it reports 0.
                Assert.AreEqual(1, m_host.Select("Inbox", "Rückruf"));

                Settings.ParseEMailsForPhoneNumbersInPreview = false;
                Assert.IsTrue(m_viewModel.ListenForExplorerSelectionChangeEventsIfConfigured());
                Assert.AreEqual(0, m_host.Select("Contacts", "Bernd Meier"));
            }
            finally
            {
                // Both are turned back on and observing is set up again, so later tests find the
                // default state.
                Settings.ParseContactsForPhoneNumbersInPreview = Settings.ParseEMailsForPhoneNumbersInPreview = true;
                m_viewModel.ListenForExplorerSelectionChangeEventsIfConfigured();
            }
        }

        /// <summary>A newly selected mail is parsed; outbox mails and mails of 500 KB or more are reported as none.</summary>
        [Test]
        public void MailSelection_ParsesANewMailOnce_NotOutboxOrLargeMails()
        {
            ((OlItems)m_host.FindFolder("Outbox").Items).Add(new OlMail { EntryID = "M-OUT", Subject = "Outgoing", Body = "Tel. 0721 9876-543" });
            ((OlItems)m_host.FindFolder("Inbox").Items).Add(new OlMail { EntryID = "M-LARGE", Subject = "Large", Body = "Tel. 0721 9876-543", Size = 512000 });
            // A separate EmailController collects every EmailsSelected argument, including null.
            var selected = new List<Email>();
            var controller = new EmailController();
            controller.EmailsSelected += selected.Add;
            // Observe(false) in finally unhooks the controller even when a select throws.
            Assert.IsTrue(controller.Observe(true));
            try
            {
                m_host.Select("Inbox", "Rückruf");
                m_host.Select("Inbox", "Rückruf");
                m_host.Select("Outbox", "Outgoing");
                m_host.Select("Inbox", "Rückruf");
                m_host.Select("Inbox", "Large");
            }
            finally
            {
                controller.Observe(false);
            }

            // The same mail selected again raises nothing, unless the display was cleared meanwhile.
            Assert.AreEqual(4, selected.Count);
            // In order: Rückruf gives its mail, and the repeat raises nothing. The outbox mail
            // gives null, Rückruf again gives the mail, and the 512000-byte mail (500 KB) gives
            // null. That makes four events, and the mail's body yields two numbers.
            Assert.AreEqual(2, selected[0].GetPhoneNumbersFromBody().Count);
            Assert.IsNull(selected[1]);
            Assert.AreEqual(2, selected[2].GetPhoneNumbersFromBody().Count);
            Assert.IsNull(selected[3]);
        }

        [Test]
        public void Search_SortsContactsAndFunctionKeys_WithTheResultMessages()
        {
            // Adds a function key with number 2345, which matches "Meier" and later "hotline".
            Uc("key add Meier Hotline 2345");

            // Three results are expected: the contact's mobile and business numbers, then the key.
            Assert.AreEqual(OutlookAddInStrings.MessageAutoCompleteResultCount.Replace("{0}", "3"), Search("Meier"));
            CollectionAssert.AreEqual(new[] { "+49 (171) 2345678", "+49 (721) 9876-543", "2345" },
                OnUi(() => m_viewModel.AutoCompleteItems.Select(i => i.Number).ToList()));
            Assert.AreEqual("Bernd Meier, Meier GmbH", OnUi(() => m_viewModel.AutoCompleteItems[0].DisplayName));

            Assert.AreEqual(OutlookAddInStrings.MessageAutoCompleteOneResult, Search("hotline"));
            Assert.AreEqual(OutlookAddInStrings.MessageAutoCompleteNoResult, Search("nobody"));
            // An empty search brings back the default message.
            Assert.AreEqual(OutlookAddInStrings.AutocompleteDefaultMessage, Search(""));

            // A number nobody has is called as entered with Enter.
            Assert.AreEqual(OutlookAddInStrings.MessageAutoCompletePlaceCall, Search("0721 555"));
            // With no list item as parameter, the command calls the typed text as entered.
            m_viewModel.PlaceCallCommand.Execute(null);
            HangUp(WaitForCall("0721 555"));
        }

        [Test]
        public void SettingsButton_AppliesTheDialogsObservingAndCallProtocolSize()
        {
            HangUp(WaitForCall(Incoming("07219876011")));
            HangUp(WaitForCall(Incoming("07219876012")));
            // The timer fires on this thread's message loop while SettingsCommand has the dialog
            // open. It unchecks mail parsing, sets the protocol size to 1 and clicks OK.
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (sender, args) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<FormSettings>().Single();
                // Stopped first so that a second tick cannot act on a closing form.
                timer.Stop();
                ((CheckBox)form.Controls.Find("checkBoxParseEMailsInPreview", true)[0]).Checked = false;
                form.Controls.Find("textBoxCountOfCallerListEntries", true)[0].Text = "1";
                ((Button)form.Controls.Find("buttonOk", true)[0]).PerformClick();
            };
            timer.Start();
            try
            {
                m_viewModel.SettingsCommand.Execute(null);

                // Only contact selections are still observed, so Select reports 1.
                Assert.AreEqual(1, m_host.Select("Contacts", "Bernd Meier"));
                // With size 1, the protocol shows one entry followed by the "more" entry.
                WaitFor(() => m_viewModel.CallLogEntries.Count == 2 && m_viewModel.CallLogEntries[1].IsMoreDataAvailable);
            }
            finally
            {
                Settings.ParseEMailsForPhoneNumbersInPreview = true;
                Settings.MaxCallLogEntries = 20;
                m_viewModel.ListenForExplorerSelectionChangeEventsIfConfigured();
            }
        }

        [Test]
        public void SyncButton_SynchronizesTheCacheAndShowsItsStatus()
        {
            // Cleared first so the final wait can only pass on a status set by this sync.
            OnUi(() => m_viewModel.SyncStatusText = null);
            // The sync is held at its first progress report, so it cannot end before the caption is read.
            var gate = new ManualResetEventSlim();
            Action<bool, bool, string, string> hold = (initialized, synchronized, text, tooltip) => gate.Wait();
            // The handler blocks whichever thread raises the cache's progress reports until
            // finally opens the gate.
            AddInModule.m_phoneNumberCache.PhoneNumberCacheInitialized += hold;
            try
            {
                m_viewModel.SyncCommand.Execute(null);

                Assert.AreEqual(OutlookAddInStrings.CaptionSyncButtonCancel, m_viewModel.SyncButtonCaption);
            }
            finally
            {
                AddInModule.m_phoneNumberCache.PhoneNumberCacheInitialized -= hold;
                // The handler is removed before the gate opens, so later reports pass without
                // waiting.
                gate.Set();
            }
            WaitFor(() => m_viewModel.SyncStatusText == OutlookAddInStrings.MessageSyncStatusDone);
            Assert.AreEqual(OutlookAddInStrings.CaptionSyncButtonStart, m_viewModel.SyncButtonCaption);
            // The tooltip must name the Global Address List that was read.
            StringAssert.Contains("Global Address List", m_viewModel.SyncStatusTooltip);
        }

        private string Search(string text)
        {
            m_viewModel.SearchText = text;
            // Waits until the message is no longer the wait text, then reads it on the panel's
            // thread.
            WaitFor(() => m_viewModel.AutoCompleteMessage != OutlookAddInStrings.AutocompleteWaitMessage);
            return OnUi(() => m_viewModel.AutoCompleteMessage);
        }

        private string Incoming(string number)
        {
            Uc("incoming " + number);
            return number;
        }

        private CallViewModel WaitForCall(string number, Func<CallViewModel, bool> condition = null)
        {
            CallViewModel call = null;
            // The optional condition narrows calls with the same number, for example to outgoing
            // ones.
            WaitFor(() => (call = m_viewModel.ActiveCalls.FirstOrDefault(c => c.Number == number && (condition == null || condition(c)))) != null);
            return call;
        }

        private void HangUp(CallViewModel call)
        {
            Uc("hangup " + call.CallId);
            WaitFor(() => !m_viewModel.ActiveCalls.Contains(call));
        }

        private string Uc(string command)
        {
            var output = new StringWriter();
            Assert.IsTrue(m_host.UcClient.HandleCommand(command, output), command);
            return output.ToString();
        }

        private T OnUi<T>(Func<T> read) => m_host.OnPanel(read);

        private void WaitFor(Func<bool> condition)
        {
            // Up to 100 checks, 50 ms apart, for about 5 s. Before the view model is set, the
            // check runs on the calling thread.
            for (var i = 0; i < 100; i++)
            {
                if (m_viewModel == null ? condition() : OnUi(condition))
                {
                    return;
                }
                Thread.Sleep(50);
            }
            Assert.Fail("condition not met in 5 s");
        }
    }
}
