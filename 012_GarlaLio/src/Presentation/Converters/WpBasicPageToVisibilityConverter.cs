/*
 * Returns the edited value to the source unchanged; this part of the partial class holds only the
 * back conversion.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public partial class WpBasicPageToVisibilityConverter : IValueConverter {
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

    }
}
