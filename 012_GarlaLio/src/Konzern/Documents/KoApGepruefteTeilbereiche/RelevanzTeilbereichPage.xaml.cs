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

        public override void InitPage()
        {
            base.InitPage();

            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(srcb => srcb.ValueChanged += Dependencies_ValueChanged);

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
            if (IsAktiv)
            {
                FormIsPrefilled = DependencyOptionYes.IsChecked;

                ResultPlaceholder.Visibility = Visibility.Visible;

                FallbackGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                ResultPlaceholder.Visibility = Visibility.Hidden;

                FallbackGroupBox.Visibility = Visibility.Hidden;
            }

            SignatureControl.IsEnabled = IsEnabled;
        }

        public override bool CheckCanBeFinished()
        {
            SignatureControl.Clear();

            if (RelevanceNotes1.IsChecked && RelevanceNotes1.HasNotation()
                || RelevanceNotes2.IsChecked && RelevanceNotes2.HasNotation()
                || RelevanceNotes3.IsChecked && RelevanceNotes3.HasNotation()
                || RelevanceNotes4.IsChecked && RelevanceNotes4.HasNotation())
            {
                SignatureControl.Notify(Properties.Resources.NotationMussAngegebenWerden);
            }

            if (!IsAktiv)
            {
                SignatureControl.Notify(Properties.Resources.BereichAlsKeineRelevanzEingestuft);
            }
            else if (!DependencyOptionYes.IsChecked && !DependencyOptionNo.IsChecked)
            {
                SignatureControl.Notify(Properties.Resources.ChoosePrefillOrTakeOver);
            }

            return CalculateAndReturnCanBeFinished(SignatureControl, true);
        }
    }
}
