using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using Newtonsoft.Json.Linq;

namespace GarlaLio.Konzern.Documents {
    /// <summary>
    /// Interaktionslogik für EinheitlichkeitBilanzierungBewertung.xaml
    /// </summary>
    public partial class EinheitlichkeitBilanzierungBewertungPage : KonzernBasicPage {

        #region Konstruktoren

        public EinheitlichkeitBilanzierungBewertungPage() {
            InitializeComponent();

            linkGrid.SetVisibility(!ProjectManager.CyterixMitarbeiterLicense);
        }

        #endregion


        #region base Implementierung

        protected override bool ShowConsolidationImpacts => StateManager.UseConsolidationStates;


        protected override string RelevantConsolidationStep => "Einheitlichkeit der Bilanzierung und Bewertung";

        #endregion


        #region Methoden

        public override void InitPage() {
            SetSetFlags();

            foreach (var r in this.FindLogicalChildren<SynRadioCheckBox>()) {
                r.ValueChanged += Cb_ValueChanged;
            }

            SetControlsWithFlags();

            OnReadyForAction();
        }


        protected override void DisabledSynGroupBoxBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            base.DisabledSynGroupBoxBorder_PreviewMouseDown(sender, e);

            SynMessageBoxController.Show(
               caption: "Konsolidierung muss ergänzt werden",
               message: "Wird z.B. durch die fehlende Prüfung der IFRS 16-Kennzeichen in einer entsprechenden Konzernbilanzierungsrichtlinie begründet.",
               buttons: SynMessageBoxButtons.OK,
               icon: SynMessageBoxIcons.Information);
        }


        protected override void UpdateVisibility() {
            OptionsStackPanel.Clear();

            if (IsSelected) {
                AlternativeGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Collapsed;
            }
            else {
                AlternativeGroupBox.Visibility = Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }

            SignatureControl.Init((this.GetDocument()));
        }


        public override bool CheckCanBeFinished() {
            var eingabefehler = base.CheckCanBeFinished();
            if (IsSelected) {
                if ((ValuationChangeNoCheckBox.IsChecked.IsTrue() || ValuationChangeYesCheckBox.IsChecked.IsTrue())
                     &&
                     !(AlternativeYesCheckBox.IsChecked.IsTrue() || AlternativeNoCheckBox.IsChecked.IsTrue())) {
                    SignatureControl.CanBeFinished = false;
                }
            }

            return CanBeFinished(SignatureControl, eingabefehler);
        }


        #endregion

    }
}
