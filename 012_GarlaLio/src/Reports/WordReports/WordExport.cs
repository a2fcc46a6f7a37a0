/*
 * Exports a page to a .docx by filling a Word template through Open XML helpers. ExtractTemplate
 * replaces the template copy in the user's Documents folder with the one embedded in the assembly,
 * and stops with a message box if the file is locked. GenerateDocument loads the settings, opens
 * the document, sets up styles, prints the page, drops the body's first paragraph, writes the
 * section and saves. Both methods report through the shared progress window and close it when they
 * finish or fail. The template must be initialised before Open, and Open must run before wordApp
 * or its Body is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using MinoTia;
using System.Windows;
using GarlaLio.Extensions.Open_XML_SDK;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using DocumentFormat.OpenXml.Wordprocessing;
using Holders;


namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {

        private NumberingInstance bulletNumbering;
        private NumberingInstance headingNumbering;
        private System.Windows.Documents.List currentList;
        #region Word Properties
        private const string ListParagraphStyleName = "List Paragraph";

        private const string Toc1StyleName = "toc 1";
        private const string Toc2StyleName = "toc 2";
        private const string Toc3StyleName = "toc 3";
        private const string Heading1StyleName = "heading 1";
        private const string Heading2StyleName = "heading 2";
        private const string Heading3StyleName = "heading 3";
        private const string Heading6StyleName = "heading 6";
        private const string Heading7StyleName = "heading 7";
        private const string Heading8StyleName = "heading 8";
        private const string Heading9StyleName = "heading 9";
        private const string NormalStyleName = "Normal";
        private const string TemplateFileName = "wordexport_template.docx";
        private WpBasicPage basicPage;
        private bool isDraft;
        private AppConfig appConfig;
        private GarlaLio.Extensions.Open_XML_SDK.Apps.Word wordApp;
        private string bodyStyleId = string.Empty;
        private string heading3StyleId = string.Empty;
        private string normalStyleId = string.Empty;
        private string normalOpenStyleId = string.Empty;
        private string bodyStyleId2 = string.Empty;
        private string heading2StyleId = string.Empty;
        private string heading3PrimaryStyleId = string.Empty;
        private string reportSummary = string.Empty;
        private string heading3SecondStyleId = string.Empty;
        private string coverPageTag = string.Empty;
        private string heading1SecondStyleId = string.Empty;
        private string normalFormattedStyleId = string.Empty;
        /// <summary>
        /// Prefix of the embedded resource name: the assembly name followed by
        /// ".Resources.Templates.", which ExtractTemplate joins with TemplateFileName to give
        /// "&lt;assembly&gt;.Resources.Templates.wordexport_template.docx".
        /// </summary>
        private readonly string templateResourcePath = Assembly.GetExecutingAssembly().GetName().Name + FileSystemTools.Directories.Templates;
        private string exportFolder = string.Empty;
        /// <summary>
        /// Full path of the user's template copy, for example Documents\wordexport_template.docx;
        /// ExtractTemplate deletes and rewrites this file.
        /// </summary>
        private readonly string settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), TemplateFileName);
        #endregion


        /// <summary>
        /// Generates a .docx for a document.
        /// </summary>
        public WordExport(WpDocument _wpDocument, SynXMLDocumentParams _documentParams)
            : base(_wpDocument, _documentParams) { }

        /// <summary>
        /// Generates a .docx for a page.
        /// </summary>
        public WordExport(WpBasicPage _wpBasicPage, SynXMLDocumentParams _documentParams)
            : base(_wpBasicPage, _documentParams)
        {
            // Every style id starts empty for a page export; the document constructor gets the
            // same empty values from the field initializers.
            bodyStyleId = string.Empty;
            heading3StyleId = string.Empty;
            normalStyleId = string.Empty;
            normalOpenStyleId = string.Empty;
            bodyStyleId2 = string.Empty;
            heading2StyleId = string.Empty;
            heading3PrimaryStyleId = string.Empty;
            reportSummary = string.Empty;
            heading3SecondStyleId = string.Empty;
            coverPageTag = string.Empty;
            heading1SecondStyleId = string.Empty;
            normalFormattedStyleId = string.Empty;

            templateResourcePath = Assembly.GetExecutingAssembly().GetName().Name + FileSystemTools.Directories.Templates;
            exportFolder = string.Empty;
            settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), TemplateFileName);
        }

        /// <summary>
        /// Exposes the Documents path that ExtractTemplate writes, not the embedded resource name.
        /// </summary>
        public string WordTemplateFilename => settingsPath;

        // The resource folder and the progress/message texts of the export; these names exist nowhere
        // else in the product.
        private static class FileSystemTools { internal static class Directories { internal const string Templates = ".Resources.Templates."; } }
        /// <summary>
        /// Texts shown in the progress window and in the error boxes of both export methods.
        /// </summary>
        private static class WpSoftTools
        {
            internal static class Words
            {
                internal const string FileInUse = "Die Vorlage ist in einem anderen Programm geöffnet.";
                internal const string FileUnavailable = "Datei nicht verfügbar";
                internal const string RestoringDefaultTemplate = "Standardvorlage wird wiederhergestellt...";
                internal const string ConvertingDocument = "Dokument wird umgewandelt...";
                internal const string IssueDetails = "Fehler beim Export";
            }
        }

        /// <summary>
        /// Restores or creates the .docx and saves it to the user's MyDocuments folder.
        /// </summary>
        private bool ExtractTemplate(string wordTemplateFilePath)
        {
            // Stays false unless the new template file is found on disk at the end.
            var result = false;

            #region CHECK FILE
            // File.Delete does not throw when a file is missing, so a first run with no earlier
            // copy passes this step; both the given path and settingsPath are removed.
            try
            {
                File.Delete(wordTemplateFilePath);
                File.Delete(settingsPath);
            }
            catch (IOException)
            {
                // The progress window is dismissed before the error box appears, and the method
                // returns false without writing anything.
                _progressInfoWindow.Close();
                _progressInfoWindow.Visibility = Visibility.Collapsed;
                SynMessageBox.Show(WpSoftTools.Words.FileInUse, WpSoftTools.Words.FileUnavailable,
                    MessageBoxButton.OK, MinoTia.SynMessageBoxIcons.Error);
                return result;
            }
            #endregion
            _progressInfoWindow.AddMessage(WpSoftTools.Words.RestoringDefaultTemplate);
            // The resource is copied into memory and then written to settingsPath, replacing the
            // copy deleted above.
            Stream sream = GetType().Assembly.GetManifestResourceStream(templateResourcePath + TemplateFileName);
            var file = FileStreamHelper.CopyToMemoryStream(sream);
            FileStreamHelper.SaveStreamToFile(settingsPath, file);
            // Success is judged only by the file existing after the save.
            if (File.Exists(settingsPath))
            {
                return result = true;
            }
            return result;
        }

        /// <summary>
        /// The main export function, converts the set .wpdocs into .docx.
        /// </summary>
        private bool GenerateDocument(AppConfig wordTemplateFile)
        {
            // Becomes true only after the save, the close and the progress window cleanup have all
            // run without an exception.
            var result = false;

            #region Load Template File
            _progressInfoWindow.AddMessage(WpSoftTools.Words.ConvertingDocument);
            Open_XML_SDK wpWordTemplate = null;
            try
            {
                wpWordTemplate = new Open_XML_SDK();
                // The template has to be loaded before the document is opened, because
                // Open reads the template file named in the loaded settings.
                wpWordTemplate.Init(wordTemplateFile);

                // wordApp keeps the opened document so the later Body access and section writing
                // work on it.
                wpWordTemplate.Open(); wordApp = wpWordTemplate.WordObj();
                //0.1. Parse the Word template params prior to advancing
                this.appConfig = wordTemplateFile;

                // Style setup runs once the document is open, ahead of printing the page and
                // writing the section.
                InitializeStyles(wordTemplateFile);
                var printed = PrintElement(wpBasicPage, PrintType.Word, 0);

                //2. Get the Word's document Body.
                var docBody = wordApp.Body;
                // Only the first paragraph is removed; a body with no paragraphs is left as it is.
                var docBodyFirstParagraph = docBody.Elements<Paragraph>().FirstOrDefault();
                if (docBodyFirstParagraph != null)
                {
                    docBody.RemoveChild(docBodyFirstParagraph);
                }

                WriteSection(wordTemplateFile, false, 0);

                // The document is saved to the output file here; Close runs here and again in
                // finally, so the cleanup must tolerate being called twice.
                wpWordTemplate.Save(); wpWordTemplate.Close();
                _progressInfoWindow.Close();
                _progressInfoWindow.Visibility = Visibility.Collapsed;
                result = true;
            }
            catch (Exception ex)
            {
                // On any failure the progress window is closed, the exception is logged, and the
                // message shows the inner exception's text, or nothing after the colon when there
                // is no inner exception; result stays false.
                _progressInfoWindow.Close();
                _progressInfoWindow.Visibility = Visibility.Collapsed;
                Logger.Error("THE ERROR: ", ex);
                var result2 = SynMessageBox.Show($"A problem occurred: {ex.InnerException?.Message ?? string.Empty}", WpSoftTools.Words.IssueDetails,
                    MessageBoxButton.OK, MinoTia.SynMessageBoxIcons.Error);
            }
            finally
            {
                // wpWordTemplate is still null if its constructor threw, so the null-conditional
                // call skips closing in that case.
                wpWordTemplate?.Close();
            }
            #endregion
            // True means the document was saved; false means an error was already logged and shown
            // to the user.
            return result;
        }
    }
}
