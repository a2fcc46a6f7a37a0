/*
 * Controls the page's relevance form: every SynRadioCheckBox's change reruns UpdateDependencies,
 * which shows or hides the result placeholder and fallback box according to IsRelevanz.
 * CheckCanBeFinished collects open tasks on SignatureControl and allows finishing only when none
 * remain. InitPage wires the handlers, sets the initial state once, then refreshes the result.
 */
using System.Linq;
using GarlaLio.Documents.Helpers;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using MinoTia;

namespace GarlaLio.Konzern.Documents.KoApGepruefteTeilbereiche
{
    /// <summary>
    /// Interaction logic for RelevanzTeilbereichPage.xaml
    /// </summary>
    public partial class RelevanzTeilbereichPage
    {
        public RelevanzTeilbereichPage()
        {
            InitializeComponent();
        }

        /// <summary>The form was prefilled from the answer "yes" (read by nothing else in this build).</summary>
        public bool FormIsPrefilled { get; set; }

        public override void InitPage()
        {
            base.InitPage();

            // Each call to InitPage adds another handler per box, so calling it twice would run
            // UpdateDependencies twice per change.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(srcb => srcb.ValueChanged += Dependencies_ValueChanged);

            // Runs once so the visibility matches the loaded values before any change event fires.
            UpdateDependencies();

            RefreshResult();
        }

        public override void RefreshResult()
        {
            base.RefreshResult();
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateDependencies();
        }

        private void SynRichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        public void UpdateDependencies()
        {
            if (IsRelevanz)
            {
                // Set only in the relevant branch; when IsRelevanz is false the last value stays.
                FormIsPrefilled = DependencyOptionYes.IsChecked;

                ResultPlaceholder.Visibility = Visibility.Visible;

                FallbackGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the layout space reserved.
                ResultPlaceholder.Visibility = Visibility.Hidden;

                FallbackGroupBox.Visibility = Visibility.Hidden;
            }

            SignatureControl.IsEnabled = IsEnabled;
        }

        public override bool CheckCanBeFinished()
        {
            // Clears the list first so HasOpenTasks reflects only this check.
            SignatureControl.ClearOpenTasks();

            // && binds tighter than ||, so a note counts only when both enabled and empty; all
            // four together add at most one task.
            if (RelevanceNotes1.IsEnabled && RelevanceNotes1.IsEmpty()
                || RelevanceNotes2.IsEnabled && RelevanceNotes2.IsEmpty()
                || RelevanceNotes3.IsEnabled && RelevanceNotes3.IsEmpty()
                || RelevanceNotes4.IsEnabled && RelevanceNotes4.IsEmpty())
            {
                SignatureControl.AddOpenTask(Properties.Resources.NotationMussAngegebenWerden);
            }

            // A non-relevant area always adds a task, so finishing fails; the yes/no choice is
            // checked only when relevant.
            if (!IsRelevanz)
            {
                SignatureControl.AddOpenTask(Properties.Resources.BereichAlsKeineRelevanzEingestuft);
            }
            else if (!DependencyOptionYes.IsChecked && !DependencyOptionNo.IsChecked)
            {
                SignatureControl.AddOpenTask(Properties.Resources.ChoosePrefillOrTakeOver);
            }

            return !SignatureControl.HasOpenTasks;
        }
    }
}
