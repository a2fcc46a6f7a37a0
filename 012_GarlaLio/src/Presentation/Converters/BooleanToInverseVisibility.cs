using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Konvertiert einen booleschen Wert in einen Visibility-Wert.
    /// </summary>
    public class BooleanToInverseVisibility : IValueConverter
    {
        /// <summary>
        /// Konvertiert einen booleschen Wert in einen Visibility-Wert.
        /// </summary>
        /// <param name="value">Der boolesche Wert.</param>
        /// <param name="targetType">Der Zieltyp (nicht verwendet).</param>
        /// <param name="parameter">Optionale, kommagetrennte Angaben: "Zero" (Hidden statt Collapsed), "Invert" (Logik umkehren).</param>
        /// <param name="culture">Die Kultur (nicht verwendet).</param>
        /// <returns>Visibility.Visible, wenn der Boolean false ist.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Visible is the fallback: null or a non-convertible value shows the element.
            Visibility result = Visibility.Visible;

            try
            {
                // val is true when the input is false, giving the inverse mapping by default.
                var val = System.Convert.ToBoolean(value) == false;

                var visibility = new Visibility[] { Visibility.Visible, Visibility.Collapsed };
                // Tokens are matched exactly after splitting, so "Zero, Invert" with a space does
                // not match "Invert".
                if (!string.IsNullOrEmpty(parameter?.ToString()))
                {
                    var parameters = parameter.ToString().Split(',');
                    if (parameters.Contains("Zero"))
                    {
                        // Index 1 is the value for the not-visible case; "Zero" keeps layout space
                        // by using Hidden.
                        visibility[1] = Visibility.Hidden;
                    }
                    if (parameters.Contains("Invert"))
                    {
                        // "Invert" undoes the built-in inversion, so true becomes Visible.
                        val = val == false;
                    }
                }

                result = val ? visibility[0] : visibility[1];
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
            return value;
        }
    }
}
