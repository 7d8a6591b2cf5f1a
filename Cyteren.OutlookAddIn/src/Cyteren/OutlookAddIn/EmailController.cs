using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace Cyteren.OutlookAddIn
{
   /// <summary>
   /// Reports the selected mail in non-outbox mail folders, skipping repeats and very large mails.
   /// </summary>
   public class EmailController
   {
      public event Action<Email> EmailsSelected;

      protected virtual void OnEmailsSelected(Email obj)
      {
         this.EmailsSelected?.Invoke(obj);
      }

      private bool m_observing = false;
      /// <summary>
      /// Stays empty if the outbox cannot be found, in which case no folder is excluded.
      /// </summary>
      private string m_outboxEntryId = string.Empty;
      private string lastSelectedEMailId = string.Empty;
      private Explorer m_explorer;
      private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

      public EmailController()
      {
         try
         {
            Application app = AddInModule.CurrentInstance.OutlookApp;
            if (app == null)
            {
               return;
            }

            var outbox = app.GetNamespace("MAPI")?.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
            if (outbox == null)
            {
               return;
            }

            m_outboxEntryId = outbox.EntryID;
         }
         catch (System.Exception e)
         {
            Logger.ErrorException("", e);
         }
      }

      /// <summary>
      /// Starts or stops handling the active explorer's SelectionChange; false while there is no explorer yet.
      /// </summary>
      public bool Observe(bool observe)
      {
         return ExplorerSelection.Observe(observe, ref m_observing, ref m_explorer, EmailController_SelectionChange);
      }

      void EmailController_SelectionChange()
      {
         Email notify = null;
         try
         {
            Application app = AddInModule.CurrentInstance.OutlookApp;
            if (app == null)
            {
               return;
            }

            Explorer explorer = app.ActiveExplorer();
            if (explorer == null)
            {
               return;
            }

            MAPIFolder currentFolder = explorer.CurrentFolder;
            // Outbox items are skipped because they are outgoing.
            if (currentFolder.DefaultItemType == OlItemType.olMailItem && currentFolder.EntryID != m_outboxEntryId)
            {
               MailItem mailItem = explorer.Selection.OfType<MailItem>().FirstOrDefault();
               if (mailItem != null)
               {
                  // Returning here means no event fires when the mail shown is selected again.
                  if (lastSelectedEMailId == mailItem.EntryID) // Only continue if a new email was selected
                  {
                     return;
                  }
                  this.lastSelectedEMailId = mailItem.EntryID;

                  // 512000 bytes is 500 KB; larger mails are reported as null instead of parsed.
                  if (mailItem.Size < 512000) // Mail size is limited to avoid long loading times
                  {
                     notify = Email.FromMailItem(mailItem);
                  }
                  else
                  {
                     Logger.Trace("E-mail is too large for parsing phone numbers in preview pane");
                     notify = null; // Send nothing, but still notify
                  }
               }
            }
         }
         catch (System.Exception e)
         {
            Logger.ErrorException("", e);
         }

         // Fires with null for other folders, no selection, oversize mail or errors, so listeners
         // can clear their display; the mail shown last is then forgotten, so selecting it again
         // shows its numbers.
         if (notify == null)
         {
            this.lastSelectedEMailId = string.Empty;
         }
         OnEmailsSelected(notify);
      }
   }
}
