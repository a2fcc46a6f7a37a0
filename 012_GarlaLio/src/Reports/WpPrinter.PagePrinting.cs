/*
 * Prints report documents and PDF files. PrintPdfFile hands a file path to a print script run by
 * cmd.exe, picked by ApplicationSettings.SelectedPrinter, and blocks until that process exits.
 * PrintDocumentPages loads the page class named by a document and binds the document to it. The
 * page then either prints itself or goes to PrintPageWithProgress, which prints its subpages in
 * PrintOrder and steps an optional progress window. LoadAttachmentPdf exports one page of an
 * attachment and opens the exported file as an EO.Pdf document.
 */
using EO.Pdf;
using MinoTia;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Models.Entities;
using static System.FormattableString;
using Attachment = GarlaLio.Models.Entities.Attachment;

namespace GarlaLio.Reports
{
    public partial class WpPrinter
    {
        /// <summary>
        /// Which print script PrintPdfFile calls; with Printer none is called and cmd gets only the paths.
        /// </summary>
        public enum PrintTarget
        {
            Printer,
            Pdf,
            Rtf
        }

        public static class ApplicationSettings
        {
            // Nothing selects another target: a PDF file goes to the PDF print script (cmd /C).
            public static PrintTarget SelectedPrinter { get; set; } = PrintTarget.Pdf;
        }

        /// <summary>
        /// Log file the print script writes to (-f); none when null.
        /// </summary>
        public string OutputLogFile { get; set; }

        /// <summary>
        /// Runs the chosen script and waits for it to finish. Every path that returns gives true,
        /// so the result does not show whether printing worked.
        /// </summary>
        public bool PrintPdfFile(string pdf)
        {
            // The working directory is the assembly folder, so the relative Printers\... script
            // paths resolve there.
            var psi = new ProcessStartInfo
            {
                CreateNoWindow = true,
                FileName = "cmd.exe",
                WorkingDirectory = AssemblyDirectory,
                Arguments = string.Empty
            };
            if (ApplicationSettings.SelectedPrinter == PrintTarget.Pdf)
            {
                psi.Arguments = psi.Arguments + "/C call \"\"Printers\\PDF\\wpsoftpdfprint.vbs\"";
            }
            else if (ApplicationSettings.SelectedPrinter == PrintTarget.Rtf)
            {
                psi.Arguments = psi.Arguments + "/C call \"\"Printers\\Rtf\\wpsoftrtfprint.vbs\"";
            }
            // Double quotes are removed from both paths so they cannot close the quoted arguments
            // early. A null pdf stays null and is interpolated as an empty string.
            var safePdf = pdf?.Replace("\"", string.Empty);
            if (OutputLogFile != null)
            {
                var safeLogFile = OutputLogFile.Replace("\"", string.Empty);
                // Example: with the Pdf target, log L.txt and pdf C:\r\a.pdf, the arguments become
                // /C call ""Printers\PDF\wpsoftpdfprint.vbs" -f "L.txt" "C:\r\a.pdf"". The extra
                // quote pair encloses the whole command after call.
                psi.Arguments =
                    Invariant($"{psi.Arguments} -f \"{safeLogFile}\" \"{safePdf}\"\"");
            }
            else
            {
                psi.Arguments = Invariant($"{psi.Arguments} \"{safePdf}\"\"");
            }
            var p = new Process { StartInfo = psi };
            p.Start();
            // The wait blocks the calling thread until the script ends. A SystemException from the
            // wait is logged and not rethrown.
            Thread.Sleep(1000);

            try
            {
                p.WaitForExit();
            }
            catch (SystemException ex)
            {
                Log.Error("*-=7C5AF4BAF915=-*", ex);
            }

            return true;
        }

