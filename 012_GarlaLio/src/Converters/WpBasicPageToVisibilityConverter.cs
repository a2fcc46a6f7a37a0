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
        /// Visible while a page is given, collapsed when there is none.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the input unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
