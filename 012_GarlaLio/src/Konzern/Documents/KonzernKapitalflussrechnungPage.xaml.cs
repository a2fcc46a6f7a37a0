/*
 * Holds the same logic as KonzernEigenkapitalspiegelPage: a Yes/No result pair and a reason text
 * box whose visibility is reset on each checkbox change or result refresh. After that reset the
 * finish check runs, and its outcome is handed to Signature through Holders.SignatureFinishSetter.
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
    /// Interaktionslogik für KonzernKapitalflussrechnungPage.xaml
    /// </summary>
    public partial class KonzernKapitalflussrechnungPage : WpBasicPage
    {
        public KonzernKapitalflussrechnungPage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();
            // Materialised into a list so every SynRadioCheckBox found among the logical children
            // gets the same ValueChanged handler; each InitPage call subscribes them once more.
            List<SynRadioCheckBox> list = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            list.ForEach(delegate (SynRadioCheckBox checkBox)
            {
                checkBox.ValueChanged += CheckBox_ValueChanged;
            });
            // The initial refresh sets visibility and the Signature's finish state before any
            // checkbox has changed.
            RefreshResult();
        }

        public override void RefreshResult()
        {
            RefreshVisibility();
            base.RefreshResult();
        }

        private void UpdateResultVisibility()
        {
            ResultPlaceholder.Visibility = ((!((!YesCheckBox.OptionValueChecked && !NoCheckBox.OptionValueChecked) || !NoCheckBox.OptionValueChecked)) ? Visibility.Visible : Visibility.Collapsed);
            // Collapsed only for No plus a non-blank reason; whitespace-only text counts as blank,
            // so the box stays visible.
            ReasonGroupBox.Visibility = ((NoCheckBox.OptionValueChecked && !string.IsNullOrWhiteSpace(ResultReasonBox.Text)) ? Visibility.Collapsed : Visibility.Visible);
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateResultVisibility();
            RefreshVisibility();
        }

        /// <summary>Same rule as on the group equity statement page: the editable state decides.</summary>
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
            // ReasonGroupBox.Visibility is already set at this point, which the rules in
            // CheckCanBeFinished read.
            Holders.SignatureFinishSetter.SetCanBeFinished(Signature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        public override bool CheckCanBeFinished()
        {
            Signature.ClearOpenTasks();
            if (!IsEnabled)
            {
                Signature.AddOpenTask(Holders.NotSelectedMessage.GetText());
            }
            // Both rules below apply only while ReasonGroupBox is visible, which after
            // RefreshVisibility means the page is not enabled; then a missing Yes/No choice adds
            // one task.
            if (ReasonGroupBox.Visibility == Visibility.Visible && !YesCheckBox.OptionValueChecked && !NoCheckBox.OptionValueChecked)
            {
                Signature.AddOpenTask("Das Ergebnis muss ausgefüllt werden.");
            }
            // No checked with an empty or whitespace-only reason adds a task asking how the plan
            // target was missed.
            if (ReasonGroupBox.Visibility == Visibility.Visible && NoCheckBox.OptionValueChecked && string.IsNullOrWhiteSpace(ResultReasonBox.Text))
            {
                Signature.AddOpenTask("Bitte beschreiben Sie in einigen Worten auf welche Weise die Planvorgabe verfehlt wurde.");
            }
            return !Signature.HasOpenTasks;
        }

        private new void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Each key release repeats the finish check; the flag it returns is discarded.
            Holders.PageFinishCheck.CheckCanBeFinished(this);
        }
    }
}
