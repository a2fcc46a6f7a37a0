/*
 * Code-behind for a going-concern assessment page that shows or hides its groups according to
 * group (Konzern) settings and the radio selections on the page. At construction the result text
 * and the group-related sections are set once from the current year-end's settings. InitPage hooks
 * every SynRadioCheckBox so that any change reruns InitView, which first collapses the result
 * groups and then reopens them according to the radios and the program context. IsPruefungNeeded
 * links the two: it reads the group flags and the visibility of groupNote as InitView left it, and
 * decides what the signature check compares against.
 */
using System;
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents.GoingConcern
{
    /// <summary>
    /// Interaktionslogik für EinschaetzungGoingConcernPage.xaml
    /// </summary>
    public partial class EinschaetzungGoingConcernPage : WpBasicPage
    {
        private WpSettingsManager? _settCache;
        /// <summary>
        /// The singleton instance is fetched on first use and cached in _settCache, so later reads
        /// of the group flags skip the Instance lookup.
        /// </summary>
        private WpSettingsManager SettingsManager => _settCache ??= WpSettingsManager.Instance;

        /// <summary>
        /// Der Dialog wird initialisiert
        /// </summary>
        public EinschaetzungGoingConcernPage()
        {
            // Named elements only exist after InitializeComponent, so it must run before anything
            // that touches them.
            InitializeComponent();

            this.AdditionalInitializeComponentCalls(BackedUpOldXaml.EinschaetzungGoingConcernPage);

            // The result text and group sections are set only here; a radio change does not rerun
            // them, only InitView.
            ShowErgebnisText();

            ShowKonzernPart();
        }

        private void ShowKonzernPart()
        {
            // The associated-company group appears for either kind of group audit, but its details
            // and both joint-venture groups appear only when the group is self-audited.
            groupAssociatedCompany.Visibility = IsKonzernSelbstGeprueft || HasKonzernTeilbereichspruefer ? Visibility.Visible : Visibility.Collapsed;
            groupAssociatedCompanyDetails.Visibility = IsKonzernSelbstGeprueft ? Visibility.Visible : Visibility.Collapsed;
            groupJointVenture.Visibility = IsKonzernSelbstGeprueft ? Visibility.Visible : Visibility.Collapsed;
            groupJointVentureDetails.Visibility = IsKonzernSelbstGeprueft ? Visibility.Visible : Visibility.Collapsed;

            // The team reviewer groups need a self-audited group and also a true result from the
            // matching checker. Without a self-audited group they stay hidden whatever the checker
            // returns.
            groupTeamReviewer.Visibility = IsKonzernSelbstGeprueft && Holders.ReviewerChecker.Check(this) ? Visibility.Visible : Visibility.Collapsed;
            groupTeamReviewerDetails.Visibility = IsKonzernSelbstGeprueft && Holders.ReviewChecker.Check(this) ? Visibility.Visible : Visibility.Collapsed;

            // The self-assessed panel depends only on the component-auditor flag, while the two
            // groups inside it depend only on the checkers.
            panelSelfAssessed.Visibility = HasKonzernTeilbereichspruefer ? Visibility.Visible : Visibility.Collapsed;
            groupSelfAssessed.Visibility = Holders.ReviewerChecker.Check(this) ? Visibility.Visible : Visibility.Collapsed;
            groupReviewerDetails.Visibility = Holders.ReviewChecker.Check(this) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Gibt es einen Konzern und ist es ein assoziiertes Unternehmen (wichtig für die Text-Anzeige in der Maske)
        /// </summary>
        public bool IsKonzernAssoziiertesUnternehmen => WpSingleton.IsKonzernModuleActive && IsKonzernAssoziiertesUnternehmenLocal();

        private bool IsKonzernAssoziiertesUnternehmenLocal()
        {
            // Without an open year-end the answer is false.
            var currentKonzern = WpSingleton.Instance.CurrentJahresabschluss;

            if (currentKonzern != null)
            {
                var konzernSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.AssoziiertesUnternehmen, null);

                // A missing or non-boolean value yields false.
                if (konzernSetting != null && konzernSetting.GetBoolValue() == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gibt es einen Konzern und ist es ein Gemeinschaftsunternehmen (wichtig für die Text-Anzeige in der Maske)
        /// </summary>
        public bool IsKonzernGemeinschaftunternehmen => WpSingleton.IsKonzernModuleActive && IsKonzernGemeinschaftunternehmenLocal();


        private bool IsKonzernGemeinschaftunternehmenLocal()
        {
            var currentKonzern = WpSingleton.Instance.CurrentJahresabschluss;

            if (currentKonzern != null)
            {
                var konzernSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.Gemeinschaftsunternehmen, null);

                // A missing or invalid value counts as no joint venture.
                if (konzernSetting != null && konzernSetting.GetBoolValue() == true)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsKonzernSelbstGeprueftLocal()
        {
            var currentKonzern = WpSingleton.Instance.CurrentJahresabschluss;

            if (currentKonzern != null)
            {
                var konzernSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.IsSelbstGeprueft, null);

                // A missing or non-boolean value yields false.
                if (konzernSetting != null && konzernSetting.GetBoolValue() == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gibt es einen Konzern und gibt es selbst einen Teilbereichsprüfer für diesen Konzern (wichtig für die Text-Anzeige in der Maske)
        /// </summary>
        public bool HasKonzernTeilbereichspruefer => WpSingleton.IsKonzernModuleActive && HasKonzernTeilbereichsprueferLocal();

        private bool HasKonzernTeilbereichsprueferLocal()
        {
            var currentKonzern = WpSingleton.Instance.CurrentJahresabschluss;

            if (currentKonzern != null)
            {
                var konzernSetting = SettingsManager.GetSetting(PropertyName.JAP.Konzern.HasTeilbereichspruefer, null);

                // This mirrors IsKonzernSelbstGeprueftLocal with the component-auditor key. A
                // missing or non-boolean value yields false.
                if (konzernSetting != null && konzernSetting.GetBoolValue() == true)
                {
                    return true;
                }
            }

            return false;
        }

        private void ShowErgebnisText()
        {
            string text;

            if (WpSingleton.IsKonzernModuleActive)
            {
                // With the group module active the text comes from the string pool by its id;
                // otherwise GoingConcernResultText supplies it.
                text = Holders.StringPool.ReadPackedString(43879);
            }
            else
            {
                text = Holders.GoingConcernResultText.GetText();
            }

            resultTextBlock.Text = text;
        }

        /// <summary>
        /// Gibt es einen Konzern und ist dieser selbst geprüft oder immerhin ein Teilbereich (wichtig für die Text-Anzeige in der Maske)
        /// </summary>
        public bool IsKonzernSelbstGepruftOrTeilbereich => IsKonzernSelbstGeprueft || HasKonzernTeilbereichspruefer;

        /// <summary>
        /// Gibt es einen Konzern und ist dieser selbst geprüft (wichtig für die Text-Anzeige in der Maske)
        /// </summary>
        public bool IsKonzernSelbstGeprueft => WpSingleton.IsKonzernModuleActive && IsKonzernSelbstGeprueftLocal();

        /// <summary>
        /// Registration happens here rather than in the constructor, after base.InitPage has run.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            // Each SynRadioCheckBox found among the logical children gets the handler, so any
            // radio change triggers a full InitView.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(RegisterValueChanged);

            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        public override void RefreshResult()
        {
            // InitView rebuilds the visibility before the result-changed event is raised, so
            // listeners see the new state.
            InitView();

            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        /// <summary>
        /// Only the result groups and dummyResult are collapsed; panelSubordinate and the radios
        /// keep their state.
        /// </summary>
        private void ResetView()
        {
            groupNote.Visibility = Visibility.Collapsed;
            groupDetail.Visibility = Visibility.Collapsed;
            groupConcernResult.Visibility = Visibility.Collapsed;
            groupExtraOne.Visibility = Visibility.Collapsed;
            dummyResult.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Wenn der Konzern geprüft ist (selbst oder Teilbereich), muss die Inhalte auch nicht geprüft werden
        /// </summary>
        public bool IsPruefungNeeded => IsKonzernSelbstGepruftOrTeilbereich == false || groupNote.Visibility == Visibility.Visible;

        /// <summary>
        /// Prüft zusätzlich die Unterschrift des Dokuments
        /// </summary>
        /// <returns>true wenn alle nötigen Werte ausgefüllt sind.</returns>
        public override bool CheckCanBeFinished()
        {
            // The signature element is made visible before the open-tasks check, whatever the
            // outcome.
            documentSignature.Visibility = Visibility.Visible;

            if (IsPruefungNeeded == false)
            {
                // When no check is needed, the compare value is replaced by message text 64
                // instead of the bool that InitView last stored.
                documentSignature.CompareValue = MsgText(64);
            }

            return Holders.OpenTasksCheck.HasNoOpenTasks(this, documentSignature, false);
        }

        private void EinschaetzungRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            InitView();
        }

        private void InitView()
        {
            // ResetView runs first, so groupNote is collapsed when IsPruefungNeeded is read next.
            // For a self-audited group the condition is therefore false, and the whole block is
            // skipped.
            ResetView();

            if (IsPruefungNeeded)
            {
                dummyResult.Visibility = Visibility.Visible;

                if (Holders.GroupModeInactiveCheck.IsKonzernModusInactive(Holders.ProgramContext.GetCurrentContext()))
                {
                    panelSubordinate.Visibility = Visibility.Visible;

                    // Any one of the odd assessment radios shows the result and the note. For
                    // example, radioAssessmentThree checked gives groupConcernResult and groupNote
                    // visible.
                    if (radioAssessmentOne.IsChecked == true
                        || radioAssessmentThree.IsChecked == true
                        || radioAssessmentFive.IsChecked == true
                        || radioAssessmentSeven.IsChecked == true)
                    {
                        groupConcernResult.Visibility = Visibility.Visible;
                        groupNote.Visibility = Visibility.Visible;
                    }
                    else if (radioAssessmentTwo.IsChecked == true)
                    {
                        if (radioAssessmentFour.IsChecked == true
                            && radioAssessmentSix.IsChecked == true)
                        {
                            if (radioAssessmentEight.IsChecked == true)
                            {
                                groupExtraOne.Visibility = Visibility.Visible;
                                groupDetail.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }

                // This applies only when the group module is active and the year-end is not in group mode.
                // radioAdditionalOne and radioAdditionalTwo then decide on their own whether note
                // and detail are shown, replacing what the assessment branch set.
                if (WpSingleton.IsKonzernModuleActive)
                {
                    if (!Holders.ProgramContext.GetCurrentContext().IsKonzernModusActive)
                    {
                        groupConcernResult.Visibility = Visibility.Collapsed;
                        groupNote.Visibility = Visibility.Collapsed;
                        groupDetail.Visibility = Visibility.Collapsed;

                        // The two additional radios act independently here, so both note and
                        // detail can be visible at once.
                        if (radioAdditionalOne.IsChecked == true)
                        {
                            groupNote.Visibility = Visibility.Visible;
                        }

                        if (radioAdditionalTwo.IsChecked == true)
                        {
                            groupDetail.Visibility = Visibility.Visible;
                        }
                    }
                }

                // This block reads the same context again. In group mode the review radios decide
                // the groups, and panelSubordinate is shown even if the earlier branch did not
                // show it.
                if (Holders.ProgramContext.GetCurrentContext().IsKonzernModusActive)
                {
                    panelSubordinate.Visibility = Visibility.Visible;

                    // While radioCompleted is not visible, both its checked and enabled state are
                    // set from embedded values and groupCompleted is refreshed. Once it is
                    // visible, only its enabled state is set, so a user's choice is kept.
                    if (!Holders.VisibleCheck.IsVisible(radioCompleted))
                    {
                        Holders.RadioCheckBoxCheckedSetter.SetChecked(radioCompleted, Holders.EmbeddedData.ReadInt32(77132) != 0);
                        Holders.ElementEnabler.SetEnabled(radioCompleted, Holders.EmbeddedData.ReadInt32(77136) != 0);
                        groupCompleted.Refresh();
                    }
                    else
                    {
                        Holders.ElementEnabler.SetEnabled(radioCompleted, Holders.EmbeddedData.ReadInt32(77140) != 0);
                    }

                    // Any one of the five odd review radios shows the result and the note.
                    if (radioReviewOne.IsChecked == true
                        || radioReviewThree.IsChecked == true
                        || radioReviewFive.IsChecked == true
                        || radioReviewSeven.IsChecked == true
                        || radioReviewNine.IsChecked == true)
                    {
                        groupConcernResult.Visibility = Visibility.Visible;
                        groupNote.Visibility = Visibility.Visible;
                    }
                    else if (radioReviewTwo.IsChecked == true)
                    {
                        // Detail needs the full chain Two, Four, Six, Eight and radioCompleted.
                        // Leaving radioCompleted unchecked keeps extra and detail hidden even with
                        // all four reviews checked.
                        if (radioReviewFour.IsChecked == true)
                        {
                            if (radioReviewSix.IsChecked == true
                                && radioReviewEight.IsChecked == true
                                && radioCompleted.IsChecked == true)
                            {
                                groupExtraOne.Visibility = Visibility.Visible;
                                groupDetail.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }

            // This is evaluated after the branches, so it reflects the groupNote visibility that
            // the branches set. A self-audited group with the note shown gives true; with the note
            // hidden it gives false.
            documentSignature.CompareValue = IsPruefungNeeded;
        }

        private void RegisterValueChanged(SynRadioCheckBox radioCheckBox)
        {
            // The handler is added on each InitPage call without removing an earlier one.
            radioCheckBox.ValueChanged += EinschaetzungRCB_ValueChanged;
        }
    }
}
