using System;
using MinoTia;
using System.Windows;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    /// <summary>
    /// Base view model for report rows; the row's kind flags decide which spreadsheet commands it
    /// offers.
    /// </summary>
    public abstract class BaseExcelRow : BrimeZoRowViewModel
    {
        protected RowType rowType;
        protected BrimeZoCellBorderType[] FinalSumOverrideBorder;
        
        public BaseExcelRow(BaseExcelTable table, RowType rowType)
        {
            this.Table = table;
            this.rowType = rowType;
        }
        public BaseExcelRow(RowType rowType) : this(null, rowType)
        {

        }

        /// <summary>Rows filled through their properties (AccountCurrentAndLastYearText) start without a kind.</summary>
        public BaseExcelRow() : this(null, RowType.None)
        {
        }
        
        public bool Has(RowType type)
        {
            // True only when every flag in type is set, so a combined type needs all of its flags.
            return (rowType & type) == type;
        }
        public bool IsOnly(RowType type)
        {
            return rowType == type;
        }

        /// <summary>The row's kind flags (RowStyles read them).</summary>
        public RowType RowType => rowType;

        /// <summary>Ids a copied row takes over from its source (BaseEditableRow copy constructor).</summary>
        public Guid ID { get; set; }
        public Guid FinancialYearID { get; set; }
        public Guid ReportID { get; set; }

        /// <summary>
        /// The row's Style decides; without one (or for a column it leaves open) the label columns 0
        /// and 1 are read-only text and the value columns numbers, editable on editable rows.
        /// </summary>
        public override BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs args)
        {
            var style = Style?.GetCellStyle(args);
            if (style != null)
                return style;
            if (args.ColumnIndex < 2)
                return BrimeZoCellStyles.ReadonlyLeftText;
            return Has(RowType.EditableRow) ? BrimeZoCellStyles.EditableNumber : BrimeZoCellStyles.ReadonlyNumber;
        }

        public object Tag { get; set; }
        public BaseExcelTable Table { get; set; }
        public RowStyle Style { get; set; }

        public bool HasBorders => Table?.Settings.HasBorders == true;

        //Gets the type of commands that this items supports. Types are found in the Enum
        public override BrimeZoCommandType GetCommand(BrimeZoCommandSourceType source)
        {
            BrimeZoCommandType result = (BrimeZoCommandType)0;
            // A row with no table counts as editable, but its settings are checked whenever a
            // table is set.
            if (Table?.Settings.CanEditRows != false)
            {
                // Item rows can only be deleted, never expanded or collapsed.
                if (Has(RowType.Items) || Has(RowType.SubItems))
                {
                    result |= BrimeZoCommandType.Delete;
                }
                else
                {
                    if (Has(RowType.CategorySummary))
                    {
                        //Allow to expand
                        result |= BrimeZoCommandType.Expand;
                    }
                    if (Has(RowType.GroupSummary))
                    {
                        //Allow to collapse
                        result |= BrimeZoCommandType.Collapse;
                    }
                }

            }
            // Column insertion needs a table, unlike row editing, and does not depend on
            // CanEditRows.
            if (Table != null)
            {
                if (Table.Settings.CanEditColumns)
                {
                    result |= BrimeZoCommandType.InsertColumn;
                }
            }
            return result;
        }
    }
}
