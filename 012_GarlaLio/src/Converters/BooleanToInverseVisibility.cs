/*
 * Maps a boolean-like value to visibility with the sense inverted, so true gives Collapsed and
 * false gives Visible. The parameter is read as '|'-separated tags:
 * VisibilityTags.VisibilityHiddenTag turns the false result into Hidden, and
 * VisibilityTags.NegateVisibilityTag cancels the inversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    public class BooleanToInverseVisibility : IValueConverter
    {
        public object Convert(object value, System.Type targetType,
              object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible is returned when the value cannot be parsed, which is the opposite fallback
            // to the non-inverting converters.
            var visibility = Visibility.Visible;
            try
            {
                var isVisible = System.Convert.ToBoolean(System.Convert.ToString(value));
                isVisible = !isVisible;
                Visibility vFalse = Visibility.Collapsed;
                Visibility vTrue = Visibility.Visible;
                if (parameter != null)
                {
                    string param = System.Convert.ToString(parameter);
                    List<string> lString = param.Split('|').ToList();
                    if (lString.Contains(VisibilityTags.VisibilityHiddenTag))
                    {
                        vFalse = Visibility.Hidden;
                    }
                    // Negating a second time undoes the inversion above. With this tag, true gives
                    // Visible and false gives Collapsed, or Hidden if the hidden tag is also
                    // present.
                    if (lString.Contains(VisibilityTags.NegateVisibilityTag))
                    {
                        isVisible = !isVisible;
                    }
                }
                visibility = isVisible ? vTrue : vFalse;
            }
            catch
            {

            }
            return visibility;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
