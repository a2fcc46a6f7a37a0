/*
 * Row whose constructor stores the owning table and a nesting level, then copies the field values
 * into cells from index 0, capped at the table's TotalColumns so surplus values are dropped (20
 * fields into 17 columns set only cells 0 to 16).
 */
using System.Collections.Generic;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    internal class BasicExcelRow<T> : BaseEditableRow where T : BasicExcelTable
    {
        public int Level { get; private set; }

        public BasicExcelRow(RowType type, List<WpExcelCell> rowCells, T table, int level, params object[] fields) : base(type, rowCells, table.TotalColumns)
        {
            Table = table;
            Level = level;

            var val = fields.Length > table.TotalColumns ? table.TotalColumns : fields.Length;
            for (int index = 0; index < val; index++)
            {
                SetCell(index, fields[index]);
            }
        }
    }
}
