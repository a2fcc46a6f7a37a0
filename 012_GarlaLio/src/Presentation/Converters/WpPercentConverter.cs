/*
 * Shows a fraction as a percentage with two decimals and turns edited percentage text back into a
 * fraction.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class WpPercentConverter : IValueConverter
    {
        #region implemented interfaces

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double doubleValue = System.Convert.ToDouble(value);
            return String.Format("{0:P2}", doubleValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            // Only leading and trailing '%' signs and spaces are removed; Float style then allows
            // a sign, a decimal point and an exponent but no group separators.
            var str2 = str.Trim(new[] { '%', ' ' });
            double doubleValue = 0;
#pragma warning disable CS0618 // Typ oder Element ist veraltet
            if ( Double.TryParse(str2, System.Globalization.NumberStyles.Float, culture, out doubleValue) )
            {
                // Dividing by 100 undoes the scaling of the P format: entering 12.5 gives 0.125,
                // which Convert shows as 12.50 with the culture's percent sign.
                return doubleValue / 100.0;
            }
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            else
            {
                return value;
            }
        }

        #endregion
    }
}
