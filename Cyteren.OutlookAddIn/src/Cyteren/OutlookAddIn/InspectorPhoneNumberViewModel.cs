/*
 * Describes one phone number shown in an Outlook inspector: its field label, a translated form of
 * that label, and a command that dials the number through the add-in's shared call controller.
 */
#region

using System.Windows;
using Cyteren.OutlookAddIn.ViewModels.Inspector;

#endregion

namespace Cyteren.OutlookAddIn
{
    public class InspectorPhoneNumberViewModel : ViewModelBase
    {
        private string _numberName;

        private string _number;
        private RelayCommand _callCommand;

        public string NumberName
        {
            get => _numberName;

            set
            {
                _numberName = value;
                NotifyPropertyChanged(() => NumberName);
                // NumberNameTranslated and HasNumberName are both derived from NumberName, so both
                // are announced with it.
                NotifyPropertyChanged(() => NumberNameTranslated);
                NotifyPropertyChanged(() => HasNumberName);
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

        public bool HasNumberName => NumberNameTranslated.IsNotNullOrWhitespace();

        public InspectorViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Yields null while AddInModule.m_callController is null, which leaves the bound control
        /// without a command. Once created, the command is cached and reused, and it can execute
        /// only while the number is not null or whitespace.
        /// </summary>
        public RelayCommand CallCommand => AddInModule.m_callController != null
                ? _callCommand ?? (_callCommand = new RelayCommand(
                                       _ =>
                                       {
                                           AddInModule.m_callController.PlaceCall(Number);
                                       },
                                       _ => _number.IsNotNullOrWhitespace()))
                : null;
    }
}
