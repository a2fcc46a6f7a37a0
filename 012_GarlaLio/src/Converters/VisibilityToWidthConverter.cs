/*
 * Gives a width of 0 for a Collapsed or null visibility. Otherwise it gives the integer in the
 * string parameter, or 0 if that parameter is not an integer string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    [ValueConversion(typeof(System.Windows.Visibility), typeof(Int32))]
    public class VisibilityToWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value counts as Collapsed. A boxed value of any type other than Visibility
            // throws in this cast.
            var visibility = (System.Windows.Visibility?)(value) ?? System.Windows.Visibility.Collapsed;

            if (visibility == System.Windows.Visibility.Collapsed)
                return 0;

            int param;
            // Hidden reaches this point as well as Visible, so a hidden element still gets the
            // parameter width. For example, "40" gives 40.
            bool result = int.TryParse(parameter as string, out param);
            return result ? param : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
