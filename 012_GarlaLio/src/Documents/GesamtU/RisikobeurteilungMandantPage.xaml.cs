/*
 * A WPF page for a risk assessment that keeps its finish state and its signature control in step
 * with its check boxes. InitPage hooks every SynRadioCheckBox on the page so that each change
 * re-runs the page's finish check. It then raises the result-changed event and sets the document
 * as the content grid's data context. The approval box, and RefreshResult, decide whether the
 * result and status texts are shown. Saving hands over an export text before the base save.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Holders;
using MinoTia;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Interaction logic for RisikobeurteilungMandantPage.xaml
    /// </summary>
    public partial class RisikobeurteilungMandantPage
    {
        public RisikobeurteilungMandantPage()
        {
            InitializeComponent();
            // Attachments are shown in exports only when the integer read from embedded data is
            // nonzero.
            ShowAttachmentsSetter.SetShowAttachments(ExportOptionsReader.GetExportOptions(this), EmbeddedData.ReadInt32(78476) != 0);
        }

        public override void InitPage()
        {
            base.InitPage();

            // ToList takes a snapshot of the children before each box is subscribed.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(RisiklyChildIfNecessary);

            ResultChangedRaiser.RaiseResultChangedEvent(this);

            ElementDataContext.Set(ContentGrid, WpDocument);
        }

        public override void RefreshResult()
        {
            PageFinishCheck.CheckCanBeFinished(this);
            cbPrueferEinverstanden_Changed();
            ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            PageFinishCheck.CheckCanBeFinished(this);
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            cbPrueferEinverstanden_Changed();
        }

        private void cbPrueferEinverstanden_Changed()
        {
            // Hide the texts first, so they stay hidden unless both tests pass. For example, with
            // approval checked but no box in CheckBoxPanel checked, they stay collapsed.
            SetNachtraegliche(false);
            if (ApprovalCheckBox.IsChecked == true)
            {
                var check1 = UIHelper.FindLogicalChildren<SynRadioCheckBox>(CheckBoxPanel).FirstOrDefault(child => child.IsChecked == true);
                if (check1 != null)
                    SetNachtraegliche(true);
            }


            // The signature can be finished only when the page's finish check passes.
            SignatureFinishSetter.SetCanBeFinished(SignatureControl, PageFinishCheck.CheckCanBeFinished(this));
            // The details group is collapsed in read-only mode.
            DetailsGroupBox.SetVisibility(!ReadOnly ? Visibility.Visible : Visibility.Collapsed);
        }

        private void SetNachtraegliche(bool visible)
        {
            // Both text blocks always share one visibility.
            ResultTextBlock.Visibility = StatusTextBlock.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }


        public override void SavePage()
        {
            ExportTextHandover.HandOver(this, StringPool.ReadPackedString(341264));
            base.SavePage();
        }

        private void RisiklyChildIfNecessary(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += RiscCheckBox_ValueChanged;
        }
    }
}
