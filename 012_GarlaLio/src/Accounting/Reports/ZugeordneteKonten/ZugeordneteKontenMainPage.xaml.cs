/*
 * Hosts a landscape report page whose tab control holds seven sub-pages of the same type, each set
 * up with its own title, and renders those pages to PDF. The constructor wires the data context,
 * the XAML components and the sub-page container, and InitPage then fills the tabs. PrintPage
 * renders a portrait and a landscape PDF and opens both in a viewer. PrintDirectly renders one PDF
 * in the current orientation and sends it to a printer. Both go through PrintPageNormal, which
 * sets the printer's orientation and writes the Pages collection to a path built from the file
 * name and orientation.
 */
using log4net;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Reports;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    /// <summary>
    /// Interaktionslogik für ZugeordneteKontenMainPage.xaml
    /// </summary>
    public partial class ZugeordneteKontenMainPage : WpBasicPage
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ZugeordneteKontenMainPage));

        public int SelectedTabIndex { get; set; }

        public ZugeordneteKontenMainPage()
        {
            if (logger.IsDebugEnabled) { logger.Debug(Formulare.MainPageTitel); }


            // Default orientation for this page; PrintDirectly prints with it, and PrintPage
            // restores it after rendering.
            PrintOptions.Orientation = PageOrientation.Landscape;

            // Bindings in the XAML resolve against this page's own properties.
            DataContext = this;

            InitializeComponent();

            SetSendFlags(this, false);

            SetPagePrintFooter(this, true);

            // ReportTabControl exists only after InitializeComponent, so this assignment must
            // follow that call.
            SubPagesContainer = ReportTabControl;

            PrintOptions.IsPrintEnabled = true;

            if (logger.IsDebugEnabled) { logger.Debug(Formulare.MainPageTitel + ": Nach InitializeComponenet"); }

        }

        public override void InitPage()
        {
            if (logger.IsDebugEnabled) { logger.Debug(Formulare.MainPageTitel + ": In InitPage"); }

            InitDataGrid(this);

            // Every tab gets the same sub-page type and differs only by the title passed in; each
            // tab is enabled right after it is set up.
            InitTabPage(this, FirstTab, typeof(ZugeordneteKontenSubPage), Titeln.Gedruckt);
            FirstTab.IsEnabled = true;
            InitTabPage(this, SecondTab, typeof(ZugeordneteKontenSubPage), Titeln.ZuFallenummern);
            SecondTab.IsEnabled = true;
            InitTabPage(this, ThirdTab, typeof(ZugeordneteKontenSubPage), Titeln.Kundenname);
            ThirdTab.IsEnabled = true;
            InitTabPage(this, FourthTab, typeof(ZugeordneteKontenSubPage), Titeln.Massendruck);
            FourthTab.IsEnabled = true;
            InitTabPage(this, FifthTab, typeof(ZugeordneteKontenSubPage), Titeln.ProtokollJaehrlich);
            FifthTab.IsEnabled = true;
            InitTabPage(this, SixthTab, typeof(ZugeordneteKontenSubPage), Titeln.Kundenauswertung);
            SixthTab.IsEnabled = true;
            InitTabPage(this, SeventhTab, typeof(ZugeordneteKontenSubPage), Titeln.Kundenkatalog);
            SeventhTab.IsEnabled = true;

            if (logger.IsDebugEnabled) { logger.Debug(Formulare.MainPageTitel + ": Nach InitPage"); }
        }



        protected void PrintPage(string fileName)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                WpPrinter wpPrinter = PrintSignatures.GetSelectedPrinter();
                // The orientation is saved here and written back after both renders, so the viewer
                // receives the value held before printing.
                PageOrientation pageOrientationBefore = PrintOptions.Orientation;

                // With printDelayed false, both files are written synchronously before the viewer
                // opens them.
                string tmpFile = PrintPageNormal(wpPrinter, false, PageOrientation.Portrait, fileName);
                string tmpFile1 = PrintPageNormal(wpPrinter, false, PageOrientation.Landscape, fileName);

                PrintOptions.Orientation = pageOrientationBefore;

                WpPrinter.OpenPdfViewer(tmpFile, tmpFile1, PrintOptions.Orientation, null);
            }
            finally
            {
                // Runs even if rendering throws, so the wait cursor never sticks.
                Mouse.OverrideCursor = null;
            }
        }


        public override void PrintPage()
        {
            PrintPage(GetUniquePrintName());
        }

        public override void PrintDirectly(WpPrinter printer)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // A null printer falls back to the currently selected one.
                if (printer == null)
                {
                    printer = PrintSignatures.GetSelectedPrinter();
                }
                string tmpFile = PrintPageNormal(printer, false, PrintOptions.Orientation, GetUniquePrintName());

                printer.PrintPdfFile(tmpFile);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private string PrintPageNormal(WpPrinter printer, bool printDelayed, PageOrientation pageOrientation, string fileName)
        {
            printer.Options.Orientation = pageOrientation;

            // The path takes the orientation as well as the name.
            var tmpFile = WpPrinter.GetPdfPath(fileName, pageOrientation);

            if (printDelayed)
            {
                // An old file is removed first, so the path does not point to stale output while
                // the delayed render is pending.
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }

                // The worker sleeps one second off the UI thread, then renders in
                // RunWorkerCompleted. The path is therefore returned before the file is written.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, e) => Thread.Sleep(1000);
                worker.RunWorkerCompleted += (sender, e) => printer.PagesToPdf(tmpFile, Pages.Cast<WpBasicPage>().ToList(), null, null, false);
                worker.RunWorkerAsync();
            }
            else
            {
                printer.PagesToPdf(tmpFile, Pages.Cast<WpBasicPage>().ToList(), null, null, false);
            }

            // Both branches return the same path.
            return tmpFile;
        }
    }
}
