/*
 * Yes/no analysis page that shows either the positive or the negative group box, depending on
 * YesCheckBox. InitPage hooks every SynRadioCheckBox so that any change re-runs UpdateVisibility.
 * It then sets whether the signature can be finished; keystrokes in the result reason re-check
 * this. Saving in group mode also hides the parent page's DialogAdd button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.GesamtU;
using GarlaLio.Documents;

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

            HideCreateNotPrepared = true;
        }

        /// <summary>Hides the "not prepared" creation option; read by nothing else in this build.</summary>
        public bool HideCreateNotPrepared { get; set; }

        private void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateVisibility();
        }

        public override void InitPage()
        {
            InitializeComponent();
            UpdateVisibility();

            // Damit wir auf die Radiocheckboxen reagieren können
            foreach (var cb in this.FindLogicalChildren<SynRadioCheckBox>())
            {
                // Handlers are attached here, not in the constructor, so radio changes before
                // InitPage do not update visibility.
                cb.ValueChanged += Cb_ValueChanged;
            }

            ContentGrid.IsEnabled = IsEnabled;

            // This is the only finish check at initialisation; after that, it runs again only from
            // ResultReason_OnKeyUp.
            Holders.SignatureFinishSetter.SetCanBeFinished(SignatureControl, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        protected override void UpdateVisibility()
        {
            // IsChecked is a nullable bool, so both null and false lead to the negative branch.
            if (YesCheckBox.IsChecked == true)
            {
                PositiveGroupBox.Visibility = Visibility.Visible;
                // Hidden keeps the box's layout space, so the page does not reflow when switching.
                NegativeGroupBox.Visibility = Visibility.Hidden;
            }
            else
            {
                PositiveGroupBox.Visibility = Visibility.Hidden;
                NegativeGroupBox.Visibility = Visibility.Visible;
            }

            SignatureControl.IsEnabled = IsEnabled;
        }

        public override void SavePage()
        {
            base.SavePage();
            
            // Dialog für vom Konzern geplante Dokumente nicht anzeigen
            if (WpSingleton.Instance.IsKonzernModusActive)
            {
                SetVisibilityOfDialogButton();
            }
        }

        private void SetVisibilityOfDialogButton()
        {
            // The cast yields null when there is no such parent or DialogAdd is not a Button, and
            // then nothing changes.
            Button button = UIHelper.TryFindParent<WpGesamtUBasicPage>(this)?.FindName("DialogAdd") as Button;
            
            if (button == null) return;
            
            button.Visibility = Visibility.Hidden;
        }

        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            // This runs on every key release, so the finish state follows the reason text as it is
            // typed.
            Holders.SignatureFinishSetter.SetCanBeFinished(SignatureControl, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }
    }
}
