/*
 * Holds one contact as an XML-serializable record: name, company, MAPI and address-book ids,
 * picture path and a list of phone numbers. The FullName and CompanyName setters keep lowercase
 * copies that MatchesSearchString reads, and CleanFullName refreshes the name copy after it
 * rewrites the name. IsSame decides whether two records describe the same contact, first by ids
 * and then by name and numbers in list order, which SortNumbers makes predictable. Synchronized is
 * a runtime-only flag kept out of the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NLog;
using UccAPI;

namespace Cyteren.OutlookAddIn
{
   public class Contact
   {
      /// <summary>
      /// Lowercase copy of the full name, never null; written by the constructor, the FullName
      /// setter and CleanFullName.
      /// </summary>
      private string m_fullNameLowerCase;
      /// <summary>
      /// Lowercase copy of the company name, never null; written by the constructor and the
      /// CompanyName setter.
      /// </summary>
      private string m_companyNameLowerCase;
      private string m_fullName = null;
      /// <summary>
      /// No lowercase copy is kept for first or last name, so they are not searched; CleanFullName
      /// reads them when the full name is only a mail address.
      /// </summary>
      private string m_firstName = null;
      private string m_lastName = null;
      private string m_companyName = null;

      [XmlAttribute("FullName")]
      public string FullName
      {
         get
         {
            return m_fullName;
         }
         set
         {
            m_fullName = value;
            // A null or empty name stores an empty lowercase copy, so searching never meets null.
            if (string.IsNullOrEmpty(m_fullName))
            {
               m_fullNameLowerCase = string.Empty;
               return;
            }
            m_fullNameLowerCase = m_fullName.ToLower();
         }
      }

      [XmlAttribute("FirstName")]
      public string FirstName
      {
         get
         {
            return m_firstName;
         }
         set
         {
            m_firstName = value;
         }
      }

      [XmlAttribute("LastName")]
      public string LastName
      {
         get
         {
            return m_lastName;
         }
         set
         {
            m_lastName = value;
         }
      }

      [XmlAttribute("CompanyName")]
      public string CompanyName
      {
         get
         {
            return m_companyName;
         }
         set
         {
            m_companyName = value;
            if (string.IsNullOrEmpty(m_companyName))
            {
               m_companyNameLowerCase = string.Empty;
               return;
            }
            m_companyNameLowerCase = m_companyName.ToLower();
         }
      }

      [XmlAttribute("MapiEntryId")]
      public string MapiEntryId { get; set; }

      [XmlAttribute("MapiStoreId")]
      public string MapiStoreId { get; set; }

      [XmlAttribute("MapiFolderId")]
      public string MapiFolderId { get; set; }

      [XmlAttribute("AddressbookEntryId")]
      public string AddressbookEntryId { get; set; }

      [XmlAttribute("AddressbookId")]
      public string AddressbookId { get; set; }

      [XmlElement]
      public List<ContactPhoneNumber> Numbers { get; set; }

      [XmlAttribute("PicturePath")]
      public string PicturePath { get; set; }

      /// <summary>
      /// Not serialized, so a deserialized contact starts with the false set in the constructor.
      /// </summary>
      [XmlIgnore]
      public bool Synchronized { get; set; }

      public Contact()
      {
         // Fields are set directly, not through the properties, so the names stay null while the
         // lowercase copies are empty, which MatchesSearchString needs before any setter runs.
         this.m_fullNameLowerCase = string.Empty;
         this.m_companyNameLowerCase = string.Empty;
         // Starts as an empty list, so Add and Count work on new and deserialized objects alike.
         this.Numbers = new List<ContactPhoneNumber>();
         this.Synchronized = false;
      }

      /// <summary>
      /// Substring search over full name and company; the stored copies are lowercase and
      /// searchString is used as given, so a caller wanting a case-insensitive match passes it
      /// lowercased. An empty search string matches every contact.
      /// </summary>
      public bool MatchesSearchString(string searchString)
      {
         if (m_fullNameLowerCase.Contains(searchString))
         {
            return true;
         }
         if (m_companyNameLowerCase.Contains(searchString))
         {
            return true;
         }
         return false;
      }

      public override string ToString()
      {
         // The name comes first, then each number as an indented 'type: value' line, each ending
         // in a newline.
         string contactToString = this.FullName + "\n";
         foreach (var phonenumber in this.Numbers)
         {
            contactToString += string.Format("   {0}: {1}\n", phonenumber.NumberType, phonenumber.NumberValue);
         }
         return contactToString;
      }

      public void CleanFullName()
      {
         if (m_fullName == null)
         {
            return;
         }

         bool nameIsFaulty = false;

         int atIndex = m_fullName.IndexOf('@');
         int leftBracket = -1;
         int rightBracket = -1;

         bool mailAddressOnly = atIndex != -1;
         leftBracket = m_fullName.IndexOf('(');
         rightBracket = m_fullName.IndexOf(')');
         // Only the first '@', '(' and ')' count; angle brackets are tried only when the '@' does
         // not lie between round brackets, and leftBracket and rightBracket then hold the angle
         // positions.
         if (leftBracket != -1 && rightBracket != -1 && atIndex > leftBracket && atIndex < rightBracket)
         {
            nameIsFaulty = true;
         }
         else
         {
            leftBracket = m_fullName.IndexOf('<');
            rightBracket = m_fullName.IndexOf('>');
            if (leftBracket != -1 && rightBracket != -1 && atIndex > leftBracket && atIndex < rightBracket)
            {
               nameIsFaulty = true;
            }
         }

         if (nameIsFaulty)
         {
            // Example: with '(' at 4, '@' at 6 and ')' at 8, the substring starting at 4 with
            // length 5 is removed and the rest trimmed.
            string emailPart = m_fullName.Substring(leftBracket, rightBracket - leftBracket + 1);
            m_fullName = m_fullName.Replace(emailPart, "").Trim();
         }
         else if (mailAddressOnly)
         {
            // An '@' outside any bracket pair marks the name as only a mail address, so a display
            // name is built from the first, last, full and company names instead.
            m_fullName = UccUtils.MakeDisplayName(m_firstName, m_lastName, m_fullName, m_companyName);
         }

         // Needed because m_fullName is written directly here, bypassing the setter that would
         // update the lowercase copy.
         m_fullNameLowerCase = m_fullName.ToLower();
      }

      /// <summary>
      /// Ids decide first: a matching non-empty AddressbookEntryId, or matching non-empty
      /// MapiStoreId together with MapiEntryId, returns true at once. Otherwise the full name must
      /// match exactly and the numbers must agree in type and value position by position, so the
      /// same numbers in another order differ unless both lists were sorted.
      /// </summary>
      public bool IsSame(Contact contact)
      {
         if (!string.IsNullOrEmpty(AddressbookEntryId) && AddressbookEntryId == contact.AddressbookEntryId)
         {
            return true;
         }

         if (!string.IsNullOrEmpty(MapiStoreId) && !string.IsNullOrEmpty(MapiEntryId) && MapiStoreId == contact.MapiStoreId && MapiEntryId == contact.MapiEntryId)
         {
            return true;
         }

         if (m_fullName != contact.m_fullName)
         {
            return false;
         }
         if (Numbers.Count != contact.Numbers.Count)
         {
            return false;
         }
         try
         {
            for (int i = 0; i < Numbers.Count; i++)
            {
               if (Numbers[i].NumberType != contact.Numbers[i].NumberType)
               {
                  return false;
               }
               if (Numbers[i].NumberValue != contact.Numbers[i].NumberValue)
               {
                  return false;
               }
            }
         }
         catch (Exception)
         {
            // Any exception while comparing the lists counts as a mismatch.
            return false;
         }
         return true;
      }

      public void SortNumbers()
      {
         // OrderBy is stable, so numbers of equal rank keep their order, and Numbers is replaced
         // by a new list. Business and mobile lines rank first, fax numbers next, the other known
         // types after them, and any other type string last at 100; Pager (58), Mobile (3) and an
         // unknown type sort as Mobile, Pager, unknown.
         this.Numbers = Numbers.OrderBy(x => {
            switch (x.NumberType)
            {
               case "BusinessTelephoneNumber": return 1;
               case "Business2TelephoneNumber": return 2;
               case "MobileTelephoneNumber": return 3;
               case "HomeTelephoneNumber": return 4;
               case "Home2TelephoneNumber": return 5;

               case "BusinessFaxNumber": return 10;
               case "HomeFaxNumber": return 11;
               case "OtherFaxNumber": return 12;

               case "AssistantTelephoneNumber": return 50;
               case "CallbackTelephoneNumber": return 51;
               case "CarTelephoneNumber": return 52;
               case "CompanyMainTelephoneNumber": return 53;
               case "OtherTelephoneNumber": return 54;
               case "PrimaryTelephoneNumber": return 55;
               case "RadioTelephoneNumber": return 56;
               case "TTYTDDTelephoneNumber": return 57;
               case "PagerNumber": return 58;

               default: return 100;
            }
         }).ToList();
      }
   }
}
