using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Printing;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using DocumentFormat.OpenXml.Packaging;
using log4net;
using MinoTia;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using Window = System.Windows.Window;

namespace GarlaLio.Documents
{
    /// <summary>
    ///     Interaction logic for WindowDialogDrucken.xaml
    /// </summary>
    public partial class WindowDialogDrucken : Window
    {
        public delegate void PrintActionDelegate(WpPrinter printer, object context, int index);

        private readonly PrintActionDelegate printAction;
        private readonly object printContext;
        private readonly int printJobCount;
        private readonly List<WpDocument> printJobs;
        private readonly PrinterSettings printSettings = new PrinterSettings();

        private bool isPrintCancelled;
        private bool isPrintPdf;
        private readonly WpPrinter wpPrinter;
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);


        public WindowDialogDrucken(WpPrinter printer, List<WpDocument> printJobs)
            : this(printer, printJobs, null, null, 1)
        {
        }


        public WindowDialogDrucken(WpPrinter printer, PrintActionDelegate printAction, object printContext,
            int printJobCount)
            : this(printer, null, printAction, printContext, printJobCount)
        {
        }

        private WindowDialogDrucken(WpPrinter printer, List<WpDocument> printJobs, PrintActionDelegate printAction,
            object printContext, int printJobCount)
        {
            wpPrinter = printer;
            this.printJobs = printJobs;
            this.printAction = printAction;
            this.printContext = printContext;
            this.printJobCount = printJobCount;

            InitializeComponent();

            isPrintPdf = false;
            isPrintCancelled = false;

            // This catch only covers setting up and starting the worker; an exception inside
            // DoWork is passed to RunWorkerCompleted through args.Error and is not logged here.
            try
            {
                var collection = new ArrayList();
                var backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.DoWork +=
                    delegate(object o, DoWorkEventArgs args)
                    {
                        // Printer enumeration runs on the worker thread; only the local list is
                        // filled here, and no control may be touched until the completed handler
                        // runs.
                        var localInstalledPrinters = PrinterSettings.InstalledPrinters;

                        foreach (string item in localInstalledPrinters)
                            collection.Add(item);
                    };
                // RunWorkerCompleted is raised on the UI thread that started the worker, so
                // setting ItemsSource here is allowed.
                backgroundWorker1.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
                    {
                        PrinterComboBox.ItemsSource = collection;
                        SelectDefaultPrinter(PrinterComboBox);
                    };
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                if (Logger.IsErrorEnabled)
                    Logger.Error(ex);
                SynMessageBox.ShowError((Res.DIALOG_MESSAGE_ERROR + ": " + ex.Message),
                    Res.DLG_DOKUMENT_DRUCKEN_TITLE, SynMessageBoxButtons.Ok,
                    SynMessageBoxIcons.Information);
            }
        }

        /// <summary>
        ///     Selects the system's default printer in the given selector
        /// </summary>
        /// <param name="cobo">the selector holding the printer names</param>
        private void SelectDefaultPrinter(Selector cobo)
        {
            if (cobo != null)
            {
                // A new PrintDocument starts with the system default printer, which is used only
                // to read that name.
                var printDocument = new PrintDocument();
                // IndexOf returns -1 when the default printer is not in the list, which leaves
                // nothing selected.
                cobo.SelectedIndex = cobo.Items.IndexOf(printDocument.PrinterSettings.PrinterName);
            }
        }

        /// <summary>
        ///     Sets the duplex mode of the current print settings
        /// </summary>
        private void btnEinstellungen_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so the cast and the Tag read
            // fail then; every item in the XAML sets a Tag.
            var currentItem = (ComboBoxItem)SettingsComboBox.SelectedItem;
            var tag = (string)currentItem.Tag;

            if (tag == null)
                return;