        private void PrintDocumentPages(WpDocument doc, PrintDelegate printDelegate)
        {
            if (null == doc)
            {
                return;
            }
            try
            {
                // The page type comes from the default document's FullClassName. A class that is
                // not a WpBasicPage yields null, so nothing prints, but the cursor and progress
                // window are still reset.
                var page = WpPageLoader.CreateAndLoad(doc.WpDefaultDocument.FullClassName, false) as WpBasicPage;
                // A page that may not be opened (its licence or module check refuses) is not printed either.
                if (page != null && page.CanPageBeOpened())
                {
                    // The page loads and prints the values of the document it is given.
                    page.WpDocument = doc;
                    page.WpDefaultDocument = doc.WpDefaultDocument;
                    page.LoadPage();
                    if (page.HasCustomPrinting())
                    {
                        // Pages with their own printing print themselves with this printer.
                        page.PrintDirectly(this);
                    }
                    else
                    {
                        // With showProgress false every non-redundant subpage prints whatever its
                        // ShowProgressbar says. With no spinner passed in, a window of its own is
                        // made when there are several subpages.
                        PrintPageWithProgress(page, printDelegate, false, null);
                    }
                    // Runs after either printing path, so the page is closed whether it printed
                    // itself or not.
                    page.ClosePage();
                }
                // The cursor and progress window are reset here on success and in the handler
                // below, before the user is notified, on an exception.
                Mouse.OverrideCursor = null;
                ShowProgressHelper.Close();
            }
            catch (Exception exx)
            {
                Mouse.OverrideCursor = null;
                ShowProgressHelper.Close();
                if (Log.IsErrorEnabled)
                {
                    Log.Error(exx);
                }
                // doc is non-null here because of the early return above.
                SynMessageBox.Show(Invariant($"*-=6C5B2F762363=-*{doc.Name}*-=E335F4F4FFFF=-*{exx.Message}"));
            }
        }

        private void PrintPageWithProgress(WpBasicPage bpage, PrintDelegate printDelegate, bool showProgress, ShowProgressHelper spinner = null)
        {
            // A page without subpages prints itself. A page that reports subpages but has a null
            // or empty list prints nothing.
            if (bpage.HasSubPages)
            {
                if (bpage.Pages != null)
                    if (bpage.Pages.Count > 0)
                    {
                        ShowProgressHelper spwin = null;
                        if (bpage.Pages.Count > 1)
                        {
                            // Only a caller-supplied spinner is reused. Steps is set from the
                            // count before the Remote filter below.
                            spwin = spinner ?? new ShowProgressHelper();
                            spwin.Steps = bpage.Pages.Count;
                            spwin.StartProgress();
                            spwin.ShowMessage("*-=1CF7CE2E58AC=-*");
                        }

                        if (bpage is AuftragsplanungPage)
                        {
                            // For this page type only Remote subpages are kept. The list is
                            // rebuilt in place, so the page's own Pages collection changes.
                            var remotedpages = bpage.Pages.Where(p => p.PageType == WpBasicPageType.Remote).ToList();
                            bpage.Pages.Clear();
                            remotedpages.ForEach(i => bpage.Pages.Add(i));
                        }

                        // Pages print in PrintOrder order; redundant pages are skipped but still
                        // advance the progress.
                        foreach (var basicPage in bpage.Pages.OrderBy(pm => pm.PrintOrder))
                        {
                            if (!basicPage.IsPageRedundant)
                            {
                                // With showProgress true, only subpages whose ShowProgressbar is
                                // set print.
                                if (!showProgress || basicPage.ShowProgressbar)
                                    Print(basicPage, printDelegate);
                            }

                            if (spwin != null) spwin.Step();
                        }

                        // Only a window made here is finished here. A caller's spinner stays open
                        // for the caller to finish.
                        if (spinner == null && spwin != null)
                        {
                            spwin.Finished();
                            return;
                        }
                    }
            }
            else
            {
                Print(bpage, printDelegate);
            }
        }

        /// <summary>
        /// Returns null when the export gives no file or the PdfDocument constructor throws; that
        /// error is logged, and callers must handle null.
        /// </summary>
        private EO.Pdf.PdfDocument LoadAttachmentPdf(Attachment att, int page)
        {
            EO.Pdf.PdfDocument pdf = null;
            var pdfFile = ExportAttachment(att, page);
            if (!string.IsNullOrEmpty(pdfFile))
            {
                try
                {
                    pdf = new EO.Pdf.PdfDocument(pdfFile);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            return pdf;
        }
    }
}
