/*
 * Runs NUnit tests that feed email subjects and bodies with phone numbers in many notations to
 * EmailParser.GetPhoneNumbers. Each test builds a subject, a body and the list of numbers it
 * expects, written exactly as they appear in the text. It then calls ParseAndVerifyResult with a
 * limit of 10. That helper checks the parser's count and both output collections against the
 * expected list, and returns false at the first mismatch. Assert.IsTrue turns a false into a test
 * failure. No state is shared between tests, so they can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

namespace Cyteren.OutlookAddIn.Tests
{
    [TestFixture]
    public class EMailParserTest
    {
        [Test]
        public void TestEMailWithSimpleCanonicalNumberAndSpaces()
        {
            var subject = "Test";
            // The verbatim string keeps the line break, so the number stands alone on the second
            // line after a greeting line that has no digits.
            var body = @"Hallo.
+49 721 12345678";
            // The expected entry keeps the spaces and plus sign as written, because the helper
            // compares the found strings against the text form and not a normalised digit string.
            var expectedNumbers = new List<string>() { "+49 721 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleCanonicalNumberAndTwoDashes()
        {
            var subject = "Test";
            var body = @"Hallo.
+49-721-12345678";
            var expectedNumbers = new List<string>() { "+49-721-12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleCanonicalNumberAndThreeDashes()
        {
            var subject = "Test";
            var body = @"Hallo.
+49-721-12345678-42";
            var expectedNumbers = new List<string>() { "+49-721-12345678-42" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithCanonicalNumberWithTwoDots()
        {
            var subject = "Test";
            var body = @"Hallo.
+49.725255.511";
            // Dots separate the groups here, and the groups have uneven lengths, so the number
            // must not be split at the dots.
            var expectedNumbers = new List<string>() { "+49.725255.511" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithCanonicalNumberWithThreeDots()
        {
            var subject = "Test";
            var body = @"Hallo.
+49.7252.55.511";
            var expectedNumbers = new List<string>() { "+49.7252.55.511" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleCanonicalNumberRoundBrackets()
        {
            var subject = "Test";
            var body = @"Hallo.
+49 (721) 12345678";
            var expectedNumbers = new List<string>() { "+49 (721) 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleCanonicalNumberRoundBracketsAndBadZero()
        {
            var subject = "Test";
            var body = @"Hallo.
+49 (0) (721) 12345678";
            // The bracketed trunk zero and the bracketed area code both belong to the single
            // expected string, so all of the text from "+49" to the last digit has to come back as
            // one match.
            var expectedNumbers = new List<string>() { "+49 (0) (721) 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleCanonicalNumberAndBadZero()
        {
            var subject = "Test";
            var body = @"Hallo.
+49 (0) 721 12345678";
            var expectedNumbers = new List<string>() { "+49 (0) 721 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleCanonicalSwitzNumberAndBadZero()
        {
            var subject = "Test";
            var body = @"Hallo.
+41 (0) 555525555";
            var expectedNumbers = new List<string>() { "+41 (0) 555525555" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleInternationalNumber()
        {
            var subject = "Test";
            var body = @"Hallo.
0049 (721) 12345678";
            // The international prefix is written as "00" instead of "+"; the expected string
            // starts with those zeros.
            var expectedNumbers = new List<string>() { "0049 (721) 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleNationalNumber()
        {
            var subject = "Test";
            var body = @"Hallo.
0721 12345678";
            var expectedNumbers = new List<string>() { "0721 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithSimpleNationalMobileNumber_SFIW_1173()
        {
            var subject = "Test";
            // The three lines carry labels such as "Tel.:" and "Mobil:" that are not part of the
            // expected strings, and the last number puts brackets around its area code.
            var body = @"Hallo.
Tel.: 03379 1234-2345
Fax: 03379 1234-2346
Mobil: (0151) 987654321";
            var expectedNumbers = new List<string>() { "03379 1234-2345", "03379 1234-2346", "(0151) 987654321" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailWithNationalNumberWithRoundBrackets()
        {
            var subject = "Test";
            var body = @"Hallo.
Die Telefonnummer ist (0721) 12345678, ruf da doch mal an.";
            var expectedNumbers = new List<string>() { "(0721) 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailFooterprirefenIt()
        {
            var subject = "Test";
            // Two numbers sit on one line, split by bullet characters and containing spaces on
            // both sides of a dash. Each expected string ends before the bullet, and the mail
            // address on the same line yields nothing.
            var body = @"Mit freundlichen Grüßen

Hans Test
IT-Systemelektroniker

Tel.: +49 (6881) 9 55 29 - 00 • Fax: +49 (6881) 9 55 29 - 5 51 • Mail: hans.test@prirefen-it.example • Alle Ansprechpartner auf einen Blick";
            var expectedNumbers = new List<string>() { "+49 (6881) 9 55 29 - 00", "+49 (6881) 9 55 29 - 5 51" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailFooterVelreviaAuto()
        {
            var subject = "Test";
            var body = @"Mit freundlichen Grüßen

Fon 06872 - 5550 11
Fax 06872 - 5550 21
Email: M.Beispiel@velrevia-auto.example";
            var expectedNumbers = new List<string>() { "06872 - 5550 11", "06872 - 5550 21" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailFooterWolfgangCyteren()
        {
            var subject = "Test";
            // Besides the phone number, this block holds a postal code, a register number and a
            // tax id made of digits. Only one number is expected, so any extra digit run that the
            // parser reports would break the count check in the helper.
            var body = @"Viele Grüße,
Peter Beispiel

Senior Software Engineer

CYTEREN GmbH
Musterstr. 1
12345 Musterstadt

fon: +49 721 555042-51
p.beispiel@cyteren.example
www.cyteren.example

Handelsregister: Amtsgericht Musterstadt HRB 123456
UStID-Nr: DE-123456789
Geschäftsführung: Max Muster, Erika Muster";
            // The expected string keeps the dash before the extension digits.
            var expectedNumbers = new List<string>() { "+49 721 555042-51" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailFooterWolfgangPrivat()
        {
            var subject = "Test";
            var body = @"
Gruß Peter

-- 
Maria & Peter Beispiel
Musterweg 5
D-12345 Musterstadt

Tel.:  +49 (721) 12345678
Mobil: +49 176 12345678
EMail: peter@beispiel.example";
            var expectedNumbers = new List<string>() { "+49 (721) 12345678", "+49 176 12345678" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestVoicemailBody()
        {
            var subject = "Test";
            // The same number appears twice in the body, but only one entry is expected. The count
            // must come out as 1, so the repeat has to collapse into a single result. The date,
            // time and duration digits must not be reported either.
            var body = @"Sie haben eine Sprachnachricht von 004972155590624 in Mein AB erhalten
Sehr geehrte(r) Peter Beispiel,

Sie haben am 08.02.17 um 08:22 Uhr eine Sprachmitteilung von 004972155590624
auf Ihre Voicemail-Box Mein AB der CYTEREN-Telefonanlage erhalten.
Die Dauer der Aufnahme beträgt 00:00:06

Sie finden die Aufzeichnung im Anhang dieser E-Mail.

Ihre CYTEREN";
            var expectedNumbers = new List<string>() { "004972155590624" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestVoicemailSubject()
        {
            // The number appears only in the subject, and the body holds no digits, so this passes
            // only if the subject is searched as well as the body.
            var subject = "Sie haben eine Sprachnachricht von 004972155590624 in Mein AB erhalten";
            var body = @"Test";
            var expectedNumbers = new List<string>() { "004972155590624" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));

        }

        [Test]
        public void TestGespraechsnotizBody()
        {
            var subject = "Test";
            // The weekday, day, year and time after the number are digits that must not yield
            // results.
            var body = @"Anruf von ---, Telefonnummer 004972155590624 am Mittwoch, 8. Februar 2017 08:22 ";
            var expectedNumbers = new List<string>() { "004972155590624" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestGespraechsnotizSubject()
        {
            var subject = "Anruf von ---, Telefonnummer 004972155590624 am Mittwoch, 8. Februar 2017 08:22";
            var body = @"Test";
            var expectedNumbers = new List<string>() { "004972155590624" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailParser_SFIW_1190_Switch()
        {
            var subject = "Switch";
            var body = @"Mit freundlichen Grüßen
i. A. Dipl.-Ing. Thomas Beispiel
Tel.: +49 (30) 555 900 – 23";
            var expectedNumbers = new List<string>() { "+49 (30) 555 900 – 23" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailParser_TooManyHyphens()
        {
            var subject = "Test";
            var body = @"Mit freundlichen Grüßen
+49 (30) 123456———23";
            var expectedNumbers = new List<string>() { "+49 (30) 123456———23" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailParser_HyphenationDot()
        {
            var subject = "Test";
            var body = @"Mit freundlichen Grüßen
+49 (30) 123456‧23";
            var expectedNumbers = new List<string>() { "+49 (30) 123456‧23" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailParser_SC_2537()
        {
            var subject = "Test";
            var body = @"Mit freundlichen Grüßen
Telefon: 0911/5556-336";
            var expectedNumbers = new List<string>() { "0911/5556-336" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailParser_SC_3370()
        {
            var subject = "Test";
            // Every line has the same area code followed by a slash and 3 to 8 digits. All six
            // must be found as separate numbers, and six is still below the limit of 10 passed to
            // the parser.
            var body = @"Mit freundlichen Grüßen
06151/333
06151/4444
06151/55555
06151/666666
06151/7777777
06151/88888888
";
            var expectedNumbers = new List<string>() { "06151/333", "06151/4444", "06151/55555", "06151/666666", "06151/7777777", "06151/88888888" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        [Test]
        public void TestEMailParser_SFIW_1552()
        {
            var subject = "Test";
            // Seven notations: spaced area code with slash and dash, bracketed area code, grouped
            // digits, a lone bracketed zero, "00" prefix, "+" prefix, and "+" with a bracketed
            // zero. Seven expected numbers stay under the limit of 10.
            var body = @"Mit freundlichen Grüßen
Technik: 0 68 81 / 9 55 29 - 30
(0721) 123456
(0721) 12 34 56
(0) 721 123456
0049 721 123456
+49 721 123456
+49 (0) 721 123456
";
            var expectedNumbers = new List<string>() { "0 68 81 / 9 55 29 - 30", "(0721) 123456", "(0721) 12 34 56", "(0) 721 123456", "0049 721 123456", "+49 721 123456", "+49 (0) 721 123456" };
            Assert.IsTrue(this.ParseAndVerifyResult(subject, body, expectedNumbers, 10));
        }

        /// <summary>
        /// Parses an email and checks whether the expected result fits
        /// </summary>
        /// <param name="subject">Subject of the Email</param>
        /// <param name="body">Body of the Email</param>
        /// <param name="expectedNumbers">list of expected numbers as they appear in the text</param>
        /// <param name="maxResult">Maximum number of results requested from the parser</param>
        public bool ParseAndVerifyResult(string subject, string body, List<string> expectedNumbers, int maxResult)
        {
            // Passed by ref and read after the call as the number of plain numbers found. It
            // starts at 0, so a call that finds nothing leaves it at 0, and the checks below then
            // compare it against empty collections.
            int plainNumberFound = 0;
            List<string> results = new List<string>();
            // A set, so it holds distinct strings only; its count can equal plainNumberFound only
            // if every found string is different.
            HashSet<string> resultPlain = new HashSet<string>();
            HashSet<string> expected = new HashSet<string>();

            // Copying into a set drops duplicates. The list count is still checked further down,
            // so a test that listed the same string twice would always fail.
            foreach (var num in expectedNumbers)
            {
                expected.Add(num);
            }            

            // Both collections go in empty and are only read afterwards. maxResult is handed to
            // the parser as well as checked below.
            EmailParser.GetPhoneNumbers(subject, body, maxResult, ref plainNumberFound, resultPlain, results);

            // A result count above the requested limit fails, even if every string is correct.
            if (plainNumberFound > maxResult)
            {
                return false;
            }

            // The ordered result list must have exactly one entry per counted number, so repeats
            // in it make the check fail.
            if (results.Count != plainNumberFound)
            {
                return false;
            }
            
            if (resultPlain.Count != plainNumberFound)
            {
                return false;
            }

            // Compares against the list, not the set. With 3 expected strings and 3 found numbers
            // this passes, and a 4th stray match fails here before the sets are compared.
            if (expectedNumbers.Count != plainNumberFound)
            {
                return false;
            }

            // SetEquals ignores order, so the parser may report numbers in any order. Each string
            // must still match character for character, including spaces, brackets and dashes.
            if (!resultPlain.SetEquals(expected))
            {
                return false;
            }

            // "Numbers" from results are all contained in the expected ones.
            foreach (string num in results)
            {
                // At this point resultPlain equals the expected set, so this checks that each
                // entry of the ordered list is one of the expected strings in exactly the same
                // form.
                if (!resultPlain.Contains(num))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
