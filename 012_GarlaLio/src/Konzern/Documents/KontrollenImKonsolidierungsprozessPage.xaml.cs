using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.GesamtU;
using GarlaLio.Interface;

namespace GarlaLio.Konzern.Documents
{
    public partial class KontrollenImKonsolidierungsprozessPage : WpGesamtUBasicPage
    {
        public KontrollenImKonsolidierungsprozessPage()
        {
            InitializeComponent();
            Settings.UpdateValidationGroup(this, ProjectSettings.Default.AdvancedFunctionality);
        }

        public override void InitPage()
        {
            if (WpGesamtUEntitiesViewModel.IsWPEO)
            {
                StatusTextBlock.SetTextWithTags(Strings.SectionGesamtUI361);
                UpdateUI();
            }

            InitProtUeberUepruefungBasic();
            base.InitPage();

            if (WpGesamtUEntitiesViewModel.IsWPEO)
            {
                foreach (var radioCheckBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    radioCheckBox.ValueChanged += Cb_ValueChanged;
                }
            }

            ContentGrid.DataContext = DataContext;
            UpdateVisibility();
        }

        #region UpdateVisibility

        protected override void UpdateVisibility()
        {
            SignatureControl.DataContext = Can;
            if (IsKonzernGuide)
            {
                Section23GroupBox.Visibility = Visibility.Visible;
                Section22GroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                Section23GroupBox.Visibility = Visibility.Collapsed;
                Section22GroupBox.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        public override bool CheckCanBeFinished()
        {
            var err = base.CheckCanBeFinished();
            var signatureTable = WpDocumentSignatureTable;

            if (WpGesamtUEntitiesViewModel.IsWPEO)
            {
                if (IsKonzernGuide)
                {
                    if (Section23OptionA.IsChecked != true && Section23OptionB.IsChecked != true)
                    {
                        signatureTable.AddNewErrorText(Strings.MissingW3130);
                    }
                }
            }

            return CheckCanBeFinished(signatureTable, DocumentResult.DocumentState != (int)DocumentState.ExtraReview);
        }

        public override void SavePage()
        {
            CheckMandatoryInput(SectionCodeError);

            base.SavePage();

            if (WpGesamtUEntitiesViewModel.IsWPEO)
            {
                UpdateUI();
            }
        }        

        private void UpdateUI()
        {
            //Adjust UI to hide default "Abschließende Beurteilung" button in advanced mode
            var saveButton = UIHelper.FindChild<Button>(this, "btnSave");

            if (saveButton == null)
            {
                return;
            }

            saveButton.Visibility = Visibility.Collapsed;
        }

        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            var today = Can;
        }
    }
}
