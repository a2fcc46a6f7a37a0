/*
 * Shows an enum value as its member name text, returning an empty string for null or any non-enum
 * input; converting back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class EnumToStringConverter : IValueConverter
    {
        public EnumToStringConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value as Enum == null)
            {
                return string.Empty;
            }

            // Enum.ToString gives the member name, or the number when no member matches.
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
