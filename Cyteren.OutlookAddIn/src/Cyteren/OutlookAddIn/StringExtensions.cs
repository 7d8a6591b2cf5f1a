/*
 * Extension forms of string.IsNullOrEmpty and string.IsNullOrWhiteSpace that can be called with
 * method syntax even on a null string; the last one negates the whitespace test.
 */
namespace Cyteren.OutlookAddIn
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhitespace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNotNullOrWhitespace(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
