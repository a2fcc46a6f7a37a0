using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Konvertiert einen booleschen Wert in einen Visibility-Wert.
    /// </summary>
    public class BooleanToHiddenVisibility : IValueConverter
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
            var result = Visibility.Collapsed;

            try
            {
                // Goes through ToString, so the strings "True"/"False" work too; null or
                // non-boolean text throws and leaves the Collapsed default.
                bool val = System.Convert.ToBoolean(value.ToString());

                // The comparison is ordinal and case-sensitive, so only the exact "inverse"
                // switches the logic.
                if (parameter != null && parameter.ToString().Equals("inverse"))
                {
                    // Inverse mode collapses on true, whereas normal mode only hides on false, so
                    // the space stays reserved there.
                    result = (val == true) ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    result = (val == true) ? Visibility.Visible : Visibility.Hidden;
                }
            }
            catch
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
            // Returns the Visibility unchanged, not a bool, so a two-way binding receives a
            // Visibility value.
            return value;
        }
    }
}
