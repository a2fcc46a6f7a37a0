/*
 * Turns a scroll offset into a bool that is true when the offset is above zero or the value is
 * null; only one-way conversion is supported.
 */
using System;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public class ScrollbarOnFarLeftConverter : IValueConverter
    {
        #region implemented interfaces

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ( value == null )
            {
                return true;
            }

            // The value must be a boxed double, otherwise the cast throws.
            return ((double) value) > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
