/*
 * Holds a bare phone number without a label, plus a cached command that dials it through
 * MainControlViewModel, which must be set before the command runs.
 */
#region

using System.Windows;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class SimplePhoneNumberViewModel : ViewModelBase
    {
        private string _number;
        private RelayCommand _callCommand;

        public string Number
        {
            get => _number;

            set
            {
                _number = value;
                NotifyPropertyChanged(() => Number);
            }
        }

        public ViewModels.MainControlViewModel MainControlViewModel { get; set; }

        /// <summary>
        /// Can execute only while the backing number is not null or whitespace.
        /// </summary>
        public RelayCommand CallCommand => _callCommand ?? (_callCommand = new RelayCommand(
                                                                _ =>
                                                                {
                                                                    MainControlViewModel.PlaceCall(Number);
                                                                },
                                                                _ => _number.IsNotNullOrWhitespace()));
    }
}
