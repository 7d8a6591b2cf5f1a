/*
 * Holds the subject, body and direction of an Outlook mail and pulls phone numbers from it through
 * EmailParser. FromMailItem builds the object from a MailItem, and GetPhoneNumbersFromBody passes
 * both subject and body, not only the body.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace Cyteren.OutlookAddIn
{
   public class Email
   {
      public string Body { get; set; }
      public string Subject { get; set; }
      public bool IsIncoming { get; set; }

      public List<string> GetPhoneNumbersFromBody()
      {
         int foundCount = 0;
         var foundNumbers = new HashSet<string>();
         var numbers = new List<string>();

         // At most 10 numbers; the set de-duplicates numbers found in subject and body.
         EmailParser.GetPhoneNumbers(this.Subject, this.Body, 10, ref foundCount, foundNumbers, numbers);

         // The count and set are local, so every call starts fresh and only the list is kept.
         return numbers;
      }

      public static Email FromMailItem(MailItem item)
      {
         if (item == null)
         {
            return null;
         }
         // IsIncoming is true when ReceivedByName is not empty.
         return new Email
         {
            Body = item.Body,
            Subject = item.Subject,
            IsIncoming = !item.ReceivedByName.IsNullOrEmpty()
         };
      }
   }
}
