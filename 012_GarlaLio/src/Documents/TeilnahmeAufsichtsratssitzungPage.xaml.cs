/*
 * Drives a WPF page that records attendance at a supervisory board meeting, in a combined or
 * group-audit form depending on a stored setting and the group mode flag. InitPage decides whether
 * the work advice is combined. If so, it rewrites the stored document entry in the database and
 * collapses most sections, then wires every SynRadioCheckBox to a change handler and relabels two
 * of them in group mode. Each answer change resets and recomputes which result boxes are visible.
 * Every recompute ends in CheckCanBeFinished, which rebuilds the signature control's open-task
 * list and derives whether the page may be finished.
 */
using GarlaLio.WpSettings;
using GarlaLio.DataAccess;
using System.Windows;
using System.Windows.Controls;
using EntityModel = GarlaLio.Models.Entities;
using System.Linq;
using System.Windows.Input;
using GarlaLio.Extensions;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using MinoTia;

namespace GarlaLio.Documents
{
    public partial class TeilnahmeAufsichtsratssitzungPage : WpBasicPage
    {
        public TeilnahmeAufsichtsratssitzungPage()
        {
            this.InitializeComponent();
            ApplyPageHostConfiguration(true);
            // In group mode the header is swapped for the group wording; otherwise the XAML text
            // stays.
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                HeaderTextBlock.Text = Properties.Resources.TeilnahmeAufsichtsratssitzung_GroupHeader;
            }
        }

        public override void InitPage()
        {
            base.InitPage();
            if (GetCombinedWorkadvice())
            {
                // Persisted before the sections are hidden: the document entry gets the combined
                // or group name and is enabled, job relevant and visible.
                UpdateDocument(true);
                HideSections();
            }
            if (GetCombinedWorkadvice() || HasSupervisoryBoard)
            {
                ParticipationGroupBox.Visibility = Visibility.Visible;
            }
            // Every SynRadioCheckBox in the logical tree gets the handler, so any answer change
            // reruns the visibility logic; handlers are added again on each call of InitPage.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c => c.ValueChanged += CheckBox_ValueChanged);

            SetCheckBoxTexts();
            // Runs after the handlers are attached and the texts are set, so the first result
            // layout and finish check reflect the loaded state.
            this.RefreshResult();
        }

