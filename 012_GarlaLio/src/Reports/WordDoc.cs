/*
 * Builds Word documents through Syncfusion DocIO, keeping a current section and paragraph that the
 * Add methods append to and then move forward. Open chooses between two modes. For a missing file
 * it starts a fresh document that Save writes directly. For an existing, unlocked file it also
 * starts a fresh output document and loads the old file beside it as a template, so content is
 * rebuilt and CopyFormattedTextFromTemplate can pull paragraphs back from the old file by field
 * name. In that update mode Save keeps the old file as a timestamped backup, writes the new one
 * through a temporary file and prunes backups to ten. Open must run before content is added,
 * because it creates the output document, its first section and dic.
 */
namespace GarlaLio.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using HTMLConverter;
    using log4net;
    using Microsoft.Win32;
    using Syncfusion.DocIO;
    using Syncfusion.DocIO.DLS;

    public class WordDoc
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Instance Fields

        /// <summary>
        /// Maps each unique key from CheckForDuplicate to the object added under it; EnsureMinimal
        /// creates it, so it is null until Open has run, and Reset does not clear it.
        /// </summary>
        public Dictionary<string, dicObj> dic;

        private AddDocText addtext;

        /// <summary>
        /// The output document that the Add methods write into and Save writes out; in update mode
        /// it starts empty rather than holding the opened file's content.
        /// </summary>
        private WordDocument document;

        /// <summary>
        /// Set by Save in update mode to the path the previous file was moved to.
        /// </summary>
        private string documentBackupFilename;

        private string documentFilename;

        /// <summary>
        /// The existing file loaded by Open in update mode; within this class it is only read, by
        /// CopyFormattedTextFromTemplate.
        /// </summary>
        private WordDocument documentTemplate;
        /// <summary>
        /// True when Open found an existing file; it switches Save between a direct save and the
        /// backup-and-replace sequence.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// Current paragraph that AddText and the field and HTML appends write into; AddParagraph
        /// and AddSection replace it.
        /// </summary>
        private WParagraph paragraph;

        /// <summary>
        /// Current section that AddParagraph appends to; AddSection and AddFooter replace it.
        /// </summary>
        private IWSection section;

        /// <summary>
        /// Relative name used when Open gets an empty file name and as the temporary save target;
        /// the first update-mode Save prefixes it with the document's directory, so later calls to
        /// Open with an empty name use that absolute path.
        /// </summary>
        private string TemplatedocumentFilename = "tmp_word_export.doc";

        #endregion

        #region Properties

        public WordDocument GetDocumentTemplate
        {
            get
            {
                return this.documentTemplate;
            }
        }

        public string DocumentFilename
        {
            get
            {
                return this.documentFilename;
            }
        }

        public string DocumentBackupFilename
        {
            get
            {
                return this.documentBackupFilename;
            }
        }

        public WordDocument GetDocument
        {
            get
            {
                return this.document;
            }
        }

        public bool IsUpdate
        {
            get
            {
                return this.isUpdate;
            }
        }

        public IStyleCollection Styles
        {
            get
            {
                return this.document.Styles;
            }
        }

        #endregion

        #region Public Methods and Operators
        private void CustomStyles()
        {
            IWParagraphStyle style1 = this.document.AddParagraphStyle("Verdana_Normal");
            style1.CharacterFormat.FontName = "Verdana";
        }

        /// <summary>
        /// Leaves no document open; Open must be called before content is added, since it creates
        /// the document, section and dic.
        /// </summary>
        public WordDoc(AddDocText addtext)
        {
            this.Reset();
            this.addtext = addtext;
        }

        /// <summary>
        /// If Open fails because the existing file is locked, the instance stays in its reset state
        /// with no document.
        /// </summary>
        public WordDoc(string Filename)
        {
            this.Reset();
            this.Open(Filename);
        }

        /// <summary>
        /// The new section gets one empty paragraph that becomes the current paragraph, so AddText
        /// works straight after this call.
        /// </summary>
        public IWSection AddSection()
        {
            this.section = this.document.AddSection();

            this.AddParagraph();

            return this.section;
        }

        /// <summary>
        /// The footer is attached to a newly added section, and only its pages carry it.
        /// </summary>
        public IWSection AddFooter(string leftFooter, string middleFooter, string rightFooter)
        {
            this.section = this.document.AddSection();
            WParagraph footerParagraph = new WParagraph(document);
            // The left text is padded with spaces to 80 characters, and the middle and right texts
            // follow with no separator: "A", "B", "C" gives "A" plus 79 spaces, then "BC".
            footerParagraph.AppendText(leftFooter.PadRight(80) + middleFooter + rightFooter);

            footerParagraph.ParagraphFormat.Borders.Top.BorderType = BorderStyle.Single;
            // The page-number field follows the text in the same paragraph, so the number appears
            // after the right text.
            IWField curPageField = footerParagraph.AppendField("CurPage", FieldType.FieldPage);
            curPageField.CharacterFormat.FontName = "Verdana";
            this.section.HeadersFooters.Footer.Paragraphs.Add(footerParagraph);
            return this.section;
        }

        public WParagraph AddParagraph()
        {
            // Requires a current section, which exists only after Open or AddSection.
            var par = this.section.AddParagraph() as WParagraph;
            this.paragraph = par;
            return this.paragraph;
        }

        public TableOfContent AddTableOfContent()
        {
            // The table of contents goes into the last paragraph of the whole document, which need
            // not be the current paragraph; it covers heading levels 1 to 3.
            WParagraph par = this.document.LastParagraph;
            TableOfContent tok = par.AppendTOC(1, 3);
            tok.UseHeadingStyles = true;
            return tok;
        }

        public TableOfContent AddTableOfContent(BuiltinStyle style)
        {
            WParagraph par = this.document.LastParagraph;
            TableOfContent tok = par.AppendTOC(1, 3);
            // Here the style is put on the paragraph that holds the table instead of switching the
            // table to heading styles.
            par.ApplyStyle(style);
            return tok;
        }

        public IWTextRange AddText(string text)
        {
            return this.paragraph.AppendText(text);
        }

        public IWTextRange AddText(string text, BuiltinStyle style)
        {
            IWTextRange range = this.paragraph.AppendText(text);

            // ApplyStyle styles the whole current paragraph, so text appended to it earlier takes
            // the same style.
            this.paragraph.ApplyStyle(style);
            return range;
        }

        public void AddXHTMLText(string name, dicObj obj)
        {
            // The object is registered under a normalised, unique key before its HTML is appended
            // to a new paragraph; dic must exist, so Open has to have run.
            string key = this.CheckForDuplicate(name);

            this.dic.Add(key, obj);

            this.AddParagraph();
            this.document.XHTMLValidateOption = XHTMLValidationType.Transitional;
            this.paragraph.AppendHTML(obj.Text);
        }

        public string ConvertFlowDocumentToXHTML(FlowDocument fd)
        {
            // Save the FlowDocument in xaml.
            string sXamlFlowdoc = System.Windows.Markup.XamlWriter.Save(fd);

            // Convert the xaml to html
            return (HtmlFromXamlConverter.ConvertXamlToHtml(sXamlFlowdoc));
        }

        /// <summary>
        /// Returns true when the file cannot be opened for writing, which is taken to mean another
        /// program has it open; only IOException is caught, so other errors such as missing access
        /// rights propagate.
        /// </summary>
        private bool IsFileOpened(string filePath)
        {
            bool Opened = false;
            try
            {
                FileStream fs = File.OpenWrite(filePath);
                fs.Close();
            }
            catch (IOException ex)
            {
                if (logger.IsErrorEnabled) { logger.Error(ex); }
                Opened = true;
            }
            return Opened;
        }

        /// <summary>
        /// Keeps the ten newest backups of the document. Backups are files in its folder that start
        /// with its base name, contain "backup" and end in .doc, and each pass deletes the one with
        /// the oldest creation time. With 12 matches the loop deletes twice and stops at 10; with
        /// 10 or fewer it deletes nothing.
        /// </summary>
        private void ClearOldDocBackupFiles(string filepath)
        {
            var ParentDir = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(filepath)));
            FileInfo[] fileinfo;
            do
            {
                fileinfo = ParentDir.GetFiles(Path.GetFileNameWithoutExtension(filepath) + "*backup*.doc");
                var fin = fileinfo.OrderBy(fi => fi.CreationTime).FirstOrDefault();
                // The list is read again on each pass, and the loop condition sees the count from
                // before this pass's deletion, so one extra pass that deletes nothing confirms the
                // end.
                if (fileinfo.Length > 10 && fin != null)
                {
                    fin.Delete();
                }
            } while (fileinfo.Length > 10);
        }

        private string CheckForDuplicate(string key)
        {
            // Example: "Lage: Jahr" becomes "LAGE_JAHR"; if that key is taken, "LAGE_JAHR_1" is
            // tried, then "LAGE_JAHR_1_1", and so on until a free key is found.
            string newKey = this.ConvertKey(key);

            // is duplicate key
            if (this.dic != null)
                while (this.dic.Keys.Contains(newKey))
                {
                    // change key
                    newKey = newKey + "_1";
                }

            return newKey;
        }

        /// <summary>
        /// Every call records the object in dic, but only visible objects get a document variable
        /// and a new paragraph; for an invisible one the current paragraph is returned unchanged,
        /// which is null right after Open.
        /// </summary>
        public WParagraph AddFieldHeader(string name, dicObj obj)
        {
            string key = this.CheckForDuplicate(name);

            this.dic.Add(key, obj);
            if (obj.IsVisible)
            {
                this.AddDocVar(key, obj.Text);

                this.AddParagraph();

                this.paragraph.ApplyStyle(obj.Style);

                // The paragraph holds a DOCVARIABLE field named by the key, not the text itself,
                // so the shown text comes from the variable set above.
                this.paragraph.AppendField(key, FieldType.FieldDocVariable);
            }

            return this.paragraph;
        }

        public DocVariables AddDocVar(string name, string value)
        {
            // Removing an existing variable first makes a repeated name replace the value; the
            // lookup returns -1 when no document is open.
            if (this.DocVarIndexByName(name) != -1) this.DelDocVar(name);
            DocVariables docVars = this.document.Variables;
            docVars.Add(name, value);

            return docVars;
        }

        public void DelDocVar(string name)
        {
            this.document.Variables.Remove(name);
        }

        /// <summary>
        /// Appends a new section that lists each document variable, as name and value, on its own
        /// paragraph.
        /// </summary>
        public void PrintDocVars()
        {
            if (this.document != null)
            {
                this.AddSection();
                this.AddParagraph();
                this.AddText("--------------------[ DOCUMENT VARIABLES ]----------------------");
                for (int i = 0; i < this.document.Variables.Count; i++)
                {
                    this.AddParagraph();
                    this.AddText("Name: " + this.document.Variables.GetNameByIndex(i));
                    this.AddText(" Value: " + this.document.Variables.GetValueByIndex(i));
                }
            }
        }

        /// <summary>
        /// Linear scan by exact, case-sensitive name; returns -1 when the name is not found or no
        /// document is open.
        /// </summary>
        public int DocVarIndexByName(string name)
        {
            if (this.IsDocumentOpen())
            {
                DocVariables docVars = this.document.Variables;

                for (int i = 0; i < docVars.Count; i++)
                {
                    string varName = docVars.GetNameByIndex(i);

                    if (varName == name)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the index of the first paragraph in the section holding a field whose FieldValue
        /// equals the name, not the item index within that paragraph; returns -1 when none matches.
        /// </summary>
        public int FindFieldIndex(IWSection sec, string name)
        {

            for (int i = 0; i < sec.Paragraphs.Count; i++)
            {
                for (int j = 0; j < sec.Paragraphs[i].Items.Count; j++)
                {
                    if (sec.Paragraphs[i].Items[j].EntityType == EntityType.Field)
                    {

                        if (((WField)sec.Paragraphs[i].Items[j]).FieldValue == name)
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Spaces become underscores, some punctuation is removed, lowercase umlauts become two
        /// letters, and runs of underscores left by removed characters are collapsed before
        /// uppercasing. Example: "Vermögens - lage" becomes "Vermoegens_-_lage", then
        /// "Vermoegens__lage", then "VERMOEGENS_LAGE".
        /// </summary>
        public string ConvertKey(string key)
        {
            return key.Replace(" ", "_")
                .Replace(":", "")
                .Replace("ü", "ue")
                .Replace("ä", "ae")
                .Replace("ö", "oe")
                .Replace(",", "")
                .Replace("-", "")
                .Replace(";", "")
                .Replace("/", "")
                .Replace(".", "")
                .Replace("___", "_").Replace("__", "_")
                .ToUpper()
                ;
        }

        /// <summary>
        /// Any open document is closed first, and its unsaved changes are discarded.
        /// </summary>
        public bool Open(string Filename)
        {
            bool success = false;
            if (this.IsDocumentOpen())
            {
                this.Close();
            }

            // An empty name falls back to the temporary name; SaveDialog returns an empty name
            // when it is cancelled.
            if (Filename == string.Empty)
            {
                this.documentFilename = this.TemplatedocumentFilename;
            }
            else
            {
                this.documentFilename = Filename;
            }

            if (File.Exists(this.documentFilename))
            {
                // A locked existing file makes Open return false with no document, because the
                // constructor's Reset or the Close above left document null.
                if (!IsFileOpened(this.documentFilename))
                {
                    // Update mode: the output starts as a fresh minimal document and the existing
                    // file is loaded separately as the template, so content must be rebuilt or
                    // copied across before Save replaces the file.
                    this.EnsureMinimal();

                    this.documentTemplate = new WordDocument(this.documentFilename);

                    this.isUpdate = true;
                    success = true;
                }
            }
            else
            {
                // A missing file is not created here; Save writes it.
                this.EnsureMinimal();
                this.isUpdate = false;
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Creates the output document with one section, makes that section current and starts a
        /// new, empty dic; the current paragraph is left unset.
        /// </summary>
        private void EnsureMinimal()
        {
            this.document = new WordDocument();
            this.document.EnsureMinimal();
            this.section = this.document.LastSection;
            this.dic = new Dictionary<string, dicObj>();
        }

        /// <summary>
        /// Returns the index of the first paragraph at or after startIndex that holds a field whose
        /// FieldValue contains "1HEADER1_"; such paragraphs mark where copying stops.
        /// </summary>
        private int FindNextHeader(IWSection sec, int startIndex)
        {
            for (int i = startIndex; i < sec.Paragraphs.Count; i++)
            {
                for (int j = 0; j < sec.Paragraphs[i].Items.Count; j++)
                {
                    IWParagraph para = sec.Paragraphs[i];
                    if (para.Items[j].EntityType == EntityType.Field)
                    {
                        WField field = (WField)para.Items[j];
                        if (field.FieldValue.Contains("1HEADER1_"))
                            return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the first section of the given document that contains a field whose FieldValue
        /// equals the name, or null.
        /// </summary>
        public WSection FindFieldSection(WordDocument doc, string name)
        {
            for (int i = 0; i < doc.Sections.Count; i++)
            {
                WSection sec = doc.Sections[i];

                for (int j = 0; j < sec.Paragraphs.Count; j++)
                {
                    IWParagraph p = sec.Paragraphs[j];

                    for (int k = 0; k < p.Items.Count; k++)
                    {
                        if (p.Items[k].EntityType == EntityType.Field)
                        {
                            if (((WField)p.Items[k]).FieldValue == name)
                            {
                                return sec;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the template paragraphs between the named field's paragraph and the next header
        /// paragraph into the current section. For a field in paragraph 4 and a header in paragraph
        /// 9, paragraphs 5 to 8 are copied; with no later header nothing is copied. It does nothing
        /// when no template was loaded, that is, when Open did not find an existing file.
        /// </summary>
        public void CopyFormattedTextFromTemplate(string name)
        {
            if (this.documentTemplate != null)
            {
                WSection sec = this.FindFieldSection(this.documentTemplate, name);

                if (sec != null)
                {
                    int index = this.FindFieldIndex(sec, name);

                    if (index != -1)
                    {
                        // Searching starts after index, so the named field's own paragraph is
                        // never returned here.
                        int nextIndex = FindNextHeader(sec, index + 1);

                        if (nextIndex != -1)
                        {
                            this.CopyFromParaIntoDoc(sec, index + 1, nextIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends clones of source paragraphs from SourceStart up to but not including TargetEnd,
        /// stopping early at the source section's end; the clones follow the current section's
        /// existing paragraphs, and the current paragraph is not changed.
        /// </summary>
        private void CopyFromParaIntoDoc(WSection SourceSection, int SourceStart, int TargetEnd)
        {
            for (int i = SourceStart; i < TargetEnd && i < SourceSection.Paragraphs.Count; i++)
                this.section.Paragraphs.Add((IWParagraph)SourceSection.Paragraphs[i].Clone());
        }

        public void Close()
        {
            if (this.IsDocumentOpen())
            {
                // Close resets only when a document is open; with none open it does nothing.
                this.document.Close();
                this.Reset();
            }
        }

        public void View()
        {
            // Hands the path to the shell, which opens it with the program associated with its
            // extension.
            Process.Start(this.documentFilename);
        }

        public void Save()
        {
            if (logger.IsInfoEnabled) { logger.Info("START: Save"); }
            this.document.UpdateFields = true;

            if (!this.isUpdate)
            {
                if (logger.IsInfoEnabled) { logger.Info("not Update"); }
                // New mode writes straight to the target; Open did not create the file, so there
                // is nothing to back up.
                this.document.Save(this.documentFilename);
            }
            else
            {
                if (logger.IsInfoEnabled) { logger.Info("TemplatedocumentFilename " + TemplatedocumentFilename); }
                string dir = Path.GetDirectoryName(Path.GetFullPath(this.documentFilename)) + "\\";
                // Only the file name is kept before the directory is prefixed, so repeated calls
                // give the same path.
                this.TemplatedocumentFilename = dir + Path.GetFileName(this.TemplatedocumentFilename);
                // A document opened under the temporary name itself is written through its own
                // ".tmp" file, so it is not deleted before its backup is made.
                string tempFilename = this.TemplatedocumentFilename;
                if (string.Equals(tempFilename, Path.GetFullPath(this.documentFilename), StringComparison.OrdinalIgnoreCase))
                {
                    tempFilename += ".tmp";
                }
                // A leftover temporary file is removed before the save below writes to that path.
                if (File.Exists(tempFilename))
                {
                    File.Delete(tempFilename);
                }

                // The backup name is the document's base name, then "_backup_", the UTC year,
                // month and day run together, a dash, the hour, minute and second run together,
                // and the original extension; the fields are not zero-padded, so month 3 adds "3".
                this.documentBackupFilename = dir +
                    Path.GetFileNameWithoutExtension(this.documentFilename)
                    + "_backup_"
                    + DateTime.UtcNow.Year + DateTime.UtcNow.Month + DateTime.UtcNow.Day + "-"
                    + DateTime.UtcNow.Hour+ DateTime.UtcNow.Minute+ DateTime.UtcNow.Second
                    + Path.GetExtension(this.documentFilename);
                if (logger.IsInfoEnabled) { logger.Info("documentBackupFilename: " + documentBackupFilename); }
                if (logger.IsInfoEnabled) { logger.Info("Move " + this.documentFilename + " to " + documentBackupFilename); }
                // The original is moved away before the new content is written, because the final
                // File.Move fails if its destination exists; if the save below throws, the
                // previous content remains only under the backup name.
                File.Move(this.documentFilename, this.documentBackupFilename);

                if (logger.IsInfoEnabled) { logger.Info("Save " + tempFilename); }
                this.document.Save(tempFilename);

                if (logger.IsInfoEnabled) { logger.Info("Move " + tempFilename + " to " + this.documentFilename); }
                File.Move(tempFilename, this.documentFilename);

                if (logger.IsInfoEnabled) { logger.Info("ClearOldDocBackupFiles"); }
                this.ClearOldDocBackupFiles(this.documentFilename);
            }
            if (logger.IsInfoEnabled) { logger.Info("END: Save"); }
        }

        /// <summary>
        /// Clears the document state but leaves dic and TemplatedocumentFilename as they are.
        /// </summary>
        private void Reset()
        {
            this.document = null;
            this.documentTemplate = null;
            this.isUpdate = false;
            this.section = null;
            this.paragraph = null;
            this.documentFilename = string.Empty;
            this.documentBackupFilename = string.Empty;
        }
        #endregion

        public bool IsDocumentOpen()
        {
            if (this.document == null)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled; with
        /// OverwritePrompt off, an existing file is returned without asking, and Open then treats
        /// it as an update.
        /// </summary>
        public string SaveDialog()
        {
            string path = string.Empty;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Microsoft Word (*.doc)|*.doc";
            dlg.InitialDirectory = Directory.GetCurrentDirectory();
            dlg.OverwritePrompt = false;

            // Show save file dialog box
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                path = dlg.FileName;
            }

            return path;
        }

    }
}
