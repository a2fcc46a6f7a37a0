/*
 * Shows an exclusion section with three options and a reason field once the page has changes, and
 * before finishing checks that an option was picked and a reason given. InitPage hooks each
 * SynRadioCheckBox so any value change reruns MakeEnabledDisabled, and RefreshResult reruns it
 * too. CheckCanBeFinished records each missing input as an open task on SignatureControl.
 */
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for KMO.KapitalGesellschaften.BesonderheitenKmoKapitalGesellschaften.xaml
    /// </summary>
    public partial class BesonderheitenKmoKapitalGesellschaftenPage : WpBasicPage
    {
        public BesonderheitenKmoKapitalGesellschaftenPage()
        {
            InitializeComponent();
            IsSkipable = true;
        }      

        public override void InitPage()
        {
            base.InitPage();
            // ToList takes the matched controls as a list before attaching, so every radio or
            // check box in the logical tree recomputes visibility on change.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(r => r.ValueChanged += RadioCheckBox_ValueChanged);
            InitializeDictation();
        }

        public override void RefreshResult()
        {
            MakeEnabledDisabled();
            ReplaceTextsCustom();
        }

        private void RadioCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            MakeEnabledDisabled();
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first means only the current inputs' messages are counted, not those from
            // an earlier check.
            SignatureControl.ClearOpenTasks();

            // A choice is required only while the group is visible; on a page without changes the
            // group is collapsed and no task is added.
            if (ExclusionGroupBox.Visibility == Visibility.Visible)
            {
                if (OptionOneCheckBox.IsChecked == false && OptionTwoCheckBox.IsChecked == false &&
                    OptionThreeCheckBox.IsChecked == false)
                {
                    SignatureControl.AddOpenTask("Keine Auswahl getroffen");
                }
            }
            if (OptionTwoCheckBox.IsChecked == true || OptionThreeCheckBox.IsChecked == true)
            {
                if (ExclusionGroupBox.Visibility == Visibility.Visible)
                {
                    // Example: "ok" (length 2) adds the task, while "gut" (length 3) passes.
                    if (ReasonRichTextBox.Text.Length < 3)
                    {
                        SignatureControl.AddOpenTask("Zu kurze Begründung");
                    }
                }
            }
            // The recorded messages on the signature decide the result.
            return !SignatureControl.HasOpenTasks;
        }

        private void MakeEnabledDisabled()
        {
            // Collapsing everything first means a page without changes shows none of these parts.
            ReasonGrid.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Collapsed;
            ExclusionGroupBox.Visibility = Visibility.Collapsed;
            if (IsPageDirty)
            {
                ResultPanel.Visibility = Visibility.Visible;
                ExclusionGroupBox.Visibility = Visibility.Visible;
                // IsChecked is a nullable bool, so "== true" treats an unset or indeterminate box
                // as unchecked.
                if (OptionTwoCheckBox.IsChecked == true || OptionThreeCheckBox.IsChecked == true)
                {
                    ReasonGrid.Visibility = Visibility.Visible;
                }
            }
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            var result = System.ComponentModel.DesignerProperties.GetIsInDesignMode(this);
        }

        // Nothing in the program reads this flag or does more in these steps.
        private bool IsSkipable { get; set; }

        private void InitializeDictation()
        {
        }

        private void ReplaceTextsCustom()
        {
        }

    }
}
