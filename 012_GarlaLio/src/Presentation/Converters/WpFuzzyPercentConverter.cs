using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    ///     Shows a value clamped to the range 0 to 1.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods", Justification = "Don't need this format as doubles only")]
    public class WpFuzzyPercentConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        ///     This converter provides the clamped value to the destination.
        /// </summary>
        /// <param name="value">The value from the binding source.</param>
        /// <param name="targetType">The <see cref="Type" />.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>empty string | infinity text | the value | 1 | 0 | value (if it cannot be converted).</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Stays null only when the input is null, which produces an empty string.
            double? doubleValue = null;

            if ( value != null )
            {
                try
                {
                    // Non-numeric strings return the input unchanged, but types that cannot
                    // convert throw InvalidCastException, which is not caught.
                    doubleValue = System.Convert.ToDouble(value);
                }
                catch ( FormatException )
                {
                    return value;
                }
            }

            if ( !doubleValue.HasValue )
            {
                return "";
            }

            // Both infinities show the localized infinity text before clamping is applied.
            if ( Double.IsNegativeInfinity(doubleValue.Value) || Double.IsPositiveInfinity(doubleValue.Value) )
            {
                return MainResources.rsconv_Infinity;
            }

            // The null checks are redundant here, because doubleValue always has a value at this
            // point.
            if ( doubleValue < 0 && doubleValue != null )
            {
                return "0";
            }

            if ( doubleValue > 1 && doubleValue != null )
            {
                return "1";
            }

            // NaN passes both comparisons and is shown as it is; the text follows the current
            // culture.
            return $"{doubleValue}";
        }

        /// <summary>
        ///     Throws
        /// </summary>
        /// <param name="value"> The value.</param>
        /// <param name="targetType">The <see cref="Type" />.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">The culture.</param>
        /// <exception cref="NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }

        #endregion
    }
}
