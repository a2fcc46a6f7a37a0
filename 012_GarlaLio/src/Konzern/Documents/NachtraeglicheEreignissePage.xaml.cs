/*
 * Shows the subsequent-events group instead of the correction group whenever the settings ask for
 * a signature, and enables the signature from IsValid. InitPage hooks every SynRadioCheckBox so
 * that each change reruns RefreshFormular. CheckCanBeFinished rebuilds the signature's open tasks
 * from the visible group and succeeds only when none remain.
 */
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Konzern.Documents
{
    public partial class NachtraeglicheEreignissePage : WpBasicPage
    {
        public NachtraeglicheEreignissePage()
        {
            InitializeComponent();

            // Read once at construction; it decides both the layout and, through the visible event
            // group, whether the checks in CheckCanBeFinished apply.
            IsMandatory = SettingsHelper.AskForSignature;
        }

        /// <summary>The page asks for a signature (SettingsHelper.AskForSignature).</summary>
        public bool IsMandatory { get; set; }

        public override void InitPage()
        {
            base.InitPage();

            // Each InitPage call attaches the handler again, so a second call would run
            // RefreshFormular twice per change.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c => c.ValueChanged += NachtraeglicheEreignisseRCB_ValueChanged);

            RefreshResult();
        }

        public override void RefreshResult()
        {
            RefreshFormular();
            base.RefreshResult();
        }

        private void UpdateGefahrgutAbweichungVisibility()
        {
            // Default layout; RefreshFormular swaps it right after whenever IsMandatory is true.
            EventGroupBox.Visibility = Visibility.Collapsed;
            CorrectionGroupBox.Visibility = Visibility.Visible;
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks are rebuilt on every check, so messages from an earlier check do not
            // linger.
            Signature.ClearOpenTasks();
            if (!IsMandatory)
            {
                Signature.CanBeFinished = true;
            }

            // Example: event group visible with neither box checked adds ErrorNotSelected, and the
            // method returns false.
            if (EventGroupBox.Visibility == Visibility.Visible)
            {
                if (!ExtraEventsCheckBox.Value)
                {
                    if (!NoEventsCheckBox.Value)
                    {
                        Signature.AddOpenTask(Res.ErrorNotSelected);
                    }
                }
            }

            // Checking NoEvents with an empty or null reason adds the missing-reason task.
            if (EventGroupBox.Visibility == Visibility.Visible && NoEventsCheckBox.Value)
            {
                if (string.IsNullOrEmpty(ReasonTextBox.Text))
                {
                    Signature.AddOpenTask(Res.MissingReasonOfNegativeEvaluation);
                }
            }

            // When both checks fail, both messages are listed as open tasks.
            return !Signature.HasOpenTasks;
        }

        private void NachtraeglicheEreignisseRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshFormular();
        }

        private void RefreshFormular()
        {
            UpdateGefahrgutAbweichungVisibility();

            if (IsMandatory)
            {
                EventGroupBox.Visibility = Visibility.Visible;
                CorrectionGroupBox.Visibility = Visibility.Collapsed;
            }

            Signature.IsEnabled = IsValid;
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            bool valid = IsValid;
        }
    }
}
