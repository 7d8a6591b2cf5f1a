using System;

namespace UccAPI
{
    public static class UccUtils
    {
        /// <summary>
        /// Phone ids of the UC client's Windows softphone carry this prefix.
        /// </summary>
        private const string WindowsSoftphoneIdPrefix = "softphone";

        /// <summary>
        /// "First Last" from whichever of the two names is set; without both, the company name;
        /// without that too, the full name as given.
        /// </summary>
        public static string MakeDisplayName(string firstName, string lastName, string fullName, string companyName)
        {
            string displayName = ((firstName ?? string.Empty).Trim() + " " + (lastName ?? string.Empty).Trim()).Trim();
            if (displayName.Length > 0)
            {
                return displayName;
            }
            if (!string.IsNullOrWhiteSpace(companyName))
            {
                return companyName.Trim();
            }
            return fullName ?? string.Empty;
        }

        public static bool IsPhoneIdOfWindowsSoftphone(string phoneId)
        {
            return phoneId != null && phoneId.StartsWith(WindowsSoftphoneIdPrefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
