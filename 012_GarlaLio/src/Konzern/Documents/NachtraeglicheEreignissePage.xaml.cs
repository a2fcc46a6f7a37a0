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

            IsMandatory = SettingsHelper.AskForSignature;
        }

        public override void InitPage()
        {
            UpdateDocumentHeader();

            // Every radio check box on the page refreshes the form when its value changes, so the
            // signature's enabled state follows each answer.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c => c.ValueChanged += NachtraeglicheEreignisseRCB_ValueChanged);

            UpdateVisibility();
        }

        public override void RefreshResult()
        {
            RefreshFormular();
            UpdateVisibility();
        }

        private void UpdateGefahrgutAbweichungVisibility()
        {
            EventGroupBox.Visibility = Visibility.Collapsed;
            CorrectionGroupBox.Visibility = Visibility.Visible;
        }

        public override bool CheckCanBeFinished()
        {
            // The signature starts unsigned on every check. It is pre-set to signed only when no
            // signature is required.
            Signature.IsSigned = false;
            if (!IsMandatory)
            {
                Signature.IsSigned = true;
            }

            // These answer checks apply only while the event group is shown, and RefreshFormular
            // shows it only on mandatory pages.
            if (EventGroupBox.Visibility == Visibility.Visible)
            {
                if (!ExtraEventsCheckBox.Value)
                {
                    if (!NoEventsCheckBox.Value)
                    {
                        Signature.Message = ExportTexts.Arbeitszeiterfassung.Arbeitszeit_Zeitpunkt_Fehler;
                    }
                }
            }

            // Choosing the no-events option also requires a reason. Whitespace-only text is not
            // empty, so it passes.
            if (EventGroupBox.Visibility == Visibility.Visible && NoEventsCheckBox.Value)
            {
                if (string.IsNullOrEmpty(ReasonTextBox.Text))
                {
                    Signature.Message = ExportTexts.Allgemein.Erforderliche_Angabe_Abweichung;
                }
            }

            // When both checks fail, the reason message wins because it is set last.
            return CheckFormular(Signature, SettingsHelper.AskForSignature);
        }

        private void NachtraeglicheEreignisseRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshFormular();
        }

        private void RefreshFormular()
        {
            // Order matters here: the default layout is applied first, and mandatory pages then
            // override it.
            UpdateGefahrgutAbweichungVisibility();

            if (IsMandatory)
            {
                EventGroupBox.Visibility = Visibility.Visible;
                CorrectionGroupBox.Visibility = Visibility.Collapsed;
            }

            Signature.IsEnabled = IsFormularValid();
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            bool valid = IsFormularValid();
        }
    }
}
