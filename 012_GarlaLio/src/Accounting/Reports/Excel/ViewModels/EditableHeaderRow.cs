/*
 * Builds a header row from a list of cells: its type gains YellowHeader and loses Other, and every
 * cell is made static.
 */
using System;
using System.Collections.Generic;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class EditableHeaderRow : BaseEditableRow
    {
        public EditableHeaderRow(RowType rowType, List<WpExcelCell> rowCells, Int32 maxColumns)
            : base(rowType, rowCells, maxColumns)
        {
            this.rowType |= RowType.YellowHeader;
            if ((this.rowType & RowType.Other) > RowType.None)
                this.rowType = this.rowType & (~RowType.Other);

            // Make static
            rowCells.ForEach(cell => cell.CellFlags = WpCellFlags.Static);
        }
    }
}
