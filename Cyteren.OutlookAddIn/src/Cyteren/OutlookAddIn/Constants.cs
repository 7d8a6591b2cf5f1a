/*
 * Builds the per-user data folder path from the roaming application data folder, the assembly's
 * company attribute and the assembly's simple name, reading both through reflection on every
 * access.
 */
using System;
using System.IO;
using System.Reflection;

namespace Cyteren.OutlookAddIn
{
    public class Constants
    {
        public const string AppDataDirectoryName = "Outlook Connector";

        public static string AppDataPath
        {
            get
            {
                var companyName = AssemblyCompany;
                var productName = Assembly.GetExecutingAssembly().GetName().Name;
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    companyName,
                    productName);
            }
        }

        public static string AssemblyCompany
        {
            get
            {
                var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // When the assembly has no company attribute, an empty string is returned instead
                // of null.
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
    }
}
