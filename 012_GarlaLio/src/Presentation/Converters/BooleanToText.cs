using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Konvertiert einen booleschen Wert in einen Text ("Ja", "Nein" oder "offen").
    /// </summary>
    public class BooleanToText : IValueConverter
    {
        public const string DefaultText = "offen";
        public const string TrueText = "Ja";
        public const string FalseText = "Nein";

        public BooleanToText() { }

        /// <summary>
        /// Konvertiert einen booleschen Wert in einen Text.
        /// </summary>
        /// <param name="value">Der boolesche Wert.</param>
        /// <param name="targetType">Der Zieltyp (nicht verwendet).</param>
        /// <param name="parameter">Der Parameter (nicht verwendet).</param>
        /// <param name="culture">Die Kultur (nicht verwendet).</param>
        /// <returns>"Ja" bei true, "Nein" bei false, "offen" bei fehlendem oder unbestimmtem Wert.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool resultValue = false;
            string result = "";
            // A value whose text equals DefaultBoolean.MidState, ignoring case, or null maps to
            // "offen".
            if (value == null || string.Compare(value.ToString(), DefaultBoolean.MidState.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
            {
                result = DefaultText;
            }
            else if (bool.TryParse(value.ToString(), out resultValue))
            {
                result = resultValue ? TrueText : FalseText;
            }

            return result;
        }

        /// <summary>
        /// Konvertiert einen Text zurück in einen booleschen Wert.
        /// </summary>
        /// <param name="value">Der Text.</param>
        /// <param name="targetType">Der Zieltyp (nicht verwendet).</param>
        /// <param name="parameter">Der Parameter (nicht verwendet).</param>
        /// <param name="culture">Die Kultur (nicht verwendet).</param>
        /// <returns>Null bei "offen", sonst den zugehörigen Wert; unbekannte Texte unverändert.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Back-conversion returns DefaultBoolean members rather than bool; value must not be
            // null or ToString throws.
            return value.ToString() switch
            {
                DefaultText => null,
                TrueText => DefaultBoolean.True,
                FalseText => DefaultBoolean.False,
                _ => value
            };
        }
    }
}
