using System;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;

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

        public override void InitPage()
        {
            base.InitPage();

            // subscribe an eventhandler for the radiobuttons beeing checked.
            foreach (var cb in this.FindLogicalChildren<MinoTia.SynRadioCheckBox>())
            {
                // Every radio checkbox on the page, including the follow-up ones, triggers a
                // refresh.
                cb.ValueChanged += new RoutedPropertyChangedEventHandler<Boolean>(Cb_ValueChanged);
            }

            this.UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            // The follow-up group and the dummy result are always shown alternately. Hidden keeps
            // their layout space reserved.
            if (this.TeilbereichFrageCheckboxesChecked())
            {
                this.secondGroupBox.Visibility = Visibility.Visible;
                this.dummyResult.Visibility = Visibility.Hidden;
            }
            else
            {
                this.secondGroupBox.Visibility = Visibility.Hidden;
                this.dummyResult.Visibility = Visibility.Visible;
            }

            if (this.CheckConditionKonzernTeilbereich())
            {
                // The panel is only ever made visible here, never hidden again.
                if(KonzernDocument.IsFirstPage())
                    this.stackPanel.Visibility = Visibility.Visible;
            }

            this.documentSignature.IsFinishedForm = base.GetIsFinished();
        }

        public override bool CheckCanBeFinished()
        {
            var resultParent = base.CheckCanBeFinished();

            if (this.TeilbereichFrageCheckboxesChecked())
            {
                // When the follow-up section is shown, leaving both of its answers unchecked
                // records an error on the signature.
                if (!this.radioCheckBoxFifth.IsChecked && !this.radioCheckBoxSixth.IsChecked)
                    this.documentSignature.SetError(Properties.Resources.IsNoTeilbereich);
            }

            // The result is taken from the signature, which carries any error set above.
            return base.CheckCanBeFinished(documentSignature, true);
        }

        public override void SavePage()
        {
            // The record set is opened before the set is fetched and closed only after all values
            // are written.
            base.BeginSaveRecordSet();

            var set = RecordSetConfigHelper.GetSetForSave();

            // The first answer stores "True" and the second stores "False" under the same setting
            // key.
            if (this.radioCheckBoxFirst.IsChecked)
            {
                var setting = set.GetSetting(ConfigValueIds.cRisikoklasseFuerKonzern, ConfigCategoryIds.AnnualReport);
                setting.Value = true.ToString();
            }
            else if (this.radioCheckBoxSecond.IsChecked)
            {
                var setting = set.GetSetting(ConfigValueIds.cRisikoklasseFuerKonzern, ConfigCategoryIds.AnnualReport);
                setting.Value = false.ToString();
            }
            else
            {
                // If neither of the first two answers is checked, the document's risk-class id is
                // stored as a string under the Konzern domain instead of a true/false value.
                set.SetStringSetting(DomainType.Konzern, ConfigValueIds.cRisikoklasseFuerKonzern, KonzernDocument.RisikoklasseId.ToString());
            }

            EndSaveRecordSet(set);
        }
    }
}
