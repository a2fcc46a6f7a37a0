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

        public override void InitPage()
        {
            InitializeComponent();
            // Initialisierung der Dependencies
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(checkBox => checkBox.ValueChanged += Dependencies_ValueChanged);
            // Abhaengigkeiten ausarbeiten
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
            if (IsAnthroposophischeAbschlussprüfungMode)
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
            Signature.SetCanBeDecorated(IsEditable);
        }      
    

        public override bool CheckCanBeFinished()
        {
            Signature.ResetRedline();
            if ((FirstCommentBox.IsEnabled && FirstCommentBox.IsEmpty()) ||
                (SecondCommentBox.IsEnabled && SecondCommentBox.IsEmpty()) ||
                (ThirdCommentBox.IsEnabled && ThirdCommentBox.IsEmpty()) ||
                (FourthCommentBox.IsEnabled && FourthCommentBox.IsEmpty()) ||
                (FifthCommentBox.IsEnabled && FifthCommentBox.IsEmpty())
                )
            {
                Signature.SetRedline(Settings.Default.WgTeilbereichBeschreibungEmpty);
            }
            
                     
            if (IsAnthroposophischeAbschlussprüfungMode)
            {
                if (!ApplicableCheckBox.GetResult<bool>())
                {
                    if (!AlternativeCheckBox.GetResult<bool>())
                        Signature.SetRedline(Settings.Default.InputRequiredChoicesEmpty);
                }
            }
            else
            {
                Signature.SetRedline(Settings.Default.TeilbereichNotRelevant);
            }
            
            return IsCompletedWithRedLine(Signature, Settings.Default.IsBlue);
        }

    }
}
