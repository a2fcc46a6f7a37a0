// Members of BaseExcelTable that its editable tables (AnlagenspiegelTable, the Editable*Tables) and rows (BaseExcelRow, RowStyles) call; no file of this build held them. Kept beside the tables, which come into the build with it.
using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public abstract partial class BaseExcelTable
    {
        private bool _showRowSums = true;

        /// <summary>Edit rights, column count and borders of the table.</summary>
        public TableSettings Settings { get; protected set; }

        /// <summary>Layout of a row the user adds.</summary>
        public RowSettings NewRow { get; protected set; }

        /// <summary>Set by tables without a total row; RowStyles then use the R_ styles.</summary>
        public bool HasNoTotalRow { get; protected set; }

        /// <summary>Shows or hides the grid's row-sum column.</summary>
        public bool ShowRowSums
        {
            get { return _showRowSums; }
            set
            {
                _showRowSums = value;
                RowSumsVisible(value);
            }
        }

        /// <summary>Creates the settings and routes the grid's edit, add and delete events to the handlers below.</summary>
        partial void InitEngine(int columns)
        {
            Settings = new TableSettings(columns);
            EditCell += BaseExcelTable_EditCell;
            AddRow += BaseExcelTable_AddRow;
            DeleteRow += BaseExcelTable_DeleteRow;
        }

        /// <summary>One new cell per given column index, in that order.</summary>
        protected List<WpExcelCell> CreateNewCells(IEnumerable<int> columnIndexes)
        {
            return columnIndexes.Select(index => new WpExcelCell { Id = Guid.NewGuid(), ColumnIndex = index }).ToList();
        }

        /// <summary>Marks the table changed when a cell is edited; tables refuse edits by setting Cancel first.</summary>
        protected virtual void BaseExcelTable_EditCell(object sender, BrimeZoGridEditCellArgs e)
        {
            if (!e.Cancel)
            {
                IsDirty = true;
            }
        }

        /// <summary>Tables that refuse new or deleted rows override these and set Cancel.</summary>
        protected virtual void BaseExcelTable_AddRow(object sender, BrimeZoGridAddRowArgs e)
        {
        }

        protected virtual void BaseExcelTable_DeleteRow(object sender, BrimeZoGridDeleteRowArgs e)
        {
        }
    }
}
