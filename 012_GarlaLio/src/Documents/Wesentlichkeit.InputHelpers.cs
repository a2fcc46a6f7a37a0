using System.Globalization;
using MinoTia;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Reads numbers the way the pages show them: German culture (thousands '.', decimals ',').
    /// </summary>
    internal static class DoubleHelper
    {
        internal static bool TryParseGermanDouble(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Number, General.DeCultureInfo, out value);
        }
    }

    internal static class SynRadioCheckBoxMergedText
    {
        /// <summary>
        /// No control of this build merges a text box into a radio box, so there is no merged text to update.
        /// </summary>
        internal static void UpdateMergedTextBoxText(this SynRadioCheckBox radioCheckBox, bool isChecked)
        {
        }
    }
}
