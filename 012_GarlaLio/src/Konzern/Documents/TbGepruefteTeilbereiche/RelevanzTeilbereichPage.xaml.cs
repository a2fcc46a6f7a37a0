/*
 * Shows either the result panel or the details group box depending on IsRelevanz, and updates this
 * again whenever any radio check box on the page changes value. Before finishing, it rebuilds the
 * list of open tasks on Signature, and the page may finish only when that list ends up empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using MinoTia;
using System.Linq;
using GarlaLio.Properties;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    public partial class RelevanzTeilbereichPage : ContextBasicPage
    {
        public RelevanzTeilbereichPage()
        {
            InitializeComponent();
            DummyMode = Settings.Default.DummyMode;
        }

        /// <summary>Display modes of the page (read by nothing else in this build).</summary>
        public bool DummyMode { get; set; }
        public bool DetailedView { get; set; }

        public override void InitPage()
        {
            InitializeComponent();
            // Initialisierung der Dependencies
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(checkBox => checkBox.ValueChanged += Dependencies_ValueChanged);
            // Abhaengigkeiten ausarbeiten
            UpdateDependencies();
            // Called only after UpdateDependencies, so the first result refresh sees the initial
            // panel visibility.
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

        /// <summary>
        /// Relevant shows ResultPanel and hides the details; not relevant does the reverse.
        /// Signature is re-enabled or disabled to match the page on every call.
        /// </summary>
        public void UpdateDependencies()
        {
            if (IsRelevanz)
            {
                DetailedView = ApplicableCheckBox.GetResult<bool>();
                // Update Teilbereich View
                ResultPanel.Visibility = Visibility.Visible;
                DetailsGroupBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Update Teilbereich View
                ResultPanel.Visibility = Visibility.Collapsed;
                DetailsGroupBox.Visibility = Visibility.Visible;
            }
            Signature.IsEnabled = IsEnabled;
        }      
    

        public override bool CheckCanBeFinished()
        {
            // Clearing first makes each check rebuild the task list instead of adding to tasks
            // from earlier calls.
            Signature.ClearOpenTasks();
            // An empty comment box counts only while it is enabled. Several empty boxes still add
            // just one task.
            if ((FirstCommentBox.IsEnabled && FirstCommentBox.IsEmpty()) ||
                (SecondCommentBox.IsEnabled && SecondCommentBox.IsEmpty()) ||
                (ThirdCommentBox.IsEnabled && ThirdCommentBox.IsEmpty()) ||
                (FourthCommentBox.IsEnabled && FourthCommentBox.IsEmpty()) ||
                (FifthCommentBox.IsEnabled && FifthCommentBox.IsEmpty())
                )
            {
                Signature.AddOpenTask(Settings.Default.WgTeilbereichBeschreibungEmpty);
            }
            
                     
            if (IsRelevanz)
            {
                // With relevance set and neither ApplicableCheckBox nor AlternativeCheckBox
                // checked, one task is added. Checking either box avoids it.
                if (!ApplicableCheckBox.GetResult<bool>())
                {
                    if (!AlternativeCheckBox.GetResult<bool>())
                        Signature.AddOpenTask(Settings.Default.InputRequiredChoicesEmpty);
                }
            }
            else
            {
                // A not-relevant section always adds a task, so this check returns false whenever
                // IsRelevanz is false.
                Signature.AddOpenTask(Settings.Default.TeilbereichNotRelevant);
            }
            
            return !Signature.HasOpenTasks;
        }

    }
}
