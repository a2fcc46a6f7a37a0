/*
 * Shows an hour count with at most one decimal and parses edited text back into a double, turning
 * null into empty text on the way out and null or blank input into 0.0 on the way back.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class WorkHoursConverter : IValueConverter
    {
        #region implemented interfaces

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ( value == null )
            {
                return string.Empty;
            }

            return String.Format("{0:0.#}", System.Convert.ToDouble(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ( value == null )
            {
                return 0.0;
            }

            var str = value.ToString().Trim();
            if ( String.IsNullOrEmpty(str) )
            {
                return 0.0;
            }

            double result;
#pragma warning disable CS0618 // Typ oder Element ist veraltet
            // AllowDecimalPoint alone rejects signs and group separators, so "-1" or "1.000,5"
            // falls through to 0.0; the binding's culture decides the decimal separator.
            if ( Double.TryParse(str, System.Globalization.NumberStyles.AllowDecimalPoint, culture, out result) )
            {
                return result;
            }
#pragma warning restore CS0618 // Typ oder Element ist veraltet

            return 0.0;
        }

        #endregion
    }
}
