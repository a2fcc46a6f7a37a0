/*
 * Runs a WPF document page with a Yes/No result choice and a free-text reason. InitPage wires
 * every SynRadioCheckBox among its logical children to a change handler. Each change or refresh
 * resets the visibility of ReasonGroupBox and ResultPlaceholder, then reports the page's
 * finishability to the Signature, whose open-task list CheckCanBeFinished rebuilds each time.
 */
using MinoTia;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaktionslogik für KonzernEigenkapitalspiegelPage.xaml
    /// </summary>
    public partial class KonzernEigenkapitalspiegelPage : WpBasicPage
    {
        public KonzernEigenkapitalspiegelPage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();
            List<SynRadioCheckBox> list = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            list.ForEach(delegate (SynRadioCheckBox checkBox)
            {
                checkBox.ValueChanged += CheckBox_ValueChanged;
            });
            RefreshResult();
        }

        public override void RefreshResult()
        {
            RefreshVisibility();
            base.RefreshResult();
        }

        private void UpdateResultVisibility()
        {
            // Visible only when No is checked. For example, Yes off and No on gives !(false ||
            // false), so the placeholder is Visible. With No off, the second term is true and it
            // collapses.
            ResultPlaceholder.Visibility = ((!((!YesCheckBox.OptionValueChecked && !NoCheckBox.OptionValueChecked) || !NoCheckBox.OptionValueChecked)) ? Visibility.Visible : Visibility.Collapsed);
            ReasonGroupBox.Visibility = ((NoCheckBox.OptionValueChecked && !string.IsNullOrWhiteSpace(ResultReasonBox.Text)) ? Visibility.Collapsed : Visibility.Visible);
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateResultVisibility();
            // Runs after UpdateResultVisibility and sets both elements again from IsEnabled, so
            // the final visibility follows IsEnabled.
            RefreshVisibility();
        }
        private void RefreshVisibility()
        {
            if (IsEnabled)
            {
                ReasonGroupBox.Visibility = Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }
            else
            {
                ReasonGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Collapsed;
            }
            // Visibility is set first because CheckCanBeFinished bases its result and reason rules
            // on ReasonGroupBox.Visibility.
            Holders.SignatureFinishSetter.SetCanBeFinished(Signature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing keeps tasks from an earlier check from piling up; the method returns true
            // only when no rule below adds a task.
            Signature.ClearOpenTasks();
            if (!IsEnabled)
            {
                Signature.AddOpenTask(Holders.NotSelectedMessage.GetText());
            }
            if (ReasonGroupBox.Visibility == Visibility.Visible && !YesCheckBox.OptionValueChecked && !NoCheckBox.OptionValueChecked)
            {
                Signature.AddOpenTask("Das Ergebnis muss ausgefüllt werden.");
            }
            if (ReasonGroupBox.Visibility == Visibility.Visible && NoCheckBox.OptionValueChecked && string.IsNullOrWhiteSpace(ResultReasonBox.Text))
            {
                Signature.AddOpenTask("Bitte beschreiben Sie in einigen Worten auf welche Weise die Planvorgabe verfehlt wurde.");
            }
            return !Signature.HasOpenTasks;
        }

        private new void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-runs the finish check on each key release in the reason box; the returned flag is
            // not used here.
            Holders.PageFinishCheck.CheckCanBeFinished(this);
        }
    }
}
