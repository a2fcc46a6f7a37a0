namespace GarlaLio.Documents {

    using System;

    public partial class WesentlichkeitNichtaufgriffgrenzePage {

        private void ZMRefreshButton_OnRefreshClicked(object sender, EventArgs e) {
            this.SetReferenceValues();
        }

        /// <summary>
        /// Reference values are written into whichever set is active: the replacement rows while
        /// the outdated choice is checked, otherwise the current rows. The other set is left
        /// untouched.
        /// </summary>
        private void SetReferenceValues() {
            var vorjahrValue = string.Empty;
            var planValue = string.Empty;
            var summeValue = string.Empty;
            var gesamtValue = string.Empty;

            var calculatedValueVorjahr = CalculatedValueRepository.TryGetValue(this.DC.ClientGuid, DatabaseValueType.BezugsinformationZMVorjahr);
            // A value equal to CalculatedValue.ZeroValue is treated as absent and leaves the field
            // empty. Otherwise the value is rounded to whole units before formatting.
            if (calculatedValueVorjahr != CalculatedValue.ZeroValue) {
                vorjahrValue = string.Format(DECIMALSTRINGFORMAT, Math.Round(calculatedValueVorjahr.FirstPossibleValue));
            }

            var calculatedValuePlan = CalculatedValueRepository.TryGetValue(this.DC.ClientGuid, DatabaseValueType.BezugsinformationZMPlan);
            if (calculatedValuePlan != CalculatedValue.ZeroValue) {
                planValue = string.Format(DECIMALSTRINGFORMAT, Math.Round(calculatedValuePlan.FirstPossibleValue));
            }

            if (this.BuchungssaetzeSumme.HasValue) {
                summeValue = string.Format(DECIMALSTRINGFORMAT, Math.Round(this.BuchungssaetzeSumme.Value));
            }

            if (this.IsWesentlichkeitUeberholt) {
                this.OutdatedAmountTextBox.Text = vorjahrValue;
                this.OutdatedSecondAmountTextBox.Text = planValue;
                this.OutdatedThirdAmountTextBox.Text = summeValue;
                // gesamtValue is never assigned, so this always clears the fourth amount.
                this.OutdatedFourthPercentTextBox.Text = gesamtValue;
                return;
            }

            this.FirstAmountTextBox.Text = vorjahrValue;
            this.SecondAmountTextBox.Text = planValue;
            this.ThirdAmountTextBox.Text = summeValue;
            this.FourthPercentTextBox.Text = gesamtValue;
        }

    }
}
