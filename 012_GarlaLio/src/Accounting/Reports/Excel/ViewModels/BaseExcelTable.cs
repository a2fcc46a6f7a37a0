using System.Collections.Generic;
using MinoTia;
using GarlaLio.Models;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    /// <summary>
    /// Grid view model of a report table: the rows shown (Rows) plus the header and footer rows the
    /// page puts before the first and after the last item (BilanzBasicPage.FillRowsTyped).
    /// </summary>
    public abstract partial class BaseExcelTable : BrimeZoGridViewModel
    {
        protected BaseExcelTable(int columns)
        {
            InitEngine(columns);
        }

        /// <summary>Settings and grid events of the editable tables (Tables/BaseExcelTable.Engine.cs).</summary>
        partial void InitEngine(int columns);

        public List<BrimeZoRowViewModel> HeaderRows { get; } = new List<BrimeZoRowViewModel>();

        public List<BrimeZoRowViewModel> FooterRows { get; } = new List<BrimeZoRowViewModel>();

        /// <summary>Set when the user edits a cell (BaseExcelTable_EditCell in Tables/BaseExcelTable.Engine.cs).</summary>
        public bool IsDirty { get; set; }

        /// <summary>Writes the user's cells; no table of this build overrides it (AnlagenspiegelTable is editable but does not), so it writes nothing.</summary>
        public virtual void SaveToDB(WpSoftDatabase db)
        {
        }
    }
}
