/*
 * Settings persisted as XML by SettingsStore. XmlSerializer runs this constructor before applying
 * stored values, so properties missing from a file keep these defaults. The same defaults are used
 * when no file can be loaded. The three list properties are left null by the constructor.
 */
using System.Collections.Generic;
using System.Threading;

namespace Cyteren.OutlookAddIn
{
    public class Settings
    {
        public const int DefaultCountCallLogEntries = 20;
        public const int MaxCountAllowedCallLogEntries = 75;

        public List<OutlookFolder> SearchFolders { get; set; }

        public List<OutlookAddressList> SearchAddressLists { get; set; }

        public List<string> SearchFields { get; set; }

        /// <summary>
        /// Starts as true, so freshly created settings count as a first run until a stored value
        /// says otherwise.
        /// </summary>
        public bool IsFirstRun { get; set; }
       
        public string CountryCode { get; set; }

        public string AreaCode { get; set; }

        public int MaxCallLogEntries { get; set; }

        public bool ShowGroupCallsInProtocol { get; set; }

        public int InternalNumberLength { get; set; }

        public bool UsePhoneNumberNormalization { get; set; }

        /// <summary>
        /// Use EMail Parser for Mail Preview? (Reading Pane)
        /// </summary>
        public bool ParseEMailsForPhoneNumbersInPreview { get; set; }

        /// <summary>
        /// Retrieve Phone Numbers of Contact for Preview? (Reading Pane)
        /// </summary>
        public bool ParseContactsForPhoneNumbersInPreview { get; set; }


        /// <summary>
        /// Use EMail Parser for E-Mail Windows? (Inspector)
        /// </summary>
        public bool ParseEMailsForPhoneNumbersInInspector { get; set; }

        /// <summary>
        /// Retrieve Phone Numbers of Contact for Windows? (Inspector)
        /// </summary>
        public bool ParseContactsForPhoneNumbersInInspector { get; set; }

        public int LogLevel { get; set; }

        public int MaxCountArchiveFiles { get; set; }

        public string UiCulture { get; set; }

        public int SyncInterval { get; set; }

        public Settings()
        {
         
            IsFirstRun = true;
      
            MaxCallLogEntries = DefaultCountCallLogEntries;
            
            ShowGroupCallsInProtocol = true;

            InternalNumberLength = 2;
            UsePhoneNumberNormalization = true;
            ParseEMailsForPhoneNumbersInPreview = true;
            ParseContactsForPhoneNumbersInPreview = true;
            ParseEMailsForPhoneNumbersInInspector = true;
            ParseContactsForPhoneNumbersInInspector = true;
            LogLevel = 5;
            MaxCountArchiveFiles = 5;
            // Taken from the current thread's UI culture when the object is created, for example
            // "de" for a German UI. Any stored value replaces it.
            UiCulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            SyncInterval = 1;
        }
    }
}
