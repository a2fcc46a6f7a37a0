/*
 * Runs a signature page where the user chooses whether further requirements apply and, if they do,
 * writes a reason. LoadPage reads a stored flag, keyed by the page's ContextId, into FL_TB1.
 * InitPage then connects every radio check box on the page to UpdateDependencies, runs it once and
 * uses that flag to pick which comment box to show. UpdateDependencies and CheckCanBeFinished
 * together decide which result area is visible and whether the signature can be finished.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Helpers;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents;
using GarlaLio.WpSettings;
using MinoTia;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    public partial class WeitereAnforderungenRelevanteTeilbereichePage : ContextBasicPage
    {
        /// <summary>
        /// Only LoadPage sets this and InitPage reads it, so it affects the comment boxes only when
        /// LoadPage runs before InitPage.
        /// </summary>
        private bool FL_TB1 = false;

        public WeitereAnforderungenRelevanteTeilbereichePage()
        {
            this.InitializeComponent();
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
                // Hidden keeps the box's layout space, unlike Collapsed in the other branch.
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
            base.LoadPage();

            WpSettings.WpSettingsManager sm = WpSettings.WpSettingsManager.Instance;
            string prefix = this.ContextId;
            if (sm.ExistsWpDocumentSetting(prefix))
            {
                // The comparison with true yields true only for a stored value of true.
                var values = new Dictionary<string, bool> { { prefix, sm.GetSetting(prefix, null).GetBoolValue() == true } };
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

            if (this.IsValid)
            {
                ResultPlaceholder.Visibility = Visibility.Collapsed;
                AlternativeGroup.Visibility = Visibility.Visible;
            }
            else
            {
                ResultPlaceholder.Visibility = Visibility.Visible;
                AlternativeGroup.Visibility = Visibility.Collapsed;
            }
            // This runs again on every radio change, so the signature's finish state follows the
            // current selection.
            Signature.CanBeFinished = this.CheckCanBeFinished();
        }

        public override bool CheckCanBeFinished()
        {
            // Tasks from an earlier check are dropped first, so the list reflects only this
            // evaluation.
            Signature.ClearOpenTasks();

            if (!this.IsValid)
            {
                Signature.AddOpenTask(Res.InvalidFieldsWarning);
            }
            else
            {
                if (ApplicableRadio.IsChecked == false & NotApplicableRadio.IsChecked == false)
                { Signature.AddOpenTask(Res.ErrorNotSelected); }
                // For example, checking Applicable while the statement is empty adds one task, so
                // the method returns false even though a choice was made.
                if (ApplicableRadio.IsChecked == true & ResultStatement.IsEmpty() == true)
                { Signature.AddOpenTask(Res.MissingReasonOfNegativeEvaluation); }
            }

            return !Signature.HasOpenTasks;
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateDependencies();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Rebuilds the open-task list on each key release in the statement box.
            this.CheckCanBeFinished();
        }
    }
}
