/*
 * Chooses the message text margin: zero for a null message; otherwise left 25, right 5 and bottom
 * 20, with top 2 when the text contains Environment.NewLine and 12 when it does not. ConvertBack
 * throws, so the converter suits one-way bindings only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Cyterix.Wpf.Controls.MessageBox
{
    public class MessageBoxTextMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return new Thickness(0);
            var message = (string)value;
            return message.Contains(Environment.NewLine)
                ? new Thickness(25, 2, 5, 20)
                : new Thickness(25, 12, 5, 20);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
