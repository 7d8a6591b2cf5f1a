/*
 * Converts Outlook contact items into Contact objects and saves their pictures to disk.
 * MapToContact picks a display name, drops a company name already contained in it, reads the
 * requested phone fields and keeps the numbers sorted; it calls SavePicture only when asked to.
 * CleanEntryId trims the entry id before it is stored or used as a picture file name.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace Cyteren.OutlookAddIn
{
   public static class ContactItemExtensions
   {
      private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

      public static Contact MapToContact(this Microsoft.Office.Interop.Outlook.ContactItem item, IEnumerable<string> searchFieldNames, string mapiStoreId, string mapiFolderId, bool shouldLookForPicture, bool includeFax)
      {
         string fullName = item.FullName;
         string companyName = item.CompanyName;
         string firstName = item.FirstName;
         string lastName = item.LastName;
         // FileAs is the fallback display name when FullName is empty; if both are empty the name
         // becomes an empty string, never null.
         string crmName = item.FileAs;
         string displayName = fullName;
         if (string.IsNullOrEmpty(displayName))
         {
            displayName = crmName;
         }
         if (string.IsNullOrEmpty(displayName))
         {
            displayName = "";
         }
         if (string.IsNullOrEmpty(companyName))
         {
            companyName = "";
         }
         // The company is blanked when it equals or is contained in the display name, compared
         // case-sensitively, so it is not shown twice; for display name 'Sales North' and company
         // 'North' the company becomes empty.
         if (displayName == companyName)
         {
            companyName = "";
         }
         if (displayName.Contains(companyName))
         {
            companyName = "";
         }

         Contact contact = new Contact
         {
            FullName = displayName,
            FirstName = firstName,
            LastName = lastName,
            CompanyName = companyName,
            MapiEntryId = CleanEntryId(item.EntryID),
            MapiStoreId = mapiStoreId,
            MapiFolderId = mapiFolderId
         };
         if (shouldLookForPicture)
         {
            contact.PicturePath = item.SavePicture();
         }

         foreach (string fieldName in searchFieldNames)
         {
            // With includeFax false the three fax fields are skipped even when searchFieldNames
            // lists them.
            if (!includeFax && (fieldName == "BusinessFaxNumber" || fieldName == "HomeFaxNumber" || fieldName == "OtherFaxNumber"))
            {
               continue;
            }
            var property = item.ItemProperties[fieldName];
            string numberString = property.Value.ToString();
            // Values that are empty or only whitespace add no number.
            if (string.IsNullOrEmpty(numberString) || string.IsNullOrEmpty(numberString.Trim()))
            {
               continue;
            }

            contact.Numbers.Add(new ContactPhoneNumber(fieldName, numberString));
            // Sorting after each add keeps Numbers ordered by type rank throughout.
            contact.SortNumbers();
         }

         return contact;
      }

      /// <summary>
      /// Keeps the text after the first '?' and trims it; without a '?' IndexOf gives -1, so the
      /// whole id is kept. Example: 'AB?CD ' becomes 'CD'. Null or empty ids are returned as they
      /// are.
      /// </summary>
      private static string CleanEntryId(string entryId)
      {
         if (!string.IsNullOrEmpty(entryId))
         {
            entryId = entryId.Substring(entryId.IndexOf('?') + 1).Trim();
         }
         return entryId;
      }

      public static string SavePicture(this Microsoft.Office.Interop.Outlook.ContactItem item)
      {
         if (!item.HasPicture)
         {
            logger.Trace("Contact has no picture.");
            return null;
         }

         // Pictures go to a temp folder under the app data path; a failure to create it is only
         // logged and saving is still tried.
         string tempDirPath = System.IO.Path.Combine(Constants.AppDataPath, "temp");

         if (!System.IO.Directory.Exists(tempDirPath))
         {
            logger.Trace("Create temp dir for contact pictures: {0}", tempDirPath);
            try
            {
               System.IO.Directory.CreateDirectory(tempDirPath);
            }
            catch (System.Exception e)
            {
               logger.ErrorException("Could not create app data temp directory", e);
            }
         }

         string filePath = System.IO.Path.Combine(tempDirPath, CleanEntryId(item.EntryID) + ".jpg");

         logger.Trace("Save contact picture as {0}", filePath);

         // An existing file for this entry id is reused without saving the attachment again.
         if (System.IO.File.Exists(filePath))
         {
            logger.Trace("File already exists: {0}", filePath);
            return filePath;
         }

         Attachments attachments = item.Attachments;
         if (attachments == null)
         {
            return null;
         }

         var imageAttachment = attachments["ContactPicture.jpg"];

         // The Attachments collection is released right after the picture attachment is taken from
         // it, and that attachment is released after saving.
         System.Runtime.InteropServices.Marshal.ReleaseComObject(attachments);
         attachments = null;

         try
         {
            logger.Trace("Save attachment as {0}", filePath);
            imageAttachment.SaveAsFile(filePath);
         }
         catch (System.Exception e)
         {
            logger.InfoException("Cannot save contact picture attachment", e);
         }

         System.Runtime.InteropServices.Marshal.ReleaseComObject(imageAttachment);
         imageAttachment = null;

         // The path is returned even when SaveAsFile threw; that failure is only logged.
         return filePath;
      }
   }
}
