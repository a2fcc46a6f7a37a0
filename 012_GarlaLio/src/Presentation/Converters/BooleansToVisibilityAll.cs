/*
 * Reversing is refused by throwing InvalidOperationException, so bindings using this converter
 * must stay one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    public partial class BooleansToVisibilityAll : IMultiValueConverter
    {
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
