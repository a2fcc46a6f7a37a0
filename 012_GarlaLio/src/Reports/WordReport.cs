/*
 * Builds a Word report through WordDoc. init creates delegates for addHeader and addText, binds
 * the text delegate into a new WordDoc, opens the file and calls the virtual GenerateReport().
 * Subclasses override GenerateReport() to call GenerateReport(title), which writes the cover page,
 * table of contents and footer, and then builds a DocumentContent with both delegates and the
 * progress handler. After that it saves and closes the document. Subclasses supply
 * GetFlowDocument, which reads rich text stored in a WpDocument's values from the database.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.DocIO.DLS;

using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Resources;

using System.IO;

using Syncfusion.DocIO;

using MinoTia;
using GarlaLio;

namespace GarlaLio.Reports
{
    public class WordReportBasic
    {
        /// <summary>
        /// Replaced on every init call, and the subclass constructors call init a second time after
        /// the base constructor's init(string.Empty).
        /// </summary>
        public WordDoc document;
        public AddDocHeader adh;
        public AddDocText adt;

        /// <summary>
        /// Created in the constructor, then closed and set to null by
        /// docContent_DocumentContentChanged once progress reports IsFinished.
        /// </summary>
        protected GarlaLio.Windows.ProgressInfoWindow progressInfoWindow;

        public string MandantName
        {
            get
            {
                return WpSingleton.Instance.CurrentMandant.MandantName;
            }
        }
        public string MandantStichtag
        {
            get
            {
                // Reads Stichtag.Value, so the current Jahresabschluss must have a Stichtag set,
                // or Nullable.Value throws. The result is formatted as day.month.four-digit year.
                return WpSingleton.Instance.CurrentJahresabschluss.Stichtag.Value.ToString("dd.MM.yyyy");
            }
        }

        public WordReportBasic()
        {
            if (progressInfoWindow == null)
            {
                progressInfoWindow = new GarlaLio.Windows.ProgressInfoWindow();
            }

            // Runs init with no file, so only the delegates and an unopened WordDoc exist. The
            // subclass constructors then call init(filename) to open and generate.
            init(string.Empty);
        }

        /// <summary>
        /// Does nothing and returns false unless the document is open. Otherwise the steps run in a
        /// fixed order: cover page, table of contents in a new section, footer with Mandant name
        /// and Stichtag, content, save, close.
        /// </summary>
        public bool GenerateReport(string title)
        {
            bool ret = false;
            if (document.IsDocumentOpen())
            {
                AddCoverPage(title);
                AddTableOfContent();
                
                document.AddFooter(MandantName + " (" + MandantStichtag + ")", string.Empty, string.Empty);

                // The instance is not kept; it is constructed with the header and text delegates,
                // the menu option and the progress handler, which drives the progress window.
                new DocumentContent(adh, adt,
                                    DocumentContentOptions.MENU_V,
                                    new EventHandler<DocumentContentEventArgs>(docContent_DocumentContentChanged));

                document.Save();
                document.Close();
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// The delegates are created before WordDoc, because WordDoc receives adt. An empty
        /// filename skips opening. A failed Open shows a German error box and generates nothing. A
        /// successful Open calls the virtual GenerateReport(), which reaches the subclass override
        /// even during construction.
        /// </summary>
        public void init(string filename)
        {
            adh = new AddDocHeader(addHeader);
            adt = new AddDocText(addText);
            document = new WordDoc(adt);

            if (!string.IsNullOrEmpty(filename))
            {
                if (document.Open(filename))
                {
                    GenerateReport();
                }
                else
                {
                    SynMessageBox.Show("Es ist ein Fehler beim Aktualisieren aufgetreten." + "\n" +
                          "Bitte stellen sicher," + "\n" +
                          " - dass das Worddokument nicht geöffnet ist," + "\n" +
                          " - ausreichend Speicherplatz und" + "\n" +
                          " - genügend Rechte bestehten." + "\n", "Fehler beim Aktualisieren", SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                }
            }
        }

        public void docContent_DocumentContentChanged(object sender, DocumentContentEventArgs e)
        {
            // Pumps pending window messages before and after updating the window, so the progress
            // display repaints while report generation runs on the same thread.
            System.Windows.Forms.Application.DoEvents();
            progressInfoWindow.Visibility = Visibility.Visible;
            progressInfoWindow.SetProgressValues(e.MaxValue, e.CurrentValue);
            progressInfoWindow.AddMessage(e.Msg, false);
            System.Windows.Forms.Application.DoEvents();

            if (e.IsFinished)
            {
                progressInfoWindow.Close();
                progressInfoWindow = null;
            }
        }

        /// <summary>
        /// The base version writes nothing and reports success; HinweiseFuerFolgePruefung and
        /// ManagementLetter override it with their report titles.
        /// </summary>
        public virtual bool GenerateReport()
        {
            return true;
        }

        protected virtual void AddCoverPage(string title)
        {
            // Twenty-five empty paragraphs push the title block down the first page. Three
            // centered Verdana paragraphs follow, in sizes 28, 22 and 20.
            for(int i=0; i<25; i++)
                document.AddParagraph();

            var wp = document.AddParagraph();
            var tr = document.AddText("wp-soft");
            tr.CharacterFormat.FontSize = 28;
            tr.CharacterFormat.FontName = "Verdana";
            wp.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Center;
            
            wp = document.AddParagraph();
            tr = document.AddText(title);
            tr.CharacterFormat.FontSize = 22;
            tr.CharacterFormat.FontName = "Verdana";
            wp.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Center;
            
            wp = document.AddParagraph();
            // The leading line breaks set the Mandant name and Stichtag further apart from the
            // title.
            tr = document.AddText("\n\n"+ MandantName + "\nStichtag: " + MandantStichtag);
            tr.CharacterFormat.FontSize = 20;
            tr.CharacterFormat.FontName = "Verdana";
            wp.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Center;
        }

        protected virtual void AddTableOfContent()
        {
            // A new section keeps the table of contents off the cover page.
            document.AddSection();

            var wp = document.AddParagraph();
            var tr = document.AddText("Inhaltsverzeichnis");
            tr.CharacterFormat.FontSize = 16;
            tr.CharacterFormat.FontName = "Verdana";
            wp.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Center;
            
            document.AddParagraph();
            document.AddParagraph();

            document.AddTableOfContent();
        }

        public void addHeader(string name, dicObj obj)
        {
            // The name gets a prefix before it becomes a field, for example "Kasse" becomes
            // "1HEADER1_Kasse".
            name = "1HEADER1_" + name;            
            document.AddFieldHeader(name, obj);
        }

        private void WriteFlowDoc(string name, FlowDocument fd, dicObj obj)
        {
            // Works on a separate dicObj filled through obj.Copy, and only then sets its Text to
            // the XHTML converted from the FlowDocument.
            dicObj dobj = new dicObj();
            obj.Copy(dobj);
            dobj.Text = document.ConvertFlowDocumentToXHTML(fd);

            document.AddXHTMLText(name, dobj);
        }

        private dicObj AdditionalHeader(string text, bool visible)
        {
            dicObj dobj = new dicObj();
            dobj.Text = text;
            dobj.IsVisible = visible;
            // Heading5 style is used for the "Bemerkungen:" label written after each text block.
            dobj.Style = BuiltinStyle.Heading5;

            return dobj;
        }

        /// <summary>
        /// For name "A1", the text goes under "1TEXT1_A1" and the remarks header under
        /// "1BEMERKUNGEN1_A1". Text is written only when obj is visible and GetFlowDocument returns
        /// a document. The base GetFlowDocument returns null, so in the base only remarks headers
        /// appear. The remarks header is added even when obj is invisible, carrying that visibility
        /// along.
        /// </summary>
        public void addText(string name, dicObj obj)
        {
            string sname = "1TEXT1_" + name;
            string sbemerkung = "1BEMERKUNGEN1_" + name;

            if (obj.IsVisible)
            {
                var fd = GetFlowDocument(obj.WpDocument);
                if (fd != null)
                    WriteFlowDoc(sname, fd, obj);
            }

            document.AddFieldHeader(sbemerkung, AdditionalHeader("Bemerkungen:", obj.IsVisible));
            // Runs only for updates of visible entries, and only after the remarks header has been
            // added, so dic already includes that addition when its last key is read.
            if (document.IsUpdate && obj.IsVisible)
                document.CopyFormattedTextFromTemplate(document.dic.Keys.LastOrDefault());
        }

        public virtual FlowDocument GetFlowDocument(GarlaLio.Models.Entities.WpDocument doc)
        {
            return null;
        }

        /// <summary>
        /// Appends the entire content of one FlowDocument to the end of another by round-tripping
        /// it through an in-memory XamlPackage.
        /// </summary>
        public static void AddDocument(FlowDocument from,
                                       FlowDocument to)
        {
            TextRange tr1 = new TextRange(from.ContentStart, from.ContentEnd);
            MemoryStream stream = new MemoryStream();
            XamlWriter.Save(tr1, stream);
            // Truncating the stream drops everything written before it, so the stream holds only
            // the XamlPackage data that Load later reads.
            stream.SetLength(0);
            tr1.Save(stream, DataFormats.XamlPackage);
            stream.Position = 0;

            // An empty range at ContentEnd makes the Load insert after the existing content
            // instead of replacing it.
            TextRange tr = new TextRange(to.ContentEnd, to.ContentEnd);
            tr.Load(stream, DataFormats.XamlPackage);
        }

        /// <summary>
        /// The ContextId is matched with EndsWith, so "ApDeckblattPage" also matches
        /// "WpSoft.Documents.ApDeckblattPage", while PersistenceId must match exactly. The method
        /// returns null when no value matches or when the loaded text is only whitespace. A
        /// matching value with a null blob yields an empty FlowDocument.
        /// </summary>
        protected FlowDocument extractFlowDocumentFromWpDocument(Models.Entities.WpDocument doc, string contextId, string persistenceId)
        {
            FlowDocument ret = null;
            using (var uow = new Models.WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                uow.Attach(doc);
                var wpdv = doc.WpDocumentValues.FirstOrDefault(dv => dv.ContextId.EndsWith(contextId) && dv.PersistenceId == persistenceId);
                if (wpdv != null)
                {
                    ret = new FlowDocument();
                    var tr = new TextRange(ret.ContentStart, ret.ContentEnd);
                    if (wpdv.ControlValueBlob != null)
                    {
                        using (MemoryStream ms = new MemoryStream(wpdv.ControlValueBlob))
                        {
                            // The blob is read as plain XAML, not as a XamlPackage.
                            tr.Load(ms, DataFormats.Xaml);
                        }
                        // Check for empty content
                        if (tr.Text.Trim() == string.Empty)
                            ret = null;
                    }
                }
            }

            return ret;
        }
    }

    /// <summary>
    /// Produces the "Hinweise für Folgeprüfungen" report. A document contributes text only when its
    /// grpFolgen choice is FolgePruefungJa.
    /// </summary>
    class HinweiseFuerFolgePruefung : WordReportBasic
    {
        public HinweiseFuerFolgePruefung(string filename)
        {
            init(filename);
        }

        public override bool GenerateReport()
        {
            return base.GenerateReport("Hinweise für Folgeprüfungen");
        }

        public override FlowDocument GetFlowDocument(GarlaLio.Models.Entities.WpDocument doc)
        {
            return GetHinweisFolgepruefungen(doc);
        }

        public FlowDocument GetFlowDocumentForHinweiseFolgepruefungen(Models.Entities.WpDocument doc)
        {
            return GetHinweisFolgepruefungen(doc);
        }

        private FlowDocument GetHinweisFolgepruefungen(Models.Entities.WpDocument doc)
        {
            if (HasHinweisFolgepruefung(doc))
            {
                // Documents based on the PruefungAnhang default read the text from the
                // PruefungAnhangPage context. All others read it from ApDeckblattPage, using the
                // same field name.
                if (doc.WpDefaultDocument.Id == Interface.Constants.WpDefaultDocumentGuid.PruefungAnhang)
                    return extractFlowDocumentFromWpDocument(doc, "WpSoft.Documents.PruefungAnhangPage", "Folgepruefungen_sRTB");
                else
                    return extractFlowDocumentFromWpDocument(doc, "ApDeckblattPage", "Folgepruefungen_sRTB");
            }
            return null;
        }

        private bool HasHinweisFolgepruefung(Models.Entities.WpDocument doc)
        {
            using (var uow = new Models.WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                uow.Attach(doc);
                // ContextId is compared exactly here, unlike the EndsWith match used when the text
                // is extracted.
                var dv = doc.WpDocumentValues.FirstOrDefault(wpdv =>
                    {
                        if ((wpdv.ContextId == "WpSoft.Documents.ApDeckblattPage" || wpdv.ContextId == "WpSoft.Documents.PruefungAnhangPage")
                            && wpdv.PersistenceId == "grpFolgen")
                            return wpdv.ControlValue == "FolgePruefungJa";
                        return false;
                    }
                );
                if (dv != null)
                    return true;
            }
            return false;
        }

    }

    public class ManagementLetter : WordReportBasic
    {
        public ManagementLetter(string filename)
        {
            init(filename);
        }

        public override bool GenerateReport()
        {
            return base.GenerateReport("Management-Letter");
        }

        public override FlowDocument GetFlowDocument(GarlaLio.Models.Entities.WpDocument doc)
        {
            return GetFlowDocumentForManagementLetter(doc);
        }

        /// <summary>
        /// Darstellung blocks come first, then a blank line-break paragraph and the Konsequenz
        /// blocks. If only Konsequenz exists, the result starts with that blank paragraph. If
        /// neither exists, null is returned. ToList snapshots each block list before its blocks are
        /// added to ret.
        /// </summary>
        public FlowDocument GetFlowDocumentForManagementLetter(Models.Entities.WpDocument doc)
        {
            FlowDocument ret = new FlowDocument();
            FlowDocument fd = GetDarstellungEinzelfall(doc);
            FlowDocument fk = GetKonsequenz(doc);
            if (fd != null && fd.Blocks != null)
                ret.Blocks.AddRange(fd.Blocks.ToList());
            if (fk != null && fk.Blocks != null)
            {
                ret.Blocks.Add(new Paragraph(new LineBreak()));
                ret.Blocks.AddRange(fk.Blocks.ToList());
            }
            if (fd == null && fk == null)
                return null;
            return ret;
        }

        private FlowDocument GetKonsequenz(Models.Entities.WpDocument doc)
        {
            if (HasKonsequenz(doc))
            {
                if (doc.WpDefaultDocument.Id == Interface.Constants.WpDefaultDocumentGuid.PruefungAnhang)
                    return extractFlowDocumentFromWpDocument(doc, "WpSoft.Documents.PruefungAnhangPage", "Konsequenzen_sRTB");
                else
                    return extractFlowDocumentFromWpDocument(doc, "ApDeckblattPage", "Konsequenzen_sRTB");
            }
            return null;
        }

        /// <summary>
        /// Documents based on the PruefungAnhang default read sRTB_Darstellung from
        /// PruefungAnhangPage; others read it from EinzelfallPruefungPage.
        /// </summary>
        private FlowDocument GetDarstellungEinzelfall(Models.Entities.WpDocument doc)
        {
            if (HasDarstellungEinzelfall(doc))
            {
                if (doc.WpDefaultDocument.Id == Interface.Constants.WpDefaultDocumentGuid.PruefungAnhang)
                    return extractFlowDocumentFromWpDocument(doc, "WpSoft.Documents.PruefungAnhangPage", "sRTB_Darstellung");
                else
                    return extractFlowDocumentFromWpDocument(doc, "EinzelfallPruefungPage", "sRTB_Darstellung");
            }
            return null;
        }

        private bool HasDarstellungEinzelfall(Models.Entities.WpDocument doc)
        {
            using (var uow = new Models.WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                uow.Attach(doc);
                var dv = doc.WpDocumentValues.FirstOrDefault(wpdv =>
                {
                    // A value counts only when grpFeststellungen holds one of the two result
                    // choices, wesentlich or unwesentlich.
                    if ((wpdv.ContextId.EndsWith("EinzelfallPruefungPage") || wpdv.ContextId == "WpSoft.Documents.PruefungAnhangPage")
                        && wpdv.PersistenceId == "grpFeststellungen")
                        return wpdv.ControlValue == "grpResultUnwesentlich" || wpdv.ControlValue == "grpResultWesentlich";
                    return false;
                }
                );
                if (dv != null)
                    return true;
            }
            return false;
        }

        private bool HasKonsequenz(Models.Entities.WpDocument doc)
        {
            using (var uow = new Models.WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                uow.Attach(doc);
                var dv = doc.WpDocumentValues.FirstOrDefault(wpdv =>
                    {
                        // Only the ApDeckblattPage checkbox is consulted, also for PruefungAnhang
                        // documents. A null value counts as unset, and ToUpper makes "true" and
                        // "True" both match.
                        return ((wpdv.ContextId == "WpSoft.Documents.ApDeckblattPage" && wpdv.PersistenceId == "cbBeanstandungenFreitext") &&
                                ((wpdv.ControlValue != null) && (wpdv.ControlValue.ToUpper() == "TRUE")));
                    }
                );
                if (dv != null)
                    return true;
            }
            return false;
        }
    }
}
