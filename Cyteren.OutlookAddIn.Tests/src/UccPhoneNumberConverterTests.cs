/*
 * Checks the UC phone number converter with the settings the add-in gives it. Each test parses a
 * number into its format and converts it into international, canonical or national form. The last
 * test changes country and area code afterwards, as a line config from the UC client does.
 */
using NUnit.Framework;
using UccAPI;

namespace Cyteren.OutlookAddIn.Tests
{
    [TestFixture]
    public class UccPhoneNumberConverterTests
    {
        // As the add-in creates it: own area 721 in DE, three-digit extensions.
        private UccPhoneNumberConverter m_converter;

        [SetUp]
        public void SetUp()
        {
            m_converter = new UccPhoneNumberConverter(string.Empty, "721", "DE", 3);
        }

        /// <summary>
        /// +49 721 counts as international and +49 (721) as canonical; a (0) after the country code
        /// is dropped. A number without an area code gets 721. With three-digit extensions, 1-23 is
        /// internal and stays 123. Text comes back unchanged and a blank gives an empty string.
        /// </summary>
        [TestCase("+49 721 9876543", UccParsedNumberFormat.IsInternationalNumber, "+497219876543")]
        [TestCase("0049721/9876543", UccParsedNumberFormat.IsInternationalNumber, "+497219876543")]
        [TestCase("+49 (0)721 9876-543", UccParsedNumberFormat.IsInternationalNumber, "+497219876543")]
        [TestCase("+49 (721) 9876543", UccParsedNumberFormat.IsCanonicalNumber, "+497219876543")]
        [TestCase("(0721) 9876-543", UccParsedNumberFormat.IsNationalNumber, "+497219876543")]
        [TestCase("987 65 43", UccParsedNumberFormat.IsMsn, "+497219876543")]
        [TestCase("+44 20 7946 0958", UccParsedNumberFormat.IsInternationalNumber, "+442079460958")]
        [TestCase("1-23", UccParsedNumberFormat.IsInternalNumber, "123")]
        [TestCase("ask reception", UccParsedNumberFormat.IsInvalidNumber, "ask reception")]
        [TestCase(" ", UccParsedNumberFormat.IsEmpty, "")]
        public void ParsesEachFormToTheInternationalForm(string number, UccParsedNumberFormat expectedFormat, string expected)
        {
            Assert.AreEqual(expectedFormat, m_converter.ParseNumber(number, out _, out _, out _));
            Assert.AreEqual(expected, m_converter.ConvertNumber(number, UccPhoneNumberFormat.PhoneNumberInternational));
        }

        /// <summary>
        /// Canonical puts the area code in parentheses. National keeps a leading 0 for the home
        /// country and uses a 00 prefix for a foreign country.
        /// </summary>
        [TestCase("0721 9876543", UccPhoneNumberFormat.PhoneNumberCanonical, "+49 (721) 9876543")]
        [TestCase("+49 (7243) 12345", UccPhoneNumberFormat.PhoneNumberCanonical, "+49 (7243) 12345")]
        [TestCase("+49 30 1234567", UccPhoneNumberFormat.PhoneNumberNational, "0301234567")]
        [TestCase("+44 20 7946 0958", UccPhoneNumberFormat.PhoneNumberNational, "00442079460958")]
        public void WritesTheOtherForms(string number, UccPhoneNumberFormat format, string expected)
        {
            Assert.AreEqual(expected, m_converter.ConvertNumber(number, format));
        }

        [Test]
        public void LineConfigReplacesTheRegionsCountryCodeAndTheAreaCode()
        {
            // 2345678 now gets +43 and area 1, the leading 0 of 01 dropped. A number written with
            // 0049 keeps its own country.
            m_converter.CountryCode = "+43";
            m_converter.AreaCode = "01";
            Assert.AreEqual("+4312345678", m_converter.ConvertNumber("2345678", UccPhoneNumberFormat.PhoneNumberInternational));
            Assert.AreEqual("+491709876543", m_converter.ConvertNumber("0049 170 9876543", UccPhoneNumberFormat.PhoneNumberInternational));
        }
    }
}
