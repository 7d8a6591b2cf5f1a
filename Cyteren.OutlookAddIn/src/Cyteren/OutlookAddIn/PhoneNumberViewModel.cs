/*
 * Represents one labelled phone number of a contact in the main control, with a translated label
 * and a command that dials the number through the main view model. MainControlViewModel must be
 * assigned before the command runs, because executing it calls PlaceCall on that model.
 */
#region

using System.Windows;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class PhoneNumberViewModel : ViewModelBase
    {
        private string _numberName;
        private string _number;
        private RelayCommand _callCommand;

        public ViewModels.MainControlViewModel MainControlViewModel { get; set; }
        public ContactViewModel ContactViewModel { get; set; }

        public string NumberName
        {
            get => _numberName;

            set
            {
                _numberName = value;
                NotifyPropertyChanged(() => NumberName);
                // NumberNameTranslated is derived from NumberName, so it is announced along with
                // it.
                NotifyPropertyChanged(() => NumberNameTranslated);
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

        public string NumberNameTranslated => ContactController.TranslatePhoneNumberField(NumberName);

        /// <summary>
        /// Created on first access and then reused; it can execute only while the backing number is
        /// not null or whitespace.
        /// </summary>
        public RelayCommand CallCommand => _callCommand ?? (_callCommand = new RelayCommand(
                                                                _ =>
                                                                {
                                                                    MainControlViewModel.PlaceCall(Number);
                                                                },
                                                                _ => _number.IsNotNullOrWhitespace()));
    }
}
