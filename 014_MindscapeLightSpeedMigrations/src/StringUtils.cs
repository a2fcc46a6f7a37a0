/*
 * Formatting helpers that set the culture explicitly, plus a suffix test.
 */
using System;
using System.Globalization;

namespace Mindscape.LightSpeed.Migrations
{
    internal static class StringUtils
    {
        public static string FormatInvariant(string formatString, params object[] objects)
        {
            return String.Format(CultureInfo.InvariantCulture, formatString, objects);
        }

        public static string FormatCurrentCulture(string formatString, params object[] objects)
        {
            return String.Format(CultureInfo.CurrentCulture, formatString, objects);
        }

        /// <summary>
        /// Upper-cases only word, so endsWith must already be upper case: EndsWith("ES", "boxes")
        /// is true, but EndsWith("es", "boxes") is false. A null word throws
        /// NullReferenceException.
        /// </summary>
        public static bool EndsWith(string endsWith, string word)
        {
            return word.ToUpperInvariant().EndsWith(endsWith, StringComparison.Ordinal);
        }
    }
}
