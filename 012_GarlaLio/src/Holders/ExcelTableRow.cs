/*
 * Editable row bound to a table of type T that stores its indent level and fills its cells from
 * the given content.
 */
using System.Collections.Generic;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Models.Entities;

namespace Holders
{
    internal class ExcelTableRow<T> : BaseEditableRow where T : BasicExcelTable
    {
        private int _Level;

        public ExcelTableRow(RowType rowType, List<WpExcelCell> wpCells, T table, int level,
            params object[] cellContent) : base(rowType, wpCells, table.TotalColumns)
        {
            Excel_Table = table;
            Level = level;
            // Values beyond the table's column count are dropped. With 5 columns and 7 values,
            // only the first 5 are copied; with fewer values, the remaining cells are left unset.
            var count = cellContent.Length > table.TotalColumns ? table.TotalColumns : cellContent.Length;
            for (var i = 0; i < count; i += 1)
                this[i] = cellContent[i];
        }

        public int Level
        {
            get => _Level;
            private set => _Level = value;
        }
    }
}
