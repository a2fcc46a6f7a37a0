using System;

namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl
{
    /// <summary>
    /// Container measurement unit
    /// </summary>
    public static class Unit
    { 
        /// <summary>
        /// pixel
        /// </summary>
        public static double Px = 1;

        /// <summary>
        /// Millimeter
        /// </summary>
        public static double Mm = 3.77952755905512;

        /// <summary>
        /// Convert millimetr to pixels
        /// </summary>
        /// <param name="valueInMm"></param>
        /// <returns></returns>
        public static double ConvertToPixels(double valueInMm)
        {
            // Example: 10 mm gives about 37.8 px.
            return valueInMm * Mm;
        }

        /// <summary>
        /// Convert pixels to millimeters
        /// </summary>
        /// <param name="valueInPx"></param>
        /// <returns></returns>
        public static double ConvertToMm(double valueInPx)
        {
            return valueInPx / Mm;
        }
    }
}
