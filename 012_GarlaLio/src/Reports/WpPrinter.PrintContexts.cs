/*
 * Turns report pages into a list of PDF documents that are later combined in order. For each page,
 * PagePrintContext.Execute picks one source: a main page printed directly, a linked attachment, a
 * stored PDF for certain journal, article and balance reports, or an HTML file converted to PDF.
 * Every PagePrintContext of one run shares a single PagesPrintContext, so each page appends to the
 * same ordered list. When an HTML result is appended, the printer's Destinations table is updated
 * to the page offset where that PDF begins. ActivatedPrintContext is a simpler variant that only
 * converts the portrait HTML file.
 */
using EO.Pdf;
using Holders;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Klasse zur Erzeugung einer druckbaren Datei für übergebene Dokumente und genaue Steuerung von Druckparametern
    /// </summary>
    public partial class WpPrinter
    {
        /// <summary>
        /// Execute and PrintPages both match this signature: the portrait file, the landscape file
        /// and the page being printed.
        /// </summary>
        public delegate bool PrintDelegate(string htmlFile_H, string htmlFile_W, WpBasicPage wpBasicPage);

        #region *** PDF-Download und Content transformieren ***

        /// <summary>
        /// What PagesToPdf collects over its pages: the printer, the PDFs in order, and whether
        /// the pages are printed complete (with footer).
        /// </summary>
        private sealed class PagesPrintContext
        {
            public WpPrinter Printer;
            /// <summary>
            /// Order in this list is print order; page offsets in Destinations are counted from it.
            /// </summary>
            public List<PdfDocument> PdfDocuments;
            public bool IsCompleted;
        }

        private sealed partial class PagePrintContext
        {
            public PagesPrintContext Context;
            public WpBasicPage Page;

            /// <summary>
            /// A page stands for a linked attachment when its link names one.
            /// </summary>
            private static bool HasLinkedAttachment(System.Guid attachmentId)
            {
                return attachmentId != System.Guid.Empty;
            }

            /// <summary>
            /// Appends at most one PDF for Page to Context.PdfDocuments and always returns true,
            /// even when nothing was added.
            /// </summary>
            internal bool Execute(string htmlFile_H, string htmlFile_W, WpBasicPage wpBasicPage)
            {
                var mainPage = Page as MusterberichtMainPage;
                if (mainPage != null)
                {
                    // An empty or null path means no PDF was produced, and the page is left out.
                    var pdfFile = Context.Printer.PrintToPdf(mainPage, false);
                    if (!string.IsNullOrEmpty(pdfFile))
                    {
                        Context.PdfDocuments.Add(new PdfDocument(pdfFile));
                    }
                }
                else
                {
                    // The HTML conversion receives 20 as max when IsCompleted is set, otherwise
                    // null.
                    int? max = Context.IsCompleted ? 20 : (int?)null;
                    // The ternary binds last: non-landscape uses htmlFile_H, and landscape uses
                    // htmlFile_W, falling back to htmlFile_H when htmlFile_W is null.
                    var fileName = Context.Printer.Options.Orientation != PageOrientation.Landscape ? htmlFile_H : htmlFile_W ?? htmlFile_H;

                    // A linked page takes its content only from the attachment; its HTML is not
                    // converted.
                    if (HasLinkedAttachment(Page.AttachmentLink.AttachmentId))
                    {
                        // The attachment is found by file name, so when no match exists the page
                        // contributes nothing.
                        Attachment linkedAttachment = MainWindow.FindAttachment(Page.AttachmentLink.FileName);
                        if (linkedAttachment != null)
                        {
                            var pdfDocument = Context.Printer.LoadAttachmentPdf(linkedAttachment, GetAttachmentType(Page.AttachmentLink.FileName));
                            if (pdfDocument != null)
                                Context.PdfDocuments.Add(pdfDocument);
                        }
                    }
                    else
                    {
                        // Es wird beim Bericht zwischen Buchungsjournal und Buchungsjournal mit Buchungstext unterschieden
                        var customizablePage = Page as CustomizableReport;
                        // For these five report types the content comes from the already combined
                        // attachment instead of the HTML file.
                        if (customizablePage != null && (customizablePage.GetReportType() == (int)ReportDataType.AccountJournal ||
                                                         customizablePage.GetReportType() == (int)ReportDataType.AccountJournalWithText ||
                                                         customizablePage.GetReportType() == (int)ReportDataType.Articles ||
                                                         customizablePage.GetReportType() == (int)ReportDataType.ArticlesTotals ||
                                                         customizablePage.GetReportType() == (int)ReportDataType.AccountBalances))
                        {
                            var pdfDocument = Context.Printer.LoadAttachmentPdf(customizablePage.CombinedAttachment, customizablePage.GetReportType());
                            if (pdfDocument != null)
                                Context.PdfDocuments.Add(pdfDocument);
                        }
                        else
                        {
                            var deckblattPage = Page as DeckblattPage;
                            // Bei Deckblattseite holen wir uns den Content zur DeckblattPage und erstellen hier einen PDFDokument-Wrapper
                            if (deckblattPage != null && deckblattPage.ExternalDocument != null &&
                                (deckblattPage.GetReportType() == (int)ReportDataType.AccountJournal ||
                                 deckblattPage.GetReportType() == (int) ReportDataType.AccountJournalWithText ||
                                 deckblattPage.GetReportType() == (int)ReportDataType.Articles ||
                                 deckblattPage.GetReportType() == (int)ReportDataType.ArticlesTotals ||
                                 deckblattPage.GetReportType() == (int)ReportDataType.AccountBalances))
                            {
                                var pdfDocument = Context.Printer.LoadAttachmentPdf(deckblattPage.ExternalDocument, deckblattPage.GetReportType());
                                if (pdfDocument != null)
                                    Context.PdfDocuments.Add(pdfDocument);
                            }
                            else
                            {
                                // Only the first converted result is used below.
                                var results = Context.Printer.GetHtmlToPdfResultsInProperOrder(new List<string> {fileName}, wpBasicPage, max);
                                if (results.Any())
                                {
                                    // The text read from the HTML file becomes the key under which
                                    // this PDF's start offset is recorded.
                                    var tempFilePrefix = Context.Printer.ReadFileText(fileName);

                                    if (!string.IsNullOrEmpty(tempFilePrefix))
                                    {
                                        // Counted before the new PDF is appended, so it is the
                                        // zero-based page offset where that PDF starts; for
                                        // example, collected PDFs of 3 and 2 pages give 5.
                                        var count = Context.PdfDocuments.Sum(pdfDocs => pdfDocs.Pages.Count);

                                        // The keys are copied first so Destinations can be written
                                        // while looping.
                                        var tempFiles = Context.Printer.Destinations.Keys.ToList();
                                        foreach (var tempFile in tempFiles)
                                        {
                                            int val;
                                            // Entries at or behind the insertion point move back
                                            // by the new PDF's page count; with a 4-page PDF
                                            // inserted at 5, an entry at 7 becomes 11 and an entry
                                            // at 4 stays.
                                            if (Context.Printer.Destinations.TryGetValue(tempFile, out val) && val >= count)
                                            {
                                                var htmlPdfAtPosition = results[0];
                                                Context.Printer.Destinations[tempFile] = val + htmlPdfAtPosition.Value.Pdf.Pages.Count;
                                            }
                                        }
                                        // This assignment runs after the shift, so the new entry
                                        // itself is not moved.
                                        Context.Printer.Destinations[tempFilePrefix] = count;
                                    }

                                    // Appended even when no Destinations entry was written because
                                    // the file text was empty.
                                    Context.PdfDocuments.Add(results[0].Value.Pdf);
                                }
                            }
                        }
                    }
                }
                return true;
            }
        }

        private sealed class ActivatedPrintContext
        {
            public WpPrinter Printer;
            public List<PdfDocument> Documents;
            public PrintDelegate Callback;

            /// <summary>
            /// Converts only htmlFile_H, with no max value, and appends the first result, if there
            /// is one, to Documents; it returns true in every case.
            /// </summary>
            internal bool PrintPages(string htmlFile_H, string htmlFile_W, WpBasicPage wpBasicPage)
            {
                int? min = null;

                var results = Printer.GetHtmlToPdfResultsInProperOrder(new List<string> { htmlFile_H }, wpBasicPage, min);
                if (results.Any())
                {
                    Documents.Add(results[0].Value.Pdf);
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Receives the current item and the total item count; the returned bool decides whether
        /// processing goes on.
        /// </summary>
        public delegate bool ShouldContinueDelegate(int currentItem, int totalItems);


    }
}
