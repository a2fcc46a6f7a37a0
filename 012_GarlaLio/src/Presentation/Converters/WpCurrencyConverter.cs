/*
 * Shows a number as currency with two decimals in the current culture and parses currency text
 * back into a double using the binding culture.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class WpCurrencyConverter : IValueConverter
    {
        #region implemented interfaces

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double doubleValue = System.Convert.ToDouble(value);
            return String.Format("{0:C2}", doubleValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            double doubleValue = 0;
#pragma warning disable CS0618 // Typ oder Element ist veraltet
            // Currency style allows the symbol as well as decimal and group separators, so formatted
            // text such as "1.234,56 €" is parsed.
            if ( Double.TryParse(str, System.Globalization.NumberStyles.Currency, culture, out doubleValue) )
            {
                return doubleValue;
            }
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            else
            {
                // Text that does not parse is handed back unchanged rather than replaced by a
                // number.
                return value;
            }
        }

        #endregion
    }
}
