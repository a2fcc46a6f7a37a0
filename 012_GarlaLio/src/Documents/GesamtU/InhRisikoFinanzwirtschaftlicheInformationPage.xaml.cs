/*
 * Drives a risk-information page whose hint texts and signature completion follow the state of its
 * checkboxes. Every checkbox change, and each refresh, runs UpdateHint, which sets hint
 * visibility, recomputes whether the signature can be finished, and toggles the details group.
 * Saving hands the page text over under a fixed key before the base save.
 */
using System.Linq;
using System.Windows;
using MinoTia;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GesamtU
{
    public partial class InhRisikoFinanzwirtschaftlicheInformationPage : WpGesamtUBasicPage
    {
        public InhRisikoFinanzwirtschaftlicheInformationPage()
        {
            InitializeComponent();
            // Checked only once, at construction, so a later change in access does not update this
            // visibility.
            OptionsGroupBox.Visibility = (this.HasLongTermAccess()) ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void InitPage()
        {
            base.SavePage();

            // Every SynRadioCheckBox on the page gets the handler, so any box change re-runs
            // UpdateHint.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(checkBox => checkBox.ValueChanged += RiscCheckBox_ValueChanged);
            SignatureControl.CanBeFinished = CheckCanBeFinished();
            ContentGrid.DataContext = WpDocument;
        }

        public override void RefreshResult()
        {
            cbPrueferEinverstanden_ValueChanged(null, null);
            UpdateHint();
            base.SavePage();
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            // The sender and event arguments are unused, so both paths pass null.
            cbPrueferEinverstanden_ValueChanged(null, null);
        }
        
        /// <summary>
        /// Methode, welche das einblenden des Hinweistext einleitet.
        /// </summary>
        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateHint();
        }

        private void UpdateHint()
        {
            // Consent must be exactly true; false or null hides the hint.
            ShowSave(ConsentCheckBox.Value == true);

            //Prüfe, ob mindestens einer der ersten Kästen markiert ist. veranlasst einblenden des klaren Hinweises
            if (OptionsPanel.FindLogicalChildren<SynRadioCheckBox>()
                .FirstOrDefault(checkBox => checkBox.IsChecked == true) != null)
            {
                // A checked option overrides the consent result, so the hint is hidden only when
                // consent is not true and no option is checked.
                ShowSave(true);
            }

            SignatureControl.CanBeFinished = CheckCanBeFinished();
            DetailsGroupBox.Visibility = (IsSoleProprietorship) ? Visibility.Visible : Visibility.Collapsed;
        }

        // The client is a sole proprietorship (the client data holds no such form; nothing sets it)
        public bool IsSoleProprietorship { get; set; }

        /// <summary>
        /// Methode, welche die Elemente für die hinweise einblendet.
        /// </summary>
        private void ShowSave(bool showHint)
        {
            // Both text blocks always share one visibility.
            ValidationTextBlock.Visibility = ConsentTextBlock.Visibility = showHint ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void SavePage()
        {
            // The page text is handed over under this key before the base save runs.
            Holders.ExportTextHandover.HandOver(this, "Risiko092_Finanzwirtschaftliche_Information");

            base.SavePage();
        }
    }
}
