/*
 * Runs a WPF review page for a management report: it sets which group boxes show for the current
 * client and wires every SynRadioCheckBox to one shared handler. Each change stores the box's
 * value on the PruefungLageberichtRisiken child whose Name matches the box's Name. It then
 * recomputes AnyRisksRadioCheckBox and AllRisksRadioCheckBox from which risk controls are on
 * screen. IsWeiterePruefungNeeded, read from those boxes, chooses between the condition group and
 * a placeholder and adds an open task that blocks finishing.
 */
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Lagebericht
{
    /// <summary>
    ///     Interaction logic for GrundlegendePruefungLageberichtPage.xaml
    /// </summary>
    public partial class GrundlegendePruefungLageberichtPage
    {
        public GrundlegendePruefungLageberichtPage()
        {
            InitializeComponent();
            // Attachments are switched on in the export options as soon as the page is built,
            // before any load or init step.
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), true);
        }

        #region WpBasicPage

        public override void LoadPage()
        {
            // Risk controls settle their own visibility before the result, including the group-8
            // toggle and finish state, is refreshed.
            foreach (var item in this.FindLogicalChildren<PruefungLageberichtRisiken>())
            {
                item.UpdateVisibility();
            }

            RefreshResult();
        }

        public override void InitPage()
        {
            if (IsWeiterePruefung)
            {
                HeaderTextBlock.Text = Declarations.POINT_VIII_BESCHREIBUNG_WEITERE_PRUEFUNGEN;
                ConfirmationTextBlock.Text = Declarations.POINT_VIII_BESCHREIBUNG_WEITERE_PRUEFUNGEN_TEXT;
            }
            UpdateLayout();

            var mandant = WpSingleton.Instance.CurrentMandant;
            // The flags are compared with == true, so a null flag counts as false. Hidden keeps
            // the boxes' layout space, and both boxes stay hidden on a follow-up review.
            TargetGroupBox.Visibility = !IsWeiterePruefung &&
                                        (mandant.IstLand5 == true || mandant.IstLand1 == true ||
                                         mandant.IstLand4 == true)
                ? Visibility.Visible
                : Visibility.Hidden;
            DetailGroupBox.Visibility =
                !IsWeiterePruefung &&
                (mandant.IstLand1 == true || mandant.IstLand4 == true)
                    ? Visibility.Visible
                    : Visibility.Hidden;
            ReviewGroupBox.Visibility = mandant.IsKonzern.ToVisibility();

            this.FindLogicalChildren<SynRadioCheckBox>()
                .ToList()
                .ForEach(c => c.ValueChanged += PruefungLageberichRCB_ValueChanged);
            // Boxes that are already ticked and named are replayed through the evaluation, so the
            // risk controls and summary boxes match the loaded data before any user input.
            this.FindLogicalChildren<SynRadioCheckBox>()
                .Where(c => c.IsChecked && !string.IsNullOrWhiteSpace(c.Name))
                .ToList()
                .ForEach(c => TriggerLetterEvaluationFromControl(c));

            InitHelpTab();
            UpdateVocabulary();
            ToggleLibraryTexts();
        }

        public override void RefreshResult()
        {
            ToggleGroup8Visibility();
            LanguageUpdate();
            ToggleLibraryTexts();
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks are rebuilt on every check, so a task disappears once its condition no
            // longer holds.
            DocumentSignature.ClearOpenTasks();
            if (!IsWeiterePruefungNeeded)
            {
                DocumentSignature.AddOpenTask(Texte.POINT_VIII_BESCHREIBUNG_WEITERE_PRUEFUNGEN_HINWEIS_NICHT_ABGESCHLOSSEN);
            }

            if (this.FindLogicalChildren<PruefungLageberichtRisiken>()
                .Any(x => !x.CanBeFinished))
            {
                DocumentSignature.AddOpenTask(Texte.REGUIREMENTS_NOT_FULFILLED);
            }

            return Holders.OpenTasksCheck.HasNoOpenTasks(this, DocumentSignature, true);
        }

        #endregion WpBasicPage

        #region Events Pruefung Risiken

        private void TriggerLetterEvaluationFromControl(SynRadioCheckBox ctrlRBcheckbox)
        {
            if (ctrlRBcheckbox != null)
            {
                string tag = ctrlRBcheckbox.Name;

                // && binds tighter than ||, so a named box always passes. An unnamed box passes
                // only with non-empty text other than FALSCH in any casing, so an unnamed box
                // reading "falsch" is skipped.
                if (!string.IsNullOrEmpty(tag) ||
                    !string.IsNullOrEmpty(ctrlRBcheckbox.Text) &&
                    ctrlRBcheckbox.Text.ToUpper() != "FALSCH")
                {
                    var Risiken = this.FindLogicalChildren<PruefungLageberichtRisiken>().ToList();

                    if (!(string.IsNullOrEmpty(tag)))
                    {
                        // When no risk control has the box's Name, nothing is recorded, but the
                        // summary boxes are still recomputed.
                        var Risk = Risiken.FirstOrDefault(x => x.Name == tag);
                        if (Risk != null)
                        {
                            // An unticked box stores an empty string, not its ValueOfGroupRadioButton, so
                            // clearing a tick also clears the recorded status.
                            string compareValue = string.Empty;
                            if (ctrlRBcheckbox.IsChecked)
                            {
                                compareValue = ctrlRBcheckbox.ValueOfGroupRadioButton;
                            }

                            Risk.LastStatus = compareValue;
                        }
                    }

                    // IsVisible is also false while a parent is hidden, so only risks actually on
                    // screen count.
                    bool DisplayOnlyNegative =
                        Risiken.Any(c => c.Visibility == Visibility.Visible && c.IsVisible);
                    AnyRisksRadioCheckBox.IsChecked = DisplayOnlyNegative;
                    if (!DisplayOnlyNegative)
                    {
                        // Recalculated only when no risk is shown: it ticks when every risk is
                        // either not set Visible or matches its template. Otherwise it keeps its
                        // previous state.
                        AllRisksRadioCheckBox.IsChecked =
                            Risiken.All(c => c.Visibility != Visibility.Visible || c.IsResultCorrespondingToTemplate);
                    }
                }
            }
        }

        private void PruefungLageberichRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            TriggerLetterEvaluationFromControl(sender as SynRadioCheckBox);
            ToggleGroup8Visibility();
        }

        #endregion Events Pruefung Risiken

        #region Reset Uebersicht Ergebnis

        public bool IsWeiterePruefungNeeded
        {
            get
            {
                // Only with the pre-check active and the condition box ticked does the any-risks
                // box decide. In every other case a further review counts as needed.
                if (IS_VORPRUEFUNG_ERRICHTEN)
                {
                    if (ConditionGroupBox.IsChecked)
                    {
                        return AnyRisksRadioCheckBox.IsChecked;
                    }
                }
                return true;
            }
        }

        private void SetGroup8Visibility()
        {
            // Starts from the default layout, so the branch below only switches it when further
            // review is needed.
            ConditionGroupBox.Visibility = Visibility.Hidden;
            DummyResultControl.Visibility = Visibility.Visible;
        }

        #endregion Reset Uebersicht Ergebnis

        #region Interne Methoden

        private void ToggleGroup8Visibility()
        {
            SetGroup8Visibility();
            FreeFieldsControl.IsEnabled = false;
            if (IsWeiterePruefungNeeded)
            {
                ConditionGroupBox.Visibility = Visibility.Visible;
                DummyResultControl.Visibility = Visibility.Hidden;
            }

            // Runs after the visibility change, so the signature's finish flag reflects the
            // current summary boxes.
            Holders.SignatureFinishSetter.SetCanBeFinished(DocumentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        #endregion Interne Methoden
    }
}
