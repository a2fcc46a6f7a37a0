/*
 * Turns a stored attachment into a file path for printing. ExportAttachment first writes the
 * attachment's bytes to a temp file named after its Id under the user's Documents "_TempFiles"
 * folder, or has the attachment data service copy them there. It then acts on the numeric convert
 * type: Word and Excel files are exported to PDF through Office automation, PDFs are kept as they
 * are, and Outlook messages are re-saved. The numeric type is the value GetAttachmentType derives
 * from a file extension. OpenPdfViewer starts an external process with a built command line, and
 * PdfDocument lazily creates one EO.Pdf document per printer.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Interop;
using System.Windows;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Xml.Xsl;
using EO.Pdf;
using System.Reflection;

using log4net;
using d = GarlaLio.Documents;
using r = GarlaLio.Reports;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Data;
using CommonServiceLocator;

namespace GarlaLio.Reports
{
    public partial class WpPrinter
    {
        /// <summary>
        /// Export Attachment to a specified file type and return its filename
        /// </summary>
        string ExportAttachment(Attachment attachment, int fileType)
        {
            // Stays empty unless a conversion succeeds, so every failure or unsupported type
            // returns an empty string.
            string filename = string.Empty;
            // Only the PDF branch clears this, since there the temp file itself is the result.
            bool deleteTempFile = true;

            // An attachment with no filename or an empty Id returns an empty string without
            // touching the disk.
            if (!string.IsNullOrEmpty(attachment.Filename))
            {
                if (attachment.Id != Guid.Empty)
                {
                    // The folder is not created here, so it must already exist for the writes
                    // below to succeed.
                    string tempFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "_TempFiles");
                    // The temp name always ends in .pdf, so each Path.ChangeExtension(tempFile,
                    // ".pdf") below yields this same path. For example, Id g gives
                    // AttachmentPath_g.pdf both before and after conversion.
                    string tempFile = Path.Combine(tempFolder, String.Format("AttachmentPath_{0}.pdf", attachment.Id));

                    // Save Content column to a file
                    if (attachment.FileContent != null)
                    {
                        // This write is outside any try, so an I/O failure here propagates to the
                        // caller instead of being logged.
                        File.WriteAllBytes(tempFile, attachment.FileContent);
                    }
                    else
                    {
                        try
                        {
                            IAttachmentDataService attSvc = ServiceLocator.Current.GetInstance<IAttachmentDataService>();
                            // Wait() blocks until the copy finishes; a failed task throws here and
                            // the method returns empty before any conversion or cleanup.
                            attSvc.CopyAttachmentIntoFileSystem(attachment, tempFile).Wait();
                        }
                        catch (Exception ex)
                        {
                            Log.Error("WpPrinter.ConvertAttachment()", ex);
                            // Returns before the temp-file cleanup at the end, so a partially
                            // written temp file is left in place.
                            return string.Empty;
                        }
                    }

                    // Export Excel file as PDF
                    if (fileType == (int)PdfConvertType.Excel ||
                        fileType == (int)PdfConvertType.Excel_untouched)
                    {
                        Microsoft.Office.Interop.Excel.Application excel = null;
                        try
                        {
                            excel = new Microsoft.Office.Interop.Excel.Application();

                            // Prompts are turned off so the hidden automation instance never waits
                            // for user input during open or export.
                            excel.AlertBeforeOverwriting = false;
                            excel.DisplayAlerts = false;
                            excel.EnableAutoComplete = false;

                            // Positional arguments: links are not updated and the file is opened
                            // writable; every Missing.Value takes Excel's default for that
                            // parameter.
                            Microsoft.Office.Interop.Excel.Workbook actualDoc = excel.Workbooks.Open
                                (
                                    tempFile,
                                    false,      // UpdateLinks
                                    false,      // ReadOnly
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value,
                                    Missing.Value
                                );

                            // Writes the PDF to the temp file's own path, and filename is set only
                            // after the export returns without throwing.
                            actualDoc.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, Path.ChangeExtension(tempFile, ".pdf"));
                            filename = Path.ChangeExtension(tempFile, ".pdf");
                        }
                        catch (Exception ex)
                        {
                            if (Log.IsErrorEnabled)
                            {
                                Log.Error("WpPrinter.ConvertAttachment()", ex);
                            }
                        }
                        finally
                        {
                            // Quitting in finally ends the Excel instance whether or not the
                            // export succeeded; a failure to quit is logged and not rethrown.
                            if (excel != null)
                            {
                                try
                                {
                                    excel.Quit();
                                }
                                catch (Exception ex)
                                {
                                    if (Log.IsErrorEnabled)
                                    {
                                        Log.Error("WpPrinter.ConvertAttachment()", ex);
                                    }
                                }
                            }
                        }
                    }
                    // Export Word file as PDF
                    else if (fileType == (int)PdfConvertType.Word ||
                        fileType == (int)PdfConvertType.Word_untouched)
                    {
                        Microsoft.Office.Interop.Word.Application wordApp = null;
                        try
                        {
                            // A hidden, non-interactive Word instance with alerts off, so no
                            // dialog can stall the export.
                            wordApp = new Microsoft.Office.Interop.Word.Application();
                            wordApp.Visible = false;
                            wordApp.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
                            wordApp.Interactive = false;

                            Microsoft.Office.Interop.Word.Document actualDoc = wordApp.Documents.Open
                                (
                                    tempFile,
                                    ConfirmConversions: false,
                                    ReadOnly: false
                                );

                            // Exports the whole document content for print quality, without
                            // bookmarks, embedding bitmaps for missing fonts and keeping document
                            // properties and structure tags.
                            actualDoc.ExportAsFixedFormat(Path.ChangeExtension(tempFile, ".pdf"),
                                Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF,
                                OpenAfterExport: false,
                                OptimizeFor: Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint,
                                Range: Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument,
                                From: 0,
                                To: 0,
                                Item: Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent,
                                IncludeDocProps: true,
                                KeepIRM: true,
                                CreateBookmarks: Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                                DocStructureTags: true,
                                BitmapMissingFonts: true,
                                UseISO19005_1: false,
                                ExportFormatPayload: System.Type.Missing
                            );

                            filename = Path.ChangeExtension(tempFile, ".pdf");
                        }
                        catch (Exception ex)
                        {
                            if (Log.IsErrorEnabled)
                            {
                                Log.Error("WpPrinter.ConvertAttachment()", ex);
                            }
                        }
                        finally
                        {
                            // As with Excel, Word is always asked to quit, and any error from Quit
                            // is only logged.
                            if (wordApp != null)
                            {
                                try
                                {
                                    // Missing for each argument leaves SaveChanges, OriginalFormat
                                    // and RouteDocument at Word's defaults.
                                    wordApp.Quit(SaveChanges: System.Type.Missing,
                                                 OriginalFormat: System.Type.Missing,
                                                 RouteDocument: System.Type.Missing);
                                }
                                catch (Exception ex)
                                {
                                    if (Log.IsErrorEnabled)
                                    {
                                        Log.Error("WpPrinter.ConvertAttachment()", ex);
                                    }
                                }
                            }
                        }
                    }
                    // Keep the PDF file as it is
                    else if (fileType == (int)PdfConvertType.PDF)
                    {
                        // The stored file is returned as-is and must not be deleted by the cleanup
                        // below.
                        deleteTempFile = false;
                        filename = tempFile;
                    }
                    // Save as Email MSG file
                    else if (fileType == (int)PdfConvertType.Outlook)
                    {
                        Microsoft.Office.Interop.Outlook.Application outook = null;
                        try
                        {
                            outook = new Microsoft.Office.Interop.Outlook.Application();
                            // The as-cast yields null when the opened item is not a mail item, and
                            // in that case SaveAs is skipped.
                            Microsoft.Office.Interop.Outlook.MailItem mailItem = outook.Session.OpenSharedItem(tempFile) as Microsoft.Office.Interop.Outlook.MailItem;

                            if (mailItem != null)
                            {
                                mailItem.SaveAs(Path.ChangeExtension(tempFile, ".msg"), Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSG);
                            }

                            int retStatus = System.Runtime.InteropServices.Marshal.ReleaseComObject(mailItem);
                            // The saved .msg is copied over the .pdf-named temp path, overwriting
                            // it, and the .msg is then deleted. The caller therefore receives the
                            // message content under the temp file's name.
                            File.Copy(Path.ChangeExtension(tempFile, ".msg"), Path.ChangeExtension(tempFile, ".pdf"), true);
                            File.Delete(Path.ChangeExtension(tempFile, ".msg"));

                            filename = Path.ChangeExtension(tempFile, ".pdf");
                        }
                        catch (Exception ex)
                        {
                            if (Log.IsErrorEnabled)
                            {
                                Log.Error("WpPrinter.ConvertAttachment()", ex);
                            }
                        }
                    }
                    else if (Log.IsWarnEnabled)
                    {
                        // Unsupported types leave filename empty whether or not warnings are
                        // enabled; this branch only controls the log entry.
                        Log.Warn(string.Format("Unsupported file type {0}", fileType));
                    }

                    // Because successful conversions return tempFile itself, this comparison keeps
                    // the result. The file is deleted only when conversion failed or the type was
                    // unsupported.
                    if (deleteTempFile && filename != tempFile)
                    {
                        if (File.Exists(tempFile))
                        {
                            try
                            {
                                File.Delete(tempFile);
                            }
                            catch (Exception ex)
                            {
                                // A failed delete is logged as a warning and does not change the
                                // returned value.
                                Log.Warn(ex);
                            }
                        }
                    }
                }
            }

            return filename;
        }

        /// <summary>
        /// How an attachment file is turned into a PDF for printing, by its extension.
        /// </summary>
        private enum PdfConvertType
        {
            /// <summary>
            /// As the first member this is 0, which GetAttachmentType returns for any unrecognised
            /// extension.
            /// </summary>
            Unsupported,
            PDF,
            Word,
            /// <summary>
            /// GetAttachmentType never returns the _untouched values; ExportAttachment handles them
            /// exactly like Word and Excel.
            /// </summary>
            Word_untouched,
            Excel,
            Excel_untouched,
            Outlook
        }

        /// <summary>
        /// The PdfConvertType (as int) of an attachment file, taken from its extension.
        /// </summary>
        private static int GetAttachmentType(string fileName)
        {
            // The match is case-insensitive, so ".DOCX" maps to Word. A null extension falls to
            // default, and so does one with no matching case, including ".docm" or an empty
            // string.
            switch (Path.GetExtension(fileName)?.ToLowerInvariant())
            {
                case ".pdf": return (int)PdfConvertType.PDF;
                case ".doc":
                case ".docx": return (int)PdfConvertType.Word;
                case ".xls":
                case ".xlsx": return (int)PdfConvertType.Excel;
                case ".msg": return (int)PdfConvertType.Outlook;
                default: return (int)PdfConvertType.Unsupported;
            }
        }

        /// <summary>
        /// Starts an external process with both PDF paths and an optional page number, and returns
        /// without waiting for it.
        /// </summary>
        static public void OpenPdfViewer(string pdf, string pdf2, Documents.PageOrientation orientation, int? pageNo = null)
        {
            string[] appname = { @"C:\Program Files (x86)\Compdf\ComparePDF.exe", @"C:\Program Files\Compdf\ComparePDF.exe" };
            // Portrait gives n = 1 and any other orientation gives 0. The paths are emitted as
            // appname[n] then appname[(n + 1) % 2], so portrait yields index 1 then 0, and
            // landscape yields 0 then 1.
            int n = (orientation == d.PageOrientation.Portrait ? 1 : 0) == 1 ? 1 : 0;

            var process = new System.Diagnostics.Process();
            // With shell execute off, FileName is launched directly as an executable.
            process.StartInfo.UseShellExecute = false;
            // The program started is whatever path AssemblyDirectory holds; the appname paths only
            // go into its argument string.
            process.StartInfo.FileName = AssemblyDirectory;

            string[] arguments = {
                                  appname[n],
                                  " \"", pdf, "\"",
                                  appname[(n + 1) % 2],
                                  " \"", pdf2, "\"",
                              };

            // With pdf = a.pdf and pdf2 = b.pdf, this gives the first app path, the quoted
            // "a.pdf", the second app path and the quoted "b.pdf", with no extra separators.
            string text = string.Concat(arguments);
            string extension = Path.GetExtension(pdf);
            string argument = null;

            if (extension != null)
            {
                // The array holds just '.', so TrimStart strips leading dots only, turning ".pdf"
                // into "pdf".
                char[] trimChars = ".".ToArray();
                trimChars[0] = '.';
                argument = extension.TrimStart(trimChars);
            }

            // Appends "-#", the bare extension and a closing quote. The next line then appends the
            // first PDF path in quotes once more.
            text = string.Concat(new object[] { text, "-#", argument, "\"" });
            text = string.Concat(text, "\"", pdf, "\"");

            // Append Page No
            if (pageNo.HasValue)
            {
                // Concat formats the nullable int through ToString, so pageNo 3 appends "
                // -PageNo=3".
                text = string.Concat(text, " -PageNo=", pageNo);
            }

            process.StartInfo.Arguments = text;
            process.Start();
        }

        public EO.Pdf.PdfDocument PdfDocument
        {
            get
            {
                // The pdfDocument field is filled on first access, and later reads return that
                // same instance.
                if (pdfDocument == null)
                {
                    pdfDocument = new EO.Pdf.PdfDocument();
                }

                return pdfDocument;
            }
        }
    }
}
