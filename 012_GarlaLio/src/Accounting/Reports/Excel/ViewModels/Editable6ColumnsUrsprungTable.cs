/*
 * Builds an editable six-column depreciation table for a given date. It has a header row of
 * localized captions, the last of which carries that date, and a units row that shows the current
 * context's currency in columns 1 to 5. A total footer row gets its own styles for the first two
 * columns. The registered handler recomputes totals from column 3 onward when a bound row changes
 * or when it is invoked without a source row.
 */
using MinoTia;
using System;
using System.Collections.Generic;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable6ColumnsUrsprungTable : BaseExcelTable
    {
        private DateTime dateOrd;
        public Editable6ColumnsUrsprungTable(DateTime date)
            : base(TableType.Editable)
        {
            dateOrd = date;
            NewRow = new RowSettings(RowType.Bound, RowStyles.EditableBound)
                .Update(RowStyles.LastBoundColumnReadonlyStyle);

            AddFunction(Function_Sum6);

            // The first header cell is left empty, and the date is formatted with
            // ExcelConstants.DateFormat and appended after a space to the last caption.
            HeaderRows.Add(NewStaticRow(RowType.Header,
                "", LocalizedStrings.StockValuation_FixedAssetsReport_DepreciationStart,
                LocalizedStrings.StockValuation_FixedAssetsReport_DepreciationMethod,
                LocalizedStrings.StockValuation_FixedAssetsReport_DepreciationStartValue,
                LocalizedStrings.StockValuation_FixedAssetsReport_Depreciation,
                LocalizedStrings.StockValuation_FixedAssetsReport_DepreciationStartValueDate + " " + date.ToString(ExcelConstants.DateFormat)));

            HeaderRows.Add(NewStaticRow(RowType.HeaderUnits,
                "",
                ExcelTablesHelper.GetCurrencyUnit(ExcelTablesHelper.GetCurrentContext()),
                ExcelTablesHelper.GetCurrencyUnit(ExcelTablesHelper.GetCurrentContext()),
                ExcelTablesHelper.GetCurrencyUnit(ExcelTablesHelper.GetCurrentContext()),
                ExcelTablesHelper.GetCurrencyUnit(ExcelTablesHelper.GetCurrentContext()),
                ExcelTablesHelper.GetCurrencyUnit(ExcelTablesHelper.GetCurrentContext())));

            var footerRow = NewStaticRow(RowType.Total, "", "", "", "", "", "", "", "", "", "");

            // The style map is keyed by column index, so only columns 0 and 1 of the total footer
            // row get these read-only left-aligned styles.
            footerRow.Update(new RowStyle(new Dictionary<int, BrimeZoCellStyle>
            {
                { 0, BrimeZoCellStyles.T_ReadonlyLeftText },
                { 1, BrimeZoCellStyles.RT_ReadonlyLeftText }
            }));
            FooterRows.Add(footerRow);
        }
        protected void Function_Sum6(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // Same trigger rule as in Editable6ColumnsTable: either no source row, or a bound
            // editable row that contains the edited column.
            if (sourceRow == null || ((sourceRow as BaseEditableRow) != null && (sourceRow as BaseEditableRow).IsRowType(RowType.Bound) && (sourceRow as BaseEditableRow).ContainsColumn(columnName)))
            {
                // Totals start at column 3, so columns 0 to 2 are never summed. With a column
                // count of six, columns 3 to 5 are totalled.
                var firstRow = 2;
                var lastRow = Settings.ColumnCount - 1;
                // With ColumnCount 6, firstRow + 1 is 3 and lastRow is 5, so the call receives 3,
                // 5, 5, 3, 5.
                allRows.UpdateColumnTotals(firstRow + 1, lastRow, lastRow, firstRow + 1, lastRow);
            }

        }
    }
}
