/*
 * Reports contact selections in the active Outlook explorer to listeners and supplies the
 * phone-number field names the add-in works with. Observe hands SelectionChange handling to
 * ExplorerSelection; on each change the handler maps the selected contact items to Contact objects
 * and raises ContactsSelected. The static helpers list all 17 supported field names or 9 default
 * ones, and turn a field name into a display label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NLog;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Cyteren.OutlookAddIn
{
   public class ContactController
   {
      /// <summary>
      /// Receives the mapped contacts, or null when the current folder does not hold contacts or
      /// mapping failed.
      /// </summary>
      public event Action<List<Contact>> ContactsSelected;

      protected virtual void OnContactsSelected(List<Contact> obj)
      {
         this.ContactsSelected?.Invoke(obj);
      }

      private bool m_observing = false;
      private Outlook.Explorer m_explorer;
      private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

      public ContactController()
      {
      }

      /// <summary>
      /// Starts or stops handling the active explorer's SelectionChange; false while there is no explorer yet.
      /// </summary>
      public bool Observe(bool observe)
      {
         return ExplorerSelection.Observe(observe, ref m_observing, ref m_explorer, ContactController_SelectionChange);
      }

      void ContactController_SelectionChange()
      {
         List<Contact> notify = null;
         try
         {
            // With no Outlook application or no active explorer the handler returns before raising
            // the event, so listeners keep their last list.
            Outlook.Application app = AddInModule.CurrentInstance.OutlookApp;
            if (app == null)
            {
               return;
            }

            var explorer = app.ActiveExplorer();
            if (explorer == null)
            {
               return;
            }

            // Only folders whose default item type is contact are read; anywhere else notify stays
            // null and the event fires with null.
            if (explorer.CurrentFolder.DefaultItemType == Outlook.OlItemType.olContactItem)
            {
               // OfType skips selected items that are not ContactItem objects. Pictures and fax
               // numbers are left out here, and the folder's store and entry ids become each
               // contact's MAPI ids.
               notify = explorer.Selection.OfType<Outlook.ContactItem>().Select(
                  (contactItem) => contactItem.MapToContact(AddInModule.CurrentInstance.Settings.SearchFields, explorer.CurrentFolder.StoreID, explorer.CurrentFolder.EntryID, false, false)
               ).ToList();
            }
         }
         catch (Exception e)
         {
            // notify is assigned only after ToList completes, so any failure leaves it null and
            // the event still fires with null.
            logger.ErrorException("", e);
         }

         OnContactsSelected(notify);
      }

      public static List<string> GetAllPhoneNumberFields()
      {
         // Seventeen field names, the same set SortNumbers ranks.
         return new List<string> { "AssistantTelephoneNumber", "Business2TelephoneNumber", "BusinessTelephoneNumber", "CallbackTelephoneNumber", "CarTelephoneNumber", "CompanyMainTelephoneNumber", "Home2TelephoneNumber", "HomeTelephoneNumber", "MobileTelephoneNumber", "OtherTelephoneNumber", "PrimaryTelephoneNumber", "RadioTelephoneNumber", "TTYTDDTelephoneNumber", "PagerNumber", "BusinessFaxNumber", "HomeFaxNumber", "OtherFaxNumber" };
      }

      public static List<string> GetDefaultPhoneNumberFields()
      {
         // A nine-name subset of the full list.
         return new List<string> { "BusinessTelephoneNumber", "HomeTelephoneNumber", "Business2TelephoneNumber", "MobileTelephoneNumber", "OtherTelephoneNumber", "PrimaryTelephoneNumber", "CompanyMainTelephoneNumber", "BusinessFaxNumber", "HomeFaxNumber" };
      }

      /// <summary>
      /// Maps a field name to its localized label from OutlookAddInStrings; any name not listed
      /// comes back unchanged.
      /// </summary>
      public static string TranslatePhoneNumberField(string name)
      {
         switch (name)
         {
            case "AssistantTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeAssistant;
            case "Business2TelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeBusiness2;
            case "BusinessTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeBusiness;
            case "CallbackTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeCallback;
            case "CarTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeCarTelephone;
            case "CompanyMainTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeCompanyMain;
            case "Home2TelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeHome2;
            case "HomeTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeHome;
            case "MobileTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeMobile;
            case "OtherTelephoneNumber": return OutlookAddInStrings.PhoneNumberTypeOther;
            case "PrimaryTelephoneNumber": return OutlookAddInStrings.PhoneNumberPrimary;
            case "RadioTelephoneNumber": return OutlookAddInStrings.PhoneNumberRadioPhone;
            case "TTYTDDTelephoneNumber": return OutlookAddInStrings.PhoneNumberTty;
            case "PagerNumber": return OutlookAddInStrings.PhoneNumberPager;
            case "BusinessFaxNumber": return OutlookAddInStrings.PhoneNumberTypeBusinessFax;
            case "HomeFaxNumber": return OutlookAddInStrings.PhoneNumberTypeHomeFax;
            case "OtherFaxNumber": return OutlookAddInStrings.PhoneNumberTypeOtherFax;
         }
         return name;
      }
   }
}
