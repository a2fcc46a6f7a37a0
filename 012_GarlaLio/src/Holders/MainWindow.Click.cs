using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Constants;
using GarlaLio.Models.Entities;
using Microsoft.Win32;

namespace Holders
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    internal partial class MainWindow
    {
        /// <summary>
        /// Shows the save file dialog for an export and returns the chosen file path, or an empty string.
        /// </summary>
        private string ChooseExportFile(string saveFilename, int index)
        {
            // Returns the dialog's file name only when the user confirms and the file can be
            // created; on cancel or an IOException the result is an empty string, which every
            // caller treats as "skip the export".
            var strOutputPath = saveFilename;

            var sfd = new SaveFileDialog();
            sfd.FileName = strOutputPath;
            // Only 6 (PDF) and 7 (Excel) set an extension and filter; any other index shows the
            // dialog with no filter.
            if (index == 6)
            {
                // Pdf
                sfd.DefaultExt = "pdf";
                sfd.Filter = "PDF documents (.pdf)|*.pdf";
            }
            else if (index == 7)
            {
                // Excel
                sfd.DefaultExt = "xlsx";
                sfd.Filter = "Excel documents (.pdf)|*.xlsx";
            }

            var blnShow = sfd.ShowDialog();

            try
            {
                if (blnShow == true)
                {
                    strOutputPath = sfd.FileName;

                    try
                    {

                        // Creating the file up front truncates any existing file and fails here
                        // with an IOException if another program holds it open, before the report
                        // is generated.
                        using (var _ = File.Create(strOutputPath))
                        {
                           
                        }
                    }
                    catch (IOException ex)
                    {
                        // The message picks the PDF wording only for index 12 or 16, so calls with
                        // 6 or 7 always get the Excel wording.
                        var result = SynMessageBox.Show(
                            "Die Datei" +
                            (index == 12 || index == 16
                                ? " konnte nicht als PDF gespeichert werden. Möglicherweise ist noch ein anderes Programm geöffnet das auf die Datei zugreift."
                                : " konnte nicht als Excel-Datei gespeichert werden. Möglicherweise ist noch ein anderes Programm geöffnet das auf die Datei zugreift."
                            )
                            + "\r\n\r\nVersuche Sie eine frühere Version dieser Datei zu löschen, zum Beispiel die von einem anderen Jahr. Der Bericht wird nicht gespeichert."
                            , "Fehler", SynMessageBoxButton.OK, SynMessageBoxIcons.Error);
                        // Clearing the path makes the caller skip both the export and the attempt
                        // to open the file.
                        strOutputPath = string.Empty;
                        Logger.Error(ex);
                    }
                }
                else
                {
                    strOutputPath = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Exceptions other than IOException are only logged, and the path already read
                // from the dialog is still returned.
                Logger.Error(ex);
            }

            return strOutputPath;
        }

        /// <summary>
        /// Prints the report with the given title into the given file.
        /// </summary>
        private bool ExportReport(string title, string path, string[] args = null, bool csv = false)
        {
            // The result starts as true and is never set to false, so callers get true even after
            // a failed export or when the title or path is blank.
            var res = true;

            if (!string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(path))
            {
                try
                {
                    // The report implementation is resolved by its title string, so the title must
                    // match a registration name exactly.
                    var reportPrinter = DiFactory.Instance().ResolveType<GarlaLio.Reports.IReport>(title);
                    reportPrinter.PrintReport(path, args, csv);
                    res = true;
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not ShowSZL(" + title + ")", ex);

                    SynMessageBox.Show(
                        "Die Datei \"" + title + "\" konnte nicht als csv Datei gespeichert werden." +
                        "\r\nMöglicherweise haben Sie die Berechtigung nicht oder die Datei wird von einem anderen Programm verwendet." +
                        "\r\n\r\nException\r\n" + (ex.InnerException == null ? string.Empty : ex.InnerException.ToString())
                        , "Fehler", SynMessageBoxButton.OK, SynMessageBoxIcons.Error);
                }
                finally
                {
                    // A full collection runs after every attempt, successful or not.
                    GC.Collect();
                }
            }

            return res;
        }

        /// <summary>
        /// GuV export.
        /// </summary>
        private void GuVExportClick(object sender, RoutedEventArgs e)
        {
            // CommonExports is only the suggested file name for the dialog; it is replaced by the
            // chosen path or by an empty string.
            var path = CommonExports;
            var res = true;

            path = ChooseExportFile(path, 6);
            if (!string.IsNullOrWhiteSpace(path))
            {
                // Both branches make the same call, because false is already the default for the
                // csv flag.
                if (SafeGetTag(sender as MenuItem) == "Quer")
                { 
                    res = ExportReport("Bekohnungsvorwort", path, null, false);
                }
                else
                {
                    res = ExportReport("Bekohnungsvorwort", path);
                }
            }

            if (res)
            {
                // After a cancel the path is empty and File.Exists is false, so nothing is opened.
                // After a failed export the file created by ChooseExportFile still exists and is
                // opened.
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Bekohnung Erläuterungsteil export.
        /// </summary>
        private void ErlaeuterungsteilExportClick(object sender, RoutedEventArgs e)
        {
            var path = CommonExports;
            var res = true;

            path = ChooseExportFile(path, 6);
            if (!string.IsNullOrWhiteSpace(path))
            {
                var reportTitle = "Bekohnung Erläuterungsteil";
                var exportFilePath = path;
                // Slots 0 to 2 and 4 are left empty, so each flag keeps its fixed position in the
                // array.
                var args = new string[10];
                args[0] = string.Empty;
                args[1] = string.Empty;
                args[2] = string.Empty;
                args[3] = "SESSIONFLAG=SZL_QUER";
                args[4] = "";
                args[5] = "IGNORECLEANUP=TRUE";
                args[6] = "IGNORELOGO=TRUE";
                args[7] = "IGNORETITLE=TRUE";
                args[8] = "IGNOREDATE=TRUE";
                args[9] = "EXTENDEDLAYOUT=TRUE";
                res = ExportReport(reportTitle, exportFilePath, args);
            }
            if (res)
            {
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Zugeordnete Konten Entwicklung export.
        /// </summary>
        private void ZugeordneteKontenEntwicklungExportClick(object sender, RoutedEventArgs e)
        {
            var path = CommonExports;
            var res = true;

            path = ChooseExportFile(path, 6);
            if (!string.IsNullOrWhiteSpace(path))
            {
                var reportTitle = "Zugeordnete Konten Entwicklung";
                var exportFilePath = path;
                // The array has 14 slots, with the same layout as the Analyse Entwicklung export,
                // including the Excel layout flags even though the dialog is opened for PDF.
                var args = new string[14];
                args[0] = string.Empty;
                args[1] = string.Empty;
                args[2] = string.Empty;
                args[3] = "SESSIONFLAG=";
                args[4] = "";
                args[5] = "IGNORETITLE=TRUE";
                args[6] = "IGNORELOGO=TRUE";
                args[7] = "IGNOREZEILENHEIGHT=TRUE";
                args[8] = "IGNORECLEANUP=TRUE";
                args[9] = "IGNOREFIRSTCOLNUMBER=TRUE";
                args[10] = "ISEXCELEXPORT=TRUE";
                args[11] = "EXTENDEDLAYOUT=TRUE";
                args[12] = "SILENT=TRUE";
                args[13] = "EXCELLAYOUT=TRUE";
                res = ExportReport(reportTitle, exportFilePath, args);
            }

            if (res)
            {
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Analyse Entwicklung export.
        /// </summary>
        private void AnalyseEntwicklungExportClick(object sender, RoutedEventArgs e)
        {
            var path = CommonExports;
            var res = true;

            path = ChooseExportFile(path, 6);
            if (!string.IsNullOrWhiteSpace(path))
            {
                var reportTitle = "Analyse Entwicklung";
                var exportFilePath = path;
                var args = new string[14];
                args[0] = string.Empty;
                args[1] = string.Empty;
                args[2] = string.Empty;
                args[3] = "SESSIONFLAG=";
                args[4] = "";
                args[5] = "IGNORETITLE=TRUE";
                args[6] = "IGNORELOGO=TRUE";
                args[7] = "IGNOREZEILENHEIGHT=TRUE";
                args[8] = "IGNORECLEANUP=TRUE";
                args[9] = "IGNOREFIRSTCOLNUMBER=TRUE";
                args[10] = "ISEXCELEXPORT=TRUE";
                args[11] = "EXTENDEDLAYOUT=TRUE";
                args[12] = "SILENT=TRUE";
                args[13] = "EXCELLAYOUT=TRUE";
                res = ExportReport(reportTitle, exportFilePath, args);
            }
            if (res)
            {
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Called when [bilanz export click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BilanzExportClick(object sender, RoutedEventArgs e)
        {
            var path = CommonExports;
            var res = true;

            // Index 7 opens the dialog with the Excel filter.
            path = ChooseExportFile(path, 7);
            if (!string.IsNullOrWhiteSpace(path))
            {
                const string title = "Bilanz Entwicklung";
                var args = new[]
                {
                    "SESSIONFLAG=BILANZ",
                    "NOEXTBILANZ=FALSE"
                };
                // If the sender is not a MenuItem, no report is written, but the file created by
                // the dialog step is still opened.
                var menuItem = sender as MenuItem;
                if (menuItem != null)
                {
                    // The "Quer" check here reads the Header, whereas the GuV export reads the tag
                    // through SafeGetTag.
                    var btnVal = menuItem.Header == null ? string.Empty : menuItem.Header.ToString();
                    if (btnVal == "Quer")
                    {
                        // Only the "Quer" variant passes true for the csv flag.
                        res = ExportReport(title, path, args, true);
                    }
                    else
                    {
                        res = ExportReport(title, path, args);
                    }
                }
            }

            if (res)
            {
                if (File.Exists(path))
                {
                    Process.Start(path);
                }
            }
        }

        /// <summary>
        /// Click event for the "Salden" item on the Import/Export menu.
        /// </summary>
        /// <param name="sender">The Object that was clicked.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void SaldenExportClick(object sender, RoutedEventArgs e)
        {
            var res = true;
            // The file name is fixed, so each export overwrites the previous file on the desktop.
            var filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "WpSoft_Salden.csv");

            try
            {
                // A running Excel process only triggers a warning; the export still goes ahead.
                if (Process.GetProcessesByName("excel").Any())
                {
                    var result = SynMessageBox.Show(string.Format("Bitte schließen Sie Excel, um die zu exportierende Datei zu schreiben.\r\n{0}", "WpSoft_Salden.csv"), "Fehler", SynMessageBoxButton.OK, SynMessageBoxIcons.Error);
                }

                var accounts = AcccountDataProxyService.GetAccountsForSalden();

                var export = new XlsxAccountWriter();
                var files = new List<string>();
                files.Add(filepath);

                export.GenerateSaldenCsvExport(files, accounts);
                res = true;
            }
            catch (Exception ex)
            {
                // Errors are only logged, and res stays true, so the file is still opened
                // afterwards even though it may be missing or stale.
                Logger.Error(ex);
            }
            finally
            {
                GC.Collect();
            }

            if (res)
            {
                Process.Start(filepath);
            }
        }
        
        private void PositionItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Opening the page with an empty name is expected to bring up the "Positionssuche"
            // document that is looked up below.
            OpenPage("");

            // The casts assume the click comes from an item in a ContextMenu; any other source
            // throws an InvalidCastException.
            var liParent = (ContextMenu)((MenuItem)e.OriginalSource).Parent;
            var menuItem = liParent.PlacementTarget as MenuItem;
            var documentContents = documentPane.Items.OfType<AvalonDock.DocumentContent>()
                .FirstOrDefault(x => x.Title == "Positionssuche");
            if (documentContents != null && menuItem != null)
            {
                var controlPositionssuche = (documentContents.Content as GarlaLio.Documents.Reports.Positionssuche.Positionssuche);
                if (controlPositionssuche != null)
                    controlPositionssuche.LoadPositionSearchGrid(menuItem.Tag as WpDocument);
            }
        }

        /// <summary>
        /// Called when switching Modes.
        /// </summary>
        private void ChangeMode_Click(object sender, RoutedEventArgs e)
        {
            // The message is shown when HasMandant returns true, and the mode then stays
            // unchanged.
            if (DiFactory.Instance().FieldDataService.HasMandant())
            {
                SynMessageBox.Show("Sie müssen erst einen Mandanten anlegen. Gehen Sie dafür auf \"Verwaltung / Mandanten\" um einen neuen Mandanten in der Datenbank anzulegen.", "Bedienungsfehler", SynMessageBoxButton.OK, SynMessageBoxIcons.Information);
                return;
            }
            var liParent = (sender as MenuItem);

            if (liParent != null)
            {
                // The unboxing cast requires the Tag to hold a Mode value; any other type throws.
                DiFactory.Instance().FieldDataService.SetAppMode((Mode)liParent.Tag);
            }

            // The title and menus are refreshed even when the sender is not a MenuItem and the
            // mode was not changed.
            UpdateTitle();
            UpdateAppMode();
            InitializeMenus();
        }
    }
}
