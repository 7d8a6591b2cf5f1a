/*
 * Turns one call list entry into a row of the call history, or, through the parameterless
 * constructor, into a placeholder row that offers to load more entries. The entry constructor
 * derives State from the call's direction, result and duration. DisplayText and TooltipText
 * combine the contact name, number, time, duration and group for display. While
 * IsMoreDataAvailable is true, both texts show the load-more strings instead. RequestedMoreData is
 * a plain flag with no notification.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Windows;
using UccWrapper.UccWcfService;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class OutlookCallHistoryViewModel : ViewModelBase
    {
        private string _calledNumber;
        private string _contactName;
        private string _groupName;
        private bool _isMoreDataAvailable;
        private bool _requestedMoreData;
        private TimeSpan _duration;
        private DateTime _timestamp;
        private OutlookCallHistoryEntryState _state;

        public OutlookCallHistoryViewModel(UccCallListEntry cdr)
        {
            _isMoreDataAvailable = false;
            _requestedMoreData = false;

            CalledNumber = cdr.PhoneNumber;
            // A name equal to the number is dropped, so DisplayText does not show the number
            // twice.
            ContactName = cdr.Name != cdr.PhoneNumber ? cdr.Name : string.Empty;

            Timestamp = cdr.Timestamp;
            Duration = cdr.Duration;
            GroupName = cdr.GroupName;

            // Inbound calls count as missed unless the result is Connected, while outbound calls
            // are judged only by their duration.
            if (cdr.Inbound)
            {
                State = cdr.CallResult != UccCdrCallResult.Connected ? OutlookCallHistoryEntryState.InboundMissed : OutlookCallHistoryEntryState.InboundOk;
            }
            else
            {
                // For example, an outbound entry lasting 0:00:00 becomes OutboundMissed, and one
                // lasting 0:00:01 becomes OutboundOk.
                State = cdr.Duration.TotalSeconds == 0.0 ? OutlookCallHistoryEntryState.OutboundMissed : OutlookCallHistoryEntryState.OutboundOk;
            }
        }

        public OutlookCallHistoryViewModel()
        {
            // Marks this instance as the load-more placeholder; its data fields stay at their
            // defaults.
            _isMoreDataAvailable = true;
            _requestedMoreData = false;

            State = OutlookCallHistoryEntryState.MoreDataAvailable;
        }

        public string CalledNumber
        {
            get => _calledNumber;
            set
            {
                _calledNumber = value;
                NotifyPropertyChanged(() => CalledNumber);
                NotifyPropertyChanged(() => DisplayText);
            }
        }

        public string ContactName
        {
            get => _contactName;
            set
            {
                _contactName = value;
                NotifyPropertyChanged(() => ContactName);
                NotifyPropertyChanged(() => DisplayText);
            }
        }

        public string GroupName
        {
            get => _groupName;
            set
            {
                _groupName = value;
                // GroupName appears only in TooltipText, so TooltipText is the notification raised
                // here.
                NotifyPropertyChanged(() => TooltipText);
            }
        }

        public string DisplayText
        {
            get
            {
                if (_isMoreDataAvailable)
                {
                    return OutlookAddInStrings.CallListMoreItemsButton;
                }

                // When the contact name is null, empty or whitespace, the number is shown alone.
                if (ContactName.IsNullOrWhitespace())
                {
                    return CalledNumber;
                }

                // The name "---" is treated like no name; otherwise a name "Ann" and number "123"
                // give "Ann: 123".
                return ContactName == "---" ? CalledNumber : string.Format("{0}: {1}", ContactName, CalledNumber);
            }
        }

        public string TooltipText
        {
            get
            {
                if (_isMoreDataAvailable)
                {
                    return OutlookAddInStrings.CallListMoreItemsTooltip;
                }

                // Both values use the culture's general short format, and the result reads as the
                // timestamp, then the duration in parentheses, then the group name.
                var timestamp = Timestamp.ToString("g");
                var duration = Duration.ToString("g");
                return string.Format("{0} ({1}) {2}", timestamp, duration, GroupName);
            }
        }

        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                NotifyPropertyChanged(() => TooltipText);
            }
        }

        public DateTime Timestamp
        {
            get => _timestamp;
            set
            {
                _timestamp = value;
                NotifyPropertyChanged(() => TooltipText);
            }
        }

        public OutlookCallHistoryEntryState State
        {
            get => _state;

            set
            {
                _state = value;
                NotifyPropertyChanged(() => State);
            }
        }

        public bool IsMoreDataAvailable
        {
            get => _isMoreDataAvailable;

            set
            {
                // Switching into or out of placeholder mode changes both texts, so both are
                // announced again.
                _isMoreDataAvailable = value;
                NotifyPropertyChanged(() => State);
                NotifyPropertyChanged(() => DisplayText);
                NotifyPropertyChanged(() => TooltipText);
            }
        }

        public bool RequestedMoreData
        {
            get => _requestedMoreData;
            set => _requestedMoreData = value;
        }
    }
}
