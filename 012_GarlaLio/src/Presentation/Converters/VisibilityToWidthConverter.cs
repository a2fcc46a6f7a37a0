/*
 * Converts a visibility into a width: Hidden gives 0, and every other value gives the integer from
 * the binding parameter, or 0 when that parameter does not parse.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    [ValueConversion(typeof(Visibility), typeof(int))]
    public class VisibilityToWidthConverter : IValueConverter
            {
                public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
                {
                    // A null or non-Visibility value becomes Visible through GetValueOrDefault,
                    // since Visible is the enum's zero value; Collapsed also takes the parameter
                    // width.
                    var visibility = value as Visibility?;
                    if (visibility.GetValueOrDefault() == Visibility.Hidden)
                    {
                        return 0;
                    }

                    int widthIndex;
                    // The cast throws for a non-string parameter; parameter "120" gives 120.
                    bool couldParse = Int32.TryParse((string)parameter, out widthIndex);
                    return couldParse ? widthIndex : 0;
                }
                public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
                {
                    throw new NotSupportedException();
                }
            }
}
