/*
 * Runs a WPF questionnaire page of radio check boxes for a group of companies. InitPage hooks each
 * radio check box's value change to Cb_ValueChanged and then sets visibility once.
 * UpdateVisibility swaps a follow-up group box with a placeholder, and CheckCanBeFinished depends
 * on the document signature's open tasks. SavePage turns the first two answers into a stored
 * risk-class setting and then saves all settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using MinoTia;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaction logic for GrundlegendeFragenKonzernPage.xaml
    /// </summary>
    public partial class GrundlegendeFragenKonzernPage : KonzernBasicPage
    {
        public GrundlegendeFragenKonzernPage()
        {
            InitializeComponent();

            this.ShowOnlyPreselectedClientsInEmployeeDropdowns = true;
        }

        public bool IsTeilbereichFrageChecked { get; private set; }

        /// <summary>Employee drop-downs offer only the preselected clients; read by nothing else in this build.</summary>
        public bool ShowOnlyPreselectedClientsInEmployeeDropdowns { get; set; }

        /// <summary>Setting key of the group's risk class (year-end setting).</summary>
        private const string cRisikoklasseFuerKonzern = "cRisikoklasseFuerKonzern";

        public override void InitPage()
        {
            base.InitPage();

            // subscribe an eventhandler for the radiobuttons beeing checked.
            foreach (var cb in this.FindLogicalChildren<MinoTia.SynRadioCheckBox>())
            {
                // Only SynRadioCheckBox children in the logical tree are subscribed, so other
                // controls do not reach the handler.
                cb.ValueChanged += new RoutedPropertyChangedEventHandler<Boolean>(Cb_ValueChanged);
            }

            this.UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            if (this.IsTeilbereichFrageChecked)
            {
                this.secondGroupBox.Visibility = Visibility.Visible;
                // Hidden, unlike Collapsed, keeps the element's layout space, so swapping the two
                // elements does not shift the surrounding layout.
                this.dummyResult.Visibility = Visibility.Hidden;
            }
            else
            {
                this.secondGroupBox.Visibility = Visibility.Hidden;
                this.dummyResult.Visibility = Visibility.Visible;
            }

            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                // The stack panel is only made visible here. Outside Konzern mode, or on a page
                // that is not the main page, it keeps the visibility it already has.
                if(IsMainPage)
                    this.stackPanel.Visibility = Visibility.Visible;
            }

            this.documentSignature.RefreshMembers();
        }

        public override bool CheckCanBeFinished()
        {
            var resultParent = base.CheckCanBeFinished();

            if (this.IsTeilbereichFrageChecked)
            {
                // When the sub-area question is checked, either the fifth or the sixth answer is
                // required. If neither is checked, an open task is recorded on the signature.
                if (!this.radioCheckBoxFifth.IsChecked && !this.radioCheckBoxSixth.IsChecked)
                    this.documentSignature.AddOpenTask(Properties.Resources.IsNoTeilbereich);
            }

            // The returned value depends only on the signature's open tasks, not on the base
            // result.
            return !documentSignature.HasOpenTasks;
        }

        public override void SavePage()
        {
            base.SavePage();

            var set = WpSettingsManager.Instance;

            if (this.radioCheckBoxFirst.IsChecked)
            {
                var setting = set.GetJapSetting(cRisikoklasseFuerKonzern);
                // bool.ToString stores "True" for the first answer and "False" for the second.
                setting.Value = true.ToString();
            }
            else if (this.radioCheckBoxSecond.IsChecked)
            {
                var setting = set.GetJapSetting(cRisikoklasseFuerKonzern);
                setting.Value = false.ToString();
            }
            else
            {
                // If neither of the first two answers is checked, no risk class is stored.
                set.GetJapSetting(cRisikoklasseFuerKonzern).Value = null;
            }

            // SaveAll runs after every branch, so a cleared null value is saved as well.
            set.SaveAll();
        }
    }
}
