/*
 * Runs a document page of check boxes: building it wires every SynRadioCheckBox so that any change
 * resets the page's controls, sets the next-page target, loads stored values and locks or unlocks
 * editing. Group (IstKonzern) pages also adapt their warning and status titles, point to a
 * different next page and attach a second change handler. When the examiner's reject box is
 * checked and a risk item is checked, a conclusion text area is shown. Saving writes a summary
 * value first, and printing picks a group or single-client print type.
 */
using System;
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Documents.GesamtU
{
    public partial class KontrollRisikoKontrollumfeldPage : WpGesamtUBasicPage
    {
        public KontrollRisikoKontrollumfeldPage()
        {
            InitializeComponent();
            // The approval box is shown only when the running version equals VersionTp. Otherwise
            // it is Collapsed, so it takes no layout space.
            ApprovalCheckBox.Visibility = App.Version == KeyAccessData.VersionTp ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void InitPage()
        {
            if (IstKonzern)
            {
                WarningTextBlock.Text = StaticMethods.ReplaceKontrollRisikoKontrollumfeldTitle(WarningTextBlock.Text);
            }

            InitDefaultPageUserControl();

            // This covers every SynRadioCheckBox in the logical tree, including the risk items in
            // RiskItemsStackPanel.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(cb =>
            {
                cb.ValueChanged                                += RiscCheckBox_ValueChanged;
            });

            // Group pages attach a second handler to the same check boxes and adapt the status
            // title in the same way as the warning title.
            if (IstKonzern)
            {
                foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    cb.ValueChanged += Cb_ValueChanged; }

                    StatusTextBlock.Text = StaticMethods.ReplaceKontrollRisikoKontrollumfeldTitle(StatusTextBlock.Text);
                    }

            LoadFieldsFromResult();

            // One flag enables or disables the whole content grid at once.
            ContentGrid.IsEnabled = IsEditable;
        }

        private void InitDefaultPageUserControl()
        {
            DefaultPageActionsUserControl defaultPageActionsUserControl = UIHelper.FindLogicalChildren<DefaultPageActionsUserControl>(this).FirstOrDefault();
            // If the page has no actions control, no next-page target is set.
            if (defaultPageActionsUserControl != null)
            {
                if (IstKonzern)
                {
                    defaultPageActionsUserControl.NextPage = WpDefaultDocumentKonzernGuid.KontrollRisikoKontrollenImRechnungswesen;
                }
                else
                {
                    defaultPageActionsUserControl.NextPage        = WpDefaultDocumentGuid.KontrollRisikoRisikobeurteilungMandant;
                }
            }
        }

        public override void RefreshResult()
        {
            // Controls are reset before the conclusion visibility is recomputed and the stored
            // values are reloaded.
            StaticMethods.ResetControls(this);
            cbPrueferEinverstanden_ValueChanged();
            LoadFieldsFromResult();
        }

        void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            StaticMethods.ResetControls(this);
        }

        void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            cbPrueferEinverstanden_ValueChanged();
        }

        void cbPrueferEinverstanden_ValueChanged()
        {
            // The caption is hidden first, so it shows only when both conditions hold. For
            // example, if reject is checked but no risk item is checked, it stays hidden.
            SetResultReasonShowStates(false);
            if (ExaminerRejectCheckBox.IsChecked)
            {
                SynRadioCheckBox verbaleAnlageCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(RiskItemsStackPanel).FirstOrDefault(cb => cb.IsChecked);
                if (verbaleAnlageCheckBox != null)
                {
                    SetResultReasonShowStates(true);
                }
            }

            DocumentSignature.DataContext = DataContext;
            // The signature group is hidden in print preview and visible for every other print
            // type.
            SignatureGroupBox.Visibility      = Factory.Printing.PrintType == PrintType.Preview ? Visibility.Collapsed : Visibility.Visible;
        }

        void SetResultReasonShowStates(bool show)
        {
            StaticMethods.SetRichTextBoxCaptionShowStates(this, show, ConclusionHintTextBlock, ConclusionTextBlock);
        }

        public override void SavePage()
        {
            // The summary value is stored under this page's index before the base save runs.
            StaticMethods.SetValueToSummary(this, WpDocumentIndex.KontrollRisikoKontrollumfeld);
            base.SavePage();
        }

        void ResultReason_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            DocumentSignature.DataContext = DataContext;
        }

        public override void PrePrint()
        {
            // Group pages print with the Konzern type, and all other pages print with the Mandant
            // type.
            WpProperties.SetPrintType(PrintGroupBox, IstKonzern ? PrintType.Konzern : PrintType.Mandant);
        }
    }
}
