/*
 * Prepares pages for printing and supplies the output folder and message texts. BuildOutputPath
 * returns a WpManager folder under the user's documents, creating it if needed. PreparePage raises
 * Loaded by hand on a page and on its unloaded SynRichTextBox children, then forces a layout pass.
 */
using EO.Pdf;
using System;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Reports
{
    public partial class WpPrinter
    {
        private static string BuildOutputPath()
        {
            // CreateDirectory does nothing when the folder already exists, so repeated calls
            // return the same existing path.
            var folderName = Path.Combine(Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments), FolderSettings.WpManager);
            // Callers put their files into this folder, so the folder itself is given.
            Directory.CreateDirectory(folderName);
            return folderName;
        }

        public static void ShowPrintDemoWarning()
        {
            // Shows a warning with an OK button, titled with the document-manager caption, saying
            // that printing is not possible in the demo version.
            SynMessageBox.Show(WpMessageSettings.DemoPrintWarning, MessageBoxSettings.DocumentManager, MessageBoxButton.OK, MinoTia.SynMessageBoxIcons.Warning);
        }

        /// <summary>
        /// The folder under the user's documents that takes the printed files.
        /// </summary>
        private static class FolderSettings
        {
            public const string WpManager = "WpManager";
        }

        private static class WpMessageSettings
        {
            public const string DemoPrintWarning = "In der Demoversion ist das Drucken nicht möglich.";
        }

        private static class MessageBoxSettings
        {
            public const string DocumentManager = "Dokumentenverwaltung";
        }

        #region Fix RichTextBox

        /// <summary>
        /// This function will raise the Loaded event for all SynRichTextBoxes contained within doc
        /// </summary>
        /// <param name="doc"></param>
        private static void PreparePage(WpBasicPage doc)
        {
            // Loaded is raised on the page only when it is visible and not yet loaded; hidden or
            // already loaded pages are skipped.
            if (!doc.IsLoaded)
            {
                if (doc.IsVisible)
                {
                    doc.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                }
            }

            // Rich text boxes are found among the page's logical children, and Loaded is raised on
            // each unloaded one whether or not the page itself was visible.
            var result = UIHelper.FindLogicalChildren<MinoTia.SynRichTextBox>(doc).ToList();
            result.ForEach(s =>
                {
                    if (!s.IsLoaded)
                    {
                        s.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                    }
                }
                );
            // UpdateLayout forces measure and arrange, so sizes reflect what the Loaded handlers
            // did.
            doc.UpdateLayout();
        }
        #endregion Fix RichTextBox
    }
}
