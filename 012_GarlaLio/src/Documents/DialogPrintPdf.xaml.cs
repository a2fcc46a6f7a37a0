using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using MinoTia;
using GarlaLio.Reports;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for DialogPrintPdf.xaml
    /// </summary>
    public partial class DialogPrintPdf : Window
    {

        bool _escape;

        readonly WpPrinter _printer = new WpPrinter();

        public DialogPrintPdf()
        {
            InitializeComponent();
            Closing += DialogPrintPdf_Closing;
        }

        void DialogPrintPdf_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing the window counts as cancelling, so an open write stops at its next progress
            // callback.
            _escape = true;
        }

        /// <summary>
        /// Drucken bei der Ausgabe
        /// </summary>
        public void PrintPdfs(string mandantName, bool printAttachments = false)
        {
            var dialog = new SaveFileDialog
            {
                Title = @"Dateien speichern",    
                Filter = @"PDF-Dateien|*.pdf",
                FileName = mandantName
            };

            if (dialog.ShowDialog() != true) return;

            if (printAttachments)
            {
                statusText.Visibility = Visibility.Visible;
                _printer.Options.PrintAttachments = true;
            }


            Show();

            // PrintAllToPdf runs on the UI thread, so pumping messages here lets the dialog render
            // before the work starts and lets the cancel button and window close be handled.
            WpSingleton.DoEventsIfDue();
            var path = _printer.PrintAllToPdf(dialog.FileName, ShouldContinue);
            WpSingleton.DoEventsIfDue();
            Hide();

            if (string.IsNullOrEmpty(path)) return;

            // A returned path different from the chosen file means the PDF was written elsewhere;
            // the user may then copy it to a new location.
            if (path != dialog.FileName)
            {
                var escape = false;

                string msg = "";
                while (escape == false)
                {
                    if (SynMessageBox.Show("ERNEUT HERSTELLEN?" + msg,
                            @"Dateien speichern",
                            SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question) != SynMessageBoxResult.Yes)
                    { break; }

                    if (dialog.ShowDialog() != true)
                    { break; }

                    try
                    {
                        // Overwrites an existing target; on failure the error text is appended to
                        // the next prompt and the loop asks again.
                        File.Copy(path, dialog.FileName, true);
                        escape = true;
                    }
                    catch (Exception e)
                    {
                        msg = "Fehler: " + e.Message;
                    }
                }
            }
        }

        public bool ShouldContinue(int cnt, int total)
        {

            // Called back from PrintAllToPdf between steps, so it can update the bar and report whether
            // the user has cancelled; returning false asks the writer to stop.
            progressBar.Value = cnt;
            progressBar.Maximum = total;

            return _escape == false;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            _escape = true;
        }
    }
}
