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

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilDeckblattPage : CustomizableReport
    {
        private const string DeckblattXamlResourceName = "DeckblattXamlResource";

        private WpSettingsManager _settings;

        public ErlaeuterungsteilDeckblattPage()
        {
            _settings = WpSettingsManager.GetInstance();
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
                _settings.LoadSettings(this);
            }

            Tools.Logger.LogInfo("ErlaeuterungsBasicPage.LoadPage");
        }

        public override void InitPage()
        {
            SetupRichTextBoxes();
            Tools.Logger.LogInfo("ErlaeuterungsBasicPage.InitPage");
        }

        private string ExportRichTextBoxToRtf(RichTextBox rtb, string variablenList)
        {
            return XamlTools.UrlToPath(XamlTools.UrlToPath(ErlaeuterungsteilBasicPage.variablesToInsert, rtb), variablenList);
        }

        private void SetupRichTextBoxes()
        {
            // Folded boxes are loaded first, then the variable list and drop-down are filled
            // before the main editor loads its template.
            richTextEditor.FillFoldedRtbList(rtb => SetupXamlFile(rtb, false));
            richTextEditor.FillVariablenList(ExportRichTextBoxToRtf);
            richTextEditor.InitVariablenInDropDownList(ErlaeuterungsteilBasicPage.variablesToInsert);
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
            if (!UseRtbFromFile || rtb.IsNullOrWhiteSpace()) // read from file
            {
                string resource = System.IO.Path.Combine(ErlaeuterungsteilResourcePath, DeckblattXamlResourceName);
                Stream stream = Tools.ResourceManager.GetStreamFromResources(Assembly.GetExecutingAssembly(), resource);

                if (stream != null)
                {
                    StreamReader tr = new StreamReader(stream);
                    string strXAML = tr.ReadToEnd();
                    strXAML = XamlTools.AdaptResourcePathForCurrentDirectory(strXAML);

                    ParserContext context = new ParserContext();

                    // The template text is passed through CreateLegalXaml before parsing, so
                    // XamlReader.Load sees the adapted markup rather than the raw resource.
                    string finalXAML = Tools.RichTextBoxExtensions.CreateLegalXaml(rtb, strXAML);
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
                _settings.SaveSettings(this);
                _settings.SaveUserSettings();
            }
            Tools.Logger.LogInfo("ErlaeuterungsBasicPage.SavePage");
        }

        public override void PrePrint()
        {
            Tools.Logger.LogInfo("ErlaeuterungsBasicPage.PrePrint()");
            // Each border value is rounded to two decimals, midpoint away from zero, then divided
            // by ten, e.g. X = 123.455 becomes 123.46, then 12.346.
            ExcelContent.WriteMetaFileAsObject(new XamlTools.Margin(
                (float)Math.Round(Convert.ToDouble(sumBorder.X), 2, MidpointRounding.AwayFromZero) / 10f,
                (float)Math.Round(Convert.ToDouble(sumBorder.Y), 2, MidpointRounding.AwayFromZero) / 10f,
                (float)Math.Round(Convert.ToDouble(sumBorder.BorderWidth), 2, MidpointRounding.AwayFromZero) / 10f,
                (float)Math.Round(Convert.ToDouble(sumBorder.BorderHeight), 2, MidpointRounding.AwayFromZero) / 10f));
            // The frame is hidden only after its bounds are written, so the framed area itself
            // does not appear in the printed output.
            sumBorder.Visibility = Visibility.Hidden;
        }
    }
}
