using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UccAPI
{
    /// <summary>
    /// Brings phone numbers written the usual ways ("+49 721 123456", "0721 123456", "0049721123456",
    /// "+49 (721) 123456", "+49 (0)721 123456", an internal extension) to one form, using the own
    /// line's country code, area code and internal number length.
    /// </summary>
    public class UccPhoneNumberConverter
    {
        /// <summary>
        /// Country calling codes of the regions the converter is set up with; an explicit country code
        /// wins over the region.
        /// </summary>
        private static readonly Dictionary<string, string> m_countryCallingCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "DE", "49" },
            { "AT", "43" },
            { "CH", "41" }
        };

        private static readonly Regex m_formatCharacters = new Regex(@"[\s\-/.()]");
        private static readonly Regex m_dialString = new Regex(@"^\+?\d+$");
        private static readonly Regex m_canonicalNumber = new Regex(@"^\+\s*(\d+)\s*\((\d+)\)(.*)$");

        private readonly string m_isoCountryCode;
        private string m_countryCode;
        private string m_areaCode;

        public UccPhoneNumberConverter(string countryCode, string areaCode, string isoCountryCode, int internalNumberLength)
        {
            m_isoCountryCode = isoCountryCode;
            CountryCode = countryCode;
            AreaCode = areaCode;
            InternalNumberLength = internalNumberLength;
        }

        /// <summary>
        /// The country calling code without "+" or "00" ("49"); while none is set it comes from the ISO
        /// region given to the constructor.
        /// </summary>
        public string CountryCode
        {
            get
            {
                if (!string.IsNullOrEmpty(m_countryCode))
                {
                    return m_countryCode;
                }
                string code;
                if (m_isoCountryCode != null && m_countryCallingCodes.TryGetValue(m_isoCountryCode, out code))
                {
                    return code;
                }
                return string.Empty;
            }
            set
            {
                m_countryCode = DigitsOf(value).TrimStart('0');
            }
        }

        /// <summary>
        /// The own area code without the trunk prefix ("721" for "0721").
        /// </summary>
        public string AreaCode
        {
            get
            {
                return m_areaCode;
            }
            set
            {
                m_areaCode = DigitsOf(value).TrimStart('0');
            }
        }

        /// <summary>
        /// Numbers of up to this many digits are internal extensions.
        /// </summary>
        public int InternalNumberLength { get; set; }

        /// <summary>
        /// Classifies a number and splits it. A foreign number's country code cannot be told from its
        /// area code without a numbering plan, so then countryCode stays empty and subscriberNumber
        /// holds all digits after "+" or "00"; an internal number is returned in subscriberNumber.
        /// </summary>
        public UccParsedNumberFormat ParseNumber(string number, out string countryCode, out string areaCode, out string subscriberNumber)
        {
            countryCode = string.Empty;
            areaCode = string.Empty;
            subscriberNumber = string.Empty;

            if (string.IsNullOrWhiteSpace(number))
            {
                return UccParsedNumberFormat.IsEmpty;
            }

            // "+49 (0)721 ..." writes the trunk prefix that is dialled only from inside the country.
            string trimmed = number.Trim().Replace("(0)", string.Empty);
            string cleaned = m_formatCharacters.Replace(trimmed, string.Empty);
            if (!m_dialString.IsMatch(cleaned))
            {
                return UccParsedNumberFormat.IsInvalidNumber;
            }

            Match canonical = m_canonicalNumber.Match(trimmed);
            if (canonical.Success)
            {
                countryCode = canonical.Groups[1].Value;
                areaCode = canonical.Groups[2].Value.TrimStart('0');
                subscriberNumber = DigitsOf(canonical.Groups[3].Value);
                return UccParsedNumberFormat.IsCanonicalNumber;
            }

            string ownCountryCode = CountryCode;
            if (cleaned.StartsWith("+") || cleaned.StartsWith("00"))
            {
                string digits = cleaned.StartsWith("+") ? cleaned.Substring(1) : cleaned.Substring(2);
                if (ownCountryCode.Length > 0 && digits.StartsWith(ownCountryCode))
                {
                    countryCode = ownCountryCode;
                    SplitNationalNumber(digits.Substring(ownCountryCode.Length), out areaCode, out subscriberNumber);
                }
                else
                {
                    subscriberNumber = digits;
                }
                return UccParsedNumberFormat.IsInternationalNumber;
            }

            if (cleaned.StartsWith("0"))
            {
                countryCode = ownCountryCode;
                SplitNationalNumber(cleaned.Substring(1), out areaCode, out subscriberNumber);
                return UccParsedNumberFormat.IsNationalNumber;
            }

            if (cleaned.Length <= InternalNumberLength)
            {
                subscriberNumber = cleaned;
                return UccParsedNumberFormat.IsInternalNumber;
            }

            // A longer number without prefix is a subscriber number in the own area.
            countryCode = ownCountryCode;
            areaCode = AreaCode;
            subscriberNumber = cleaned;
            return UccParsedNumberFormat.IsMsn;
        }

        /// <summary>
        /// Writes a number in the given form: international "+49721123456", national "0721123456"
        /// (foreign numbers "00..."), canonical "+49 (721) 123456". Internal numbers come back as their
        /// digits, empty and invalid ones as they were given (trimmed).
        /// </summary>
        public string ConvertNumber(string number, UccPhoneNumberFormat format)
        {
            string countryCode;
            string areaCode;
            string subscriberNumber;
            switch (ParseNumber(number, out countryCode, out areaCode, out subscriberNumber))
            {
                case UccParsedNumberFormat.IsEmpty:
                case UccParsedNumberFormat.IsInvalidNumber:
                    return number == null ? string.Empty : number.Trim();
                case UccParsedNumberFormat.IsInternalNumber:
                    return subscriberNumber;
            }

            switch (format)
            {
                case UccPhoneNumberFormat.PhoneNumberNational:
                    if (countryCode.Length > 0 && countryCode == CountryCode)
                    {
                        return "0" + areaCode + subscriberNumber;
                    }
                    return "00" + countryCode + areaCode + subscriberNumber;
                case UccPhoneNumberFormat.PhoneNumberCanonical:
                    return (countryCode.Length > 0 ? "+" + countryCode + " " : "+")
                           + (areaCode.Length > 0 ? "(" + areaCode + ") " : string.Empty)
                           + subscriberNumber;
                default:
                    return "+" + countryCode + areaCode + subscriberNumber;
            }
        }

        /// <summary>
        /// Only the own area code can be recognised; other numbers keep area code and subscriber
        /// number together.
        /// </summary>
        private void SplitNationalNumber(string nationalNumber, out string areaCode, out string subscriberNumber)
        {
            if (!string.IsNullOrEmpty(AreaCode) && nationalNumber.StartsWith(AreaCode))
            {
                areaCode = AreaCode;
                subscriberNumber = nationalNumber.Substring(AreaCode.Length);
                return;
            }
            areaCode = string.Empty;
            subscriberNumber = nationalNumber;
        }

        private static string DigitsOf(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : Regex.Replace(value, @"\D", string.Empty);
        }
    }
}
