using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace Cyteren.OutlookAddIn
{
   /// <summary>
   /// Plain copy of a mail item's subject and body for phone-number extraction.
   /// </summary>
   public class Email
   {
      public string Body { get; set; }
      public string Subject { get; set; }
      public bool IsIncoming { get; set; }

      public List<string> GetPhoneNumbersFromBody()
      {
         int adjustment = 0;
         var foundNumbers = new HashSet<string>();
         var numbers = new List<string>();

         // The 10 and the fresh set and adjustment are passed straight to the parser; the set
         // de-duplicates numbers found in subject and body.
         EmailParser.GetPhoneNumbers(this.Subject, this.Body, 10, ref adjustment, foundNumbers, numbers);

         return numbers;
      }

      public static Email FromMailItem(MailItem item)
      {
         if (item == null)
         {
            return null;
         }
         return new Email
         {
            Body = item.Body,
            Subject = item.Subject,
            IsIncoming = !StringExtensions.IsNullOrEmpty(item.ReceivedByName)
         };
      }
   }
}
