using System;
using System.Windows;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    // Moved verbatim from ConcreteDocumentTbWesentlichkeitenZB.xaml.cs: nothing calls these members
    // (the XAML puts the handler's name into the refresh buttons' Tag, not into RefreshClicked), and
    // they need WpControlHelper.GetValueFromCalcValues, DocumentContext, CalculatedValuesNames and
    // GetWesentlichkeit1, which exist nowhere.
    public partial class TeilbereichsWesentlichkeitenPage
    {
        /// <summary>
        /// Pulls the carried-over totals and writes them, rounded to whole numbers, into the
        /// outdated boxes when that mode is active, or into the current boxes otherwise. The
        /// secondary materiality box is always set to empty.
        /// </summary>
        private void RefreshTransferredValues()
        {
            var gesamt = string.Empty;
            var teilbereich = string.Empty;
            var element = string.Empty;
            var sonstige = string.Empty;
            var brutto = Helpers.WpControlHelper.GetValueFromCalcValues(this.DocumentContext.CalculatedValues, CalculatedValuesNames.TeilbereichsrichtlinieBruttoB);
            if (brutto != null)
            {
                gesamt = string.Format(DECIMALSTRINGFORMAT, Math.Round(brutto.Value));
            }
            var materiality = Helpers.WpControlHelper.GetValueFromCalcValues(this.DocumentContext.CalculatedValues, CalculatedValuesNames.TeilbereichsrichtlinieMaterialityB);
            if (materiality != null)
            {
                teilbereich = string.Format(DECIMALSTRINGFORMAT, Math.Round(materiality.Value));
            }
            double? wesentlichkeit = this.GetWesentlichkeit1();
            if (wesentlichkeit.HasValue)
            {
                wesentlichkeit = this.GetWesentlichkeit1();
                element = string.Format(DECIMALSTRINGFORMAT, Math.Round(wesentlichkeit.GetValueOrDefault()));
            }
            if (this.IsWesentlichkeitUeberholt)
            {
                PrimaryDisplayBox.Text = gesamt;
                PrimaryResultPercentBox.Text = teilbereich;
                PrimaryResultOutcomeBox.Text = element;
                SecondaryResultMaterialityBox.Text = sonstige;
                return;
            }
            PrimaryAmountBox.Text = gesamt;
            PrimaryPercentBox.Text = teilbereich;
            PrimaryOutcomeBox.Text = element;
            SecondaryMaterialityBox.Text = sonstige;
        }
        private void ZMRefreshButton_OnRefreshClicked(object sender, EventArgs e)
        {
            RefreshTransferredValues();
        }
    }
}
