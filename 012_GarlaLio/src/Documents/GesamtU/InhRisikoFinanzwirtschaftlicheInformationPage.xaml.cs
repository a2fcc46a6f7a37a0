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
            OptionsGroupBox.Visibility = (this.HasLongTermAccess()) ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void InitPage()
        {
            ((WpDocument) Document).Save();

            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(checkBox => checkBox.ValueChanged += RiscCheckBox_ValueChanged);
            WpSignatureHelper.ApplySignature(this);
            ContentGrid.DataContext = Document;
        }

        public override void RefreshResult()
        {
            cbPrueferEinverstanden_ValueChanged(null, null);
            UpdateHint();
            ((WpDocument) Document).Save();
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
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
            ShowSave(ConsentCheckBox.Value == true);

            //Prüfe, ob mindestens einer der ersten Kästen markiert ist. veranlasst einblenden des klaren Hinweises
            if (OptionsPanel.FindLogicalChildren<SynRadioCheckBox>()
                .FirstOrDefault(checkBox => checkBox.IsChecked == true) != null)
            {
                ShowSave(true);
            }

            WpSignatureHelper.SetPageSignature(SignatureControl, IsParentTemplate);
            DetailsGroupBox.Visibility = (IsSoleProprietorship) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Methode, welche die Elemente für die hinweise einblendet.
        /// </summary>
        private void ShowSave(bool showHint)
        {
            this.ShowInMandatoryAreaWarning(showHint, ValidationTextBlock, ConsentTextBlock);
        }

        public override void SavePage()
        {
            ExportHelper.SetNestedBlockContentAsText(this, GesmapBookmarks.GesamtU.Risiko092_Finanzwirtschaftliche_Information);

            ((WpDocument) Document).Save();
        }
    }
}
