using System;

namespace GarlaLio.Controls
{
    /// <summary>
    /// Conversions shared by the program's input controls.
    /// </summary>
    internal static class WpCommon
    {
        /// <summary>
        /// The typed text as a date in the current culture, or null when it is none.
        /// </summary>
        public static DateTime? TryConvertToDateTime(string text)
        {
            DateTime date;
            if (DateTime.TryParse(text, out date))
                return date;
            return null;
        }
    }
}
