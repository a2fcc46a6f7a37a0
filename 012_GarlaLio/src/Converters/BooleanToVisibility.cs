/*
 * Maps a boolean-like value, parsed through its string form, to Visible or Collapsed. The
 * parameter is split on '|' into tags: VisibilityTags.VisibilityHiddenTag makes the false result
 * Hidden, and VisibilityTags.NegateVisibilityTag flips the value first. Both tags may be combined.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class is able to convert a input parameter of type bool
    /// to an output parameter of type Visibility.
    /// </summary>
    public class BooleanToVisibility : IValueConverter
    {

        public object Convert(object value, System.Type targetType,
              object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed is returned when parsing throws, for example for null or a non-boolean
            // string, because the empty catch keeps this initial value.
            var visibility = Visibility.Collapsed;
            try
            {
                var isVisible = System.Convert.ToBoolean(System.Convert.ToString(value));
                Visibility vFalse = Visibility.Collapsed;
                Visibility vTrue = Visibility.Visible;
                if (parameter != null)
                {
                    string param = System.Convert.ToString(parameter);
                    // Tags are matched as whole items. For example, with both tags joined by '|'
                    // and a value of true, negation makes the value false, and the hidden tag then
                    // selects Hidden.
                    List<string> lString = param.Split('|').ToList();
                    if (lString.Contains(VisibilityTags.VisibilityHiddenTag))
                    {
                        vFalse = Visibility.Hidden;
                    }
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
