using System;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is part of a solution to have a horizontally scrollable area, where the vertical
    /// scrollbar is nicely placed on the far left of the bigger subregion.
    /// This converter checks, whether the horizontal scolling offset is greater zero.
    /// 0 is the initial offset for a scrollable area.
    /// </summary>
    public class ScrollbarOnFarLeftConverter : IValueConverter
    {
        /// <summary>
        /// Converts the double value of the horizontal offset to a boolean value indicating,
        /// whether the offset is greater than zero.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null offset, such as before layout, counts as not scrolled.
            if (value == null) return false;
            // The boxed value must be a double. Any other type throws an invalid cast here.
            return (double)value > 0.0;
        }

        /// <summary>
        /// Not supported. Throws the NotSupportedException
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
