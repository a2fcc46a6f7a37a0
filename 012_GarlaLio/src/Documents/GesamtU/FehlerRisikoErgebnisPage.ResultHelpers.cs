using System.Globalization;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.GesamtU
{
    public partial class FehlerRisikoErgebnisPage : WpGesamtUBasicPage
    {
        /// <summary>
        /// Whether the assessment of a high risk is needed; it enables the result grid. No live code
        /// shows the rule, so it is a plain flag nothing sets (false).
        /// </summary>
        private bool needRisikohochEinschaetzung;

        private bool NeedRischikohohEinschaetzung()
        {
            return needRisikohochEinschaetzung;
        }

        /// <summary>
        /// The rating text of an error risk value. The rating table (which values are ERVO or LOD) is
        /// not part of this build, so the rating is the value itself.
        /// </summary>
        private string DecodeZahlRischAnteil(double fehlerrisiko)
        {
            return fehlerrisiko.ToString("N2");
        }

        /// <summary>
        /// The usual state of the signature when the risk is accepted: no open task from this check.
        /// </summary>
        private void SetGebrauchsVermerk(WpDocumentSignature signature)
        {
            signature.ClearOpenTasks();
        }

        /// <summary>
        /// Hands the annual report to the context, so its changed error risk is saved with it.
        /// </summary>
        private void SaveKontrollDatum(WpSoftDatabase db, Jahresabschluss jahresabschluss)
        {
            db.Attach(jahresabschluss);
        }

        /// <summary>
        /// The risk blocks still to be checked (first or second block). The block list is not part of
        /// this build, so none are listed.
        /// </summary>
        private string GetBloeckeZumPrufenS(bool second = false)
        {
            return string.Empty;
        }

        /// <summary>
        /// Enables or disables the result text blocks.
        /// </summary>
        private void SetErgebnisTextBlocksEnabled(bool isEnabled, params TextBlock[] textBlocks)
        {
            foreach (var textBlock in textBlocks)
            {
                textBlock.IsEnabled = isEnabled;
            }
        }
    }

    internal static class GesamtUTextExtensions
    {
        /// <summary>
        /// Shows the text, or nothing when there is none.
        /// </summary>
        internal static void SetStrOrEmptyS(this TextBlock textBlock, string text)
        {
            textBlock.Text = text ?? string.Empty;
        }

        /// <summary>
        /// The number a text box shows (0 when it shows none).
        /// </summary>
        internal static double GetTextBoxDoubleValue(this string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value) ? value : 0;
        }
    }
}
