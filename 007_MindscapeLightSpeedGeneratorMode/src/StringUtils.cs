/*
 * Wraps string.Format with a fixed culture: invariant output does not vary with machine settings,
 * while current culture follows them, as Invariant's messages do.
 */
using System.Globalization;

namespace Mindscape.LightSpeed.Generator.Model
{
    internal static class StringUtils
    {
        public static string FormatInvariant(string formatString, params object[] objects)
        {
            return string.Format(CultureInfo.InvariantCulture, formatString, objects);
        }

        public static string FormatCurrentCulture(string formatString, params object[] objects)
        {
            return string.Format(CultureInfo.CurrentCulture, formatString, objects);
        }
    }
}
