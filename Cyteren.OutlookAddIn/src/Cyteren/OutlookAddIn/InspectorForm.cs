/*
 * Hosts a WPF view in an Outlook inspector region that shows phone numbers for the open item.
 * Parse settings are reread from the add-in module before the form is shown and each time it
 * becomes visible. The before-show handler chooses the region state, and the first visible event
 * with parsing enabled builds a view model. For a mail item the numbers are parsed from the body;
 * for a contact item they come from the mapped contact. The matching WPF control goes into the
 * element host with the view model as its DataContext.
 */
using AddinExpress.OL;
using System;
using System.Collections.ObjectModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Cyteren.OutlookAddIn.ViewModels.Inspector;
using NLog;

namespace Cyteren.OutlookAddIn
{
    public partial class InspectorForm : ADXOlForm
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once and never cleared, so detection runs at most once per form instance, even if
        /// the form is hidden and shown again.
        /// </summary>
        private bool parsedPhoneNumbers;

        private bool parseContactsForPhoneNumbers;

        private bool parseEMailsForPhoneNumbers;

        private bool hasPhoneNumberPanel;

        public InspectorForm()
        {
            InitializeComponent();

            // Call the WPF code on resize
            Resize += (sender, e) =>
            {
                // Detaching and reattaching the same child makes the ElementHost host it again
                // after the size change.
                var currentlyUsedChildControl = elementHost1.Child;
                elementHost1.Child = null;
                elementHost1.Child = currentlyUsedChildControl;
            };

            GetParsePhoneNumberSettings();

            ADXBeforeFormShow += InspectorForm_ADXBeforeFormShow;

            VisibleChanged += InspectorForm_VisibleChanged;
        }

        private void GetParsePhoneNumberSettings()
        {
            // When AddinModule is not an AddInModule, both flags become false and
            // hasPhoneNumberPanel is false.
            var addIn = AddinModule as AddInModule;
            try
            {
                parseEMailsForPhoneNumbers = addIn?.Settings.ParseEMailsForPhoneNumbersInInspector ?? false;
                parseContactsForPhoneNumbers = addIn?.Settings.ParseContactsForPhoneNumbersInInspector ?? false;
                hasPhoneNumberPanel = parseEMailsForPhoneNumbers || parseContactsForPhoneNumbers;
            }
            catch (Exception ex)
            {
                // On an exception, the flags keep whatever values they had before the throw.
                Logger.ErrorException("", ex);
            }
        }

        private void InspectorForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            GetParsePhoneNumberSettings();
            if (!hasPhoneNumberPanel) return;
            if (parsedPhoneNumbers) return;
            // The flag is set before detection runs, so a failing detection is not retried on the
            // next show.
            parsedPhoneNumbers = true;
            DetectAndShowPhoneNumbers();
        }

        private void InspectorForm_ADXBeforeFormShow()
        {
            GetParsePhoneNumberSettings();
            RegionState = hasPhoneNumberPanel ? AddinExpress.OL.ADXRegionState.Both : AddinExpress.OL.ADXRegionState.Top;
        }

        private void DetectAndShowPhoneNumbers()
        {
            try
            {
                var inspector = InspectorObj as Microsoft.Office.Interop.Outlook.Inspector;
                if (inspector == null) return;

                var item = inspector.CurrentItem;
                var contactItem = item as Microsoft.Office.Interop.Outlook.ContactItem;
                // An item that is neither a mail nor a contact leaves Child unset and the view
                // model empty.
                var mailItem = item as Microsoft.Office.Interop.Outlook.MailItem;

                var viewModel = new InspectorViewModel();

                if (parseEMailsForPhoneNumbers && mailItem != null)
                {
                    Logger.Trace("Parse e-mail for phone numbers");
                    elementHost1.Child = new MailInspectorControl();
                    var email = Email.FromMailItem(mailItem);
                    var numberList = email.GetPhoneNumbersFromBody();
                    viewModel.Caption = OutlookAddInStrings.LabelMailParserDetectedPhoneNumbers;
                    // NumberName stays null because numbers parsed from text carry no type label.
                    viewModel.Numbers = new ObservableCollection<InspectorPhoneNumberViewModel>(numberList
                        .Select(x => new InspectorPhoneNumberViewModel()
                        {
                            Number = x,
                            ParentViewModel = viewModel,
                            NumberName = null
                        }));
                }
                // This branch runs after the mail branch, so if both applied, its control, caption
                // and numbers would replace the mail ones.
                if (parseContactsForPhoneNumbers && contactItem != null)
                {
                    Logger.Trace("Extract phone numbers from contact");
                    elementHost1.Child = new ContactInspectorControl();
                    var contact = contactItem.MapToContact(AddInModule.CurrentInstance.Settings.SearchFields, string.Empty, string.Empty, false, false);
                    viewModel.Caption = contact.FullName;
                    viewModel.Name = contactItem.FullName;
                    viewModel.Numbers = new ObservableCollection<InspectorPhoneNumberViewModel>(contact.Numbers
                        .Select(x => new InspectorPhoneNumberViewModel()
                        {
                            Number = x.NumberValue,
                            ParentViewModel = viewModel,
                            NumberName = x.NumberType
                        }));
                }
                Logger.Trace("Release interop COM object");
                System.Runtime.InteropServices.Marshal.ReleaseComObject(item);
                // Child is still null when neither branch ran, and the view model is then attached
                // nowhere.
                if (elementHost1.Child is System.Windows.FrameworkElement view)
                {
                    view.DataContext = viewModel;
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException("", ex);
            }
        }
    }
}
