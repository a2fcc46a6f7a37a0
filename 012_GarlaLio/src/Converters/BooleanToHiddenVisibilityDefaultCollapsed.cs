/*
 * Maps a bound value, parsed as a boolean through its string form, to Visible or Collapsed, so a
 * false value gives up its layout space. The parameter "Negate" swaps the two results, and
 * ConvertBack returns the value unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    public class BooleanToHiddenVisibilityDefaultCollapsed : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType,
              object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed stays when parsing throws, because the catch swallows the error. Null and
            // non-boolean strings such as "yes" both end up here.
            var visibility = System.Windows.Visibility.Collapsed;
            try
            {
                var isVisible = System.Convert.ToBoolean(System.Convert.ToString(value));
                if (parameter != null && System.Convert.ToString(parameter).Equals("Negate"))
                {
                    visibility = (isVisible) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                }
                else
                {
                    visibility = (isVisible) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }

            }
            catch (Exception)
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
