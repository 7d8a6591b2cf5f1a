/*
 * Feeds the add-in panel from the call controller, the phone number cache and the contact and mail
 * selection controllers. InitCallbacks attaches to their events after first detaching any earlier
 * handlers, then reads the connection state and, when connected, asks for the call protocol.
 * Cleanup detaches those handlers and turns the selection observation off. Every event handler
 * marshals its work through RunOnUi onto the dispatcher, so the observable collections and
 * properties change only on that thread, and an exception in a handler is logged instead of
 * thrown. Searches run on a worker task, and their results are shown only if the search text has
 * not changed in the meantime.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using NLog;
using UccWrapper.UccWcfService;

#endregion

namespace Cyteren.OutlookAddIn.ViewModels
{
    /// <summary>
    ///     The panel: active calls, call protocol, search, the numbers of the selected contacts and mail, settings and sync.
    ///     Events from other threads reach the collections through the dispatcher.
    /// </summary>
    public class MainControlViewModel : ViewModelBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly PhoneNumberCache _phoneNumberCache;
        private readonly ContactController _contactController;
        private readonly EmailController _emailController;
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Maps each protocol row to the id of the call list entry it was built from, so deletions
        /// that arrive as ids can find their rows. The "show more" placeholder row never gets an
        /// entry here.
        /// </summary>
        private readonly Dictionary<OutlookCallHistoryViewModel, string> _callLogEntryIds = new Dictionary<OutlookCallHistoryViewModel, string>();
        /// <summary>
        /// The number of protocol entries last requested. RequestCallList resets it to
        /// MaxCallLogEntries, and each "show more" click raises it by that amount; with 50 per page
        /// it goes 50, then 100, then 150.
        /// </summary>
        private int _callLogCount;
        private bool _isConnected;
        private string _syncStatusText;
        private string _syncStatusTooltip;
        private string _searchText;
        private string _autoCompleteMessage = OutlookAddInStrings.AutocompleteDefaultMessage;
        /// <summary>
        /// Starts at 1.0, meaning no scaling, until ApplyDpiScaleFactor sets another value.
        /// </summary>
        private double _scaleFactor = 1.0;
        private RelayCommand _settingsCommand;
        private RelayCommand _syncCommand;
        private RelayCommand _placeCallCommand;

        public MainControlViewModel(PhoneNumberCache phoneNumberCache, CallController callController, ContactController contactController,
            EmailController emailController, Dispatcher dispatcher)
        {
            _phoneNumberCache = phoneNumberCache;
            CallController = callController;
            _contactController = contactController;
            _emailController = emailController;
            _dispatcher = dispatcher;
            // The starting text follows the cache state: initializing wins over initialized, and
            // if the cache is neither, the text reads unsynchronized. Later changes come through
            // OnPhoneNumberCacheInitialized.
            _syncStatusText = phoneNumberCache.IsInitializing ? OutlookAddInStrings.MessageSyncStatusSynchronizing
                : phoneNumberCache.IsInitialized ? OutlookAddInStrings.MessageSyncStatusDone : OutlookAddInStrings.MessageSyncStatusUnsynchronized;
        }

        #region public access

        public CallController CallController { get; }

        public ObservableCollection<CallViewModel> ActiveCalls { get; } = new ObservableCollection<CallViewModel>();

        public ObservableCollection<OutlookCallHistoryViewModel> CallLogEntries { get; } = new ObservableCollection<OutlookCallHistoryViewModel>();

        public ObservableCollection<ContactViewModel> SelectedContacts { get; } = new ObservableCollection<ContactViewModel>();

        public ObservableCollection<SimplePhoneNumberViewModel> MailNumbers { get; } = new ObservableCollection<SimplePhoneNumberViewModel>();

        public ObservableCollection<AutoCompleteContactItemViewModel> AutoCompleteItems { get; } = new ObservableCollection<AutoCompleteContactItemViewModel>();

        public bool IsConnected
        {
            get => _isConnected;

            set
            {
                _isConnected = value;
                NotifyPropertyChanged(() => IsConnected);
                // ConnectionMessage is derived from IsConnected, so both are announced.
                NotifyPropertyChanged(() => ConnectionMessage);
            }
        }

        /// <summary>
        /// Empty while connected, so the message has text only when the client is not connected.
        /// </summary>
        public string ConnectionMessage => IsConnected ? string.Empty : OutlookAddInStrings.MessageClientNotConnected;

        public string SyncStatusText
        {
            get => _syncStatusText;

            set
            {
                _syncStatusText = value;
                NotifyPropertyChanged(() => SyncStatusText);
            }
        }

        public string SyncStatusTooltip
        {
            get => _syncStatusTooltip;

            set
            {
                _syncStatusTooltip = value;
                NotifyPropertyChanged(() => SyncStatusTooltip);
            }
        }

        /// <summary>
        /// Derived from the cache state and not stored, so any code that changes that state must
        /// announce this property again. StartOrCancelSync, OnClientSettingsChanged and
        /// OnPhoneNumberCacheInitialized do this.
        /// </summary>
        public string SyncButtonCaption => _phoneNumberCache.IsInitializing ? OutlookAddInStrings.CaptionSyncButtonCancel : OutlookAddInStrings.CaptionSyncButtonStart;

        /// <summary>
        ///     Each change starts a search; only the results of the text still entered are shown.
        /// </summary>
        public string SearchText
        {
            get => _searchText;

            set
            {
                _searchText = value;
                NotifyPropertyChanged(() => SearchText);
                // The setter does not compare with the old value, so setting the same text again
                // still starts a new search.
                Search(value);
            }
        }

        public string AutoCompleteMessage
        {
            get => _autoCompleteMessage;

            set
            {
                _autoCompleteMessage = value;
                NotifyPropertyChanged(() => AutoCompleteMessage);
            }
        }

        public double ScaleFactor
        {
            get => _scaleFactor;

            set
            {
                _scaleFactor = value;
                NotifyPropertyChanged(() => ScaleFactor);
            }
        }

        /// <summary>
        /// Each command is created on first read and cached in its backing field, so the view
        /// always gets the same instance. The first two commands ignore their parameter, while
        /// PlaceCallCommand passes it on to PlaceCallFromSearch.
        /// </summary>
        public RelayCommand SettingsCommand => _settingsCommand ?? (_settingsCommand = new RelayCommand(_ => ChangeSettings()));

        public RelayCommand SyncCommand => _syncCommand ?? (_syncCommand = new RelayCommand(_ => StartOrCancelSync()));

        public RelayCommand PlaceCallCommand => _placeCallCommand ?? (_placeCallCommand = new RelayCommand(PlaceCallFromSearch));

        public void PlaceCall(string number)
        {
            // Not awaited: the call is started and this method returns without waiting for it.
            CallController.PlaceCallAsync(number);
        }

        public void InitCallbacks()
        {
            // Handlers are detached first so that calling InitCallbacks again does not attach each
            // handler a second time.
            Unsubscribe();
            CallController.ConnectionStateChanged += OnConnectionStateChanged;
            CallController.NewCall += OnNewOrChangedCall;
            CallController.CallStateChanged += OnNewOrChangedCall;
            CallController.CallRemoved += OnCallRemoved;
            CallController.NewCdrEntries += OnNewCdrEntries;
            CallController.NewCdrEntry += OnNewCdrEntry;
            CallController.DeletedCdrEntries += OnDeletedCdrEntries;
            CallController.LineConfigChanged += OnLineConfigChanged;
            CallController.ClientSettingsChanged += OnClientSettingsChanged;
            _phoneNumberCache.PhoneNumberCacheInitialized += OnPhoneNumberCacheInitialized;
            _contactController.ContactsSelected += OnContactsSelected;
            _emailController.EmailsSelected += OnEmailsSelected;

            // The state is read after the handlers are attached, so a change that arrives later is
            // still handled by OnConnectionStateChanged. Without a connection, the protocol is
            // requested only once that handler reports one.
            IsConnected = CallController.IsConnected();
            if (IsConnected)
            {
                RequestCallList();
            }
        }

        /// <summary>
        ///     True once the controllers observe the active explorer as the settings say; false while there is no explorer yet.
        /// </summary>
        public bool ListenForExplorerSelectionChangeEventsIfConfigured()
        {
            var settings = AddInModule.CurrentInstance.Settings;
            // The contact result is stored first and the mail call sits on the left of &&, so
            // short-circuiting never skips either Observe call.
            var observingContacts = _contactController.Observe(settings.ParseContactsForPhoneNumbersInPreview);
            return _emailController.Observe(settings.ParseEMailsForPhoneNumbersInPreview) && observingContacts;
        }

        public void Cleanup()
        {
            Unsubscribe();
            // Passing false to Observe ends any observation that
            // ListenForExplorerSelectionChangeEventsIfConfigured started.
            _contactController.Observe(false);
            _emailController.Observe(false);
        }

        /// <summary>
        ///     The "show more" entry asks once for a longer protocol; any other entry calls its number.
        /// </summary>
        public void CallLogEntryClicked(OutlookCallHistoryViewModel item)
        {
            if (item == null)
            {
                return;
            }

            // A regular row, one without the more-data flag, dials its number.
            if (!item.IsMoreDataAvailable)
            {
                PlaceCall(item.CalledNumber);
                return;
            }

            // A placeholder that was already clicked is ignored until OnNewCdrEntries rebuilds the
            // list, so repeated clicks do not keep growing the request.
            if (item.RequestedMoreData)
            {
                return;
            }

            item.RequestedMoreData = true;
            var settings = AddInModule.CurrentInstance.Settings;
            // The request grows by one page. With MaxCallLogEntries 50 and 50 rows shown, the next
            // request asks for 100. The last argument is true here, whereas RequestCallList passes
            // false.
            _callLogCount += settings.MaxCallLogEntries;
            CallController.GetCallListAsync(_callLogCount, settings.ShowGroupCallsInProtocol, true);
        }

        public void ApplyDpiScaleFactor(double factor)
        {
            ScaleFactor = factor;
        }

        #endregion

        #region private

        private void RunOnUi(Action action)
        {
            // BeginInvoke queues the action and returns at once, so callers on any thread never
            // wait for the UI. Actions queued at the same priority run in the order they were
            // queued.
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // Caught here so that an exception in one queued action does not escape on the
                    // UI thread; it is logged with an empty message.
                    Logger.ErrorException("", ex);
                }
            }));
        }

        /// <summary>
        /// Mirrors InitCallbacks handler for handler. Any event added there must also be removed
        /// here, or this view model keeps receiving that event after Cleanup.
        /// </summary>
        private void Unsubscribe()
        {
            CallController.ConnectionStateChanged -= OnConnectionStateChanged;
            CallController.NewCall -= OnNewOrChangedCall;
            CallController.CallStateChanged -= OnNewOrChangedCall;
            CallController.CallRemoved -= OnCallRemoved;
            CallController.NewCdrEntries -= OnNewCdrEntries;
            CallController.NewCdrEntry -= OnNewCdrEntry;
            CallController.DeletedCdrEntries -= OnDeletedCdrEntries;
            CallController.LineConfigChanged -= OnLineConfigChanged;
            CallController.ClientSettingsChanged -= OnClientSettingsChanged;
            _phoneNumberCache.PhoneNumberCacheInitialized -= OnPhoneNumberCacheInitialized;
            _contactController.ContactsSelected -= OnContactsSelected;
            _emailController.EmailsSelected -= OnEmailsSelected;
        }

        private void RequestCallList()
        {
            var settings = AddInModule.CurrentInstance.Settings;
            // Resets the page count, so after a reconnect or a settings change the protocol starts
            // again at one page.
            _callLogCount = settings.MaxCallLogEntries;
            CallController.GetCallListAsync(_callLogCount, settings.ShowGroupCallsInProtocol, false);
        }

        private void OnConnectionStateChanged(bool connected)
        {
            RunOnUi(() =>
            {
                IsConnected = connected;
                if (connected)
                {
                    RequestCallList();
                }
            });
        }

        private void OnNewOrChangedCall(UccCall call)
        {
            RunOnUi(() =>
            {
                // Calls are matched by their call id: the first event for an id creates the row
                // and later events update it. That is why one handler serves both NewCall and
                // CallStateChanged.
                var callViewModel = ActiveCalls.FirstOrDefault(x => x.CallId == call.UciCallId);
                if (callViewModel == null)
                {
                    callViewModel = new CallViewModel(call, this);
                    // The caller is resolved only once, when the row is created and before it is
                    // added to the list.
                    ResolveCaller(callViewModel);
                    ActiveCalls.Add(callViewModel);
                }

                callViewModel.State = call.CallState;
                // IsActive makes the first Connected event the only one that stamps the time and
                // starts the timer; later Connected events for the same call leave them alone.
                if (call.CallState == UccCallState.Connected && !callViewModel.IsActive)
                {
                    callViewModel.IsActive = true;
                    callViewModel.ConnectedTimestamp = DateTime.Now;
                    callViewModel.StartTimer();
                }
            });
        }

        /// <summary>
        ///     The cache gives the contact to open; its name and company are shown only when the UC client gave no name.
        /// </summary>
        private void ResolveCaller(CallViewModel call)
        {
            // Marked as tried even when the cache finds no contact.
            call.TriedResolve = true;
            if (!_phoneNumberCache.GetContactForNumber(call.Number, call.CallId, out _, out var contact, false))
            {
                return;
            }

            if (call.FullName.IsNullOrWhitespace())
            {
                call.FullName = contact.Name;
                call.CompanyName = contact.CompanyName;
            }

            // The MAPI and address book ids are copied whenever a contact is found, even when the
            // shown name came from the client.
            call.MapiEntryId = contact.MapiEntryId;
            call.MapiStoreId = contact.MapiStoreId;
            call.AddressbookEntryId = contact.AddressbookEntryId;
        }

        private void OnCallRemoved(string callId)
        {
            RunOnUi(() =>
            {
                var callViewModel = ActiveCalls.FirstOrDefault(x => x.CallId == callId);
                if (callViewModel == null)
                {
                    // An unknown id, such as a call that was already removed, is ignored.
                    return;
                }

                // Pairs with the StartTimer in OnNewOrChangedCall and runs before the row is
                // dropped.
                callViewModel.StopTimer();
                ActiveCalls.Remove(callViewModel);
            });
        }

        private void OnNewCdrEntries(List<UccCallListEntry> entries, bool moreDataAvailable)
        {
            RunOnUi(() =>
            {
                CallLogEntries.Clear();
                // The rows and their id map are cleared together, so the map only holds rows that
                // are on display.
                _callLogEntryIds.Clear();
                foreach (var entry in entries)
                {
                    // Inserting at the current count appends, which keeps the entries in the order
                    // they arrived.
                    AddCallLogEntry(CallLogEntries.Count, entry);
                }

                if (moreDataAvailable)
                {
                    // A parameterless row is the "show more" placeholder. It goes last and gets no
                    // id in the map, so deletions never match it.
                    CallLogEntries.Add(new OutlookCallHistoryViewModel());
                }
            });
        }

        private void AddCallLogEntry(int index, UccCallListEntry entry)
        {
            var item = new OutlookCallHistoryViewModel(entry);
            _callLogEntryIds[item] = entry.Id;
            CallLogEntries.Insert(index, item);
        }

        private void OnNewCdrEntry(UccCallListEntry entry)
        {
            // A single new entry goes to index 0, above the older rows and the placeholder at the
            // end.
            RunOnUi(() => AddCallLogEntry(0, entry));
        }

        private void OnDeletedCdrEntries(IEnumerable<string> deletedIds)
        {
            // The ids are copied into a set on the calling thread before queuing. Each row lookup
            // is then a hash test, and the caller's sequence is never enumerated later on the UI
            // thread.
            var ids = new HashSet<string>(deletedIds);
            RunOnUi(() =>
            {
                // ToList takes a snapshot first, because removing from CallLogEntries while
                // enumerating it would throw.
                foreach (var item in CallLogEntries.Where(x => _callLogEntryIds.TryGetValue(x, out var id) && ids.Contains(id)).ToList())
                {
                    CallLogEntries.Remove(item);
                    _callLogEntryIds.Remove(item);
                }
            });
        }

        /// <summary>
        ///     New area or country code: callers not found before may be found now.
        /// </summary>
        private void OnLineConfigChanged()
        {
            RunOnUi(() =>
            {
                // Only calls still without a name are retried, using the same lookup as when each
                // call was first added.
                foreach (var call in ActiveCalls.Where(x => x.FullName.IsNullOrWhitespace()))
                {
                    ResolveCaller(call);
                }
            });
        }

        /// <summary>
        ///     The UC client's culture may have changed: texts are read again, and so is the call protocol.
        /// </summary>
        private void OnClientSettingsChanged()
        {
            RunOnUi(() =>
            {
                NotifyPropertyChanged(() => ConnectionMessage);
                NotifyPropertyChanged(() => SyncButtonCaption);
                // RequestCallList also resets the page count to one page.
                RequestCallList();
            });
        }

        private void OnPhoneNumberCacheInitialized(bool initialized, bool synchronized, string statusText, string tooltip)
        {
            RunOnUi(() =>
            {
                SyncStatusText = statusText;
                SyncStatusTooltip = tooltip;
                // SyncButtonCaption is derived from IsInitializing, so it is announced again to
                // reflect the cache's new state.
                NotifyPropertyChanged(() => SyncButtonCaption);
            });
        }

        private void OnContactsSelected(List<Contact> contacts)
        {
            RunOnUi(() =>
            {
                SelectedContacts.Clear();
                // A null list is treated as empty, which clears the contacts shown.
                foreach (var contact in contacts ?? new List<Contact>())
                {
                    // Each contact row, and each number row below it, gets a reference to this
                    // view model; each number row also points to its contact row.
                    var contactViewModel = new ContactViewModel { FullName = contact.FullName, MainControlViewModel = this };
                    foreach (var number in contact.Numbers)
                    {
                        contactViewModel.Numbers.Add(new PhoneNumberViewModel
                        {
                            MainControlViewModel = this,
                            ContactViewModel = contactViewModel,
                            NumberName = number.NumberType,
                            Number = number.NumberValue
                        });
                    }

                    SelectedContacts.Add(contactViewModel);
                }
            });
        }

        private void OnEmailsSelected(Email email)
        {
            // The body is scanned on the calling thread before queuing, so the UI thread only
            // fills the list. A null mail gives an empty list, which clears the numbers shown.
            var numbers = email?.GetPhoneNumbersFromBody() ?? new List<string>();
            RunOnUi(() =>
            {
                MailNumbers.Clear();
                foreach (var number in numbers)
                {
                    MailNumbers.Add(new SimplePhoneNumberViewModel { Number = number, MainControlViewModel = this });
                }
            });
        }

        private void ChangeSettings()
        {
            using (var form = new FormSettings(AddInModule.CurrentInstance.Settings, _phoneNumberCache))
            {
                // The dialog is modal; Cancel or any result other than OK leaves observation and
                // the protocol unchanged.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // After OK, observation is set again from the possibly changed settings, and the
            // protocol is reloaded with the new page size and group-call option.
            ListenForExplorerSelectionChangeEventsIfConfigured();
            RequestCallList();
        }

        private void StartOrCancelSync()
        {
            // While the cache is being built, a click cancels the build. Otherwise a folder cache
            // is built from the configured folders and address lists, and a new cache
            // initialization starts from it.
            if (_phoneNumberCache.IsInitializing)
            {
                _phoneNumberCache.CancelInitialization(false);
            }
            else
            {
                var settings = AddInModule.CurrentInstance.Settings;
                var folderCache = new MapiFolderCache();
                folderCache.Initialize(settings.SearchFolders, settings.SearchAddressLists);
                _phoneNumberCache.InitializePhoneNumberCache(folderCache, false, true);
            }

            // Announced right away, since the start or cancel may already have changed
            // IsInitializing.
            NotifyPropertyChanged(() => SyncButtonCaption);
        }

        /// <summary>
        ///     Calls the chosen item; without one (Enter in the search box) the entered number, or else the first result.
        /// </summary>
        private void PlaceCallFromSearch(object parameter)
        {
            // A chosen item gives its own number. With no item, typed text such as "030 1234" is
            // dialed as entered, while text such as "sales" dials the first result's number. If
            // there are no results, the number is null and no call is placed.
            var number = parameter is AutoCompleteContactItemViewModel item ? item.Number
                : IsNumber(SearchText) ? SearchText : AutoCompleteItems.FirstOrDefault()?.Number;
            if (number.IsNotNullOrWhitespace())
            {
                PlaceCall(number);
            }
        }

        /// <summary>
        /// Text counts as a number when it has at least one digit and no letter, so "+49 (30)
        /// 123-4" qualifies and "ext 12" does not.
        /// </summary>
        private static bool IsNumber(string text) => text.IsNotNullOrWhitespace() && text.Any(char.IsDigit) && !text.Any(char.IsLetter);

        private void Search(string searchText)
        {
            // Blank text shows the default message with an empty list and starts no search.
            if (searchText.IsNullOrWhitespace())
            {
                RunOnUi(() => ShowAutoComplete(new List<AutoCompleteContactItemViewModel>(), OutlookAddInStrings.AutocompleteDefaultMessage));
                return;
            }

            // Set before the worker task starts, so the wait message stays until this search's
            // results arrive.
            AutoCompleteMessage = OutlookAddInStrings.AutocompleteWaitMessage;
            Task.Run(async () =>
            {
                var items = new List<AutoCompleteContactItemViewModel>();
                // An exception from either source is logged, and whatever was collected before it
                // is still ranked and shown.
                try
                {
                    if (_phoneNumberCache.GetContactsForSearchString(out var contacts, searchText))
                    {
                        items.AddRange(contacts.Select(x => new AutoCompleteContactItemViewModel
                        {
                            FullName = x.Name,
                            DisplayName = x.CompanyName.IsNullOrWhitespace() ? x.Name : $"{x.Name}, {x.CompanyName}",
                            Number = x.Number,
                            NumberName = x.NumberType
                        }));
                    }

                    var functionKeys = await CallController.SearchInBusyLampFieldsFunctionKeys(searchText);
                    items.AddRange(functionKeys.Select(x => new AutoCompleteContactItemViewModel { FullName = x.Name, Number = x.Number }));
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Search failed", ex);
                }

                // Distinct and OrderBy(x => x) rely on the item type's own equality and ordering,
                // so duplicates from the cache and the function keys collapse only as far as that
                // type defines.
                var results = items.Distinct().OrderBy(x => x).ToList();
                string message;
                // The message depends on the count. With 0 results, number-like text invites
                // dialing it and other text reports no result. Exactly 1 result has its own text,
                // and 7 results, for example, put 7 into the count message.
                switch (results.Count)
                {
                    case 0:
                        message = IsNumber(searchText) ? OutlookAddInStrings.MessageAutoCompletePlaceCall : OutlookAddInStrings.MessageAutoCompleteNoResult;
                        break;
                    case 1:
                        message = OutlookAddInStrings.MessageAutoCompleteOneResult;
                        break;
                    default:
                        message = string.Format(OutlookAddInStrings.MessageAutoCompleteResultCount, results.Count);
                        break;
                }

                RunOnUi(() =>
                {
                    // Results for text that has since been replaced are dropped. Typing "ab" then
                    // "abc" starts two searches, and if the "ab" search finishes last, its results
                    // are ignored.
                    if (searchText == SearchText)
                    {
                        ShowAutoComplete(results, message);
                    }
                });
            });
        }

        private void ShowAutoComplete(List<AutoCompleteContactItemViewModel> items, string message)
        {
            AutoCompleteItems.Clear();
            foreach (var item in items)
            {
                AutoCompleteItems.Add(item);
            }

            // The message is set only after the list is filled.
            AutoCompleteMessage = message;
        }

        #endregion
    }
}
