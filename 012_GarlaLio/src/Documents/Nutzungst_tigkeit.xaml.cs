/*
 * A WPF page with two pairs of radio options, where a template year-end closing (IsUsedAsTemplate
 * true) hides the details group and result panel. Visibility is set in InitPage and set again
 * whenever any SynRadioCheckBox on the page changes. CheckCanBeFinished gathers open tasks on
 * SignatureControl and allows finishing only when it records none.
 */
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;

namespace GarlaLio.Documents
{
    // Nutzungstätigkeit
    public partial class NutzungTaetigkeitSvAbschlussprueferPage : WpBasicPage
    {
        public NutzungTaetigkeitSvAbschlussprueferPage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();
            // Every SynRadioCheckBox among the logical children is hooked, so any toggle
            // re-applies the template-dependent visibility.
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += Cb_ValueChanged;
            }
            SetVisibility();
        }

        private void Cb_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<bool> e)
        {
            SetVisibility();
        }

        private void SetVisibility()
        {
            if (WpSingleton.Instance.CurrentJahresabschluss?.IsUsedAsTemplate == true)
            {
                DetailsGroupBox.Visibility = System.Windows.Visibility.Collapsed;
                ResultPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                DetailsGroupBox.Visibility = System.Windows.Visibility.Visible;
                ResultPanel.Visibility = System.Windows.Visibility.Visible;
            }

            SignatureControl.TabbedParentPage = this;
        }

        public override bool CheckCanBeFinished()
        {
            // Earlier tasks are cleared first so repeated checks don't pile up duplicate messages.
            SignatureControl.ClearOpenTasks();

            if (WpSingleton.Instance.CurrentJahresabschluss?.IsUsedAsTemplate != true
                && !FirstOptionRadio.Checked && !SecondOptionRadio.Checked)
            {
                SignatureControl.AddOpenTask(Res.ErrorNotSelected);
            }
            // Unlike the first check, this one ignores template mode, so the second option blocks
            // finishing even in a template.
            if (SecondOptionRadio.Checked)
            {
                SignatureControl.AddOpenTask("Ihre Angaben entsprechen nicht der anzuwendenden Berufsauffassung in Managementaussagen und dürfen demnach nicht ohne Änderung verwendet werden.");
            }
            // Detail checks run only when the group is shown, that is, outside template mode.
            if (DetailsGroupBox.Visibility == System.Windows.Visibility.Visible)
            {
                if (!DetailFirstRadio.Checked && !DetailSecondRadio.Checked)
                {
                    SignatureControl.AddOpenTask(Res.ErrorResultStatement);
                }
                // Text that is empty or only spaces counts as missing.
                if (DetailSecondRadio.Checked && string.IsNullOrWhiteSpace(ResultStatementBox.GetRichText()))
                {
                    SignatureControl.AddOpenTask("Im Abwicklungsmanagement wurden unwesentliche Abweichungen festgestellt.\nBeschreiben Sie bitte, welche unwesentlichen Abweichungen festgestellt wurden.");
                }
            }

            return !SignatureControl.HasOpenTasks;
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Reads WpDocument and discards the value.
            _ = WpDocument;
        }
    }
}
