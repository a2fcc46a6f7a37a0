/*
 * Merges several bound values into one Visibility: if any element is a true bool the target is
 * shown, otherwise it is Hidden, or Collapsed when the parameter reads "collapsed" in any letter
 * case.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Konvertiert mehrere Boolean-Werte in eine gemeinsame Visibility.
    /// </summary>
    public class BooleansToVisibilityAny : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a Visibility target is accepted; any other target type throws before the values
            // are looked at.
            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("Der Zieltyp muss Visibility sein.");
            }

            try
            {
                // Starts false, so an empty array or one with no true bool yields the hidden
                // state.
                bool visible = false;
                // OfType<bool> skips any non-bool element, including
                // DependencyProperty.UnsetValue during binding setup.
                foreach (var v in values.OfType<bool>().Where(b => b))
                {
                    visible = true;
                }

                string parameterCastString = parameter?.ToString();

                // For example, "Collapsed" matches ignoring case and gives Collapsed, while a null
                // parameter gives Hidden.
                bool collapsed = string.Equals(parameterCastString, "collapsed", StringComparison.OrdinalIgnoreCase);
                var visibleVisibility = collapsed ? Visibility.Visible : Visibility.Visible;
                var hiddenVisibility = collapsed ? Visibility.Collapsed : Visibility.Hidden;

                return visible ? visibleVisibility : hiddenVisibility;
            }
            catch (Exception ex)
            {
                // Any failure here, such as a null values array, is rethrown wrapped, with the
                // original as inner exception.
                throw new InvalidOperationException("Es ist ein Fehler beim Konvertieren aufgetreten.", ex);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
