/*
 * Holds the state of one phone call shown in the add-in: peer number and name, direction, call
 * state, identifiers of a matching Outlook contact, and a running duration. The constructor that
 * takes a UccCall copies the call's fields and hooks a one-second timer. After StartTimer is
 * called, each tick recomputes Time from ConnectedTimestamp until StopTimer is called.
 * EndCallCommand passes the call id to the main view model's call controller, and
 * OpenContactCommand opens the linked contact either from the mail store or from the address book.
 * Every settable property except TriedResolve and MainControlViewModel raises change
 * notifications.
 */
#region

using System;
using System.Timers;
using Microsoft.Office.Interop.Outlook;
using NLog;
using UccWrapper.UccWcfService;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class CallViewModel : ViewModelBase
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private RelayCommand _endCallCommand;
        private string _fullName;
        private bool _isActive;
        private bool _isIncoming;
        private bool _isInternal;
        private string _number;
        private RelayCommand _openContactCommand;
        private TimeSpan _time;
        /// <summary>
        /// Defaults to the construction time, so the displayed duration counts from object creation
        /// unless ConnectedTimestamp is assigned later.
        /// </summary>
        private DateTime _connectedTimestamp = DateTime.Now;
        /// <summary>
        /// The interval is 1000 ms; the timer only affects Time once its Elapsed handler is
        /// attached, and only the UccCall constructor attaches it.
        /// </summary>
        private Timer _timer = new Timer(1000);
        private UccCallState _state;
        private string _callId;
        private bool _isVisible;
        private string _mapiEntryId;
        private string _mapiStoreId;
        private string _addressbookEntryId;
        private string _companyName;

        #region ctor

        /// <summary>
        /// Leaves the timer handler unattached and MainControlViewModel null, so
        /// MainControlViewModel must be assigned before EndCallCommand runs.
        /// </summary>
        public CallViewModel()
        {
            TriedResolve = false;
            IsVisible = true;
        }

        public CallViewModel(UccCall call, ViewModels.MainControlViewModel mainViewModel)
        {
            TriedResolve = false;
            MainControlViewModel = mainViewModel;
            CallId = call.UciCallId;
            State = call.CallState;
            // A call in which this side is not the caller counts as incoming.
            IsIncoming = !call.IsCaller;
            IsInternal = call.IsInternalCall;
            // Trim requires PeerNumberOutlook to be non-null; surrounding whitespace is removed
            // before the number is stored.
            Number = call.PeerNumberOutlook.Trim();
            FullName = call.PeerName;
            IsVisible = true;
            // Attaching the handler here is what lets StartTimer drive Time updates.
            _timer.Elapsed += _timer_Elapsed;
        }

        #endregion

        #region events

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread when no
            // SynchronizingObject is set, as here, so Time notifications come from off the UI
            // thread.
            var timespan = DateTime.Now - _connectedTimestamp;

            // Rebuilds the span without milliseconds: a call connected at 10:00:00.750 and ticked
            // at 10:01:05.200 gives 64.45 s, shown as 00:01:04.
            Time = new TimeSpan(timespan.Days, timespan.Hours, timespan.Minutes, timespan.Seconds);
        }

        #endregion

        #region public access

        public ViewModels.MainControlViewModel MainControlViewModel { get; set; }

        /// <summary>
        /// Derived from CompanyName, so the CompanyName setter raises this property too.
        /// </summary>
        public bool HasCompanyName => CompanyName.IsNotNullOrWhitespace();

        public string CompanyName
        {
            get => _companyName;

            set
            {
                _companyName = value;
                NotifyPropertyChanged(() => CompanyName);
                NotifyPropertyChanged(() => HasCompanyName);
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                NotifyPropertyChanged(() => IsVisible);
            }
        }

        public string CallId
        {
            get => _callId;
            set
            {
                _callId = value;
                NotifyPropertyChanged(() => CallId);
            }
        }

        /// <summary>
        /// Both texts depend only on IsIncoming, whose setter raises their notifications.
        /// </summary>
        public string CallTypeText => IsIncoming ? OutlookAddInStrings.LabelIncomingCall : OutlookAddInStrings.LabelOutgoingCall;

        public string CallTypePrefixText => IsIncoming ? OutlookAddInStrings.PrefixIncomingCall : OutlookAddInStrings.PrefixOutgoingCall;

        public UccCallState State
        {
            get => _state;

            set
            {
                _state = value;
                NotifyPropertyChanged(() => State);
            }
        }

        public bool IsIncoming
        {
            get => _isIncoming;

            set
            {
                _isIncoming = value;
                NotifyPropertyChanged(() => IsIncoming);
                NotifyPropertyChanged(() => CallTypeText);
                NotifyPropertyChanged(() => CallTypePrefixText);
            }
        }

        public bool IsInternal
        {
            get => _isInternal;

            set
            {
                _isInternal = value;
                NotifyPropertyChanged(() => IsInternal);
            }
        }

        public bool IsActive
        {
            get => _isActive;

            set
            {
                _isActive = value;
                NotifyPropertyChanged(() => IsActive);
            }
        }

        public string FullName
        {
            get => _fullName;

            set
            {
                _fullName = value;
                NotifyPropertyChanged(() => FullName);
            }
        }

        public string Number
        {
            get => _number;

            set
            {
                _number = value;
                NotifyPropertyChanged(() => Number);
            }
        }

        public TimeSpan Time
        {
            get => _time;

            set
            {
                _time = value;
                NotifyPropertyChanged(() => Time);
            }
        }

        public DateTime ConnectedTimestamp
        {
            get => _connectedTimestamp;

            set
            {
                _connectedTimestamp = value;
                NotifyPropertyChanged(() => ConnectedTimestamp);
            }
        }

        /// <summary>
        /// Start the timer after ConnectedTimestamp is set, since each tick measures from that
        /// value; stopping it leaves the last Time in place.
        /// </summary>
        public void StartTimer() => _timer.Start();

        public void StopTimer() => _timer.Stop();

        public string MapiEntryId
        {
            get => _mapiEntryId;

            set
            {
                _mapiEntryId = value;
                NotifyPropertyChanged(() => MapiEntryId);
            }
        }

        public string MapiStoreId
        {
            get => _mapiStoreId;

            set
            {
                _mapiStoreId = value;
                NotifyPropertyChanged(() => MapiStoreId);
            }
        }

        public string AddressbookEntryId
        {
            get => _addressbookEntryId;

            set
            {
                _addressbookEntryId = value;
                NotifyPropertyChanged(() => AddressbookEntryId);
            }
        }

        /// <summary>
        /// A plain flag with no notification, reset to false by both constructors.
        /// </summary>
        public bool TriedResolve { get; set; }

        /// <summary>
        /// Created once on first access; the end-call request is started without being awaited, so
        /// the command returns immediately.
        /// </summary>
        public RelayCommand EndCallCommand => _endCallCommand ?? (_endCallCommand = new RelayCommand(
                                                                      _ =>
                                                                      {
                                                                          MainControlViewModel.CallController.EndCallAsync(CallId);
                                                                      }));

        /// <summary>
        /// Can execute only when a mail store entry id or an address book entry id is present; the
        /// Outlook interop work is done in ShowContact.
        /// </summary>
        public RelayCommand OpenContactCommand => _openContactCommand ?? (_openContactCommand = new RelayCommand(
                                                                              _ =>
                                                                              {
                                                                                  ShowContact();
                                                                              },
                                                                              _ => MapiEntryId.IsNotNullOrWhitespace() ||
                                                                                   AddressbookEntryId.IsNotNullOrWhitespace()));

        #endregion

        #region private

        /// <summary>
        ///     open outlook contact
        /// </summary>
        private void ShowContact()
        {
            try
            {
                // Returns silently when Outlook or its session is unavailable, so the command does
                // nothing instead of failing.
                if (AddInModule.CurrentInstance.OutlookApp == null)
                {
                    return;
                }

                var outlookSession = AddInModule.CurrentInstance.OutlookApp.Session;
                if (outlookSession == null)
                {
                    return;
                }

                // The mail store entry id takes precedence; the address book id is tried only when
                // the mail store id is empty.
                if (!string.IsNullOrEmpty(MapiEntryId))
                {
                    // The as cast yields null for items that are not contacts, and then nothing is
                    // shown; Display(false) opens the contact non-modally.
                    var item = outlookSession.GetItemFromID(MapiEntryId, MapiStoreId) as ContactItem;
                    item?.Display(false);
                }
                else if (!string.IsNullOrEmpty(AddressbookEntryId))
                {
                    var item = outlookSession.GetAddressEntryFromID(AddressbookEntryId);
                    // Details shows the properties dialog of the address book entry.
                    item?.Details();
                }
            }
            catch (Exception ex)
            {
                // there are cases where GetItemFromID does not throw but returns null e.g. when restoring a deleted contact
                logger.WarnException("Cannot display contact. The contact may have been deleted.", ex);
            }
        }

        #endregion
    }
}
