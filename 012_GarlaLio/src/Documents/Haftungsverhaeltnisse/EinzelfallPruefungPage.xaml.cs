/*
 * Shows or hides the detail panels and the exemption options of a WPF page from which radio check
 * boxes are ticked, and keeps the signature's open tasks and finish flag in line with those
 * answers. InitPage hooks every SynRadioCheckBox in the logical tree to a handler that first
 * collapses the exemption parts and then recomputes visibility. CheckCanBeFinished rebuilds the
 * open-task list from scratch and reads the exemption group's visibility, so that visibility must
 * be set before it runs.
 */
namespace GarlaLio.Documents.Haftungsverhaeltnisse
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MinoTia;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.WpDocumentSignature;

    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call subscribes the handler again, so calling it twice would run the handler twice
        /// per change.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            this.UpdateLayout();

            foreach (var check in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList())
                check.ValueChanged += CheckBox_ValueChanged;

            ResultReasonTextBox.Focus();
        }

        public override void RefreshResult()
        {
            CheckCheckBoxes();
            this.InvalidateVisual();
        }

        private void UpdateUIVisibility()
        {
            ResultPlaceholder.Visibility = Visibility.Collapsed;
            ExemptionGroupBox.Visibility = Visibility.Collapsed;
            ThirdOptionGroupBox.Visibility = Visibility.Collapsed;
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.UpdateUIVisibility();
            CheckCheckBoxes();
        }

        /// <summary>
        /// The Yes box drives both the detail panel and the detail text, and the No box drives the
        /// explanation text.
        /// </summary>
        private void CheckCheckBoxes()
        {
            this.YesDetailPanel.Visibility                  =   YesCheckBox.IsChecked               ? Visibility.Visible : Visibility.Collapsed;
            this.ExplanationRichTextBox.Visibility          =   NoCheckBox.IsChecked                ? Visibility.Visible : Visibility.Collapsed;
            this.DetailRichTextBox.Visibility               =   YesCheckBox.IsChecked               ? Visibility.Visible : Visibility.Collapsed;


            // The exemption options and result stay hidden until an answer is chosen on the page.
            if (Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                ExemptionGroupBox.Visibility = Visibility.Visible;
                // The third-option group appears only while its own box is ticked, even when the
                // exemption group is shown.
                ThirdOptionGroupBox.Visibility = ThirdOptionCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                ResultPlaceholder.Visibility = Visibility.Visible;
            }
            else
            {
                UpdateUIVisibility();
            }

            // This runs after the visibility above is set, because the check reads the exemption
            // group's visibility.
            Signature.CanBeFinished = CheckCanBeFinished();
        }


        /// <summary>
        /// Clearing first keeps repeated calls from piling up duplicates; with nothing ticked, one
        /// task is added, the exemption group is hidden, and false is returned.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            Signature.ClearOpenTasks();

            if (!Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                Signature.AddOpenTask(Holders.NotSelectedMessage.GetText());
            }

            if (ExemptionGroupBox.Visibility == Visibility.Visible)
            {

                if (!FirstOptionCheckBox.IsChecked && !SecondOptionCheckBox.IsChecked && !ThirdOptionCheckBox.IsChecked)
                {
                    Signature.AddOpenTask(Holders.StringPool.ReadPackedString(171717));
                }
            }

            if (ExemptionGroupBox.Visibility == Visibility.Visible)
            {
                if (ThirdOptionCheckBox.IsChecked && !ResultReasonTextBox.HasText)
                {
                    Signature.AddOpenTask(Holders.StringPool.ReadPackedString(242707));
                }
            }

            return !Signature.HasOpenTasks;        
        }

        /// <summary>
        /// Re-checks on every key release so the missing-reason task follows the typed text.
        /// </summary>
        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            CheckCanBeFinished();
        }


    }
}
