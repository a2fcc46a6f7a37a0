using System;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// Gets a integer value and returns a visibility.
    /// 
    /// Zero or less, the "return visibility" is collapsed.
    /// Else the "return visibility" is set to visible.
    /// </summary>
    public class IntToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Gets a integer value and returns a visibility.
        /// 
        /// Zero or less, the "return visibility" is collapsed.
        /// Else the "return visibility" is set to visible.
        /// </summary>
        /// <param name="value">an int value</param>
        /// <param name="targetType">irrelevant</param>
        /// <param name="parameter">irrelevant</param>
        /// <param name="culture">irrelevant</param>
        /// <returns>visibility</returns>
        public object Convert(object value, System.Type targetType,
              object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The value must be a boxed int. Other types such as long, double or strings, and
                // null, fall into the catch and collapse.
                var visibility = ((int)value <= 0) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                return visibility;
            }
            catch (Exception)
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Irrelevant, becaues ConvertBack as no use and will never use.
        /// </summary>
        /// <param name="value">irrelevant</param>
        /// <param name="targetType">irrelevant</param>
        /// <param name="parameter">irrelevant</param>
        /// <param name="culture">irrelevant</param>
        /// <returns>value unchanged</returns>
        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the input unchanged.
            return value;
        }
    }
}
