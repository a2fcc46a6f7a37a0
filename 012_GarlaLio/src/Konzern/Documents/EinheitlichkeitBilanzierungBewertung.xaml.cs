/*
 * Drives a WPF page for the consolidation step on uniform accounting and valuation, built on
 * KonzernBasicPage. InitPage wires every SynRadioCheckBox in the logical tree to Cb_ValueChanged,
 * then sets visibility and raises the result-changed event. UpdateVisibility swaps the alternative
 * group box and the result placeholder by IsSelected and refreshes the signature control.
 * CheckCanBeFinished adds a rule on the answer boxes to the base check.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using Newtonsoft.Json.Linq;
using GarlaLio.Konzern.Helpers;

namespace GarlaLio.Konzern.Documents {
    /// <summary>
    /// Interaktionslogik für EinheitlichkeitBilanzierungBewertung.xaml
    /// </summary>
    public partial class EinheitlichkeitBilanzierungBewertungPage : KonzernBasicPage {

        #region Konstruktoren

        public EinheitlichkeitBilanzierungBewertungPage() {
            InitializeComponent();

            // The link grid is visible only while CyterixMitarbeiterLicense is false.
            linkGrid.SetVisibility((!ProjectManager.CyterixMitarbeiterLicense).ToVisibility());
        }

        #endregion

        /// <summary>The alternative treatment is selected; nothing sets it, so it is false.</summary>
        public bool IsSelected { get; set; }


        #region base Implementierung

        /// <summary>
        /// Consolidation impacts show only when KonzernSimpleConsolidatedValues is false.
        /// </summary>
        protected override bool ShowConsolidationImpacts => Config.KonzernSimpleConsolidatedValues == false;


        protected override string RelevantConsolidationStep => "Einheitlichkeit der Bilanzierung und Bewertung";

        #endregion


        #region Methoden

        public override void InitPage() {
            base.InitPage();

            // Each InitPage call adds another subscription to every radio check box found.
            foreach (var r in this.FindLogicalChildren<SynRadioCheckBox>()) {
                r.ValueChanged += Cb_ValueChanged;
            }

            // Visibility is set before the result event is raised.
            UpdateVisibility();

            RaiseResultChangedEvent();
        }


        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            base.DisabledSynGroupBoxBorder_PreviewMouseDown(sender, e);

            SynMessageBox.Show(
               title: "Konsolidierung muss ergänzt werden",
               text: "Wird z.B. durch die fehlende Prüfung der IFRS 16-Kennzeichen in einer entsprechenden Konzernbilanzierungsrichtlinie begründet.",
               buttons: SynMessageBoxButtons.OK,
               icon: SynMessageBoxIcons.Information);
        }


        protected override void UpdateVisibility() {
            OptionsStackPanel.UpdateLayout();

            // Exactly one of the alternative group box and the result placeholder is visible at a
            // time.
            if (IsSelected) {
                AlternativeGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Collapsed;
            }
            else {
                AlternativeGroupBox.Visibility = Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }

            SignatureControl.RefreshMembers();
        }


        public override bool CheckCanBeFinished() {
            var eingabefehler = base.CheckCanBeFinished();
            if (IsSelected) {
                // With IsSelected true, ticking either valuation-change box but neither
                // alternative box blocks finishing. This line only ever sets CanBeFinished to
                // false, never back to true.
                if ((ValuationChangeNoCheckBox.IsChecked || ValuationChangeYesCheckBox.IsChecked)
                     &&
                     !(AlternativeYesCheckBox.IsChecked || AlternativeNoCheckBox.IsChecked)) {
                    SignatureControl.CanBeFinished = false;
                }
            }

            // Finishing needs both the base check and the signature control's flag to be true.
            return eingabefehler && SignatureControl.CanBeFinished;
        }


        #endregion

    }
}
