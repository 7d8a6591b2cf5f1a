/*
 * Holds what an inspector pane shows: a caption, a name and a list of phone numbers. Each setter
 * raises a change notification so that a bound view refreshes.
 */
#region

using System.Collections.ObjectModel;

#endregion

namespace Cyteren.OutlookAddIn.ViewModels.Inspector
{
    public class InspectorViewModel : ViewModelBase
    {
        private string _caption;
        private string _name;
        private ObservableCollection<InspectorPhoneNumberViewModel> _numbers;

        /// <summary>
        ///     The mail caption carries {0} for the count of numbers; a contact's caption is its name.
        /// </summary>
        public string Caption
        {
            // Only a caption that holds {0} is formatted. For example, "{0} numbers" with three
            // numbers reads "3 numbers", and a null Numbers counts as 0.
            get => _caption != null && _caption.Contains("{0}") ? string.Format(_caption, Numbers?.Count ?? 0) : _caption;

            set
            {
                _caption = value;
                NotifyPropertyChanged(() => Caption);
            }
        }

        public string Name
        {
            get => _name;

            set
            {
                _name = value;
                NotifyPropertyChanged(() => Name);
            }
        }

        public ObservableCollection<InspectorPhoneNumberViewModel> Numbers
        {
            get => _numbers;

            set
            {
                _numbers = value;
                NotifyPropertyChanged(() => Numbers);
                // Caption's text depends on Numbers.Count, so replacing the collection also
                // announces Caption.
                NotifyPropertyChanged(() => Caption);
            }
        }
    }
}
