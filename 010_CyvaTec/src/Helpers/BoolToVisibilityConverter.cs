/*
 * Maps a bound bool to Visibility: true shows the element, false collapses it, and a boxed value
 * of another type is caught as InvalidCastException and also collapses it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CyvaTec.Helpers
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                bool active = (bool)value;
                return active ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (System.InvalidCastException)
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Throws on any call, so this converter only suits one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
