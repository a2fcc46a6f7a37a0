using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using GarlaLio.Documents;
using GarlaLio.WpSettings;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilDeckblattPage : CustomizableReport
    {
        private const string DeckblattXamlResourceName = "DeckblattXamlResource";

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(ErlaeuterungsteilDeckblattPage));

        private WpSettingsManager _settings;

        public ErlaeuterungsteilDeckblattPage()
        {
            _settings = WpSettingsManager.GetWpSettingsManager();
            InitializeComponent();
            MainStackContent.LateInit(this, ShowUserRight);
        }

        private static readonly string ErlaeuterungsteilResourcePath = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
            "XL_Export/Erlaeuterungsteil/ErlaeuterungsteilXAML_Resource.txt");


        public override void LoadPage()
        {
            if (_settings != null)
            {
                // With no settings manager, loading is skipped and the page keeps its defaults.
                _settings.LoadValues(this);
            }

            Logger.Info("ErlaeuterungsBasicPage.LoadPage");
        }

        public override void InitPage()
        {
            SetupRichTextBoxes();
            Logger.Info("ErlaeuterungsBasicPage.InitPage");
        }

        private string ExportRichTextBoxToRtf(RichTextBox rtb, string variablenList)
        {
            return Musterbericht.MusterberichtSubBasicPage.ReplaceVariablesStatic(new GarlaLio.Reports.ReportViewModels.MusterberichtViewModel(WpSingleton.Instance.JahresabschlussForAccounting), rtb, variablenList);
        }

        private void SetupRichTextBoxes()
        {
            // Folded boxes are loaded first, then the variable list and drop-down are filled
            // before the main editor loads its template.
            richTextEditor.FillFoldedRtbList(rtb => SetupXamlFile(rtb, false));
            richTextEditor.FillVariablenList(ExportRichTextBoxToRtf);
            richTextEditor.InitVariablenInDropDownList(Musterbericht.MusterberichtSubBasicPage.VariablesToInsertList);
            SetupXamlFile(richTextEditor, false);
            richTextEditor.UpdateVariablenSettings();
        }

        private void SetupXamlFile(MinoTia.SynRichTextBoxResetable rtb, bool UseRtbFromFile)
        {
            // Return early unless the box text is exactly "Content2FromLoadedFile", or
            // "Content2NotMatching" while Resources is non-null; empty or whitespace text always
            // returns. && binds tighter than ||, so the text checks pair with the Resources test.
            if (string.IsNullOrWhiteSpace(rtb.Text) || !rtb.Text.Equals("Content2FromLoadedFile") && rtb.Resources != null && !rtb.Text.Equals("Content2NotMatching"))
                return;
            // Every caller here passes false, so the template file is always read whenever the
            // guard above lets the call through.
            if (!UseRtbFromFile || string.IsNullOrWhiteSpace(rtb.Text)) // read from file
            {
                string resource = System.IO.Path.Combine(ErlaeuterungsteilResourcePath, DeckblattXamlResourceName);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource);

                if (stream != null)
                {
                    StreamReader tr = new StreamReader(stream);
                    string strXAML = tr.ReadToEnd();
                    strXAML = AdaptResourcePathForCurrentDirectory(strXAML);

                    ParserContext context = new ParserContext();

                    // The template text is passed through CreateLegalXaml before parsing, so
                    // XamlReader.Load sees the adapted markup rather than the raw resource.
                    string finalXAML = CreateLegalXaml(rtb, strXAML);
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(finalXAML));
                    try
                    {
                        // The cast assumes the template's root element is a FlowDocument; any
                        // other root throws InvalidCastException here.
                        rtb.Document = (FlowDocument)XamlReader.Load(ms, context);
                    }
                    finally
                    {
                        if (ms != null)
                            ms.Dispose();
                    }
                    // Folding is restored only after the new Document is set, because it acts on
                    // the freshly loaded content.
                    rtb.LoadFolding();
                }
            }
        }

        public override void SavePage()
        {
            if (_settings != null)
            {
                // Page settings are saved before the user settings are written out.
                _settings.ReadNewValues(this);
                _settings.SaveAll();
            }
            Logger.Info("ErlaeuterungsBasicPage.SavePage");
        }

        public override void PrePrint()
        {
            Logger.Info("ErlaeuterungsBasicPage.PrePrint()");
            // Each border value is rounded to two decimals, midpoint away from zero, then divided
            // by ten, e.g. BorderLeft = 123.455 becomes 123.46, then 12.346.
            dockPanel.Margin = new Thickness(
                (float)Math.Round(Convert.ToDouble(sumBorder.BorderLeft), 2, MidpointRounding.AwayFromZero) / 10f,
                (float)Math.Round(Convert.ToDouble(sumBorder.BorderTop), 2, MidpointRounding.AwayFromZero) / 10f,
                (float)Math.Round(Convert.ToDouble(sumBorder.BorderRight), 2, MidpointRounding.AwayFromZero) / 10f,
                (float)Math.Round(Convert.ToDouble(sumBorder.BorderBottom), 2, MidpointRounding.AwayFromZero) / 10f);
            // The frame is hidden only after its bounds are written, so the framed area itself
            // does not appear in the printed output.
            sumBorder.Visibility = Visibility.Hidden;
        }
    }
}

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilDeckblattPage
    {
        /// <summary>
        /// The cover's rich text box (the content of sumBorder; the border's own name scope lets
        /// the XAML give it no name, as on the model audit report's DeckblattPage).
        /// </summary>
        private SynRichTextBoxResetable richTextEditor => (SynRichTextBoxResetable)sumBorder.Content;

        /// <summary>Whether the user right is shown on the page; nothing sets it, so it stays false.</summary>
        private bool ShowUserRight { get; set; }

        /// <summary>
        /// The late initialisation of the page content of another page framework; this product's
        /// pages are initialised by InitPage/LoadPage (MainWindow LoadDocument), so it does nothing.
        /// </summary>
        private static class MainStackContent
        {
            internal static void LateInit(WpBasicPage page, bool showUserRight)
            {
            }
        }

        /// <summary>No resource path placeholders are known in this product: the text stays as it is.</summary>
        private static string AdaptResourcePathForCurrentDirectory(string xaml) => xaml;

        /// <summary>No rule for adapting the template is known in this product: the text stays as it is.</summary>
        private static string CreateLegalXaml(RichTextBox rtb, string xaml) => xaml;
    }

    /// <summary>
    /// Folding of the rich text boxes of another page framework: the boxes of this product hold no
    /// folded parts, so there is no folded box to visit and no folding to restore.
    /// </summary>
    internal static class ErlaeuterungsteilRichTextBoxFolding
    {
        internal static void FillFoldedRtbList(this SynRichTextBoxResetable rtb, Action<SynRichTextBoxResetable> setup)
        {
        }

        internal static void LoadFolding(this SynRichTextBoxResetable rtb)
        {
        }
    }
}
