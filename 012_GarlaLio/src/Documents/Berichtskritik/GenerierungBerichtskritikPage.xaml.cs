/*
 * Shows or hides the page's groups and text boxes based on which radio check boxes are checked and
 * on two static object-kind flags, and records whether the document can be finished. InitPage
 * attaches a ValueChanged handler to every SynRadioCheckBox in the logical tree, and each change
 * reruns UpdateElementVisibility. That method collapses everything, reopens the parts that match
 * the current choices, and stores the result of CheckCanBeFinished in
 * DocumentSignature.CanBeFinished. CheckCanBeFinished rebuilds the open-task list from the visible
 * controls and hands it to Holders.OpenTasksCheck. Key-ups in the statement box rerun that check
 * without storing its result.
 */
using MinoTia;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Helpers;

namespace GarlaLio.Documents.Berichtskritik
{
    /// <summary>
    /// Kind of the audited object; nothing sets these flags.
    /// </summary>
    internal static class DomainStatic
    {
        /// <summary>
        /// Both flags default to false, so until something sets them, no object-kind-specific box
        /// or group is shown or hidden by this page.
        /// </summary>
        internal static class DataContext
        {
            internal static bool IstObjektAsbestkonzept { get; set; }

            internal static bool IstObjektSanstoffkonzept { get; set; }
        }
    }

    public partial class DurchfuehrungBerichtskritikPage : WpBasicPage
    {
        // Prüfung erforderlich (set by the main page, read by nothing)
        public bool IsPruefungRequired { get; set; }

