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
        
        public bool Has(RowType type)
        {
            // True only when every flag in type is set, so a combined type needs all of its flags.
            return (rowType & type) == type;
        }
        public bool IsOnly(RowType type)
        {
            return rowType == type;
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
