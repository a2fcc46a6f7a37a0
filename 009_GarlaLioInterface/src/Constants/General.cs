using System.Globalization;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Values the whole program shares.
    /// </summary>
    public static class General
    {
        /// <summary>
        /// German (Germany): the culture of all dates and numbers shown and printed.
        /// </summary>
        public static readonly CultureInfo DeCultureInfo = new CultureInfo("de-DE");
    }
}
