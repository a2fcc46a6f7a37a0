/*
 * Drives a WPF document page whose radio-check boxes decide which result panels show and whether
 * the page's signature can be finished. InitPage subscribes every SynRadioCheckBox, so each value
 * change runs RefreshDummyErgebnis. That method resets the panels, shows the hours group once any
 * box is checked, and recomputes CanBeFinished through CheckCanBeFinished. CheckCanBeFinished
 * rebuilds the signature's open tasks from the current control state on every call, and
 * RefreshResult and key-up in the result statement lead back to it as well.
 */
using MinoTia;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für AnleitungPruefungsteamPage.xaml
    /// </summary>
    public partial class AnleitungPruefungsteamPage : WpBasicPage
    {
        public AnleitungPruefungsteamPage()
        {
            InitializeComponent();
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), Holders.EmbeddedData.ReadInt32(54056) != 0);
        }

        private bool _teilbereichspruefer = false;

        public bool existsTeilbereichspruefer
        {
            get => this._teilbereichspruefer;
            private set => this._teilbereichspruefer = value;
        }


        public override void InitPage()
        {
            if (Holders.GroupModeActiveCheck.IsKonzernModusActive(Holders.ProgramContext.GetCurrentContext()))
            {
                // Replaces the hint text only in group mode; otherwise the text from the markup
                // stays.
                this.HintText.Text = Holders.StringPool.ReadPackedString(224975);
            }

            base.InitPage();

            // Fuer alle RadioCheckBoxen der Seite auf Wertaenderungen reagieren
            foreach (var textbox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList())
            {
                textbox.ValueChanged += AnleitungRCB_ValueChanged;
            }

            // Raised after the handlers are attached, so listeners see the page's state once
            // initialisation is done.
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        public override void RefreshResult()
        {
            this.ResultStatusBox.Visibility = Holders.VisibleOrCollapsed.ToVisibility(Holders.RadioCheckBoxScan.AnyChecked(this));

            RefreshDummyErgebnis();
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }


        public override bool CheckCanBeFinished()
        {
            // Clearing first lets each call rebuild the task list from the current state instead
            // of adding to tasks from earlier calls.
            Holders.OpenTaskClearer.ClearOpenTasks(this.DocumentSignature);

            if (!Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Res.ErrorNotSelected);
            }

            // The hours group is visible only after some box is checked, so the release choice is
            // demanded only then.
            if (this.UsedHoursGroupBox.Visibility == Visibility.Visible
                && !Holders.CheckStateReader.IsChecked(this.ReleaseRadioYes)
                && !Holders.CheckStateReader.IsChecked(this.ReleaseRadioNo))
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Res.SelectExactlyOneElement);
            }

            // A "no" release needs a statement, but only while the extra panel is visible.
            if (Holders.CheckStateReader.IsChecked(this.ReleaseRadioNo) && Holders.RichTextEmptyCheck.IsEmpty(this.ResultStatement)
                && this.ExtraPanel.IsVisible)
            {
                Holders.OpenTaskAdder.AddOpenTask(this.DocumentSignature, Holders.StringPool.ReadPackedString(171093));
            }

            return Holders.OpenTasksCheck.HasNoOpenTasks(this, this.DocumentSignature, Holders.EmbeddedData.ReadInt32(54020) != 0);
        }

        #region Beanstandung

        private void SetupUIForBeanstandung()
        {
            this.DummyResultPanel.Visibility = Visibility.Visible;
            this.UsedHoursGroupBox.Visibility = Visibility.Collapsed;
        }

        #endregion
        private void AnleitungRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshDummyErgebnis();
        }

        private void RefreshDummyErgebnis()
        {
            // Resetting to the default layout first means that unchecking the last box brings the
            // dummy panel back: one box checked shows the hours group, and unchecking it leaves
            // AnyChecked false, so the reset layout stays.
            SetupUIForBeanstandung();

            if (Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                this.DummyResultPanel.Visibility = Visibility.Collapsed;
                this.UsedHoursGroupBox.Visibility = Visibility.Visible;
            }
            // Recomputed on every value change, so the finish state follows the boxes at once.
            this.DocumentSignature.CanBeFinished = this.CheckCanBeFinished();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // The call updates the signature errors and the can-be-finished state of the signature.
            this.DocumentSignature.CanBeFinished = this.CheckCanBeFinished();
        }
    }
}
