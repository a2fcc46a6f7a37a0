/*
 * Displays a FlowDocument read-only and lets the user copy from it. Setting InformationText turns
 * the document into an RTF string, fixes its indents and tables against InformationRtb, and stores
 * the result in documentAsRtfString. It then hands that string and FixRtbIndents to the box as its
 * reset text and converter, and loads the fixed RTF back as the shown document. SetTextRtb reuses
 * the stored string for another box, so it sees content only after InformationText has been set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MinoTia;
using GarlaLio.WpSettings;
using GarlaLio.Reports.ReportViewModels;
using GarlaLio.Reports;



namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for InformationDisplayWindow.xaml
    /// </summary>
    public partial class InformationDisplayWindow : Window
    {
        private readonly WpSettingsManager settingsManager = WpSettingsManager.Instance;
        /// <summary>
        /// Built with the current Jahresabschluss when the window is created; the constructor then
        /// gives it the settings manager.
        /// </summary>
        private MusterberichtViewModel _musterBerichtViewModel = new MusterberichtViewModel(WpSingleton.Instance.CurrentJahresabschluss);

        private string _informationText = string.Empty;

        /// <summary>
        /// Holds the indent-fixed RTF from the last InformationText assignment and is shared with
        /// SetTextRtb.
        /// </summary>
        private string documentAsRtfString = string.Empty;

        public InformationDisplayWindow()
        {
            InitializeComponent();
            
            _musterBerichtViewModel.SettingsManager = settingsManager;
        }



        public FlowDocument InformationText
        {
            // Returns the box's live document, not the stored RTF string.
            get { return InformationRtb.Document; }
            set
            {
                _informationText = Flow2RtfConvert.FlowDocToString(value);

                // The fix runs on the RTF text, not on the FlowDocument, so the string stored and
                // shown is the corrected one.
                documentAsRtfString = FlowDocumentHelper.FixIndentsTableAsRichTextBox(InformationRtb, _informationText);

                InformationRtb.ResetRtfText = documentAsRtfString;
                // FixRtbIndents matches the (RichTextBox, string) to string shape the box expects
                // for its converter.
                InformationRtb.ResetRtfConverter = FixRtbIndents;

                InformationRtb.SetDocument((FlowDocument)Flow2RtfConvert.RtfStringToDoc(documentAsRtfString));
                // Width is adjusted, then UpdateLayout forces a layout pass, then width is
                // adjusted again so the second call works on measured sizes.
                InformationRtb.AdjustDocumentWidth();
                InformationRtb.UpdateLayout();
                InformationRtb.AdjustDocumentWidth();

                // Undo is switched off only after the document has been loaded.
                this.InformationRtb.IsUndoEnabled = false;
            }
        }



        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }



        private void Copy_OnClick(object sender, RoutedEventArgs e)
        {
            // An empty selection shows a hint, but the method does not return, so the copy at the
            // next step is still attempted.
            if (InformationRtb.Selection.IsEmpty)
            {
                SynMessageBox.Show(Application.Current.MainWindow, "Infofenster M1",
                    "msgTitle Hinweis", SynMessageBoxButtons.OK,
                    SynMessageBoxIcons.Information);
            }
            // CanExecute guards against the command being unavailable for the box.
            if (ApplicationCommands.Copy.CanExecute(null, InformationRtb))
            {
                ApplicationCommands.Copy.Execute(null, InformationRtb);
            }
        }



        protected void SetTextRtb(SynRichTextBoxResetable synRtb, bool onlyIfEmpty)
        {
            // With onlyIfEmpty false the box is always overwritten; with true only an empty box is
            // filled.
            if (!onlyIfEmpty || synRtb.IsEmpty())
            {
                // This writes the indent-fixed text to the box that was passed.
                synRtb.SetDocument((FlowDocument)Flow2RtfConvert.RtfStringToDoc(documentAsRtfString));
                synRtb.AdjustDocumentWidth();
            }
        }



        private string FixRtbIndents(RichTextBox richTextBox, string rtfText)
        {
            return FlowDocumentHelper.FixIndentsTableAsRichTextBox(richTextBox, rtfText);
        }
    }
}
