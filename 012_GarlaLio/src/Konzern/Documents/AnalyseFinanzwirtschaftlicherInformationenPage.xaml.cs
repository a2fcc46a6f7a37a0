using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.GesamtU;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaktionslogik für AnalyseFinanzwirtschaftlicherInformationenPage.xaml
    /// </summary>
    public partial class AnalyseFinanzwirtschaftlicherInformationenPage : WpGesamtUBasicPage
    {
        public AnalyseFinanzwirtschaftlicherInformationenPage()
        {
            InitializeComponent();

            // Set after InitializeComponent so the base page already sees this flag when it is
            // used.
            HideCreateNotPrepared = true;
        }

        public override void InitPage()
        {
            InitializeComponent();
            UpdateVisibility();

            // Damit wir auf die Radiocheckboxen reagieren können
            foreach (var cb in this.FindLogicalChildren<SynRadioCheckBox>())
            {
                cb.ValueChanged += Cb_ValueChanged;
            }

            // Outside edit mode the whole content is read-only, not just the signature.
            ContentGrid.IsEnabled = IsEditMode();

            UpdateSignatureValidation();
        }

        protected override void UpdateVisibility()
        {
            // Any state other than true, including null, shows the negative box, so an unanswered
            // page is treated like "No".
            if (YesCheckBox.IsChecked == true)
            {
                PositiveGroupBox.Visibility = Visibility.Visible;
                NegativeGroupBox.Visibility = Visibility.Hidden;
            }
            else
            {
                PositiveGroupBox.Visibility = Visibility.Hidden;
                NegativeGroupBox.Visibility = Visibility.Visible;
            }

            SignatureControl.IsEnabled = IsEditMode();
        }

        public override void SavePage()
        {
            SetDocumentProperty(PropertyNames.ERGEBNIS, this.GetRadioButtonGroupValue("GroupOption1"));
            
            // Dialog für vom Konzern geplante Dokumente nicht anzeigen
            if (DocumentManager.CurrentDoc is ConcernDocument)
            {
                // Only documents of type ConcernDocument hide the add-dialog button; other
                // document types keep it.
                SetVisibilityOfDialogButton();
            }
        }

        private void SetVisibilityOfDialogButton()
        {
            Button button = this.FindParent<WpGesamtUDocument>().DialogAdd;
            
            if (button == null) return;
            
            button.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The signature is checked again on every key release, so it reacts as soon as the reason
        /// text changes.
        /// </summary>
        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            UpdateSignatureValidation();
        }
    }
}
