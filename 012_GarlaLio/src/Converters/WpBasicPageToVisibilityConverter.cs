using System.Windows.Data;
using System;
using System.Windows;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is used when the activation of existing pages should be achieved. 
    /// </summary>
    public partial class WpBasicPageToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Returns the input unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
