using System.Collections.Generic;
using System.Linq;
using GarlaLio.Helpers;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    public partial class WeitereAnforderungenRelevanteTeilbereichePage : ContextBasicPage
    {
        private bool FL_TB1 = false;

        public WeitereAnforderungenRelevanteTeilbereichePage()
        {
            this.InitializeComponent();
            this.ShowValidateHints(true);
        }

        public override void InitPage()
        {
            base.InitPage();

            List<MinoTia.SynRadioCheckBox> listRadiobuttons = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this).ToList();
            listRadiobuttons.ForEach(rb => rb.ValueChanged += Dependencies_ValueChanged);

            UpdateDependencies();

            if (this.FL_TB1)
            {
                FirstCommentBox.Visibility = Visibility.Visible;
                SecondCommentBox.Visibility = Visibility.Hidden;
            }
            else
            {
                SecondCommentBox.Visibility = Visibility.Visible;
                FirstCommentBox.Visibility = Visibility.Collapsed;
            }
        }

        public override void LoadPage()
        {
            this.ErstellePflichtAbhaengigkeiten();

            WpSettings.WpSettingsManager sm = WpSettings.WpSettingsManager.Instance();
            string prefix = ContentNamePrefixHelper.GetContentNamePrefix(this.Content);
            if (ProgramSettings.IsValueAKeyOf(sm))
            {
                var values = ProgramSettings.ValuesOf(sm);
                if (values != null)
                {
                    bool value = false;
                    if (values.TryGetValue(prefix, out value))
                    {
                        this.FL_TB1 = value;
                    }
                }
            }
        }

        public void UpdateDependencies()
        {
            this.DependenciesPanel.IsEnabled = true;

            if (this.CheckPfichtfelderCurrentPage())
            {
                ResultPlaceholder.Visibility = Visibility.Collapsed;
                AlternativeGroup.Visibility = Visibility.Visible;
            }
            else
            {
                ResultPlaceholder.Visibility = Visibility.Visible;
                AlternativeGroup.Visibility = Visibility.Collapsed;
            }
            Signature.UpdateStates(this.CheckCanBeFinished());
        }

        public override bool CheckCanBeFinished()
        {
            Signature.ClearValidationMessages();

            if (!this.CheckPfichtfelderCurrentPage())
            {
                Signature.AddValidationMesage(LanguageSettings.ValidationMsgValid);
            }
            else
            {
                if (ApplicableRadio.IsChecked == false & NotApplicableRadio.IsChecked == false)
                { Signature.AddValidationMesage(LanguageSettings.ValidationMsgInvalid); }
                if (ApplicableRadio.IsChecked == true & ResultStatement.WpRtfIsEmpty() == true)
                { Signature.AddValidationMesage(LanguageSettings.ValidationMsgComment); }
            }

            return CheckCurrentPageCanFinished(this, Signature, false);
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateDependencies();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            this.CheckCanBeFinished();
        }
    }
}
