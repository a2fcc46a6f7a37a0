/*
 * Exposes an enum value as its integer, returning an empty string for null or any non-enum input;
 * converting back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class EnumToNumberConverter : IValueConverter
    {
        public EnumToNumberConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value as Enum == null)
            {
                return string.Empty;
            }

            // Unboxes the boxed enum directly to int.
            return (int)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
