/*
 * Code-behind for a WPF page where a risk level is chosen and an examiner confirms it. The
 * constructor and RefreshResult refresh the signer display, with the full signature only for
 * managing users. InitPage picks which consent label shows, sets the protocol status, and hooks
 * every radio-check box on the page to RefreshUI. The protocol status depends on the confirmation
 * box and on a ticked box inside RadioCheckBoxPanel. SavePage switches a named calculation cell on
 * and then calls the deactivation.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using UserControl = System.Windows.Controls.UserControl;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Interaction logic for InhRisikoGeschäftstätigkeitPage.xaml
    /// </summary>
    public partial class InhRisikoGeschaeftstaetigkeitPage : WpGesamtUBasicPage
    {
        public InhRisikoGeschaeftstaetigkeitPage()
        {
            InitializeComponent();
            OnUpdateSignerStatus(this, showFullSignature: Globals.Dok.Nutzer.IstGeschaeftleiter);
        }

        public override void InitPage()
        {
            InitVisibility();
            SyncProtokollBasedOnWsPrueferRisikoeinschaetzung();

            // Boxes are found in the whole page's logical tree, not only in RadioCheckBoxPanel, so
            // any of them triggers RefreshUI when its value changes.
            UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this).ToList().ForEach(syncRiscCheckbox => syncRiscCheckbox.ValueChanged += RiscCheckBox_ValueChanged);

            RefreshResult();

            base.InitPage();
        }

        private void InitVisibility()
        {
            ConsentLabelPrimary.Visibility = Visibility.Collapsed;
            ConsentLabelSecondary.Visibility = Visibility.Collapsed;
            ConsentLabelTertiary.Visibility = Visibility.Collapsed;
            // Exactly one of the three consent labels ends up visible: primary without
            // Empfängerbenennung, otherwise tertiary for a half-year fiscal year and secondary for
            // the rest; the approval note text is replaced only in the Empfängerbenennung case.
            if (Globals.Dok.Jahresabschluss.IstEmpfängerbenennung)
            {
                ApprovalNoteLabel.Text = TextBausteinMapping.Inh_Risiko_invAufwand;
                if (Globals.Dok.IstWirtschaftsjahrHalbjahr)
                {
                    ConsentLabelTertiary.Visibility = Visibility.Visible;
                }
                else
                {
                    ConsentLabelSecondary.Visibility = Visibility.Visible;
                }
            }
            else
            {
                ConsentLabelPrimary.Visibility = Visibility.Visible;
            }
        }

        public override void RefreshResult()
        {
            RefreshUI();
            SyncProtokollBasedOnWsPrueferRisikoeinschaetzung();
            OnUpdateSignerStatus(this, showFullSignature: Globals.Dok.Nutzer.IstGeschaeftleiter);
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            // This only redraws the UI; the protocol status is re-evaluated on the next
            // RefreshResult or confirmation change.
            RefreshUI();
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            SyncProtokollBasedOnWsPrueferRisikoeinschaetzung();
        }

        /// <summary>
        /// Synchronizes the protocol based on WS prüfer risk assessment.
        /// </summary>
        private void SyncProtokollBasedOnWsPrueferRisikoeinschaetzung()
        {
            // Resetting to false first makes the status drop again once the confirmation or the
            // risk selection is cleared.
            SetProtokollStatus(false);
            if (ExaminerConfirmCheckBox.IsChecked)
            {
                var selectedRisk = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(RadioCheckBoxPanel).FirstOrDefault(radio => radio.IsChecked);
                if (selectedRisk != null)
                    SetProtokollStatus(true);
            }
            // An un-updated examiner state passes null, not false.
            SignatureControl.SetIsProtokolliert(Globals.Dok.WsPruefer.istAktualisiert ? true : (bool?)null);
            UsedHoursSectionGroup.Visibility = Globals.Dok.Nutzer.IstPruefer ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SetProtokollStatus(bool isYesOrNoOrNull)
        {
            WSacKAmU_Protokoll_BS16AbschnC.SetYesOrNoOrNull(this, isYesOrNoOrNull, StatusLabelSecondary, StatusLabelPrimary);
        }

        public override void SavePage()
        {
            // The calculation cell is activated before the parameterless deactivation runs.
            ActivateCellByName(TextBausteinMapping.Inh_Risiko_Kalkulation);
            DeactivateCellByName();
        }
    }
}