        public DurchfuehrungBerichtskritikPage()
        {
            // Runs before the attachment setting below, so the named controls already exist when
            // the page is built.
            this.InitializeComponent();
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), Holders.AttachmentExportDefault.ShowAttachments(this));
        }

        public override void InitPage()
        {
            base.InitPage();
            // ToList collects all radio check boxes before subscribing; any of them changing
            // reruns the visibility update.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(rb => rb.ValueChanged += DurchfuehrungBerichtskritikRCB_ValueChanged);
            this.RefreshResult();
        }

        public override void RefreshResult()
        {
            // Recomputing visibility also refreshes DocumentSignature.CanBeFinished before the
            // base refresh runs.
            UpdateElementVisibility();
            base.RefreshResult();
        }

        void HideAllElements()
        {
            CriticismGroupBox.Visibility = Visibility.Collapsed;
            ReportGroupBox.Visibility = Visibility.Collapsed;
            ResultGrid.Visibility = Visibility.Collapsed;
            // Kind-specific controls are collapsed only when their flag is set; with the flag
            // false, they keep whatever visibility they already had.
            if (DomainStatic.DataContext.IstObjektAsbestkonzept)
            {
                ReasonOneTextBox.Visibility = Visibility.Collapsed;
                ReasonThreeTextBox.Visibility = Visibility.Collapsed;
                RejectedDetailGroupBox.Visibility = Visibility.Collapsed;
                ApprovedDetailGroupBox.Visibility = Visibility.Collapsed;
            }
            if (DomainStatic.DataContext.IstObjektSanstoffkonzept)
            {
                 ReasonTwoTextBox.Visibility = Visibility.Collapsed;
                 ReasonFourTextBox.Visibility = Visibility.Collapsed;
                 RejectedNoteGroupBox.Visibility = Visibility.Collapsed;
                 ApprovedNoteGroupBox.Visibility = Visibility.Collapsed;
            }
            this.DecisionBorder.Visibility = Visibility.Collapsed;
            ConclusionGroupBox.Visibility = Visibility.Collapsed;
        }

        public override bool CheckCanBeFinished()
        {
            // The signature content is cleared first so that only the messages from this pass are
            // shown. Each later message is added to the open tasks.
            DocumentSignature.ClearOpenTasks();
            // A disabled page still gets the remaining checks; the message is one more open task.
            if (!IsEnabled)
            {
                DocumentSignature.AddOpenTask(MessageStatic.MessagePageHidden);
            }
            // Every enabled page shows the criticism group, so it always requires Yes or No.
            if (CriticismGroupBox.Visibility == Visibility.Visible)
            {
                if (!YesRadioCheckBox.IsChecked && !NoRadioCheckBox.IsChecked)
                {
                    DocumentSignature.AddOpenTask(MessageStatic.MessageDonotCheckSingleRadioCheckBox);
                }
            }
            if (CriticismGroupBox.Visibility == Visibility.Visible)
            {
                if (YesRadioCheckBox.IsChecked)
                {
                    // Only null or "" counts as missing; a statement of spaces passes.
                    if (string.IsNullOrEmpty(ResultStatementBox.Text))
                    {
                        DocumentSignature.AddOpenTask(MessageStatic.MessageDonotDoesNotExplanatoryStatement);
                    }
                }
            }
            // The decision is checked when DecisionBorder has the same visibility as the page
            // itself. For example, both Visible with neither Approved nor Rejected checked adds an
            // open task.
            if (DecisionBorder.Visibility == this.Visibility && !ApprovedRadioCheckBox.IsChecked)
            {
                if (!RejectedRadioCheckBox.IsChecked)
                {
                    DocumentSignature.AddOpenTask(MessageStatic.MessageDonotDoesNotExplanatoryStatement);
                }
            }
            // The third argument is true when the conclusion group is collapsed, which happens
            // when the page is disabled or neither Yes nor No is checked.
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, DocumentSignature, ConclusionGroupBox.Visibility == Visibility.Collapsed);
        }

        private void DurchfuehrungBerichtskritikRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateElementVisibility();
        }

        private void UpdateElementVisibility()
        {
            // Each pass starts from a collapsed state, so controls from an earlier choice do not
            // stay visible after the choice changes.
            HideAllElements();
            if (IsEnabled)
            {
                CriticismGroupBox.Visibility = Visibility.Visible;
                ReportGroupBox.Visibility = Visibility.Visible;
                // Yes is tested first, so if both Yes and No were checked, the No branch is
                // skipped.
                if (YesRadioCheckBox.IsChecked)
                {
                    ResultGrid.Visibility = Visibility.Visible;
                    if (DomainStatic.DataContext.IstObjektAsbestkonzept)
                    {
                        ReasonOneTextBox.Visibility = Visibility.Visible;
                    }
                    if (DomainStatic.DataContext.IstObjektSanstoffkonzept)
                    {
                        ReasonTwoTextBox.Visibility = Visibility.Visible;
                    }
                    this.DecisionBorder.Visibility = Visibility.Visible;
                    ConclusionGroupBox.Visibility = Visibility.Visible;
                    // Approved wins over Rejected. Only one of the detail or note groups per
                    // object kind can open.
                    if (ApprovedRadioCheckBox.IsChecked)
                    {
                        if (DomainStatic.DataContext.IstObjektAsbestkonzept)
                        {
                            // This and the other detail/note groups take the page's own Visibility
                            // value rather than a fixed Visible.
                            ApprovedDetailGroupBox.Visibility = this.Visibility;
                        }
                        if (DomainStatic.DataContext.IstObjektSanstoffkonzept)
                        {
                            ApprovedNoteGroupBox.Visibility = this.Visibility;
                        }
                    }
                    else if (RejectedRadioCheckBox.IsChecked)
                    {
                        if (DomainStatic.DataContext.IstObjektAsbestkonzept)
                        {
                            RejectedDetailGroupBox.Visibility = this.Visibility;
                        }
                        if (DomainStatic.DataContext.IstObjektSanstoffkonzept)
                        {
                            RejectedNoteGroupBox.Visibility = this.Visibility;
                        }
                    }
                }
                else if (NoRadioCheckBox.IsChecked)
                {
                    if (DomainStatic.DataContext.IstObjektAsbestkonzept)
                    {
                    ReasonThreeTextBox.Visibility = Visibility.Visible;
                    }
                    if (DomainStatic.DataContext.IstObjektSanstoffkonzept)
                    {
                    ReasonFourTextBox.Visibility = Visibility.Visible;
                    }
                    ConclusionGroupBox.Visibility = Visibility.Visible;
                }
            }
            // Because this runs on every radio change, CanBeFinished follows each choice
            // immediately.
            DocumentSignature.CanBeFinished = this.CheckCanBeFinished();
        }

        private void ResultStatement_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The result is discarded here. Only the open-task list is rebuilt; CanBeFinished
            // waits for the next visibility update.
            this.CheckCanBeFinished();
        }
    }
}
