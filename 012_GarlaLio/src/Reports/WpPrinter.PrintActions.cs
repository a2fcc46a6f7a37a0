/*
 * Turns report pages into PDF files, then merges them, sends them to a printer or opens them in a
 * viewer. Each public entry point builds a small holder object and passes one of its methods as a
 * PrintDelegate. The page-walking helpers (PrintDocumentPages, PrintPageWithProgress) call that
 * delegate for each page they visit, and the holder renders the page with RenderPageToPdf,
 * choosing the portrait or landscape HTML from Options.Orientation. PrintAllToPdf and PrintToPdf
 * collect the rendered paths and merge them with EO.Pdf. PrintDirectly and PrintPreview go through
 * PrintOneDocument to ActionPrint or ActionPrintPreview, and ActionPrintPreview flips the shared
 * Options.Orientation for a while before restoring it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Holders;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports
{
    public partial class WpPrinter
    {
        #region Settings Printing

        /// <summary>
        /// This method prints all documents to pdf files
        /// </summary>
        /// <returns>Name of output pdf</returns>
        public string PrintAllToPdf(string mergedFileName, ShouldContinueDelegate shouldContinue)
        {
            var fileNameBuilder = new FileNameBuilder();
            fileNameBuilder.Printer = this;

            // The output folder is resolved once. It is used both for the listing below and for
            // the fallback name of the merged file.
            var outputPath = BuildOutputPath();

            fileNameBuilder.Paths = new List<string>();
            PrintDelegate printAction = fileNameBuilder.AddResolvedPath;

            // Each matching file name is only written to debug output, and nothing later reads
            // existingFiles.
            var existingFiles = Directory.GetFiles(outputPath, StringPool.ReadPackedString(83904));
            foreach (var existingFile in existingFiles)
            {
                Debug.WriteLine(existingFile);
            }

            var printFileName = string.Empty;
            List<WpDocument> printableDocuments = AllPdfPages.AllPrintableDocuments;
            var unsupportedAttachmentFound = false;

            // A first pass over every attachment runs before anything is rendered. A single type
            // outside the six accepted values sets the flag, so the notice appears at most once
            // however many attachments fail. Printing goes on afterwards either way.
            if (Options.PrintAttachments)
            {
                for (var i = 0; i < printableDocuments.Count; ++i)
                {
                    foreach (var att in printableDocuments[i].Attachments)
                    {
                        int attachmentType = GetAttachmentType(att.Filename);
                        if (attachmentType != EmbeddedData.ReadInt32(18864)
                            && attachmentType != EmbeddedData.ReadInt32(18868)
                            && attachmentType != EmbeddedData.ReadInt32(18872)
                            && attachmentType != EmbeddedData.ReadInt32(18876)
                            && attachmentType != EmbeddedData.ReadInt32(18880)
                            && attachmentType != EmbeddedData.ReadInt32(18884))
                        {
                            unsupportedAttachmentFound = true;
                        }
                    }
                }
            }

            if (unsupportedAttachmentFound)
            {
                SynMessageBoxResult result = SynMessageBox.Show(StringPool.ReadPackedString(83923),
                                                                StringPool.ReadPackedString(84451),
                                                                MessageBoxButton.OK,
                                                                (SynMessageBoxIcons)EmbeddedData.ReadInt32(18896));
            }

            // Pages and attachments are appended per document, so the merged PDF holds document
            // 1's pages, then its attachments, then document 2's pages, and so on. Attachments
            // that were flagged above are still passed to ExportAttachment, and only non-empty
            // returned paths are merged.
            for (var i = 0; i < printableDocuments.Count; ++i)
            {
                PrintDocumentPages(printableDocuments[i], printAction);
                if (Options.PrintAttachments)
                {
                    foreach (var att in printableDocuments[i].Attachments)
                    {
                        var exportedFile = ExportAttachment(att, GetAttachmentType(att.Filename));
                        if (!string.IsNullOrEmpty(exportedFile))
                        {
                            fileNameBuilder.Paths.Add(exportedFile);
                        }
                    }
                }

                // The callback runs after each document with its zero-based index and the total,
                // for example (0, 5) after the first of five. Returning false stops the loop with
                // null, which lets a caller tell a cancel apart from the empty string returned
                // when nothing was produced.
                if (shouldContinue != null && !shouldContinue(i, printableDocuments.Count)) return null;
            }

            if (fileNameBuilder.Paths.Count > 0)
            {
                // Append the files
                EO.Pdf.PdfDocument[] AllFilesInArray = new EO.Pdf.PdfDocument[fileNameBuilder.Paths.Count];
                for (int i = 0; i < fileNameBuilder.Paths.Count; ++i)
                {
                    AllFilesInArray[i] = new EO.Pdf.PdfDocument(fileNameBuilder.Paths[i]);
                }

                EO.Pdf.PdfDocument combinedFile = EO.Pdf.PdfDocument.Merge(AllFilesInArray);

                // The fallback name is built even when a target name was given, because it also
                // serves as the retry target if saving to mergedFileName throws an IOException.
                var tempFileName = Path.Combine(outputPath,
                    StringPool.ReadPackedString(84512)
                    + DateTime.Now.ToString(StringPool.ReadPackedString(84529))
                    + StringPool.ReadPackedString(83870));

                if (string.IsNullOrEmpty(mergedFileName))
                {
                    mergedFileName = tempFileName;
                }

                // The path list is emptied before saving. A failed save therefore leaves no stale
                // entries for a later reuse of the builder.
                fileNameBuilder.Paths.Clear();
                try
                {
                    combinedFile.Save(mergedFileName);
                    printFileName = mergedFileName;
                }
                catch (IOException)
                {
                    combinedFile.Save(tempFileName);
                    printFileName = tempFileName;
                }
            }

            // This runs on every path that reaches the end, whether or not a merge happened. Only
            // the early cancel return skips it.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            return printFileName;
        }

        /// <summary>
        /// Synchronized locks on this instance, so two PrintToPdf calls on the same printer run one
        /// after the other. The other methods here take no such lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public string PrintToPdf(WpBasicPage currentPage, bool onlyFinishedDocuments)
        {
            var pageNameBuilder = new PageNameBuilder();
            pageNameBuilder.Printer = this;
            pageNameBuilder.Page = currentPage;

            var printFileName = string.Empty;

            pageNameBuilder.Paths = new List<string>();
            PrintDelegate printAction = pageNameBuilder.AddPageNameCandidate;

            var progress = new ShowProgressHelper();
            // Unlike PrintDirectly and PrintPreview, this path does not call PreparePage first.
            PrintPageWithProgress(pageNameBuilder.Page, printAction, onlyFinishedDocuments, progress);

            // With two or more files they are merged into one fixed name in the output folder,
            // overwriting any earlier merge there. With exactly one file, that rendered file's own
            // path is returned without copying. With none, the empty string is returned and
            // progress.Finished is never called.
            if (pageNameBuilder.Paths.Count > 1)
            {
                var outputPath = BuildOutputPath();
                printFileName = Path.Combine(outputPath, StringPool.ReadPackedString(84550));

                EO.Pdf.PdfDocument[] allFilesInArray = new EO.Pdf.PdfDocument[pageNameBuilder.Paths.Count];
                for (int i = 0; i < pageNameBuilder.Paths.Count; ++i)
                {
                    allFilesInArray[i] = new EO.Pdf.PdfDocument(pageNameBuilder.Paths[i]);
                }

                progress.ShowMessage(StringPool.ReadPackedString(84595));
                EO.Pdf.PdfDocument combinedFile = EO.Pdf.PdfDocument.Merge(allFilesInArray);
                combinedFile.Save(printFileName);
                progress.Finished();
            }
            else if (pageNameBuilder.Paths.Count == 1)
            {
                printFileName = pageNameBuilder.Paths[0];
                progress.Finished();
            }

            return printFileName;
        }
        #endregion




        #region Settings Printing
        //print directly to printer defined
        public void PrintDirectly(WpBasicPage currentPage)
        {
            PrintOneDocument(currentPage, ActionPrint);
        }

        public void PrintPreview(WpBasicPage currentPage)
        {
            PrintOneDocument(currentPage, ActionPrintPreview);
        }

        /// <summary>
        /// Renders the page in the current orientation, starts the viewer at AssemblyDirectory with
        /// both orientations named on its command line, and renders the other orientation on a
        /// separate thread.
        /// </summary>
        public bool ActionPrintPreview(string htmlDocument_H, string htmlDocument_W, WpBasicPage wpBasicPage)
        {
            var fileNameResolver = new FileNameResolver();
            fileNameResolver.Printer = this;
            fileNameResolver.Page = wpBasicPage;

            var tempDocuments = new string[2] { StringPool.ReadPackedString(84638), StringPool.ReadPackedString(84667) };

            // The null-coalescing operator binds tighter than the conditional one. In landscape
            // this takes htmlDocument_W, or htmlDocument_H when htmlDocument_W is null. Any other
            // orientation always takes htmlDocument_H.
            fileNameResolver.FileName = Options.Orientation != PageOrientation.LANDSCAPE ? htmlDocument_H : htmlDocument_W ?? htmlDocument_H;
            var fileName = RenderPageToPdf(fileNameResolver.FileName, fileNameResolver.Page);

            var tempNum = 0;

            var originalOrientation = Options.Orientation;
            // tempNum records the starting orientation. It is 0 when that was PORTRAIT and 1
            // otherwise, and Options.Orientation is switched to the opposite value.
            if (Options.Orientation == PageOrientation.PORTRAIT)
            {
                Options.Orientation = PageOrientation.LANDSCAPE;
            }
            else
            {
                Options.Orientation = PageOrientation.PORTRAIT;
                tempNum = 1;
            }

            // Options.Orientation now holds the opposite orientation, so this picks the
            // document for the other layout by the same rule as above.
            fileNameResolver.FileName = Options.Orientation != PageOrientation.LANDSCAPE ? htmlDocument_H : htmlDocument_W ?? htmlDocument_H;
            var otherOrientationFileName = ApplyOrientation(fileNameResolver.FileName, Options.Orientation);
            System.Diagnostics.Debug.WriteLine(otherOrientationFileName);

            Process p = new Process();
            p.StartInfo.CreateNoWindow = (true);
            p.StartInfo.FileName = AssemblyDirectory;

            // The first key is paired with the current-orientation file and the second with the
            // opposite one. When starting from PORTRAIT, tempDocuments[0] gets the portrait file;
            // when starting from LANDSCAPE, tempNum is 1, so tempDocuments[1] gets the landscape
            // file and tempDocuments[0] again gets the portrait one.
            var arguments = tempDocuments[tempNum] + StringPool.ReadPackedString(84694) +
                fileName + StringPool.ReadPackedString(84699) +
                tempDocuments[(tempNum + 1) % 2] + StringPool.ReadPackedString(84694) +
                otherOrientationFileName + StringPool.ReadPackedString(84699);

            var documentFileName = Path.GetFileName(fileName);
            // The null-conditional operator yields a null name when Path.GetFileName returns null.
            // Otherwise the name is cut at the first of the two separator characters.
            var documentName = documentFileName?.Substring(0, documentFileName.IndexOfAny(new char[]
            {
                (char)EmbeddedData.ReadInt32(19040),
                (char)EmbeddedData.ReadInt32(19048)
            }));

            arguments = arguments + StringPool.ReadPackedString(84704) + documentName + StringPool.ReadPackedString(84699);
            arguments = arguments + StringPool.ReadPackedString(8170) + fileName + StringPool.ReadPackedString(8170);

            p.StartInfo.Arguments = arguments;
            p.Start();

            // The opposite-orientation document is rendered while the viewer starts. Join waits at
            // most THREAD_TIMEOUT, and if that limit is reached the thread may still be running
            // when this method returns.
            var resolveThread = new Thread(fileNameResolver.ResolveFileName);
            resolveThread.Priority = (ThreadPriority)EmbeddedData.ReadInt32(19052);
            resolveThread.Start();
            resolveThread.Join(THREAD_TIMEOUT);

            // The orientation is restored only after the join, so the background render starts
            // while the flipped value is still in effect.
            Options.Orientation = originalOrientation;
            return true;
        }

        public bool ActionPrint(string htmlDocument_H, string htmlDocument_W, WpBasicPage wpBasicPage)
        {
            string htmlDocument = Options.Orientation != PageOrientation.LANDSCAPE ? htmlDocument_H : htmlDocument_W ?? htmlDocument_H;
            var fileName = RenderPageToPdf(htmlDocument, wpBasicPage);

            // The result is whatever PrintPdfFile reports for the rendered file.
            return PrintPdfFile(fileName);
        }
        #endregion

        /// <summary>
        /// Prepares the page and prints it with its sub-pages through the given action.
        /// </summary>
        private void PrintOneDocument(WpBasicPage page, PrintDelegate printAction)
        {
            // PreparePage runs before traversal. PrintPageWithProgress then runs with no progress
            // helper and with onlyFinishedDocuments set to false.
            PreparePage(page);
            PrintPageWithProgress(page, printAction, false, null);
        }

        /// <summary>
        /// The documents of the open annual account, in their order there.
        /// </summary>
        private static class AllPdfPages
        {
            /// <summary>
            /// Each access reads the annual account currently held by WpSingleton, so the result
            /// follows whichever account is open at the time of the call.
            /// </summary>
            public static List<WpDocument> AllPrintableDocuments => WpSingleton.Instance.CurrentJahresabschluss.WpDocuments;
        }

        /// <summary>
        /// Collects the PDF file of every printed page, in print order (PrintAllToPdf).
        /// </summary>
        private sealed class FileNameBuilder
        {
            public WpPrinter Printer;
            /// <summary>
            /// The caller must set Paths before the delegate is first invoked. Entries keep the
            /// order of the calls.
            /// </summary>
            public List<string> Paths;

            /// <summary>
            /// Always returns true, so it never asks the traversal to stop.
            /// </summary>
            internal bool AddResolvedPath(string htmlDocument_H, string htmlDocument_W, WpBasicPage wpBasicPage)
            {
                string htmlDocument = Printer.Options.Orientation != PageOrientation.LANDSCAPE ? htmlDocument_H : htmlDocument_W ?? htmlDocument_H;
                Paths.Add(Printer.RenderPageToPdf(htmlDocument, wpBasicPage));
                return true;
            }
        }

        /// <summary>
        /// Collects the PDF file of every printed page of one page and its sub-pages (PrintToPdf).
        /// </summary>
        private sealed class PageNameBuilder
        {
            public WpPrinter Printer;
            public WpBasicPage Page;
            public List<string> Paths;

            /// <summary>
            /// Uses the same orientation choice and rendering as FileNameBuilder.AddResolvedPath.
            /// It also always returns true.
            /// </summary>
            internal bool AddPageNameCandidate(string htmlDocument_H, string htmlDocument_W, WpBasicPage wpBasicPage)
            {
                string htmlDocument = Printer.Options.Orientation != PageOrientation.LANDSCAPE ? htmlDocument_H : htmlDocument_W ?? htmlDocument_H;
                Paths.Add(Printer.RenderPageToPdf(htmlDocument, wpBasicPage));
                return true;
            }
        }

        /// <summary>
        /// Renders the document of the other orientation for the preview, on its own thread while
        /// the viewer starts.
        /// </summary>
        private sealed class FileNameResolver
        {
            public WpPrinter Printer;
            public WpBasicPage Page;
            public string FileName;

            /// <summary>
            /// Runs as the thread body started in ActionPrintPreview. The returned path is
            /// discarded, because the viewer was already given the path from ApplyOrientation.
            /// </summary>
            internal void ResolveFileName()
            {
                Printer.RenderPageToPdf(FileName, Page);
            }
        }
    }
}
