/*
 * Shows a report in a hosted WinForms report viewer and prints it with the printer, duplex mode,
 * page range and orientation picked in this WPF window. setzeReport must be called to give the
 * viewer a report; it also sets which orientation options are enabled and checked. The selection
 * handlers write into one shared PrinterSettings object, and btnDrucken_Click adds the page range
 * and sends the viewer's report to the printer through a ReportProcessor. On load the viewer's own
 * print, export, refresh and page-setup buttons are hidden, and installed printers are read on a
 * background thread before the system default is preselected.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.ReportViewer.WinForms;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for Druckvorschau.xaml
    /// </summary>
    public partial class Druckvorschau : Window
    {
		/// <summary>
		/// Class-wide log4net logger named after this type; here it logs only printer enumeration
		/// failures.
		/// </summary>
		private static readonly log4net.ILog logger =
			log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True when the report is landscape; set from the report's page settings in setzeReport
        /// and from the radio buttons in rbFormat_Checked.
        /// </summary>
        private Boolean istQuerformat = false;
        /// <summary>
        /// Shared by the printer, duplex and print handlers and kept for the window's lifetime, so
        /// FromPage and ToPage from an earlier print remain until they are overwritten.
        /// </summary>
        private System.Drawing.Printing.PrinterSettings currentPrinterSettings = new System.Drawing.Printing.PrinterSettings();

        public Druckvorschau() 
        {
            InitializeComponent();
        }
        #region Events

        /// <summary>
        /// Enables each orientation option only if a Report_Basic reports support for it, and
        /// checks its default orientation; any other report gets both options disabled with
        /// portrait checked. The report is then assigned to the hosted viewer and rendered.
        /// </summary>
        public void setzeReport(Telerik.Reporting.IReportDocument aktuellerReport)
        {
            istQuerformat = aktuellerReport.PageSettings.Landscape;

            if (aktuellerReport is Reports.Report_Basic)
            {
                Reports.Report_Basic myReport = (Reports.Report_Basic)aktuellerReport;
                if (myReport.supportsLandscape)
                {
                    this.rbQuerformat.IsEnabled = true;
                } else
                {
                    this.rbQuerformat.IsEnabled = false;
                }

                if (myReport.supportsPortrait)
                {
                    this.rbHochFormat.IsEnabled = true;
                }
                else
                {
                    this.rbHochFormat.IsEnabled = false;
                }

                if (myReport.DefaultOrientationPortrait)
                {
                    rbQuerformat.IsChecked = false;
                    rbHochFormat.IsChecked = true;
                } else
                {
                    rbHochFormat.IsChecked = false;
                    rbQuerformat.IsChecked = true;
                }
            } else
            {
                rbHochFormat.IsEnabled = false;
                rbQuerformat.IsEnabled = false;
                rbHochFormat.IsChecked = true;
                rbQuerformat.IsChecked = false;
            }
            //* Report einstellen
            Telerik.ReportViewer.WinForms.ReportViewer myReportViewer = (Telerik.ReportViewer.WinForms.ReportViewer)windowsFormsHostReport.Child;
            myReportViewer.Report = aktuellerReport;
            myReportViewer.RefreshReport();


        }

        /// <summary>
        /// Maps the Name of the selected ComboBoxItem to a duplex mode, and an unknown name falls
        /// back to Duplex.Default. A ComboBoxItem must be selected, since the cast result is
        /// dereferenced.
        /// </summary>
        private void btnEinstellungen_SelectionChanged(object sender, RoutedEventArgs e)
        {
            ComboBoxItem itm = (ComboBoxItem)btnEinstellungen.SelectedItem;
            string key = itm.Name;
            if (key != null)
            {
                if (key.Equals("Duplex_Default"))
                {
                    currentPrinterSettings.Duplex = System.Drawing.Printing.Duplex.Default;
                    return;
                }
                if (key.Equals("Duplex_Simplex"))
                {
                    currentPrinterSettings.Duplex = System.Drawing.Printing.Duplex.Simplex;
                    return;
                }
                if (key.Equals("Duplex_Vertikal"))
                {
                    currentPrinterSettings.Duplex = System.Drawing.Printing.Duplex.Vertical;
                    return;
                }
                if (key.Equals("Duplex_Horizontal"))
                {
                    currentPrinterSettings.Duplex = System.Drawing.Printing.Duplex.Horizontal;
                    return;
                }
                currentPrinterSettings.Duplex = System.Drawing.Printing.Duplex.Default;
            }
        }

        /// <summary>
        /// Switching printer updates the shared settings and enables the duplex choice only when
        /// the new printer reports duplex capability; the duplex mode chosen earlier stays in the
        /// settings.
        /// </summary>
        private void coboDrucker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            currentPrinterSettings.PrinterName = (String)coboDrucker.SelectedItem;
            if (currentPrinterSettings.CanDuplex)
            {
                this.btnEinstellungen.IsEnabled = true;
            }
            else
            {
                this.btnEinstellungen.IsEnabled = false;
            }

        }

        /// <summary>
        /// Fills PrintRange from the checked option, then prints the viewer's current report with
        /// the shared settings and shows a progress dialog around the standard controller. If no
        /// range option is checked, the previous PrintRange is reused.
        /// </summary>
        private void btnDrucken_Click(object sender, RoutedEventArgs e)
        {
            Telerik.ReportViewer.WinForms.ReportViewer myReportViewer = (Telerik.ReportViewer.WinForms.ReportViewer)windowsFormsHostReport.Child;
            System.Drawing.Printing.PrintController printController = new StandardPrintController();
            System.Drawing.Printing.PrintController printControllerWithStatus = new System.Windows.Forms.PrintControllerWithStatusDialog(printController, "Print Progress");
            System.Drawing.Printing.PageSettings pageSettings = new System.Drawing.Printing.PageSettings();

            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();

            if (rbAlles.IsChecked == true)
            {
                currentPrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;

            }
            else if (rbSeitenBereich.IsChecked == true)
            {
                String seiten = textBoxSeitenbereich.Text;
                // Splits at the first hyphen. Example: "3-7" gives pages 3 to 7, while "7-3",
                // "0-5", "3-" and "1-2-3" fail and abort with a message before printing. FromPage
                // is written before the end page is checked, so a rejected "3-" still leaves
                // FromPage at 3.
                if (seiten.Contains("-"))
                {
                    String erste = seiten.Substring(0, seiten.IndexOf("-", 0)).Trim();
                    int ersteSeite = 1;
                    if (int.TryParse(erste, out ersteSeite) && ersteSeite > 0)
                    {
                        currentPrinterSettings.FromPage = ersteSeite;
                        String letzte = seiten.Substring(seiten.IndexOf("-", 0) + 1).Trim();
                        int letzteSeite = 100;
                        if (int.TryParse(letzte, out letzteSeite) && (letzteSeite >= ersteSeite))
                        {
                            currentPrinterSettings.ToPage = letzteSeite;
                        }
                        else
                        {
                            MessageBox.Show("Ungültiger Seitenbereich! Druck abgebrochen!");
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Ungültiger Seitenbereich! Druck abgebrochen!");
                        return;
                    }
                }
                else
                {
                    // Without a hyphen the text must be one positive page number, so "5" prints
                    // page 5 only.
                    int onlySeite = 1;
                    if (int.TryParse(seiten, out onlySeite) && (onlySeite > 0))
                    {
                        currentPrinterSettings.FromPage = onlySeite;
                        currentPrinterSettings.ToPage = onlySeite;
                    }
                    else
                    {
                        MessageBox.Show("Ungültiger Seitenbereich! Druck abgebrochen!");
                        return;
                    }
                }
                currentPrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;

            }
            else if (rbAktuelleSeite.IsChecked == true)
            {
                // Prints only the page the viewer is currently showing.
                currentPrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.SomePages;
                currentPrinterSettings.FromPage = myReportViewer.CurrentPage;
                currentPrinterSettings.ToPage = currentPrinterSettings.FromPage;
            }

            reportProcessor.PrintController = printControllerWithStatus;
            reportProcessor.PrintReport(myReportViewer.Report, currentPrinterSettings);
        }

        /// <summary>
        /// Hides the viewer's own print, export, refresh and page-setup buttons so that printing
        /// goes through this window's controls, then starts reading the printers.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Telerik.ReportViewer.WinForms.ReportViewer myReportViewer = (Telerik.ReportViewer.WinForms.ReportViewer)windowsFormsHostReport.Child;
            myReportViewer.ShowPrintButton = false;
            myReportViewer.ShowExportButton = false;
            myReportViewer.ShowRefreshButton = false;
            myReportViewer.ShowPageSetupButton = false;
            ReadInstalledPrinters();

        }
        #endregion

        #region private Funktionen
        /// <summary>
        /// Enumerates installed printers on a worker thread into a list that is read only in the
        /// completion handler. BackgroundWorker raises that handler back on the UI thread, where
        /// the ComboBox may be accessed. The catch covers creating and starting the worker.
        /// </summary>
        private void ReadInstalledPrinters()
        {
            try
            {
                System.Collections.ArrayList printers = new System.Collections.ArrayList();

                System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(

                    //* das ist der Teil im Hintergrundthread
                    delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                    {
                        foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                        {
                            printers.Add(printer);
                        }
                    }
                    );

                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(
                     //* und das ist der Teil im Hauptthread
                     delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
                     {
                         coboDrucker.ItemsSource = printers;
                         setzeStandardDrucker(coboDrucker);

                     }
                    );
                bw.RunWorkerAsync(null);
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled) { logger.Error(ex); }
                MessageBox.Show("Fehler beim Einlesen der installierten Drucker. Meldung: " + ex.Message);
            }
        }

        /// <summary>
        /// A new PrintDocument uses the system default printer, whose name is looked up among the
        /// items; if it is missing, IndexOf yields -1 and no printer is selected.
        /// </summary>
        private void setzeStandardDrucker(ComboBox AComboBox)
        {
            System.Drawing.Printing.PrintDocument p = new System.Drawing.Printing.PrintDocument();

            AComboBox.SelectedIndex = AComboBox.Items.IndexOf((p.PrinterSettings.PrinterName));
        }
        #endregion

        /// <summary>
        /// Ignores the indeterminate state. Otherwise landscape is the opposite of portrait being
        /// checked, and a Report_Basic receives the new orientation and is rendered again. Other
        /// report types are left unchanged.
        /// </summary>
        private void rbFormat_Checked(object sender, RoutedEventArgs e)
        {
            if (!rbHochFormat.IsChecked.HasValue)
            {
                return;
            }

            istQuerformat = (! rbHochFormat.IsChecked.Value);

            Telerik.ReportViewer.WinForms.ReportViewer myReportViewer = (Telerik.ReportViewer.WinForms.ReportViewer)windowsFormsHostReport.Child;
            if (myReportViewer.Report != null && myReportViewer.Report is Reports.Report_Basic)
            {
                ((Reports.Report_Basic)(myReportViewer.Report)).setzeSeitenausrichtung(istQuerformat);
                myReportViewer.RefreshReport();
            }
        }

        /// <summary>
        /// Focusing the range box selects the page-range option, so btnDrucken_Click uses the typed
        /// range.
        /// </summary>
        private void textBoxSeitenBereich_GotFocus(object sender, RoutedEventArgs e)
        {
            this.rbSeitenBereich.IsChecked = true;
        }


    }
}
