/*
 * Runs a two-step going-concern checklist page. The five step boxes must all be ticked before the
 * result group appears, a ticked result shows its follow-up panel, and a ticked follow-up shows
 * its note box. InitPage hooks every SynRadioCheckBox on the page to SetEnabled, which rebuilds
 * all this visibility from the current ticks and enables the signature only while
 * AnsweredSecondStep holds. ResultFall_ValueChanged and FolgeFall_ValueChanged clear their whole
 * group before re-applying the sender's new value. CheckCanBeFinished turns the same rules into
 * open tasks on the signature.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Linq;
using MinoTia;
using GarlaLio.Documents.GoingConcern;

namespace GarlaLio.Documents.GoingConcern
{
    /// <summary>
    /// Interaction logic for PruefungGoingConcernPage.xaml
    /// </summary>
    public partial class PruefungGoingConcernPage : WpBasicPage
    {
        public PruefungGoingConcernPage()
        {
            // Must run first: the named boxes filled below are created here.
            InitializeComponent();
            // Sets whether attachments are shown, using this page's export options and the page's
            // attachment default.
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), Holders.AttachmentExportDefault.ShowAttachments(this));

            fill_PruefungsSchritte();
        }

        // Schritte in Textbausteine schreiben
        private void fill_PruefungsSchritte()
        {
            // All five step boxes get the same text, chosen once per call of GetStepText.
            PrimaryCheckBox.Text = GetStepText();
            SecondaryCheckBox.Text = GetStepText();
            TertiaryCheckBox.Text = GetStepText();
            FourthCheckBox.Text = GetStepText();
            FifthCheckBox.Text = GetStepText();
        }

        private static string GetStepText()
        {
            var context = DocumentContext.Current;
            // The first pool entry is used only when the context uses neither the short nor the
            // simplified form; if either flag is set, the second entry is used.
            return !context.UsesShortForm && !context.UsesSimplifiedForm
                ? Holders.StringPool.GetString2(93881)
                : Holders.StringPool.GetString2(232114);
        }

        public override void InitPage()
        {
            base.InitPage();
            // Subscribes every SynRadioCheckBox in the logical tree, so each tick or untick
            // anywhere on the page reruns SetEnabled.
            MinoTia.UIHelper
                .FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList()
                .ForEach(ListenToRCB);

            // Applies visibility and signature state to whatever answers the page already holds.
            RefreshResult();
        }

        public override void RefreshResult()
        {
            // Visibility and the signature's enabled state are recomputed before the base refresh
            // runs.
            SetEnabled();
            base.RefreshResult();
        }

        private void HideResults()
        {
            // SetEnabled calls this first, so each pass starts from all result containers hidden
            // and reopens only what the current ticks allow.
            MainGroupBox.Visibility = Visibility.Collapsed;
            FollowUpGroupBox.Visibility = Visibility.Collapsed;
            DummyResult.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each missing answer is added to the signature's open tasks; the page can be finished only
        /// while there are none.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // The list is rebuilt on every call, so tasks from an earlier check never pile up.
            DocumentSignature.ClearOpenTasks();
            if (!AnsweredFirstStep(this))
            {
                DocumentSignature.AddOpenTask(Default.PleaseEnterForm);
            }
            // Checked only while the result group is visible, which needs all five steps ticked. A
            // task is added when neither Yes nor No is ticked, or when Maybe, Option5 or Option7
            // is ticked with neither of its two matching boxes ticked. Example: Yes ticked gives
            // no second task; Option7 ticked alone adds it.
            if (MainGroupBox.Visibility == Visibility.Visible &&
                    (
                    !(ResultYesCheckBox.IsChecked || ResultNoCheckBox.IsChecked) ||
                    (ResultMaybeCheckBox.IsChecked && FollowUpOneCheckBox.IsChecked == false && FollowUpTwoCheckBox.IsChecked == false) ||
                    (ResultOption5CheckBox.IsChecked && FollowUpThreeCheckBox.IsChecked == false && FollowUpFourCheckBox.IsChecked == false) ||
                    (ResultOption7CheckBox.IsChecked && ReviewOneCheckBox.IsChecked == false && ReviewTwoCheckBox.IsChecked == false)
                    )
                )
            {
                DocumentSignature.AddOpenTask(Default.PleaseCompleteSecondStep);
            }

            // The page can be finished only if this helper reports no open tasks on the signature.
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, DocumentSignature, true);
        }

        /// <summary>
        /// The first step (the audit steps) counts as answered once every step box is ticked.
        /// </summary>
        private static bool AnsweredFirstStep(PruefungGoingConcernPage page)
        {
            // One unticked step makes this false, which keeps the result group hidden in
            // SetEnabled.
            return page.PrimaryCheckBox.IsChecked && page.SecondaryCheckBox.IsChecked && page.TertiaryCheckBox.IsChecked
                && page.FourthCheckBox.IsChecked && page.FifthCheckBox.IsChecked;
        }

        /// <summary>
        /// The second step counts as answered when the result shows none of the gaps CheckCanBeFinished
        /// reports for it.
        /// </summary>
        private static bool AnsweredSecondStep(PruefungGoingConcernPage page)
        {
            // The visibility test ties this to the first step as well, so it is false while any
            // step box is unticked.
            return page.MainGroupBox.Visibility == Visibility.Visible &&
                (page.ResultYesCheckBox.IsChecked || page.ResultNoCheckBox.IsChecked) &&
                !(page.ResultMaybeCheckBox.IsChecked && page.FollowUpOneCheckBox.IsChecked == false && page.FollowUpTwoCheckBox.IsChecked == false) &&
                !(page.ResultOption5CheckBox.IsChecked && page.FollowUpThreeCheckBox.IsChecked == false && page.FollowUpFourCheckBox.IsChecked == false) &&
                !(page.ResultOption7CheckBox.IsChecked && page.ReviewOneCheckBox.IsChecked == false && page.ReviewTwoCheckBox.IsChecked == false);
        }

        private void PruefungRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Every subscribed box, step or result or follow-up, ends up here.
            SetEnabled();
        }

        private void SetEnabled()
        {
            HideResults();
            if (AnsweredFirstStep(this))
            {
                MainGroupBox.Visibility = Visibility.Visible;
                DummyResult.Visibility = Visibility.Visible;
                SetEnableSecondStep();
                SetEnableSecondStep_IfPessimistisch();
            }
            else
            {
                // Unticking any step discards the second step: follow-ups and note boxes are
                // cleared and all eight result boxes are set to false.
                ResetInputSecondStep();
                ResetInputSecondStep_IfPessimistisch(false);
            }

            // The signature stays disabled until both steps are fully answered.
            DocumentSignature.IsEnabled = AnsweredSecondStep(this);
        }

        /// <summary>
        /// Only shows note boxes and never collapses them; it relies on ResetInputSecondStep having
        /// collapsed them first. Within each pair the else-if shows only the first ticked box's
        /// note.
        /// </summary>
        private void SetEnableSecondStep_IfPessimistisch()
        {
            if (FollowUpOneCheckBox.IsChecked)
            {
                FollowUpOneNoteBox.Visibility = Visibility.Visible;
            }
            else if (FollowUpTwoCheckBox.IsChecked)
            {
                FollowUpTwoNoteBox.Visibility = Visibility.Visible;
            }

            if (FollowUpThreeCheckBox.IsChecked)
            {
                FollowUpThreeNoteBox.Visibility = Visibility.Visible;
            }
            else if (FollowUpFourCheckBox.IsChecked)
            {
                FollowUpFourNoteBox.Visibility = Visibility.Visible;
            }

            if (ReviewOneCheckBox.IsChecked)
            {
                ReviewOneNoteBox.Visibility = Visibility.Visible;
            }
            else if (ReviewTwoCheckBox.IsChecked)
            {
                ReviewTwoNoteBox.Visibility = Visibility.Visible;
            }
        }

        private void FolgeFall_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Clears all six follow-up boxes and their notes, so ticking one follow-up drops any
            // other.
            ResetInputSecondStep();
            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                // Re-applies the sender's value after the reset cleared it; for an untick,
                // e.NewValue is false and all six stay clear.
                rcb.IsChecked = e.NewValue;
            }
            SetEnableSecondStep_IfPessimistisch();
        }

        private void ResetInputSecondStep()
        {
            FollowUpOneCheckBox.IsChecked = false;
            FollowUpTwoCheckBox.IsChecked = false;
            FollowUpThreeCheckBox.IsChecked = false;
            FollowUpFourCheckBox.IsChecked = false;
            ReviewOneCheckBox.IsChecked = false;
            ReviewTwoCheckBox.IsChecked = false;

            FollowUpOneNoteBox.Visibility = System.Windows.Visibility.Collapsed;
            FollowUpTwoNoteBox.Visibility = System.Windows.Visibility.Collapsed;
            FollowUpThreeNoteBox.Visibility = System.Windows.Visibility.Collapsed;
            FollowUpFourNoteBox.Visibility = System.Windows.Visibility.Collapsed;
            ReviewOneNoteBox.Visibility = System.Windows.Visibility.Collapsed;
            ReviewTwoNoteBox.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// With false, the only value passed here, all eight result boxes are cleared; true would
        /// tick No, Unknown, Option6 and Option8.
        /// </summary>
        private void ResetInputSecondStep_IfPessimistisch(bool isChecked = false)
        {
            ResultYesCheckBox.IsChecked = false;
            ResultNoCheckBox.IsChecked = isChecked;
            ResultMaybeCheckBox.IsChecked = false;
            ResultUnknownCheckBox.IsChecked = isChecked;
            ResultOption5CheckBox.IsChecked = false;
            ResultOption6CheckBox.IsChecked = isChecked;
            ResultOption7CheckBox.IsChecked = false;
            ResultOption8CheckBox.IsChecked = isChecked;
        }

        private void SetEnableSecondStep()
        {
            // Collapsed first, and reopened if any of Yes, Maybe, Option5 or Option7 is ticked.
            // Example: only Maybe ticked shows the group and the second stack panel, and collapses
            // the other three panels.
            FollowUpGroupBox.Visibility = Visibility.Collapsed;

            if (ResultYesCheckBox.IsChecked)
            {
                FollowUpGroupBox.Visibility = Visibility.Visible;
                FollowUpStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                FollowUpStackPanel.Visibility = Visibility.Collapsed;
            }

            if (ResultMaybeCheckBox.IsChecked)
            {
                FollowUpGroupBox.Visibility = Visibility.Visible;
                FollowUpSecondStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                FollowUpSecondStackPanel.Visibility = Visibility.Collapsed;
            }

            if (ResultOption5CheckBox.IsChecked)
            {
                FollowUpGroupBox.Visibility = Visibility.Visible;
                FollowUpThirdStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                FollowUpThirdStackPanel.Visibility = Visibility.Collapsed;
            }

            if (ResultOption7CheckBox.IsChecked)
            {
                FollowUpGroupBox.Visibility = Visibility.Visible;
                FollowUpFinalStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                FollowUpFinalStackPanel.Visibility = Visibility.Collapsed;
            }
        }

        private void ResultFall_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Clears every result and then every follow-up, so switching results also drops the
            // follow-ups and notes of the old result.
            ResetInputSecondStep_IfPessimistisch(false);
            ResetInputSecondStep();

            SynRadioCheckBox rcb = sender as SynRadioCheckBox;
            if (rcb != null)
            {
                // Restores the sender's own new value, which the reset just cleared.
                rcb.IsChecked = e.NewValue;
            }
            // Only the follow-up panels are updated here; the subscription from InitPage still
            // reruns SetEnabled for the full state.
            SetEnableSecondStep();
        }

        private void ListenToRCB(SynRadioCheckBox rcb)
        {
            // Called once per box from InitPage; each call adds another handler.
            rcb.ValueChanged += PruefungRCB_ValueChanged;
        }
    }
}
