/*
 * Shows the risk-goal checks for the inherent risk section, driven by the sibling
 * InhaerentesRisikoPage on the same parent page. A refresh first picks which result text blocks
 * show from that page's fire and explosion flags. It then restores the saved answers onto this
 * page's radio check boxes and shows or collapses each matching irrelevance group. FillChomment
 * copies four choice names onto the summary boxes and reveals the summary and conclusion once
 * every visible group is answered. CheckCanBeFinished rebuilds the signature's open tasks from
 * unanswered groups and empty visible comment boxes, and it gates the signature.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Holders;
using Microsoft.Practices.ObjectBuilder2;
using MinoTia;
using GarlaLio.MVVM.Helpers.ViewModel;

namespace GarlaLio.Documents
{
    public partial class InhaerentesRisikoZielePage : WpBasicPage
    {
        public InhaerentesRisikoZielePage()
        {
            InitializeComponent();
            ExportOptions.ShowAttachments = AttachmentExportDefault.ShowAttachments(this);
        }

        // ==================== INIT ====================

        public override void InitPage()
        {
            InitializeComponent();

            // Every radio check box gets the handler, so any change re-derives the summary and
            // signature state through FillChomment.
            var checkboxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            checkboxes.ForEach(checkbox => checkbox.ValueChanged += CheckBox_ValueChanged);

            // Typing in a prefixed comment box reruns CheckCanBeFinished, so the open-task list
            // follows the comments as they are typed. Its return value is ignored here.
            UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Where(c => c.Name.StartsWith(StringPool.ReadPackedString(543252)))
                .ForEach(r => r.KeyUp += (_, __) => CheckCanBeFinished());

            SetVisibilityOfCommentaryBoxes();
        }

        /// <summary>
        /// The comment boxes (the prefixed rich text boxes) are shown; a box inside a collapsed
        /// group stays hidden with it.
        /// </summary>
        private void SetVisibilityOfCommentaryBoxes()
        {
            UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Where(c => c.Name.StartsWith(StringPool.ReadPackedString(543252)))
                .ForEach(c => c.Visibility = Visibility.Visible);
        }

        /// <summary>
        /// IsVisible is false when an ancestor is collapsed, so empty comments inside hidden groups
        /// are not required. With no prefixed boxes, Any is false and the result is true.
        /// </summary>
        private bool AreAllCommentariesFilled()
        {
            return UIHelper.FindLogicalChildren<SynRichTextBox>(this)
                .Any(c => c.IsVisible && c.Name.StartsWith(StringPool.ReadPackedString(543252)) && c.IsEmpty()) == false;
        }

        // ==================== EVENT HANDLERS ====================

        public override void RefreshResult()
        {
            // The order matters: checks are restored from the risk page before FillChomment
            // derives the summary from them, and InitPage runs last to hook the handlers and show
            // the comment boxes.
            RefreshResult_ObjectsOnRight();
            FillChecksAccordingToRisk();
            FillChomment();
            InitPage();
        }

        private void RefreshResult_ObjectsOnRight()
        {
            // This stays false when the parent is not a PrueffeldMainBasicPage, has no risk page,
            // or neither flag is set. In that case the result and conclusion status blocks are
            // shown instead of the first status and hint.
            bool istDokOk = false;

            var parentPage = ParentPage as PrueffeldMainBasicPage;
            if (parentPage != null)
            {
                var risikoPage = parentPage.Pages.OfType<InhaerentesRisikoPage>().FirstOrDefault();
                if (risikoPage != null)
                {
                    if (risikoPage.HatBrandgefahr || risikoPage.HatExplosionsUndStaubexplosionsgefahr)
                    {
                        istDokOk = true;
                    }
                }
            }
            FirstStatusTextBlock.Visibility = istDokOk.ToVisibility();
            ConclusionHintTextBlock.Visibility = istDokOk.ToVisibility();
            // These two blocks always get the opposite setting to the two above. For example,
            // HatBrandgefahr true gives true.ToVisibility() to the first pair and
            // false.ToVisibility() to this pair.
            ResultTextBlock.Visibility = (istDokOk == true ? false.ToVisibility() : true.ToVisibility());
            ConclusionStatusTextBlock.Visibility = (istDokOk == true ? false.ToVisibility() : true.ToVisibility());
        }

        private void FillChecksAccordingToRisk()
        {
            var parentPage = ParentPage as PrueffeldMainBasicPage;

            if (parentPage != null)
            {
                var risikoPage = parentPage.Pages.OfType<InhaerentesRisikoPage>().FirstOrDefault();
                if (risikoPage != null)
                {
                    // Only values whose name has the given prefix and that are stored under the
                    // risk page's context are restored, so answers saved for another context are
                    // never applied here.
                    var risikos = risikoPage.WpDocument.WpDocumentValues
                        .Where(c => (c.PersistenceId.StartsWith(StringPool.ReadPackedString(239682)) &&
                            c.ContextId == risikoPage.ValueContextId));

                    foreach (var risik in risikos)
                    {
                        // The stored value names the box to check within the radio group whose
                        // GroupName equals the PersistenceId.
                        SetValue(risik.PersistenceId, risik.ControlValue);

                        // The group box name swaps the packed prefix for "soEinUnwichtigeRisiken",
                        // so a value named prefix+"X" maps to group "soEinUnwichtigeRisikenX".
                        var groupName = risik.PersistenceId.Replace(StringPool.ReadPackedString(239682), "soEinUnwichtigeRisiken");
                        var groupBoxIrrelevant = UIHelper.FindLogicalChildren<SynGroupBox>(this).
                            FirstOrDefault(c => c.Name == groupName);

                        // A value with no matching group box, or with a null value, leaves that
                        // group's visibility as it was.
                        if (groupBoxIrrelevant != null && risik.ControlValue != null)
                        {
                            // When the stored value lacks the packed marker, the group is
                            // collapsed and conflicting checks in it are cleared. Otherwise it is
                            // shown.
                            if (!risik.ControlValue.Contains(StringPool.ReadPackedString(239735)))
                            {
                                groupBoxIrrelevant.Visibility = Visibility.Collapsed;
                                SetChecksForIrrevelant(groupBoxIrrelevant);
                            }
                            else
                            {
                                groupBoxIrrelevant.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears all checked boxes in the group only when two or more are checked, and keeps a
        /// single one. For example, cb_1_1 and cb_1_3 both checked leaves neither checked.
        /// </summary>
        private void SetChecksForIrrevelant(SynGroupBox irrelevant)
        {
            var checkedChecks = UIHelper.FindLogicalChildren<SynRadioCheckBox>(irrelevant)
                    .Where(c => c.IsChecked == true).ToList();

            if (checkedChecks.Count > 1)
            {
                checkedChecks.ForEach(c => c.IsChecked = false);
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            FillChomment();
        }

        private void FillChomment()
        {
            var chechedCheckboxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .Where(c => c.IsChecked == true && c.Name != string.Empty)
                .ToList();

            // Each summary box tests the checked box's own Visibility, not its ancestors'. A
            // checked box inside a collapsed group whose own Visibility is Visible still counts.
            Choice1CheckBox.IsChecked = chechedCheckboxes.Any(c => c.Name == "cb_1_1" && c.Visibility == Visibility.Visible);
            Choice2CheckBox.IsChecked = chechedCheckboxes.Any(c => c.Name == "cb_1_2" && c.Visibility == Visibility.Visible);
            Choice3CheckBox.IsChecked = chechedCheckboxes.Any(c => c.Name == "cb_1_3" && c.Visibility == Visibility.Visible);
            Choice4CheckBox.IsChecked = chechedCheckboxes.Any(c => c.Name == "cb_1_4" && c.Visibility == Visibility.Visible);

            // This call also rebuilds the signature's open-task list as a side effect.
            SignatureControl.IsEnabled = CheckCanBeFinished();

            bool allChecksFilled = AreAllChecksFilled();
            DummyResultElement.Visibility = (allChecksFilled ? Visibility.Collapsed : Visibility.Visible);
            SummaryGroupBox.Visibility = (allChecksFilled ? Visibility.Visible : Visibility.Collapsed);
            ConclusionGroupBox.Visibility = (allChecksFilled ? Visibility.Visible : Visibility.Collapsed);
        }

        private void SetValue(string controlName, string content)
        {
            // Boxes are matched by GroupName. A null content, or one matching no Name, checks
            // nothing, and existing checks are not cleared.
            var checkboxCandidates = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                    .Where(c => c.GroupName == controlName);

            foreach (var cb in checkboxCandidates)
            {
                if (content != null)
                {
                    if (cb.Name == content)
                    {
                        cb.IsChecked = true;
                    }
                }
            }
        }

        private bool AreAllChecksFilled()
        {
            // Only visible irrelevance groups are tested. With none visible, the loop is skipped
            // and the result is true.
            var irrelevants = UIHelper.FindLogicalChildren<SynGroupBox>(this)
                .Where(c => c.Name.StartsWith("soEinUnwichtigeRisiken") && c.Visibility == Visibility.Visible);

            foreach (var irrelevant in irrelevants)
            {
                var checkedChecks = UIHelper.FindLogicalChildren<SynRadioCheckBox>(irrelevant)
                    .Where(c => (c.Name == "cb_1_1" || c.Name == "cb_1_2" ||
                        c.Name == "cb_1_3" || c.Name == "cb_1_4") && c.IsChecked == true).ToList();

                // A group with none of the four choice names checked fails the whole test at once.
                if (checkedChecks.Count == 0)
                {
                    return false;
                }
            }

            return true;
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first makes the task list reflect only the current state. The result is
            // true only when neither check added a task.
            SignatureControl.ClearOpenTasks();
            if (AreAllChecksFilled() == false)
            {
                SignatureControl.AddOpenTask(AMProg.Language.c002e_CB_not_verified);
            }

            if (AreAllCommentariesFilled() == false)
            {
                SignatureControl.AddOpenTask(AMProg.Language.c0031_Provide_all_comments);
            }

            return !SignatureControl.HasOpenTasks;
        }
    }
}
