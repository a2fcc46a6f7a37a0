/*
 * Defines two-column grid tables that each add one footer row and register a sum delegate for the
 * grid to call. Editable2ColumnsTable updates the sum of column index 0 when a data row changes.
 * BlankFooterTable, in the Holders namespace, updates column indexes 0 and 1, but only for changes
 * in column Col2 or Col3 of a data row.
 */
using System;
using System.Collections.Generic;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Accounting.Reports.Excel.ViewModels;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable2ColumnsTable : BaseExcelTable
    {
        public Editable2ColumnsTable(string finalSumText, RowType finalSumRowType)
            : base(2)
        {
            NewRow = new RowSettings(60, 90);

            SumFunction = new MinoTia.BrimeZoFunction<MinoTia.BrimeZoRowViewModel>.UpdateValuesDelegate(Function_Sum_Col1);
            FooterRows.Add(new BaseEditableRow(finalSumRowType, finalSumText, ExcelConstants.InvalidDoubleValue, ExcelConstants.InvalidDoubleValue, ExcelConstants.InvalidDoubleValue, ExcelConstants.InvalidDoubleValue, ExcelConstants.InvalidDoubleValue));

        }
        /// <summary>
        /// Uses an empty footer text and gives the footer row the type Data.
        /// </summary>
        public Editable2ColumnsTable()
            : this("", RowType.Data)
        {

        }

        /// <summary>
        /// Standard sum function
        /// </summary>
        protected static void Function_Sum_Col1(MinoTia.BrimeZoGrid excelGrid, IEnumerable<MinoTia.BrimeZoRowViewModel> allRows, MinoTia.BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // A null source row also triggers the update; otherwise only a BaseEditableRow of type
            // Data does, so changes in rows of other types leave the sum unchanged.
            if (sourceRow == null || (sourceRow as BaseEditableRow) != null && (sourceRow as BaseEditableRow).RowType == RowType.Data)
                UpdateColumnSum(allRows, 0);
        }

    }
}
namespace Holders
{
    internal class BlankFooterTable : BaseExcelTable
    {
        public BlankFooterTable()
            : base(2)
        {
            NewRow = new RowSettings(60, 90);

            SumFunction = new MinoTia.BrimeZoFunction<MinoTia.BrimeZoRowViewModel>.UpdateValuesDelegate(UpdateFooterSum);
            FooterRows.Add(CreateRow(RowType.Data, "", "", ""));
        }

        protected static void UpdateFooterSum(MinoTia.BrimeZoGrid excelGrid, IEnumerable<MinoTia.BrimeZoRowViewModel> allRows, MinoTia.BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // Because && binds tighter than ||, a null source row updates both sums whatever the
            // column name is, and columnName.Equals is not evaluated in that case.
            if (sourceRow == null || (sourceRow as BaseEditableRow) != null && ((sourceRow as BaseEditableRow).RowType == RowType.Data) &&
                (columnName.Equals(ColumnNames.Col2) || columnName.Equals(ColumnNames.Col3)))
            {
                UpdateColumnSum(allRows, 0);
                UpdateColumnSum(allRows, 1);
            }

        }



    }
}
