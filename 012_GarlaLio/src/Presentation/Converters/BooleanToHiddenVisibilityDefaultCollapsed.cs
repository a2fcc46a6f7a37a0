using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Konvertiert einen booleschen Wert in einen Visibility-Wert.
    /// </summary>
    public class BooleanToHiddenVisibilityDefaultCollapsed : IValueConverter
    {
        /// <summary>
        /// Konvertiert einen booleschen Wert in einen Visibility-Wert.
        /// </summary>
        /// <param name="value">Der boolesche Wert.</param>
        /// <param name="targetType">Der Zieltyp (nicht verwendet).</param>
        /// <param name="parameter">Hinzufügte erlaubt inverse Logik, wenn parameter gleich "inverse".</param>
        /// <param name="culture">Die Kultur (nicht verwendet).</param>
        /// <returns>Visibility.Visible, wenn der Boolean true ist.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or unparsable input ends up Collapsed, since the exception is swallowed.
            Visibility result = Visibility.Collapsed;

            try
            {
                bool val = System.Convert.ToBoolean(value.ToString());

                // Case-sensitive match on "inverse"; other parameters fall through to normal mode.
                if (parameter != null && parameter.ToString().Equals("inverse"))
                {
                    result = (val == true) ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    // Unlike BooleanToHiddenVisibility, false collapses here, freeing the layout
                    // space.
                    result = (val == true) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Gibt den Wert unverändert zurück.
        /// </summary>
        /// <param name="value">Der Visibility-Wert.</param>
        /// <param name="targetType">Der Zieltyp (nicht verwendet).</param>
        /// <param name="parameter">Der Parameter (nicht verwendet).</param>
        /// <param name="culture">Die Kultur (nicht verwendet).</param>
        /// <returns>Den unveränderten Wert.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
