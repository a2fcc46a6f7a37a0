/*
 * Shows an HGrG 53 page as a read-only review of the current Jahresabschluss. The constructor
 * hides the editing panels and calls InitPage, which disables the checkboxes and rich text boxes
 * and blocks clicks on larger checkbox groups with a message. InitPage then loads the stored
 * Zahlenmodul review document. LoadPage loads the HGrG document and, when IsPrinting is true,
 * prints and closes the page. Both loads go through LoadDocument.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LinqToDB;
using Microsoft.Practices.ObjectBuilder2;
using MinoTia;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports
{
    public class PruefungHGrG53Page : HGrG53Page
    {
        public PruefungHGrG53Page()
        {
            IsEnabled = true;

            PageActions.Visibility = Visibility.Collapsed;

            IsHitTestVisible = true;

            JustificationBox.Visibility = Visibility.Collapsed;

            NoteText.Text = Loc.Tx("860");

            ResultPanel.Visibility = Visibility.Collapsed;

            UsedHoursField.Visibility = Visibility.Collapsed;

            SignatureField.Visibility = Visibility.Collapsed;

            // InitPage runs only after the panels are hidden and the note text is set.
            InitPage();
        }
        public override void LoadPage()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // LoadWith fetches the related WpDefaultDocument in the same query. When no
                // document matches, the page stays as it is.
                var en = db.WpDocuments.LoadWith(w => w.WpDefaultDocument)
                    .FirstOrDefault(w =>
                        w.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.HGrG &&
                        w.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                if (en != null)
                    LoadDocument(en);
            }
            // When IsPrinting is set (nothing sets it yet), the page prints the loaded document and closes itself.
            if (IsPrinting)
            {
                PrintPage();

                ClosePage();
            }
        }
        public override void InitPage()
        {
            // The controls are disabled here; the mouse handler added below only adds a message on
            // top of that.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ForEach(cb => { cb.IsEnabled = false; });
            UIHelper.FindLogicalChildren<SynRichTextBox>(this).ForEach(t => { t.IsEnabled = false; });

            var borders = UIHelper.FindLogicalChildren<Border>(this);
            foreach (var b in borders)
            {
                var childs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(b).ToList();
                // Only borders holding four or more checkboxes get the handler, so a group of 3
                // stays silent.
                if (childs.Count > 3)
                    b.PreviewMouseDown += disabled_PreviewMouseDown;
            }

            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var en = db.WpDocuments
                    .FirstOrDefault(w =>
                        w.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulPruefungHGrG53 &&
                        w.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                if (en != null)
                    LoadDocument(en);
            }
            // This calls the base implementation directly, so the HGrG load and the print step of
            // the override above do not run here.
            base.LoadPage();

            // This runs after base.LoadPage, so it moves whatever subtitle that call leaves into
            // the title.
            TitleText.Text = SubtitleText.Text;
            SubtitleText.Text = "";
        }
        /// <summary>
        /// Set by whoever opens the page only to print it; nothing sets it yet.
        /// </summary>
        public bool IsPrinting { get; set; }

        /// <summary>
        /// Shows the stored values of the given document on this page.
        /// </summary>
        private void LoadDocument(WpDocument document)
        {
            // WpDocument is assigned first because LoadResult and ApplyResult take no argument and
            // are called after it.
            WpDocument = document;
            LoadResult();
            ApplyResult();
        }

        public override void SavePage()
        {

        }
        private void disabled_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the tunnelling event handled stops the press from reaching the controls
            // inside the border.
            e.Handled = true;
            SynMessageBox.Show(Loc.Get("468"), Loc.Get("361"), MessageBoxButton.OK, SynMessageBoxIcons.Information);
        }
    }
}