        #region setup page
        /// <summary>
        /// set the texts of certain checkboxes for a group audit
        /// </summary>
        private void SetCheckBoxTexts()
        {
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                var optional = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();

                foreach (SynRadioCheckBox field in optional)
                {
                    // The current Text doubles as a key; once it is replaced by the resource text
                    // it no longer matches, so a repeated call leaves the field unchanged.
                    string tag = field.Text;
                    if (tag == "AlleAnwesend")
                    {
                        field.Text = Properties.Resources.TeilnahmeAufsichtsratssitzung_GroupAllPresent;
                    }
                    else if (tag == "DoppelbelastungUnzumutbar")
                    {
                        field.Text = Properties.Resources.TeilnahmeAufsichtsratssitzung_GroupDoubleBurden;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the stored document entry of this page
        /// </summary>
        private void UpdateDocument(bool isCombined)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                db.Attach(WpSingleton.Instance.CurrentMandant);
                // First throws if no document of this default type exists for the current
                // Jahresabschluss, so the page relies on that row already existing.
                EntityModel.WpDocument document = db.WpDocuments.First(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                    && d.WpDefaultDocumentId == WpDefaultDocumentGuid.TeilnahmeAufsichtsratssitzung);
                if (isCombined)
                {
                    if (WpSingleton.Instance.IsKonzernModusActive)
                    {
                        document.Name = Properties.Resources.TeilnahmeAufsichtsratssitzung_GroupDocumentName;
                    }
                    else
                    {
                        document.Name = Properties.Resources.TeilnahmeAufsichtsratssitzung_CombinedDocumentName;
                    }
                    document.IsEnabled = true;
                    document.IsJobRelevant = true;
                    document.IsVisible = true;
                }
                else
                {
                    // The non-combined branch restores the plain name and switches all three flags
                    // off.
                    document.Name = Properties.Resources.TeilnahmeAufsichtsratssitzung_DocumentName;
                    document.IsEnabled = false;
                    document.IsJobRelevant = false;
                    document.IsVisible = false;
                }
                db.Attach(document);
                // Changes are written immediately; the context is disposed at the end of the using
                // block.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Hides the sections that are not needed for a combined workadvice
        /// </summary>
        private void HideSections()
        {
            ReasonTextBox.Visibility = Visibility.Collapsed;
            NotesTextBox.Visibility = Visibility.Collapsed;
            SectionOneGroupBox.Visibility = Visibility.Collapsed;
            SectionTwoGroupBox.Visibility = Visibility.Collapsed;
            SectionThreeGroupBox.Visibility = Visibility.Collapsed;
            SectionFourGroupBox.Visibility = Visibility.Collapsed;
            // ExtraGroupBox is collapsed only when HasAdditionalInformation is true; otherwise its
            // visibility stays as the XAML sets it.
            if (HasAdditionalInformation)
            {
                ExtraGroupBox.Visibility = Visibility.Collapsed;
            }
            ApprovalGroupBox.Visibility = Visibility.Collapsed;
            SignatureGroupBox.Visibility = Visibility.Collapsed;
            CommentGroupBox.Visibility = Visibility.Collapsed;
            ClosingGroupBox.Visibility = Visibility.Collapsed;
        }
        #endregion setup page

        public override void RefreshResult()
        {
            // Result controls are updated before the base refresh; unlike the change handler, this
            // path does not reset visibility first, so boxes shown earlier stay visible.
            UpdateResultControls();
            base.RefreshResult();
        }

        /// <summary>
        /// Resets the visibility of the DummyResult and the related Controls
        /// </summary>
        private void ResetResultVisibility()
        {
            DummyResult.Visibility = Visibility.Collapsed;
            OwnAttendanceGroupBox.Visibility = Visibility.Collapsed;
            GuestGroupBox.Visibility = Visibility.Collapsed;
            ReasonGroupBox.Visibility = Visibility.Collapsed;
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Clearing first matters: UpdateResultControls only ever turns the attendance boxes
            // on, so without the reset a box shown for one state would persist after the state
            // changes.
            ResetResultVisibility();
            UpdateResultControls();
        }

        private void UpdateResultControls()
        {
            // Example: with a combined work advice and AttendancePanel visible, GuestGroupBox and
            // DummyResult are shown, and ReasonGroupBox is shown too if GuestNoRadio is checked.
            // When AttendancePanel is hidden, neither answer box is turned on here.
            if (AttendancePanel.IsVisible)
            {
                if (GetCombinedWorkadvice())
                {
                    GuestGroupBox.Visibility = Visibility.Visible;
                } else {
                    OwnAttendanceGroupBox.Visibility = Visibility.Visible;
                }
                DummyResult.Visibility = Visibility.Visible;
            }
            if ((OwnAttendanceGroupBox.Visibility == Visibility.Visible && OwnAttendeeNoRadio.IsChecked)
                || (GuestGroupBox.Visibility == Visibility.Visible && GuestNoRadio.IsChecked))
            {
                ReasonGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                ReasonGroupBox.Visibility = Visibility.Collapsed;
            }

            // Each visibility pass ends by recomputing the finish flag, which also rebuilds the
            // open-task list.
            SignatureControl.CanBeFinished = CheckCanBeFinished();
        }

        private bool GetCombinedWorkadvice()
        {
            var wpSettingsManager = WpSettingsManager.Instance;
            var isCombined = wpSettingsManager.GetSetting("IsCombinedVerification", null)?.GetBoolValue();
            // With IsCombinedWorkadviceMission true the setting is ignored; otherwise only a
            // stored true counts, so a missing setting or a missing value gives false.
            if (!IsCombinedWorkadviceMission)
            {
                return isCombined == true;
            }
            return true;
        }

        public override bool CheckCanBeFinished()
        {
            // Cleared first so that repeated calls, such as one per key release, do not stack
            // duplicate tasks.
            SignatureControl.ClearOpenTasks();

            if (!AttendancePanel.IsVisible)
            {
                SignatureControl.AddOpenTask(Properties.Resources.TeilnahmeAufsichtsratssitzung_ParticipationMissing);
            }
            // A visible answer box with neither radio checked counts as unanswered; hidden boxes
            // are ignored.
            if (
                (OwnAttendanceGroupBox.Visibility == Visibility.Visible
                    && !OwnAttendeeYesRadio.IsChecked
                    && !OwnAttendeeNoRadio.IsChecked)
                || (GuestGroupBox.Visibility == Visibility.Visible
                    && !GuestYesRadio.IsChecked
                    && !GuestNoRadio.IsChecked)
            )
            {
                SignatureControl.AddOpenTask(Properties.Resources.TeilnahmeAufsichtsratssitzung_AnswerMissing);
            }
            #region CheckReasons
            // This task is added only while the reason input is empty and the No radio of a
            // visible answer box is checked.
            if (!ResultReasonInput.HasText)
            {
                if ((OwnAttendeeNoRadio.IsChecked && OwnAttendanceGroupBox.Visibility == Visibility.Visible)
                    || (GuestNoRadio.IsChecked && GuestGroupBox.Visibility == Visibility.Visible))
                {
                    SignatureControl.AddOpenTask("Grund kann nicht erfasst werden, da keine anwesenden Mitarbeiter dokumentiert werden");
                }
            }
            #endregion CheckReasons

            // The warnings added above on the SignatureControl decide the verdict.
            return !SignatureControl.HasOpenTasks;
        }

        // Values nothing in the program sets: they keep their defaults.
        private static bool HasSupervisoryBoard { get; set; }

        private static bool HasAdditionalInformation { get; set; }

        private static bool IsCombinedWorkadviceMission { get; set; }

        // The program has no page host configuration: this step does nothing.
        private void ApplyPageHostConfiguration(bool value)
        {
        }

        #region Event Handlers
        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-runs the check on each key release so the open-task list follows the reason text;
            // the returned flag is discarded and CanBeFinished is not reassigned here.
            CheckCanBeFinished();
        }
        #endregion Event Handlers
    }
}
