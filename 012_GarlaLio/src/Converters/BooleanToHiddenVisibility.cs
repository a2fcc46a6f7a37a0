/*
 * Maps a bound value to Visible or Hidden for WPF bindings by parsing its string form as a
 * boolean. The parameter "Negate" swaps the two results, and ConvertBack hands the value back
 * unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    public class BooleanToHiddenVisibility : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType,
              object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden is kept when parsing fails, because the empty catch leaves this initial
            // value. A null value, for example, becomes an empty string that ToBoolean rejects.
            var visibility = System.Windows.Visibility.Hidden;
            try
            {
                var isVisible = System.Convert.ToBoolean(System.Convert.ToString(value));
                // The parameter must equal "Negate" exactly, since the comparison is ordinal and
                // case-sensitive.
                if (parameter != null && System.Convert.ToString(parameter).Equals("Negate"))
                {
                    visibility = (isVisible) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                }
                else
                {
                    visibility = (isVisible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }

            }
            catch
            {

            }
            return visibility;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }


    }
}
