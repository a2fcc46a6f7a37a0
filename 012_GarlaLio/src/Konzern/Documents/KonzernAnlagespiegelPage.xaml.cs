/*
 * Code-behind for a consolidated asset schedule page whose input grid is disabled when the client
 * is read-only. InitPage hooks every SynRadioCheckBox so that each value change collapses the
 * dummy result and exemption boxes and recomputes whether the signature may be finished.
 * CheckCanBeFinished collects its messages in the signature's tooltip, and a tooltip left null
 * means the page is valid.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using GarlaLio.Documents;
using MinoTia;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaktionslogik für KonzernAnlagespiegelPage.xaml
    /// </summary>
    public partial class KonzernAnlagespiegelPage : WpBasicPage
    {
        public KonzernAnlagespiegelPage()
        {
            InitializeComponent();
            ContentGrid.IsEnabled = !WpSingleton.Instance.IsMandantReadonly;
        }

        public override void InitPage()
        {
            UpdateLayout();
            // The handler is attached to each check box found, so InitPage should run once per
            // page instance.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c => c.ValueChanged += CheckBox_ValueChanged);
            PageSignature.DataContext = this;
        }

        public override void RefreshResult()
        {
            UpdateResultState();
            PageSignature.DataContext = this;
        }

        private void ResultReasonGroup_Visibility()
        {
            // With both collapsed, the exemption checks in CheckCanBeFinished are skipped on the
            // next recomputation.
            DummyResult.Visibility = Visibility.Collapsed;
            ExemptGroupBox.Visibility = Visibility.Collapsed;
        }
        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            ResultReasonGroup_Visibility();
            UpdateResultState();
        }

        public override bool CheckCanBeFinished()
        {
            // Resetting first stops messages from an earlier call from piling up, because later
            // checks append with +=.
            PageSignature.ToolTip = null;

            // A read-only client always leaves a message, so the page can never be finished then.
            if(WpSingleton.Instance.IsMandantReadonly) { PageSignature.ToolTip = "Testbescheinigung schon erstellt.\r"; }

            if (ExemptGroupBox.Visibility == Visibility.Visible)
            {
                // IsChecked is nullable, and == false does not match null, so an undetermined box
                // adds no message.
                if (FirstCheckBox.IsChecked == false && SecondCheckBox.IsChecked == false)
                {
                    PageSignature.ToolTip += "Es muss bei Ergebnis Ausmaß der Abweichung angekreuzt werden.\r";
                }
            }

            if (ExemptGroupBox.Visibility == Visibility.Visible)
            {
                if (SecondCheckBox.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(ResultReasonInput.Text))
                    {
                        PageSignature.ToolTip += "Bitte eine Ergebnisbegründung eingeben.\r";
                    }
                }
            }
            
            return IsPageValid(PageSignature);
        }

        /// <summary>
        /// Tells the signature whether the page may be finished now.
        /// </summary>
        private void UpdateResultState()
        {
            PageSignature.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// The page is valid when the checks left no message in the signature's tooltip.
        /// </summary>
        private static bool IsPageValid(FrameworkElement signature)
        {
            return signature.ToolTip == null;
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the tooltip is refreshed here; CanBeFinished keeps its previous value.
            CheckCanBeFinished();
        }
    }
}
