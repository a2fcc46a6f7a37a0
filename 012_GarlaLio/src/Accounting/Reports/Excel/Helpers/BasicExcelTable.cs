/*
 * Abstract base for tables that build rows from report items: each derived table supplies its
 * column count and how one item becomes a row.
 */
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    public abstract class BasicExcelTable : BaseExcelTable
    {
        protected BasicExcelTable(int maxColumns) : base(maxColumns)
        {
        }

        public abstract int TotalColumns { get; }

        public abstract void AddExcelRow(IReportItem reportItem, bool hasChildren, bool isLast);
    }
}
