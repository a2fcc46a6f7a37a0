/*
 * Renders report pages to PDF and builds table-of-contents entries from their h1/h2 headings. The
 * GenerateTableOfContent overloads render the numbered pages and return heading infos plus the
 * PDFs made. The PagesToPdf overloads print the not-numbered pages, then append the numbered PDFs
 * after them, merge everything in that order and save it to one file. GetPdfPath and
 * ApplyOrientation build the output file name. Each overload advances an optional
 * ShowProgressHelper once per page it handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EO.Pdf;
using EO.Pdf.Contents;
using EO.Pdf.Drawing;
using MinoTia;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System.Drawing;
using GarlaLio.Documents;
using log4net;
using System.IO;
using LinqToDB.Data;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using Point = System.Drawing.Point;

namespace GarlaLio.Reports {
	public partial class WpPrinter {

        /// <summary>
        /// Draws one straight stroked line from (x, y) to (x2, y2) in the given width and colour; a
        /// null page is ignored.
        /// </summary>
        private void DrawLine(PdfPage pdfPage, Single x, Single y, float x2, float y2, float lineWidth, Color color) {
            if (pdfPage != null) {
                var content = new PdfPathContent();
                var subPath = new PdfSubPath();
                subPath.StartPoint = new PdfPoint(x, y);
                subPath.Segments.Add(new PdfPathLineSegment(new PdfPoint(x2, y2)));

                content.Path.SubPaths.Add(subPath);

                //设置线条粗细  
                content.LineWidth = lineWidth;

                content.StrokeColor = new PdfColor(color);

                //描边  
                content.Action = PdfPathPaintAction.Stroke;

                pdfPage.Contents.Add(content);
            }
        }

		/// <summary>
		/// Renders every numbered page in a single batch, using the landscape HTML where the page
		/// has one.
		/// </summary>
		public List<WpPdfElementInfo> GenerateTableOfContent(List<WpBasicPage> numberedPages, out List<PdfDocument> outNumberedPdfs, ShowProgressHelper progress = null) {

			var result = new List<WpPdfElementInfo>();
			var numberedPdfs = new List<PdfDocument>();

			if (numberedPages != null && numberedPages.Count > 0) {

				var saveCount = 0;
				var htmlLines = new List<string>();

				foreach (var page in numberedPages) {
					// Index 1 is the landscape file, which falls back to the portrait file, so a
					// page always contributes a file.
					var html = this.WpPageToGridHtml(page, false)[1];
					htmlLines.Add(html);
					if (progress != null) {
						progress.Step();
					}
				}

				// saveCount is 0 here, so Skip renders every collected file.
				var htmlResults = this.GeneratePdfsFromHtmls(htmlLines, numberedPages[0], saveCount);

				foreach (var pair in htmlResults) {
					// Each heading is tied to the last page of its own PDF, counted within that
					// PDF alone. A result with no h1/h2 adds a null entry, so the list keeps one
					// item per rendered result.
					result.Add(GetPdfElementInfo(pair.Value, pair.Value.Pdf.Pages.Count - 1));
				}

				// With no results, LastOrDefault gives a default pair whose Value is null, and
				// nothing is added. Only the last rendered PDF is passed out.
				var lastPair = htmlResults.LastOrDefault();

				if (lastPair.Value != null) {
					numberedPdfs.Add(lastPair.Value.Pdf);
				}
			}

			outNumberedPdfs = numberedPdfs;
			return result;
		}

		/// <summary>
		/// Renders the pages one by one through a shared PrintContext, so heading page numbers run
		/// on across pages.
		/// </summary>
		public List<WpPdfElementInfo> GenerateTableOfContent(WpBasicPage activatedPage, List<WpBasicPage> numberedPages, out List<PdfDocument> outNumberedPdfs, ShowProgressHelper progress = null) {

			var context = new PrintContext();
			context.Printer = this;
			context.Page = activatedPage;
			context.ElementInfos = new List<WpPdfElementInfo>();
			context.PdfDocuments = new List<PdfDocument>();

			if (numberedPages != null && numberedPages.Count > 0) {

				// Running page offset: if the first page renders 3 PDF pages, the headings of the
				// second page are recorded from index 3.
				context.CurrentPageIndex = 0;

				foreach (var page in numberedPages) {
					var processor = new HtmlPageProcessor();
					processor.Context = context;
					processor.Page = page;
					// PrintOneDocument hands the page's HTML files to ProcessHtmlPage, which adds
					// to the shared context.
					PrintOneDocument(processor.Page, new PrintDelegate(processor.ProcessHtmlPage));
					if (progress != null) {
						progress.Step();
					}
				}
			}
			outNumberedPdfs = context.PdfDocuments;
			return context.ElementInfos;
		}

		/// <summary>
		/// Loads each stored document into a fresh page object, renders those pages, then disposes
		/// them. Returns null without work when the list is null or empty.
		/// </summary>
		public string PagesToPdf(string outputPdfPath, List<WpDocument> notNumberedPages, List<PdfDocument> numberedPdfs) {

			if (notNumberedPages == null || notNumberedPages.Count == 0) {
				return null;
			}

			var sdProgress = new ShowProgressHelper();
			// One step per document while loading, up to one per loaded page while printing, plus
			// one each for the merge and the save. Skipped pages mean fewer steps are used.
			sdProgress.Steps = 2 * notNumberedPages.Count + 2;

			string result;

			var progress = sdProgress;
			progress.StartProgress();

			var pages = new List<WpBasicPage>();

			// The connection uses the first configured connection string.
			using (var garlalioDB = new WpSoftDatabase(DataConnection.DefaultSettings.ConnectionStrings.First().ConnectionString)) {

				progress.ShowMessage(LanguageHelper.GetEnglishText(185));

				foreach (var doc in notNumberedPages) {

					// The document is written back to the database before its page is created from
					// it.
					garlalioDB.Update(doc);
					var page = WpPageLoader.CreateAndLoad(doc.WpDefaultDocument.FullClassName, false) as WpBasicPage;

					// A page that may not be opened (its licence or module check refuses) is left out too.
					if (page != null && page.CanPageBeOpened()) {
						// The page loads and prints the values of the document it is given.
						page.WpDocument = doc;
						page.WpDefaultDocument = doc.WpDefaultDocument;
						page.LoadPage();
						pages.Add(page);
					}

					progress.Step();
				}
			}

			// withFooter is false, so the pages are printed without the completed flag.
			result = this.PagesToPdf(outputPdfPath, pages, numberedPdfs, progress, false);
			// Pages are disposed only after the PDF has been produced from them.
			pages.ForEach(p => p.Dispose());
			progress.Finished();

			return result;
		}

		/// <summary>
		/// Prints every page through a per-page PagePrintContext that shares one PagesPrintContext.
		/// </summary>
		public string PagesToPdf(string outputPdfPath, List<WpBasicPage> notNumberedPages, List<PdfDocument> numberedPdfs, ShowProgressHelper progress = null, bool withFooter = false) {

			var context = new PagesPrintContext();
			context.Printer = this;
			// The footer choice travels to every page callback through the shared context.
			context.IsCompleted = withFooter;

			if (notNumberedPages == null || notNumberedPages.Count == 0) {
				return null;
			}

			context.PdfDocuments = new List<PdfDocument>();

			if (progress != null) {
				progress.ShowMessage(LanguageHelper.GetEnglishText(189));
			}

			PdfDocument mergedDocument;

			foreach (var page in notNumberedPages) {
				var pageContext = new PagePrintContext();
				pageContext.Context = context;
				pageContext.Page = page;
				PrintOneDocument(pageContext.Page, new PrintDelegate(pageContext.Execute));

				if (progress != null) {
					progress.Step();
				}
			}

			if (progress != null) {
				progress.ShowMessage(LanguageHelper.GetEnglishText(189));
			}

			// The numbered PDFs are appended after the printed pages, so they come last in the
			// merged file.
			if (numberedPdfs != null) {
				context.PdfDocuments.AddRange(numberedPdfs);
			}

			// The merge keeps list order, and the merged document is saved to outputPdfPath, which
			// is also returned.
			mergedDocument = PdfDocument.Merge(context.PdfDocuments.ToArray());
			if (progress != null) {
				progress.Step();
			}

            mergedDocument.Save(outputPdfPath);
			if (progress != null) {
				progress.Step();
			}

            return outputPdfPath;
        }


		/// <summary>
		/// Prints only the entry in notNumberedPages that is the same object as activatedPage;
		/// every other entry is skipped.
		/// </summary>
		public string PagesToPdf(string outputPdfPath, WpBasicPage activatedPage, List<WpBasicPage> notNumberedPages, List<PdfDocument> numberedPdfs, ShowProgressHelper progress = null) {

			var context = new ActivatedPrintContext();
			context.Printer = this;

			if (notNumberedPages == null || notNumberedPages.Count == 0) {
				return null;
			}

			context.Documents = new List<PdfDocument>();

			foreach (var page in notNumberedPages) {
				// Matching is by reference, so an equal but separate page object is not printed.
				if (ReferenceEquals(activatedPage, page)) {
					// The callback is created on first use and stored, so repeated matches reuse
					// it.
					PrintOneDocument(activatedPage, context.Callback ?? (context.Callback = new PrintDelegate(context.PrintPages)));
					if (progress != null) {
						progress.Step();
					}
				}
			}

			if (numberedPdfs != null) {
				context.Documents.AddRange(numberedPdfs);
			}

			// Nothing is merged or saved when there are no documents. The path is still returned,
			// though no file may have been written.
			if (context.Documents.Any()) {
				var newPdfDocument = PdfDocument.Merge(context.Documents.ToArray());
				newPdfDocument.Save(outputPdfPath);
				if (progress != null) {
					progress.Step();
				}
			}
			return outputPdfPath;
		}

		/// <summary>
		/// When this printer's PDF has no pages yet, attachment PDFs are added to numberedPdfs,
		/// which changes the caller's list, before the standard print.
		/// </summary>
		public string PagesToPdf(string outputPdfPath, List<WpBasicPage> notNumberedPages, List<PdfDocument> numberedPdfs, List<Attachment> attachmentsToPrint, ShowProgressHelper progress = null, bool withFooter = false) {
			if (this.PdfDocument.Pages.Count == 0) {

				var termsGenerated = true;

				// Attachments without a file name are skipped.
				foreach (var atm in attachmentsToPrint.Where(a => !string.IsNullOrEmpty(a.Filename))) {
					var type = GetAttachmentType(atm.Filename);
					// Any attachment whose type is outside the listed PDF, Word, Excel and Outlook
					// kinds clears the flag. It is still passed to LoadAttachmentPdf.
					if (type != (int)PdfConvertType.PDF && type != (int)PdfConvertType.Word && type != (int)PdfConvertType.Word_untouched && type != (int)PdfConvertType.Excel && type != (int)PdfConvertType.Excel_untouched && type != (int)PdfConvertType.Outlook) {
						termsGenerated = false;
					}
                    var pdfDoc = this.LoadAttachmentPdf(atm, type);
					if (pdfDoc != null) {
						numberedPdfs.Add(pdfDoc);
					}
				}

				// The message is shown at most once, after all attachments are handled.
				if (!termsGenerated) {
					SynMessageBox.ShowMessage(LanguageHelper.GetEnglishText(763), LanguageHelper.GetEnglishText(764), "Authorised", SynMessageBoxIcons.Information);
				}
			}

			return this.PagesToPdf(outputPdfPath, notNumberedPages, numberedPdfs, progress, withFooter);
		}

		/// <summary>
		/// Gives the path an extension if it has none and places a relative path under
		/// BuildOutputPath. Then it marks the name with the orientation.
		/// </summary>
		public static string GetPdfPath(string pdfPath, PageOrientation orientation) {

            if (string.IsNullOrEmpty(Path.GetExtension(pdfPath))) {
                pdfPath = Path.ChangeExtension(pdfPath, LanguageHelper.GetEnglishText(1919));
            }

            if (!Path.IsPathRooted(pdfPath)) {
                pdfPath = Path.Combine(BuildOutputPath(), pdfPath);
            }

            // ApplyOrientation sets the extension again, so the extension from the first step does
            // not survive as it was.
            pdfPath = ApplyOrientation(pdfPath, orientation);
            return pdfPath;
		}

        private static string ApplyOrientation(string fileName, PageOrientation orientation) {
	        // Portrait gets one text; every other orientation value gets the other text.
	        string rotate = orientation == PageOrientation.Portrait ? LanguageHelper.GetEnglishText(2161) : LanguageHelper.GetEnglishText(1359);
	        var path = Path.ChangeExtension(fileName, LanguageHelper.GetEnglishText(1919));
	        // The orientation text goes just before the last characters of the path, as many as
	        // text 2162 is long.
	        path = path.Insert(path.Length - LanguageHelper.GetEnglishText(2162).Length, rotate);
	        return path;
	    }

	    /// <summary>
	    /// Renders the HTML files in their given order. The limit is not used by this renderer.
	    /// </summary>
	    private List<KeyValuePair<string, HtmlToPdfResult>> GetHtmlToPdfResultsInProperOrder(List<string> htmlFiles, WpBasicPage page, int? limit) {
	        return Print(htmlFiles, page, THREAD_TIMEOUT);
	    }

	    /// <summary>
	    /// The page's HTML files: [0] portrait, [1] landscape (the portrait file where the page has
	    /// one layout).
	    /// </summary>
	    private string[] WpPageToGridHtml(WpBasicPage page, bool onlyPortrait) {
	        var files = new string[2];
	        Print(page, (htmlFile_H, htmlFile_W, wpBasicPage) => {
	            files[0] = htmlFile_H;
	            // The ternary binds looser than ??, so onlyPortrait wins first; otherwise the
	            // landscape file is used, or the portrait file when there is none.
	            files[1] = onlyPortrait ? htmlFile_H : htmlFile_W ?? htmlFile_H;
	            return true;
	        });
	        return files;
	    }

	    /// <summary>
	    /// Renders the HTML files from index saveCount on (the ones before are already saved).
	    /// </summary>
	    private List<KeyValuePair<string, HtmlToPdfResult>> GeneratePdfsFromHtmls(List<string> htmlFiles, WpBasicPage page, int saveCount) {
	        // The files before saveCount are left out of this render.
	        return Print(htmlFiles.Skip(saveCount).ToList(), page, THREAD_TIMEOUT);
	    }

	    /// <summary>
	    /// The first heading (h1/h2) of a rendered page, for the table of contents; null when it
	    /// has none.
	    /// </summary>
	    private static WpPdfElementInfo GetPdfElementInfo(HtmlToPdfResult result, int lastPageIndex) {
	        // lastPageIndex is the page number given to the headings found.
	        return WpPdfElementInfo.GetH1andH2Elements(result, lastPageIndex).FirstOrDefault();
	    }

	    /// <summary>
	    /// What GenerateTableOfContent collects over its pages: the headings with their page
	    /// numbers, the PDFs, and the number of pages so far.
	    /// </summary>
	    private sealed class PrintContext {
	        public WpPrinter Printer;
	        public WpBasicPage Page;
	        public List<WpPdfElementInfo> ElementInfos;
	        public List<PdfDocument> PdfDocuments;
	        /// <summary>
	        /// Sum of the PDF page counts of all pages processed so far, used as the start index
	        /// for the next page's headings.
	        /// </summary>
	        public int CurrentPageIndex;
	    }

	    /// <summary>
	    /// The Print callback for one page in GenerateTableOfContent; it keeps the page and the
	    /// shared context together.
	    /// </summary>
	    private sealed class HtmlPageProcessor {
	        public PrintContext Context;
	        public WpBasicPage Page;

	        /// <summary>
	        /// Renders the page, takes its h1/h2 headings and its PDF, and counts its pages on.
	        /// </summary>
	        internal bool ProcessHtmlPage(string htmlFile_H, string htmlFile_W, WpBasicPage wpBasicPage) {
	            // Portrait is used unless the printer's options say Landscape; Landscape falls
	            // back to portrait when the page has no landscape file.
	            var fileName = Context.Printer.Options.Orientation != PageOrientation.Landscape ? htmlFile_H : htmlFile_W ?? htmlFile_H;
	            // One file is printed, so the only result is at index 0.
	            var result = Context.Printer.Print(new List<string> { fileName }, wpBasicPage, THREAD_TIMEOUT)[0].Value;
	            Context.ElementInfos.AddRange(WpPdfElementInfo.GetH1andH2Elements(result, Context.CurrentPageIndex));
	            Context.PdfDocuments.Add(result.Pdf);
	            // The offset moves on only after the headings are recorded, so this page's
	            // headings use its starting index.
	            Context.CurrentPageIndex += result.Pdf.Pages.Count;
	            return true;
	        }
	    }

	    /// <summary>
	    /// Texts by number from the product's encoded text table.
	    /// </summary>
	    private static class LanguageHelper {
	        public static string GetEnglishText(int id) {
	            throw new NotSupportedException("the encoded table is not part of this build (text " + id + ")");
	        }
	    }
	}
}
