/*
 * Groups a contact's full name with an observable list of its phone numbers for binding, plus a
 * visibility flag that starts true. The constructor creates the list empty, so Numbers is non-null
 * until a caller replaces it. Replacing the list raises a Numbers notification, while adding to it
 * relies on the collection's own change events.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class ContactViewModel : ViewModelBase
    {
        private string _fullName;
        private ObservableCollection<PhoneNumberViewModel> _numbers;
        private bool _isVisible;

        public ContactViewModel()
        {
            Numbers = new ObservableCollection<PhoneNumberViewModel>();
            IsVisible = true;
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

        public ViewModels.MainControlViewModel MainControlViewModel { get; set; }

        public String FullName
        {
            get => _fullName;

            set
            {
                _fullName = value;
                NotifyPropertyChanged(() => FullName);
            }
        }

        public ObservableCollection<PhoneNumberViewModel> Numbers
        {
            get => _numbers;

            set
            {
                _numbers = value;
                NotifyPropertyChanged(() => Numbers);
            }
        }
    }
}