            // The tags must match the XAML Tag values exactly, including "Verticale"; any unknown
            // tag falls back to Duplex.Default.
            if (tag == "SingleSided")
                printSettings.Duplex = Duplex.Simplex;
            else if (tag == "Horizontal")
                printSettings.Duplex = Duplex.Horizontal;
            else if (tag == "Verticale")
                printSettings.Duplex = Duplex.Vertical;
            else if (tag == "Default")
                printSettings.Duplex = Duplex.Default;
            else
                printSettings.Duplex = Duplex.Default;
        }

        /// <summary>
        ///     Sets the selected printer and enables the duplex selection if the printer supports it
        /// </summary>
        private void coboDrucker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When nothing is selected the name becomes null; CanDuplex is then read for that
            // setting.
            printSettings.PrinterName = (string)PrinterComboBox.SelectedItem;
            // The duplex choice stays disabled for printers without duplex support, but the
            // previously chosen Duplex value is kept in printSettings.
            SettingsComboBox.IsEnabled = printSettings.CanDuplex;
        }

        /// <summary>
        ///     Shows the preparation status while waiting
        /// </summary>
        /// <param name="progressMax">number of wait steps</param>
        private void SetProgressBar(int progressMax)
        {
            // Blocks the UI thread for about progressMax times 50 ms, e.g. 20 steps take about one
            // second; DoEvents keeps the window repainting and handling input in between, so the
            // handlers here can run during the wait.
            this.StatusLabel.Content = Res.PRINTDIALOG_PDFERSTELLUNG;
            for (var i = 0; i < progressMax; i = i + 1)
            {
                Thread.Sleep(50);
                System.Windows.Forms.Application.DoEvents();
            }

            this.StatusLabel.Content = Res.PRINTDIALOG_DRUCKVORBEREITUNG;
        }

        /// <summary>
        ///     Gets the selected page orientation.
        /// </summary>
        /// <returns>the orientation of the checked radio button</returns>
        private PageOrientation GetPDFOrientation()
        {
            if (PortraitRadio.IsChecked == true)
            {
                return PageOrientation.Portrait;
            }
            if (LandscapeRadio.IsChecked == true)
            {
                return PageOrientation.Landscape;
            }
            // Both the unchecked case and "Automatisch" fall back to portrait.
            return PageOrientation.Portrait;
        }


        /// <summary>
        ///     Enables or disables the needed UI elements, if print mode changes
        /// </summary>
        /// <param name="enable"></param>
        private void EnableControls(bool enable)
        {
            // The duplex combo box and the cancel button are not changed here, so cancelling stays
            // possible while the controls are disabled.
            PrinterComboBox.IsEnabled = enable;
            OrientationGroup.IsEnabled = enable;
            PortraitRadio.IsEnabled = enable;
            LandscapeRadio.IsEnabled = enable;
            AutoOrientationRadio.IsEnabled = enable;
            OkButton.IsEnabled = enable;
        }

        /// <summary>
        ///     Hands the chosen printer, duplex mode and orientation to the printer and prints the jobs one after
        ///     another: the given documents, or else the print action once per job. Cancel stops before the next job.
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            wpPrinter.PrinterName = printSettings.PrinterName;
            wpPrinter.Options.Duplex = printSettings.Duplex;
            wpPrinter.Options.Orientation = GetPDFOrientation();
            EnableControls(false);

            var jobCount = printJobs?.Count ?? printJobCount;
            PrintProgressBar.Maximum = jobCount;
            for (var i = 0; i < jobCount && !isPrintCancelled; i++)
            {
                if (printJobs != null)
                    wpPrinter.PrintJob(printJobs[i]);
                else
                    printAction(wpPrinter, printContext, i);

                PrintProgressBar.Value = i + 1;
                // Lets the cancel button be handled between two jobs.
                System.Windows.Forms.Application.DoEvents();
            }

            // A cancelled dialog is already closing through IsCancel.
            if (!isPrintCancelled)
                DialogResult = true;
        }

        private void buttonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the flag; the window is closed by IsCancel on the button.
            isPrintCancelled = true;
        }

        /// <summary>
        ///     Shows the preview box only if an explicit orientation is selected
        /// </summary>
        private void rbAusrichtung_Checked(object sender, RoutedEventArgs e)
        {
            // Checked fires while InitializeComponent is still running, because the first radio
            // button is IsChecked="True" before the later buttons exist, so the fields can still
            // be null here.
            if (LandscapeRadio == null || PortraitRadio == null)
                return;
            if (LandscapeRadio.IsChecked == true || PortraitRadio.IsChecked == true)
                PreviewBox.Visibility = Visibility.Visible;
            else
                PreviewBox.Visibility = Visibility.Collapsed;
        }
    }
}
