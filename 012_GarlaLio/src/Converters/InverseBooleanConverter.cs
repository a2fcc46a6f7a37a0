using System;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Only bool targets are accepted. A null or non-bool value throws an invalid cast or a
            // null reference.
            if (targetType != typeof(bool))
            {
                throw new ArgumentException("Must be a (bool)");
            }

            return (bool)value == false ? true : false;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">not to use</param>
        /// <param name="targetType">not to use</param>
        /// <param name="parameter">not to use</param>
        /// <param name="culture">not to use</param>
        /// <returns>not to use</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
