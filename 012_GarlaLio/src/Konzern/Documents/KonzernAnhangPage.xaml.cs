/*
 * Drives a checklist page where radio selections and free-field questions decide which tagged
 * group boxes and which result section are shown, and whether the page's signature may be
 * finished. InitPage must run first. It wires every radio box to AddFreieFragen and the free-field
 * panel to ValidationFreifelder, then records which group boxes are hidden at that moment.
 * AddFreieFragen is the central refresh path. It recomputes _hasResolutions, which both the result
 * section's visibility and CheckCanBeFinished read. Choosing "no" on the asset question forces the
 * principle question to "no" and locks it.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Konzern.Models;
using GarlaLio.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Konzern.Documents
{
    public partial class KonzernAnhangPage
    {
        #region Fields

        /// <summary>
        /// Group boxes that were hidden when InitPage ran and whose Tag is not "" (a null Tag also
        /// passes). PruefungSelectionChanged skips its tag matching for these and sets them
        /// Visible.
        /// </summary>
        List<SynGroupBox> _subFreifelderValidation = new List<SynGroupBox>();
        List<Subsidiary> _comp = new List<Subsidiary>();
        /// <summary>
        /// True when no visible free question is half filled. It stays false until
        /// ValidationFreifelder first runs, so CheckCanBeFinished adds task 21 before any
        /// validation.
        /// </summary>
        bool _hasResolutions;

        #endregion Fields

        #region Constructor

        public KonzernAnhangPage()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Methodes
        public override void InitPage()
        {
            _comp = Result.GetAvailableSubsidiariesOnWpBasicPage("KonzernrechnungslegungspflichtPage", this, WpPersistenceId.Subsidiaries).ToList();

            var pruefungen = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();

            // Every radio change reruns AddFreieFragen, so visibility and the finish state follow
            // each selection.
            pruefungen.ForEach(o => o.ValueChanged += PruefungAnhangRCB_ValueChanged);
            freifelderPanel.QuestionVisibilityChanged += FreieFragen_QuestionVisibilityChanged;

            ResultFeststellungen_SetVisibility();
            Grundsatz_Border_A();

            // Taken after the two visibility setup calls, so it reflects their state. Boxes hidden
            // here are later forced Visible by PruefungSelectionChanged.
            _subFreifelderValidation = UIHelper.FindLogicalChildren<SynGroupBox>(this)
                .Where(o => o.Visibility != Visibility.Visible && o.Tag?.ToString() != string.Empty).ToList();

            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        private void FreieFragen_QuestionVisibilityChanged(FreifelderBasic arg1, FreifelderVisibilityChangedEventArgs arg2)
        {
            ValidationFreifelder();
        }

        /// <summary>
        /// A visible question counts as a problem when exactly one of "question text" and "a radio
        /// checked" is filled. For example, text filled with nothing checked is a problem, while
        /// both empty or both filled is fine. If no visible questions exist, Any is false and
        /// _hasResolutions becomes true.
        /// </summary>
        private void ValidationFreifelder()
        {
            var jaNeins = UIHelper.FindLogicalChildren<GenericJaNeinEntfaellt>(freifelderPanel).Where(o => o.Visibility == Visibility.Visible).ToList();

            if (jaNeins.Any(o =>
                {
                    // This branch covers empty text or some radio checked. Inside it, a problem is
                    // reported only for checked-but-empty; the fall-through true at 74 covers
                    // text-but-unchecked.
                    if (Holders.RichTextEmptyCheck.IsEmpty(o.QuestionText) ||
                        !UIHelper.FindLogicalChildren<SynRadioCheckBox>(o.Frame).All(rb => !rb.IsChecked))
                    {
                        return UIHelper.FindLogicalChildren<SynRadioCheckBox>(o.Frame).Any(rb => rb.IsChecked) &&
                               Holders.RichTextEmptyCheck.IsEmpty(o.QuestionText);
                    }

                    return true;
                }))
            {
                _hasResolutions = false;
                return;
            }

            _hasResolutions = true;
        }

        /// <summary>
        /// The base check runs first. Only when it is not true and CanPageBeLoaded is false does
        /// the page show an error and refuse. Otherwise the base check is evaluated a second time
        /// and its value returned.
        /// </summary>
        public override bool CanPageBeOpened()
        {
            var step = (bool?)base.CanPageBeOpened();

            if (step != true && !CanPageBeLoaded)
            {
                var result =
                    SynMessageBox.Show(Properties.Resources.CouldNotOpenPageBecauseOfColor, Properties.Resources.ValidationCaptionTitle,
                        SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);

                return false;
            }

            return base.CanPageBeOpened();
        }

        public override void RefreshResult()
        {
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
            AddFreieFragen();
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first keeps tasks from an earlier run from piling up, because every rule
            // below adds afresh.
            Holders.OpenTaskClearer.ClearOpenTasks(documentSignature);

            if (!Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                Holders.OpenTaskAdder.AddOpenTask(documentSignature, Holders.NotSelectedMessage.GetText());
            }

            if (resultGroupBox.Visibility == Visibility.Visible)
            {
                // Task 17 applies only while the result group is visible and neither yes nor no is
                // chosen.
                if (resultYesRadio.IsChecked != true)
                {
                    if (resultNoRadio.IsChecked != true)
                        Holders.OpenTaskAdder.AddOpenTask(documentSignature, Properties.Resources.MandatoryText_Anhang_17);
                }
            }

            // Checked regardless of the group's visibility: a "no" result needs explanatory text.
            if (resultNoRadio.IsChecked == true)
            {
                if (Holders.RichTextEmptyCheck.IsEmpty(resultRichTextBox))
                    Holders.OpenTaskAdder.AddOpenTask(documentSignature, Properties.Resources.MandatoryText_Anhang_18);
            }

            if (!_hasResolutions)
            {
                Holders.OpenTaskAdder.AddOpenTask(documentSignature, Properties.Resources.MandatoryText_Anhang_21);
            }

            return Holders.OpenTasksCheck.HasNoOpenTasks(this, documentSignature, true);
        }

        private void PruefungAnhangRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            AddFreieFragen();
        }

        private void Pruefung_PanelsInvisible()
        {
            resultGroupBox.Visibility = Visibility.Collapsed;
            dummyResultPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The order matters. Panels are hidden, question visibility is refreshed, group boxes are
        /// updated, and only then are the free fields validated against the now-visible questions.
        /// </summary>
        private void AddFreieFragen()
        {
            // Hiding first means the result section stays hidden unless the check below shows it
            // again.
            Pruefung_PanelsInvisible();
            freifelderPanel.CheckQuestionVisibility(true);

            PruefungSelectionChanged();

            ValidationFreifelder();

            // The result section appears only when at least one radio is checked and no free
            // question is half filled.
            if (Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                if (_hasResolutions)
                {
                    resultGroupBox.Visibility = Visibility.Visible;
                    dummyResultPanel.Visibility = Visibility.Visible;
                }
            }

            // The finish flag is recomputed last, after all visibility changes it depends on.
            Holders.SignatureFinishSetter.SetCanBeFinished(documentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        private void AnlageVermoegen_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            Grundsatz_Border_A();
            AddFreieFragen();
        }

        #endregion Methodes

        #region Events

        /// <summary>
        /// Each group box with a Tag other than "" starts as Visible. For the six known tags, it is
        /// shown only while its paired radio is checked; unknown tags and boxes in
        /// _subFreifelderValidation stay Visible.
        /// </summary>
        private void PruefungSelectionChanged()
        {
            var pruefungen = UIHelper.FindLogicalChildren<SynGroupBox>(this)
                .Where(o => o.Tag?.ToString() != string.Empty).ToList();

            foreach (var pruefung in pruefungen)
            {
                var _name = pruefung.Tag?.ToString();

                var visibility = Visibility.Visible;

                if (!_subFreifelderValidation.Contains(pruefung))
                {
                    if (_name == Properties.Resources.wBORLEmpty_AKS_001)
                    {
                        visibility = pruefungRadio18.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else if (_name == Properties.Resources.wBORLEmpty_AKS_002)
                    {
                        visibility = grundsatzRadioNo.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else if (_name == Properties.Resources.wBORLEmpty_AKS_003)
                    {
                        visibility = radioGroup4No.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else if (_name == Properties.Resources.wBORLEmpty_AKS_004)
                    {
                        visibility = radioGroup5No.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else if (_name == Properties.Resources.wBORLEmpty_AKS_005)
                    {
                        visibility = radioGroup6No.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else if (_name == Properties.Resources.wBORLEmpty_AKS_006)
                    {
                        visibility = radioGroup7No.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    }
                }

                // Assigning only on change avoids redundant layout updates.
                if (pruefung.Visibility != visibility)
                {
                    pruefung.Visibility = visibility;
                }
            }
        }

        /// <summary>
        /// When the asset answer is "no", the principle answer is set to "no" and both radios are
        /// disabled. The border's mouse hook then explains why they can't be changed. Otherwise
        /// both radios are enabled again and the hook is removed.
        /// </summary>
        private void Grundsatz_Border_A()
        {
            if (assetRadioNo.IsChecked)
            {
                grundsatzRadioNo.IsChecked = true;
                grundsatzRadioYes.IsEnabled = false;
                grundsatzRadioNo.IsEnabled = false;

                // Each call on this path adds another subscription, while the removal below takes
                // off one.
                grundsatzBorder.PreviewMouseDown += Grundsatz_C_Border_PreviewMouseDown;
                return;
            }

            grundsatzRadioYes.IsEnabled = true;
            grundsatzRadioNo.IsEnabled = true;

            grundsatzBorder.PreviewMouseDown -= Grundsatz_C_Border_PreviewMouseDown;
        }

        private void Grundsatz_C_Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled stops the click from reaching the controls inside
            // the border.
            e.Handled = (true);

            SynMessageBox.Show(Properties.Resources.wARNINGPlease_fill_out_the_table_, Properties.Resources.wARNINGInformation,
                SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
        }

        /// <summary>
        /// Only a "no" result shows the editable rich text box. Any other state shows the plain one
        /// instead.
        /// </summary>
        private void ResultFeststellungen_SetVisibility()
        {
            if (resultNoRadio.IsChecked)
            {
                resultRichTextBox.Visibility = Visibility.Visible;
                resultRichTextBoxPlain.Visibility = Visibility.Collapsed;
                return;
            }

            resultRichTextBox.Visibility = Visibility.Collapsed;
            resultRichTextBoxPlain.Visibility = Visibility.Visible;
        }

        private void ResultFeststellungen_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            ResultFeststellungen_SetVisibility();
        }

        private void ResultFeststellungen_KeyUp(object sender, KeyEventArgs e)
        {
            // The return value is discarded; the check is simply rerun on each key release in the
            // result text.
            var dummy = Holders.PageFinishCheck.CheckCanBeFinished(this);
        }

        #endregion Events
    }
}
