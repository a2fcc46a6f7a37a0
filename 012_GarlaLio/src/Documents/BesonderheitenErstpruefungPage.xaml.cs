/*
 * Code-behind for a WPF document page that tracks whether the answers on first-audit remarks allow
 * the page to be finished. Changes to radio check boxes and key releases in the reason box call
 * RefreshComplete. RefreshComplete runs CheckCanBeFinished, which rebuilds the signature's open
 * task list and stores the resulting CanBeFinished flag. The Konzern flags come from two planning
 * settings, read through a lazily cached settings manager and compared with the strings that
 * bool.ToString() produces. In Konzern mode the constructor also marks seven check boxes as
 * special.
 */
using MiteRio;
using MinoTia;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für BesonderheitenErstpruefungPage.xaml
    /// </summary>
    public partial class BesonderheitenErstpruefungPage : WpBasicPage
    {
        /// <summary>
        /// Resolved from WpSettingsManager.Instance on first use and then kept in _SettingsManager,
        /// so later reads reuse the same instance.
        /// </summary>
        WpSettingsManager SettingsManager => _SettingsManager ?? (_SettingsManager = WpSettingsManager.Instance);
        private WpSettingsManager _SettingsManager;

        public BesonderheitenErstpruefungPage()
        {
            // InitializeComponent must run first because it creates the named controls; before it,
            // simplePDFManager and the check boxes used by InitActionsSelectedPage would be null.
            InitializeComponent();
            simplePDFManager.Init(false);
            InitActionsSelectedPage();
        }

        /// <summary>
        /// True only in Konzern mode when PlanungDocumentType and PlanungMussEntschaedigung both
        /// hold exactly "False". A missing setting, "True" or a differently cased "false" gives
        /// false.
        /// </summary>
        public bool HasKonzernUngepruefteGesellschaften
        {
            get
            {
                if (WpSingleton.Instance.IsKonzernModusActive)
                {
                    if (IsDocumentTypeSettingFalse())
                        return IsEntschaedigungSettingFalse();
                }

                return false;
            }
        }

        /// <summary>
        /// Here the document type only has to differ from "True", so a missing setting or any other
        /// value passes, and PlanungMussEntschaedigung must then be exactly "True". Example: in
        /// Konzern mode, with the document type absent and Entschaedigung "True", the result is
        /// true.
        /// </summary>
        public bool HasKonzernGepruefteGesellschaften
        {
            get
            {
                if (WpSingleton.Instance.IsKonzernModusActive)
                {
                    if (!IsDocumentTypeSettingTrue())
                        return IsEntschaedigungSettingTrue();

                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Outside Konzern mode this is false, and neither IsKonzernUngeprueft nor IsOldStandard is
        /// evaluated.
        /// </summary>
        public bool IsKonzernUngeprueftOrOldStandard
        {
            get
            {
                if (WpSingleton.Instance.IsKonzernModusActive)
                {
                    return IsKonzernUngeprueft || IsOldStandard;
                }

                return false;
            }
        }

        /// <summary>
        /// The four helpers share one pattern: a null setting returns false, otherwise the stored
        /// string is compared case-sensitively with bool.ToString(), which is "True" or "False". So
        /// when a setting is missing, both its True helper and its False helper return false.
        /// </summary>
        private bool IsDocumentTypeSettingTrue()
        {
            var setting = SettingsManager.GetJapSetting(Setting.PlanungDocumentType);
            if (setting != null)
            {
                string value = setting.Value;
                bool expected = true;
                if (value == expected.ToString())
                    return true;
            }

            return false;
        }
        private bool IsDocumentTypeSettingFalse()
        {
            var setting = SettingsManager.GetJapSetting(Setting.PlanungDocumentType);
            if (setting != null)
            {
                string value = setting.Value;
                bool expected = false;
                if (value == expected.ToString())
                    return true;
            }

            return false;
        }
        private bool IsEntschaedigungSettingTrue()
        {
            var setting = SettingsManager.GetJapSetting(Setting.PlanungMussEntschaedigung);
            if (setting != null)
            {
                string value = setting.Value;
                bool expected = true;
                if (value == expected.ToString())
                    return true;
            }

            return false;
        }
        private bool IsEntschaedigungSettingFalse()
        {
            var setting = SettingsManager.GetJapSetting(Setting.PlanungMussEntschaedigung);
            if (setting != null)
            {
                string value = setting.Value;
                bool expected = false;
                if (value == expected.ToString())
                    return true;
            }

            return false;
        }

        private void InitActionsSelectedPage()
        {
            if (!WpSingleton.Instance.IsKonzernModusActive)
                return;

            firstBesonderheitCheckBox.SetSpecialCheckBox(Problem112);
            secondBesonderheitCheckBox.SetSpecialCheckBox(Problem113);
            thirdBesonderheitCheckBox.SetSpecialCheckBox(Problem114);
            frageCheckBoxC.SetSpecialCheckBox(Problem45);
            wesentlicheFeststellungenCheckBox.SetSpecialCheckBox(Problem15);
            frageCheckBoxA.SetSpecialCheckBox(Problem46);
            frageCheckBoxB.SetSpecialCheckBox(Problem16);
        }

        /// <summary>
        /// Handlers are attached before LoadPage so that value changes made while loading already
        /// refresh the completion state.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            // Every SynRadioCheckBox in the logical tree gets the same handler, which only reruns
            // RefreshComplete.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(checkBox => checkBox.ValueChanged += BesonderheitenRCB_ValueChanged);
            LoadPage();
        }

        public override void RefreshResult()
        {
            // Recomputing first means the open task list and CanBeFinished are current when
            // base.RefreshResult runs.
            RefreshComplete();
            base.RefreshResult();
        }

        private void DisableNoSelection()
        {
            // Collapsing selectionGroupBox changes how CheckCanBeFinished judges the page: it then
            // adds Problem2 and skips both selection checks.
            selectionGroupBox.Visibility = Visibility.Collapsed;
            sectionOnePanel.Visibility = Visibility.Collapsed;
            sectionFourPanel.Visibility = Visibility.Collapsed;
            sectionFivePanel.Visibility = Visibility.Collapsed;
            dummyResult.Visibility = Visibility.Collapsed;
        }

        public override bool CheckCanBeFinished()
        {
            // The list is cleared first so that each call reports only the present state. Every
            // failing rule then adds its task instead of stopping at the first.
            documentSignature.ClearOpenTasks();

            if (selectionGroupBox.Visibility != Visibility.Visible)
                documentSignature.AddOpenTask(Problem2);

            // Example: with the selection shown and none of C, D or wesentliche Feststellungen
            // checked, Problem171 is added. Checking wesentliche Feststellungen while the reason
            // is empty replaces it with Problem172.
            if (selectionGroupBox.Visibility == Visibility.Visible)
                if (!frageCheckBoxC.IsChecked && !frageCheckBoxD.IsChecked && !wesentlicheFeststellungenCheckBox.IsChecked)
                    documentSignature.AddOpenTask(Problem171);

            if (selectionGroupBox.Visibility == Visibility.Visible)
                if (wesentlicheFeststellungenCheckBox.IsChecked && reasonEditRichTextBox.IsEmpty())
                    documentSignature.AddOpenTask(Problem172);

            // This rule applies whether or not the selection group is visible.
            if (IsKonzernUngeprueft)
                if (konzernCheckBox.IsChecked)
                    documentSignature.AddOpenTask(Problem155);


            return !documentSignature.HasOpenTasks;
        }

        void BesonderheitenRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshComplete();
        }

        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Runs on every key release, so Problem172 clears as soon as the reason has text; the
            // returned flag is not used here.
            var refreshed = RefreshComplete();
        }

        private void ResultFrageWesentlicheFeststellungen_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            SynRadioCheckBox check = sender as SynRadioCheckBox;

            if (WpSingleton.Instance.IsKonzernModusActive && check != null)
            {
                // Only a change to checked refreshes the selector; unchecking leaves its text
                // unchanged. Only the first SimpleSelector in the logical tree is refreshed, and
                // nothing happens if its DataContext is not a SimpleSelectorViewModel.
                if (check.IsChecked)
                {
                    SimpleSelector simpleSelector = UIHelper.FindLogicalChildren<SimpleSelector>(this).FirstOrDefault();
                    if (simpleSelector != null)
                    {
                        SimpleSelectorViewModel simpleModel = simpleSelector.DataContext as SimpleSelectorViewModel;
                        if (simpleModel != null)
                        {
                            simpleModel.RefreshText();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The signature shows whether the page can be finished with the current answers.
        /// </summary>
        private bool RefreshComplete()
        {
            // The flag is stored on the signature and then read back, so the caller and the
            // signature see the same value.
            documentSignature.CanBeFinished = CheckCanBeFinished();
            return documentSignature.CanBeFinished;
        }
    }
}
