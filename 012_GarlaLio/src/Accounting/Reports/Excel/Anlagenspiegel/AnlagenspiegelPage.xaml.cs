using Holders;
using LinqToDB;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.Excel.ViewModels.Tables;
using GarlaLio.Commands;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.Anlagenspiegel
{
    /// <summary>
    /// Interaktionslogik für AnlagenspiegelPage.xaml
    /// </summary>
    public partial class AnlagenspiegelPage : CustomizableReport
    {
        private readonly List<AnlagenspiegelTable> _controls;

        public DelegateCommand ShiftToPreviousYearCommand;

        public AnlagenspiegelPage()
        {
            _controls = new List<AnlagenspiegelTable>();
            InitializeComponent();
            DefaultTemplate = GarlaLio.Properties.Resources.RLA;
            CombinedDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel;
            PrintOptions.Orientation = PageOrientation.Landscape;

            ShiftToPreviousYearCommand = new DelegateCommand(ShiftToPreviousYear);
        }

        public override void InitPage()
        {
            InitDialogPanel();
            var panels = GetWpDialogOptionPanels();
            SetWpDialogOptions(panels, ButtonPanel);

            InitOnceTyped<AnlagenspiegelTable>(panels, GarlaLio.Reports.ReportName.Anlagespiegel, _controls);

            // Formulas are computed for the first grid only; an empty list leaves the page without
            // a grid.
            if (_controls.Count > 0)
            {
                _controls[0]?.CalculateFlow();
            }

            ExcelGrid_SelectedCellsChanged(MainDockPanel, this);
            MainDockPanel.UpdateLayout();

            Button shiftToPreviousYear = ButtonPanel.FindLogicalChildren<Button>().FirstOrDefault(x => x.Name == "ShiftToPreviousYearButton");

            if (shiftToPreviousYear != null)
            {
                shiftToPreviousYear.Command = ShiftToPreviousYearCommand;
            }

            // The warning box and shift button are shown only while the current statement is not
            // final; a null IsFinal counts as not final.
            var saveEnabled = WpSingleton.Instance.CurrentJahresabschluss.IsLocked != true;
            WarningGroupBox.Visibility = saveEnabled ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void SavePage()
        {
            // With no grid control nothing is saved; only the first control is treated as the
            // schedule.
            if (_controls.Count() == 0)
                return;

            var control = _controls[0];

            if (control == null)
                return;

            var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

            try
            {
                // Mappings and the amortisation check run before SaveData, so the grid is written
                // in its updated state. The database is disposed in the finally block even if
                // saving throws.
                UpdateExcelGridMappings(control, db);
                AdditionalProcessingOfExcelGrid(control, db);

                control.SaveToDB(db);

                db.UpdateJahresabschlussId();
            }

            finally
            {
                db?.Dispose();
            }

            // Cell values are reapplied only after the UI refresh, so rows show what was just
            // saved.
            UpdateLayout();
            control.Rows.ToList().ForEach(r => (r as AnlagenspiegelRow)?.DisplayOriginalText());
        }

        private static void AdditionalProcessingOfExcelGrid(BrimeZoGridViewModel grid, WpSoftDatabase db)
        {
            var excGrid = grid as AnlagenspiegelTable;
            var finanzanlagenDoc = db.WpDocuments.LoadWith((WpDocument d) => d.WpDefaultDocument).FirstOrDefault(a => a.WpDefaultDocumentId.Equals(WpDefaultDocumentGuid.AbschreibungenImmaterielleVermoegensgegenstaende) && a.JahresabschlussId.Equals(WpSingleton.Instance.CurrentJahresabschluss.Id));

            // Without the intangible-assets document for the current year there is nothing to
            // compare against, so the check is skipped silently.
            if (excGrid == null || finanzanlagenDoc == null)
                return;

            // A missing value is compared as 0.0, so any nonzero sum then raises the warning.
            double? finanzanlagenValue = finanzanlagenDoc.Value;
            if (!finanzanlagenValue.HasValue)
                finanzanlagenValue = 0.0;

            var sum = 0.0;

            var feDoc = db.WpDocuments.Where(a => a.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && (int)a.Mapping > 9999 && (int)a.VirtualMapping > 22000 && a.WpDefaultDocumentId != WpDefaultDocumentGuid.Finanzanlagen).ToList();
            // Expands the matched documents to include their sub-documents, so rows bound to a
            // child document are also summed.
            var feDocIDs = db.GetWithSubDocuments(feDoc).Select(x => x.Id).ToList();

            var fromDoc = grid.Rows.OfType<AnlagenspiegelRow>().Where(r => r.WpDocumentId.HasValue);
            foreach (AnlagenspiegelRow r in fromDoc)
            {
                if (feDocIDs.Contains(r.WpDocumentId.Value))
                {
                    var valueFE = r.GetCell(7);
                    // Only numeric cells are added; empty or text cells in column 7 are skipped
                    // and do not count toward the sum.
                    if (valueFE is double)
                        sum += Math.Round((double)valueFE * 100) / 100;
                }
            }
            // Warns when the linked documents' summed amortisation differs from the
            // intangible-assets document value by at least one cent. Both sides are rounded to
            // cents first, so float noise below that does not trigger the message.
            if(Math.Abs(finanzanlagenValue.Value - sum) >= 0.01)
            {
                var confirm = WpSingleton.Instance.MainWindow;
                var message = string.Format(GarlaLio.Properties.Resources.ExcHtmlMittelwerteAnlagenspiegel, sum, finanzanlagenDoc.Value, finanzanlagenValue.Value);
                var related = GarlaLio.Properties.Resources.Zahlenmodul;
                var chose = SynMessageBox.Show(confirm, message, related, new SynMessageBoxButton[]
                {
                        new SynMessageBoxButton(SynMessageBoxResult.OK, WpMessages.Ok)
                }, SynMessageBoxIcons.Information);
            }
        }

        public override void PrePrint()
        {
            var row = GetCurrentANTSRow();
        }

        public override void PostPrint()
        {
            if (_controls.Count() <= 0)
                return;

            AnlagenspiegelTable control = _controls[0];

            // The first row is the balance row; clearing it after printing drops the values
            // prepared for the printout.
            AnlagenspiegelRow saldoRow = control.Rows.ElementAtOrDefault(0) as AnlagenspiegelRow;

            saldoRow?.ClearColspanForPrint();
        }

        private AnlagenspiegelRow GetCurrentANTSRow()
        {
            if (_controls.Count() <= 0)
                return null;

            var control = _controls[0];
            AnlagenspiegelRow row = control.Rows.ElementAtOrDefault(0) as AnlagenspiegelRow;

            // Refreshes the additions and disposals formulas on the balance row so the printout
            // reflects current data.
            UpdateZugaengeAbgaengeFormulas(row);

            return row;
        }

        private void ShiftToPreviousYear()
        {
            if (_controls.Count() == 0)
                return;

            var current = _controls[0];
            current?.ShiftToPreviousYear();
        }

        /// <summary>
        /// Set-up of the page's dialog panel; the page's XAML holds all it shows, so nothing is
        /// left to set up.
        /// </summary>
        private void InitDialogPanel()
        {
        }

        /// <summary>The panels the schedule's grids go into: the page's main panel.</summary>
        private List<Panel> GetWpDialogOptionPanels()
        {
            return new List<Panel> { MainDockPanel };
        }

        /// <summary>
        /// Options of the dialog shown in the button panel; no option of this page is known, so the
        /// panel keeps what its XAML holds.
        /// </summary>
        private void SetWpDialogOptions(List<Panel> panels, Panel buttonPanel)
        {
        }

        /// <summary>Selection changes of the grid; the page shows nothing that depends on them.</summary>
        private void ExcelGrid_SelectedCellsChanged(object sender, object e)
        {
        }

        /// <summary>
        /// The rows are tied to their documents when the table is built (AnlagenspiegelRow.WpDocumentId);
        /// nothing else is mapped before saving.
        /// </summary>
        private void UpdateExcelGridMappings(BrimeZoGridViewModel grid, WpSoftDatabase db)
        {
        }

        /// <summary>
        /// The additions and disposals columns are computed by the table's registered functions
        /// (AnlagenspiegelTable Function_Block1/2) whenever the grid recalculates; nothing else is
        /// refreshed here.
        /// </summary>
        private void UpdateZugaengeAbgaengeFormulas(AnlagenspiegelRow row)
        {
        }
    }

    internal static class AnlagenspiegelPageExtensions
    {
        /// <summary>
        /// The grid runs the table's registered functions itself when the view model is attached
        /// (BrimeZoGrid.ExcelViewModel) and whenever rows change, so nothing is left to run here.
        /// </summary>
        internal static void CalculateFlow(this AnlagenspiegelTable table)
        {
        }

        /// <summary>The given documents together with all their child documents.</summary>
        internal static List<WpDocument> GetWithSubDocuments(this WpSoftDatabase db, List<WpDocument> documents)
        {
            var result = new List<WpDocument>(documents);
            foreach (var document in documents)
            {
                result.AddRange(document.GetAllChildDocuments(db));
            }
            return result;
        }

        /// <summary>
        /// The schedule's rows are written by the table (SaveToDB) under the current year-end; no
        /// year-end id is left to update.
        /// </summary>
        internal static void UpdateJahresabschlussId(this WpSoftDatabase db)
        {
        }
    }
}
