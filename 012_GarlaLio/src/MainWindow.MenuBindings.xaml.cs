/*
 * Decides which main-window menu and quick-start commands are available, runs the Word and Excel
 * exports, and switches the working mode. The CanExecute handlers combine flags on the shared
 * WpSingleton.Instance with the enabled state of the zm* menu items. The qs* handlers also copy
 * that result onto the sending item. The export handlers get a target path from a save dialog,
 * pass it to WordExport or CreateReport, and open the written file with its associated program
 * when the export reports success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using AvalonDock;
using LinqToDB;
using MinoTia;
using GarlaLio.Accounting.Writers;
using GarlaLio.Constants;
using GarlaLio.Converters;
using GarlaLio.Documents.Reports.Positionssuche;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Reports.WordReports;
using DocumentContent = AvalonDock.DocumentContent;
// ReSharper disable InconsistentNaming

namespace GarlaLio
{
    /// <summary>
    /// Stellt die Hauptansicht bzw. die Startseite von WPSoft dar
    /// </summary>
    internal partial class MainWindow
    {
        #region MenuBindings

        private void PruefungsberichtHauptteil_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled for a Musterbericht, or for an active accounting module whose current
            // Jahresabschluss has a previous one; either way IsGrundsatzfragenFinished must also
            // hold. Example: Musterbericht active but Grundsatzfragen unfinished gives false.
            bool v = false;
            if (WpSingleton.Instance.IsMusterberichtActive ||
                (WpSingleton.Instance.IsAccoountingModuleActive && WpSingleton.Instance.CurrentJahresabschluss != null &&
                 WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId != null))
            {
                v = WpSingleton.Instance.IsGrundsatzfragenFinished;
            }

            // Handled is set so CanExecute routing stops here and no handler further up the tree
            // can change the result.
            e.CanExecute = v;
            e.Handled = true;
        }
        private void CurrentJap_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            // Requires an active accounting module, a current Jahresabschluss and a previous
            // Jahresabschluss id; a first year without a predecessor never enables the command,
            // whatever IsAllPreviousAccountsAllocated says.
            bool v = false;
            if (WpSingleton.Instance.IsAccoountingModuleActive &&
                WpSingleton.Instance.CurrentJahresabschluss != null )
            {
                if (WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId != null)
                {
                    v = WpSingleton.Instance.IsAllPreviousAccountsAllocated;
                }
            }
            e.CanExecute = v;
            e.Handled = true;
        }

        private void AccountingModuleEnabled_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Reflects only the Enabled flag of the accounting module, not whether it is active or
            // a Jahresabschluss is loaded.
            e.CanExecute = WpSingleton.Instance.IsAccoountingModuleEnabled;
            e.Handled = true;
        }

        private void QuickStartIcon_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering with a held mouse button, as during a drag, does not pop up the quick-start
            // menu.
            if (e.MouseDevice.LeftButton == MouseButtonState.Pressed ||
                e.RightButton == MouseButtonState.Pressed)
            {
                return;
            }

            Image imgElement = sender as Image;

            // Only an Image that carries a ContextMenu opens anything; otherwise the event is left
            // unhandled.
            if (imgElement?.ContextMenu == null)
            {
                return;
            }

            // The Erläuterungsteil parent entry is recomputed on every hover from the same
            // conditions its three child handlers use, so it is enabled only when all three
            // sub-sections could run.
            qsErlaeuterungsteil.IsEnabled = zmErlaeuterungsteilBilanzAktiva.IsEnabled &&
                zmErlaeuterungsteilBilanzPassiva.IsEnabled && zmErlaeuterungsteilBilanzGuV.IsEnabled &&
                WpSingleton.Instance.IsAccoountingModuleEnabled && zmErlaeuterungsteil.IsEnabled &&
                WpSingleton.Instance.IsGrundsatzfragenFinished && zmPruefungsbericht.IsEnabled;




            // The as-cast yields null when the resource is not a Storyboard; the animation is then
            // skipped and the menu still opens.
            Storyboard sb = this.FindResource("OpenQuickStartMenu") as Storyboard;
            if (sb != null) sb.Begin();

            imgElement.ContextMenu.PlacementTarget = imgElement;
            imgElement.ContextMenu.Placement = PlacementMode.Top;
            // The menu is placed above a zero-size rectangle 23 units above the icon's top-left
            // corner, so it opens just above the icon.
            imgElement.ContextMenu.PlacementRectangle = new Rect(0, -23, 0, 0);
            imgElement.ContextMenu.IsOpen = true;

            e.Handled = true;
        }

        private void QuickStartMenu_Closed(object sender, RoutedEventArgs e)
        {
            // Plays the closing counterpart of the storyboard started when the menu opened.
            Storyboard sb = this.FindResource("CloseQuickStartMenu") as Storyboard;
            if (sb != null) sb.Begin();
        }

        private void qsBilanz_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same previous-year gate as the Prüfungsbericht handler, plus the accounting
            // module's Enabled flag. Sender is cast directly, so this handler must be attached to
            // a SynMenuItemNumbered, as must every qs* handler below.
            bool v = false;
            if (WpSingleton.Instance.IsAccoountingModuleActive &&
                WpSingleton.Instance.CurrentJahresabschluss != null)
            {
                if (WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId != null)
                {
                    v = WpSingleton.Instance.IsGrundsatzfragenFinished && WpSingleton.Instance.IsAccoountingModuleEnabled;
                }
            }

            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsGuV_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The GuV entry depends only on the accounting module being enabled.
            bool v = WpSingleton.Instance.IsAccoountingModuleEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsAnlagenspiegel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Follows the enabled state of the main-menu Anlagenspiegel item.
            bool v = zmAnlagenspiegel.IsEnabled && WpSingleton.Instance.IsAccoountingModuleEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsHauptteil_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool v = false;
            if (WpSingleton.Instance.IsAccoountingModuleActive &&
                WpSingleton.Instance.CurrentJahresabschluss != null)
            {
                if (WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId != null)
                {
                    // Besides the previous-year gate, the main-menu Prüfungsbericht item must be
                    // enabled.
                    v = WpSingleton.Instance.IsGrundsatzfragenFinished && zmPruefungsbericht.IsEnabled;
                }
            }

            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsErlaeuterungsteilBilanzAktiva_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires the section's own zm item, the parent zmErlaeuterungsteil and
            // zmPruefungsbericht items, and both singleton flags. The Passiva and GuV handlers
            // below apply the same conjunction with their own zm item.
            bool v = zmErlaeuterungsteilBilanzAktiva.IsEnabled && WpSingleton.Instance.IsAccoountingModuleEnabled &&
                     zmErlaeuterungsteil.IsEnabled && zmPruefungsbericht.IsEnabled &&
                     WpSingleton.Instance.IsGrundsatzfragenFinished;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsErlaeuterungsteilBilanzPassiva_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool v = zmErlaeuterungsteilBilanzPassiva.IsEnabled && WpSingleton.Instance.IsAccoountingModuleEnabled &&
                     zmErlaeuterungsteil.IsEnabled
                     && WpSingleton.Instance.IsGrundsatzfragenFinished &&
                     zmPruefungsbericht.IsEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsErlaeuterungsteilGuV_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool v = zmErlaeuterungsteilBilanzGuV.IsEnabled && WpSingleton.Instance.IsAccoountingModuleEnabled &&
                     zmErlaeuterungsteil.IsEnabled && WpSingleton.Instance.IsGrundsatzfragenFinished &&
                     zmPruefungsbericht.IsEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;
        }

        private void qsVermögenslage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            // Vermögens-, Ertrags- and Finanzlage share one pattern: their own zm item, the
            // Prüfungsbericht item and the enabled accounting module. They have no Grundsatzfragen
            // check.
            bool v = zmVermoegenslage.IsEnabled && zmPruefungsbericht.IsEnabled &&
                     WpSingleton.Instance.IsAccoountingModuleEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;

        }

        private void qsErtragslage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            bool v = zmErtragslage.IsEnabled && zmPruefungsbericht.IsEnabled &&
                     WpSingleton.Instance.IsAccoountingModuleEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;

        }

        private void qsFinanzlage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            bool v = zmFinanzlage.IsEnabled && zmPruefungsbericht.IsEnabled &&
                     WpSingleton.Instance.IsAccoountingModuleEnabled;
            e.CanExecute = v;
            ((SynMenuItemNumbered)sender).IsEnabled = v;
            e.Handled = true;

        }

        private void HauptteilExportClick(object sender, RoutedEventArgs e)
        {
            bool exportSuccessful = false;
            string fileName="Hauptteil.docx";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = fileName;
            dlg.DefaultExt = ".docx";
            dlg.Filter = @"Word-Dokument (.docx)|*.docx";
            // The dialog runs before the database lookup. If the user cancels, the lookup still
            // happens, but nothing is exported.
            var dialogResult = dlg.ShowDialog();
            // Receives the return value of WordExport.Export; the file is opened afterwards only
            // when this is true.
            bool watermark = false;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                using (var dbWpSoft = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {

                    // Loads the document of the current Jahresabschluss that was created from the
                    // ZahlenmodulHauptteil default document, together with its WpDefaultDocument.
                    var doc = dbWpSoft.WpDocuments.LoadWith(x => x.WpDefaultDocument).FirstOrDefault(wd =>
                        wd.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                        wd.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulHauptteil);

                    if (doc != null && dialogResult == true)
                    {
                        var export = new WordExport(doc, SynXMLDocumentParams.DefaultParams);
                        fileName = dlg.FileName;
                        // A clicked MenuItem tagged "watermark" passes true as the second Export
                        // argument. Any other sender or tag passes false.
                        if (((sender as MenuItem)?.Tag as string) == "watermark")
                            watermark = export.Export(fileName, true);
                        else
                            watermark = export.Export(fileName, false);
                    }
                }

                // This is also reached when no document was found or the dialog was cancelled;
                // opening then still depends on the Export result held in watermark.
                exportSuccessful = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Reset in finally so a failed export cannot leave the wait cursor on.
                Mouse.OverrideCursor = null;
            }

            if (exportSuccessful && watermark)
            {
                if (File.Exists(fileName))
                {
                    // Process.Start on a file path opens the file with its associated application.
                    Process.Start(fileName);
                }
            }
        }

        private string GetFileNameFromDialog(string defaultFilename, int type)
        {
            // Type 8 sets up a Word filter and type 9 an Excel filter; other values keep the
            // dialog defaults. The method returns the chosen path, or null when the dialog is
            // cancelled or an existing file cannot be deleted.
            string fileName = defaultFilename;

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = fileName;
            if (type == 8)
            {
                dlg.DefaultExt = ".docx";
                dlg.Filter = @"Word-Dokument (.docx)|*.docx";
            }
            else if (type == 9)
            {
                dlg.DefaultExt = ".xlsx";
                dlg.Filter = @"Excel-Dokument (.xlsx)|*.xlsx";
            }

            var dialogResult = dlg.ShowDialog();

            try
            {
                if (dialogResult == true)
                {
                    fileName = dlg.FileName;
                    try
                    {
                        // Any existing file at the chosen path is removed before the export runs.
                        // File.Delete does nothing for a path that does not exist, so new names
                        // pass straight through.
                        File.Delete(fileName);
                    }
                    catch (IOException ex)
                    {
                        // Example: the user picks GuV.xlsx while it is open in Excel. Delete
                        // throws an IOException, this message names "Excel" (only types 8 and 11
                        // say "Word"), and null is returned, so the caller skips the export.
                        SynMessageBox.Show($"Der { ((type == 8 || type == 11) ? "Word" : "Excel") }-Eport konnte nicht erstellt werden.\n\nBitte prüfen Sie, ob die Datei in einer anderen Applikation geöffnet ist.",
                            "Fehler beim Erzeugen", SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
                        fileName = null;
                        Logger.Error(ex);
                    }

                }
                else
                {
                    fileName = null;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged, and the method then returns whatever fileName
                // holds at that point.
                Logger.Error(ex);
            }

            return fileName;
        }

        private bool CreateReport(string reportName, string fileName, string[] worksheets = null, bool watermark = false)
        {
            bool exportSuccessful = false;

            // A blank report name or path returns false at once, without changing the cursor or
            // creating a report.
            if (string.IsNullOrWhiteSpace(reportName) || string.IsNullOrWhiteSpace(fileName))
            {
                return exportSuccessful;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // The report type is resolved by name through ReportFactory. The worksheet names
                // and the watermark flag are passed unchanged to its Export.
                var report = ReportFactory.CreateReport(reportName);
                report.Export(fileName, worksheets, watermark);
                exportSuccessful = true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Fehler beim {reportName}-Export", ex);


                // The inner exception is appended to the user message; when there is none, the
                // concatenation adds nothing.
                SynMessageBox.Show($"Es ist ein Fehler beim Erzeugen des {reportName}-Exports aufgetreten. \n" + ex.InnerException,
                                "Fehler beim Erzeugen",
                                SynMessageBoxButtons.OK, SynMessageBoxIcons.Exclamation);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            return exportSuccessful;
        }

        private void GuVExportClick(object sender, RoutedEventArgs e)
        {
            string fileName = "GuV.xlsx";
            bool exportSuccessful = false;

            // Type 9 requests an Excel save dialog with GuV.xlsx as the default name; null means
            // cancelled or not deletable.
            fileName = GetFileNameFromDialog(fileName, 9);

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // Same "watermark" tag convention as the Hauptteil export.
                if (((sender as MenuItem)?.Tag as string) == "watermark")
                    exportSuccessful = CreateReport("GuV", fileName, watermark: true);
                else
                    exportSuccessful = CreateReport("GuV", fileName);
            }

            if (exportSuccessful)
            {
                if (File.Exists(fileName))
                {
                    Process.Start(fileName);
                }
            }
        }

        private void ErlaeuterungsteilExportClick(object sender, RoutedEventArgs e)
        {
            string fileName = "Erläuterungsteil.xlsx";
            bool exportSuccessful = false;

            fileName = GetFileNameFromDialog(fileName, 9);

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // The Erläuterungsteil export has no watermark variant and passes three fixed
                // worksheet names.
                exportSuccessful = CreateReport("Erläuterungsteil", fileName,
                    new[] { "Erläuterungsteil - Aktiva", "Erläuterungsteil - Passiva", "Erläuterungsteil - Gewinn- und Verlustrechnung" });
            }
            if (exportSuccessful)
            {
                if (File.Exists(fileName))
                {
                    Process.Start(fileName);
                }
            }
        }

        private void ZugeordneteKontenEntwicklungExportClick(object sender, RoutedEventArgs e)
        {
            string fileName = "ZugeordneteKontenEntwicklung.xlsx";
            bool exportSuccessful = false;

            fileName = GetFileNameFromDialog(fileName, 9);

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // Passes six fixed worksheet names, one per account group, including unassigned
                // accounts.
                exportSuccessful = CreateReport("ZugeordneteKontenEntwicklung", fileName,
                    new[] { "Bilanz - Aktiva", "Bilanz - Passiva", "Gewinn- und Verlustrechnung", "Debitoren", "Kreditoren",
                        "nicht zugewiesen"});
            }

            if (exportSuccessful)
            {
                if (File.Exists(fileName))
                {
                    Process.Start(fileName);
                }
            }
        }

        private void BilanzExportClick(object sender, RoutedEventArgs e)
        {
            string fileName = "Bilanz.xlsx";
            bool exportSuccessful = false;
            fileName = GetFileNameFromDialog(fileName, 9);

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // Exports only when the sender is a MenuItem. The tag is compared through
                // ToString, and a null tag counts as empty, which gives a plain export.
                if (sender is MenuItem item)
                {
                    string tagStr = item.Tag == null ? string.Empty : item.Tag.ToString();
                    if (tagStr == "watermark")
                        exportSuccessful = CreateReport("Bilanz", fileName, watermark: true);
                    else
                        exportSuccessful = CreateReport("Bilanz", fileName);
                }
            }

            if (exportSuccessful)
            {
                if (File.Exists(fileName))
                {
                    Process.Start(fileName);
                }
            }
        }

        private void SaldenExportClick(object sender, RoutedEventArgs e)
        {
            bool exportSuccessful = false;
            // No dialog: the list always goes to Saldenliste.xlsx in the roaming AppData folder,
            // replacing what the writer finds there.
            string filenameToUse = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $"Saldenliste.xlsx");
            try
            {
                // A running Excel process only triggers a warning; after OK the export continues
                // anyway.
                if (Process.GetProcessesByName("EXCEL").Any())
                {
                    SynMessageBox.Show("Excel ist bereits gestartet. Sollte " +
                                       "Saldenliste.xlsx" + " geöffnet sein, dann schließen Sie zuerst die Datei, bevor Sie fortfahren",
                        "Excel bereits geöffnet.", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                }

                Mouse.OverrideCursor = Cursors.Wait;

                // Takes the current balance of the loaded Jahresabschluss. Without one, the
                // resulting exception is caught, logged and nothing is opened.
                var accounts = WpSingleton.Instance.CurrentJahresabschluss.GetBalance(BalanceType.Current);

                WpXlsxWriter writer = new WpXlsxWriter();
                // The writer receives a list of target files; here it holds only the fixed AppData
                // path.
                writer.writeAccountData(new List<string>() { filenameToUse }, accounts);

                exportSuccessful = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            if (exportSuccessful) Process.Start(filenameToUse);
        }

        /// <summary>
        /// Button, um den Report zu öffnen
        /// </summary>
        private void PositionItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The page is opened first so that its DocumentContent exists when it is searched for
            // below.
            OpenPage("GarlaLio.Documents.Reports.Positionssuche.Positionssuche");

            // The context menu is found from the clicked item's container. Its PlacementTarget
            // must be a MenuItem, whose Tag supplies the WpDocument.
            ContextMenu ctxMenu =
                ItemsControl.ItemsControlFromItemContainer((DependencyObject)e.OriginalSource) as ContextMenu;
            if (ctxMenu?.PlacementTarget is MenuItem menuItem)
            {
                // Picks the first open document whose Tag is a Positionssuche page and hands it
                // the document. A Tag that is not a WpDocument sets InputParam to null.
                if (wpCustomerDocuments.Items.OfType<DocumentContent>().FirstOrDefault(
                        dc => dc.Tag is Positionssuche) is DocumentContent doc)
                {
                    if (doc.Tag is Positionssuche page)
                    {
                        page.InputParam = menuItem.Tag as WpDocument;
                    }
                }
            }
        }

        #endregion MenuBindings

        private void ChangeMode_Click(object sender, RoutedEventArgs e)
        {
            // can only change mode if mandant/jahresabschluss is closed, so
            // if mandant is opened, abort process
            if (WpSingleton.Instance.IsMandantOpened)
            {
                SynMessageBox.Show("Sie müssen zuerst den Mandanten/Jahresabschluss schließen!",
                                   "Mandant geöffnet",
                                   SynMessageBoxButtons.OK,
                                   SynMessageBoxIcons.Warning);
                return;
            }

            // change mode
            if (sender is MenuItem mmi)
            {
                // CommandParameter must hold a boxed Mode value, otherwise this unboxing cast
                // throws.
                WpSingleton.Instance.CurrentMode = (Mode)mmi.CommandParameter;
            }

            // The title, the menu permissions and the recent list's name depend on the current mode,
            // so they are refreshed after every switch.
            SetMainWindowTitle();
            EnableMainMenuItemsByPermissions();
            RefreshMenu();
            UpdateMenuHeader();
        }
    }
}
