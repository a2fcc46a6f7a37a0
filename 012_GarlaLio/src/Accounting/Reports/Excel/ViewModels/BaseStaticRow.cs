/*
 * Row model whose cells come from a fixed object array, handed unchanged to the editable row base.
 */
using System;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class BaseStaticRow : BaseEditableRow
    {
        public BaseStaticRow(RowType rowType, Object[] rowStaticCells)
            : base(rowType, rowStaticCells)
        {
        }
    }
}
