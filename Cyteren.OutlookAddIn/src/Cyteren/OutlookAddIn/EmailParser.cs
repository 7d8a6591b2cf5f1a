/*
 * Finds phone numbers in an e-mail subject and body using regular expressions. GetPhoneNumbers
 * passes the subject and then each body line to GetPhoneNumbersInternal. That method repeatedly
 * takes the earliest candidate from three patterns, keeps it if it passes the prefilters and is
 * new, and continues scanning after it. The caller owns the deduplication set, the result list and
 * the running count, so several calls can add to one result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyteren.OutlookAddIn
{
    public static class EmailParser
    {
        private static readonly Regex m_filter1 = new Regex(@"^((\+|00)[\d\(\)\p{Pd}‧\.\/\s]+|([\d][\s\p{Pd}‧\.]*){6,})");
        // numbers only are removed from e-mail text, but allowed after + or 00 prefix
        private static readonly Regex m_filter2 = new Regex(@"((\s|[^\d])[\d\(\)\p{Pd}‧\.\/\s]+|([\d][\s\p{Pd}‧\.\/]*){6,})");

        // first filter removes any text lines without at least 6 digits
        private static readonly Regex m_min6Num = new Regex(@"([\d](\s|[\p{Pd}‧\.\/])*){6,}");

        /// <summary>
        /// Matches +49 or 0049, an optional "(0)", an area code in parentheses or of two or more
        /// digits, then more digits and separators. The match must end at the string end or at a
        /// digit followed by a non-word character. For example, "Tel: +49 (0)30 1234567 ab" yields
        /// "+49 (0)30 1234567", because the end rule drops the trailing space.
        /// </summary>
        private static readonly Regex m_germanInternationalNumber = new Regex(@"((\+|00)\s*49)[\s\p{Pd}‧\.]*(\(0\)\s?)?(\(\d+\)|\d{2,})[\d\p{Pd}‧\.\/\s]+($|\d(?=[^\w]))");

        private static readonly Regex m_genericInternationalNumber = new Regex(@"((\+|00)\s*\d{1,2})[\s\p{Pd}‧\.]*(\(\d+\)|\d{2,})[\d\p{Pd}‧\.\/\s]+($|\d(?=[^\w]))");

        private static readonly Regex m_localGermanNumber = new Regex(@"(((\()?0(\s?\d){2,}(\))?)|(\(0\)))\s*[\d\p{Pd}‧\/\s]{5,}($|\d(?=[^\w]))");

        private static readonly Regex m_endsWithSeparator = new Regex(@"([\s\(:\.])$");

        /// <summary>
        /// The order here decides ties. OrderBy is stable, so when two patterns match at the same
        /// index the earlier one wins; a "+49" number, for instance, is taken as the German match
        /// rather than the generic one.
        /// </summary>
        private static readonly Regex[] m_phoneNumberRegexes = new[]
        {
            m_germanInternationalNumber,
            m_genericInternationalNumber,
            m_localGermanNumber
        };

        public static void GetPhoneNumbers(string subject, string text, int maxCount, ref int foundCount,
        HashSet<string> uniqueNumbers, List<string> resultList)
        {
            subject = subject ?? "";
            text = text ?? "";

            // parse subject line
            GetPhoneNumbersInternal(subject, maxCount, ref foundCount, uniqueNumbers, resultList);

            // Splitting on CR and LF separately leaves an empty entry between the two characters
            // of "\r\n", which RemoveEmptyEntries drops.
            var lines = text.Split(new[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                GetPhoneNumbersInternal(line, maxCount, ref foundCount, uniqueNumbers, resultList);
                if (foundCount >= maxCount) break;
            }
        }

        private static void GetPhoneNumbersInternal(string line, int maxCount, ref int foundCount, 
            HashSet<string> uniqueNumbers, List<string> resultList)
        {
            while (true)
            {
                if (line.IsNullOrEmpty() || line.Length <= 7)
                {
                    break;
                }
                if (!m_min6Num.IsMatch(line))
                {
                    break;
                }
                if (!m_filter1.IsMatch(line) && !m_filter2.IsMatch(line))
                {
                    break;
                }
                // Takes the first match of each pattern, drops any not preceded by a separator,
                // and keeps the one starting earliest in the line.
                var match = m_phoneNumberRegexes.Select(regex => regex.Match(line)).Where(m => m.Success).
                        Where(m => IsPrecededBySeparator(line.Substring(0, m.Index))).OrderBy(m => m.Index).FirstOrDefault();
                if (match == null)
                {
                    break;
                }
                var number = match.Value.Trim();
                // filter out false-positive (if any)
                if (m_filter1.IsMatch(number) || m_filter2.IsMatch(number))
                {
                    // Deduplication compares exact strings, so the same number written with
                    // different spacing counts twice.
                    if (m_min6Num.IsMatch(number) && !uniqueNumbers.Contains(number))
                    {
                        uniqueNumbers.Add(number);
                        resultList.Add(number);
                        foundCount++;
                        if (foundCount >= maxCount) break;
                    }
                }
                // Scanning resumes after the match even when the match was rejected. Every pattern
                // consumes at least one character, so the line shrinks on each pass and the loop
                // ends.
                line = line.Substring(match.Index + match.Length);
            }
        }

        /// <summary>
        /// A match counts only at the start of the text or after whitespace, "(", ":" or ".". One
        /// preceded by a letter, as in "ID0301234567", is skipped.
        /// </summary>
        private static bool IsPrecededBySeparator(string textBeforeMatch)
        {
            if (textBeforeMatch.IsNullOrEmpty())
            {
                return true;
            }
            return m_endsWithSeparator.IsMatch(textBeforeMatch);
        }
    }
}
