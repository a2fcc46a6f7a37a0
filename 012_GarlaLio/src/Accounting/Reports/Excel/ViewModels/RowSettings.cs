/*
 * Holds the configuration for a new row: its type, style, column texts and the database column
 * indexes it maps to. The constructors start from generic defaults, CreateDbCols builds
 * consecutive index runs, the copy methods either share or clone the arrays, and ResizeColumns
 * grows or shrinks the index list by one.
 */
using System;
using System.Linq;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class RowSettings
    {
        RowType _rowType;
        RowStyle _rowStyle;
        /// <summary>
        /// Starts with one slot so the constructor can set FirstColumnText, and the ColumnTexts
        /// setter keeps at least one element from then on.
        /// </summary>
        string[] _columnTexts = new String[1];
        Int32[] _dbCols;

        public RowSettings()
        {
            RowType = RowType.Generic;
            FirstColumnText = ExcelConstants.NewRowText;
            DbCols = new Int32[0];
            RowStyle = BaseEditableRow.DefaultStyle;
        }

        public RowSettings(Int32 dbColStart, Int32 dbColCount)
            : this()
        {
            DbCols = CreateDbCols(dbColStart, dbColCount);
        }

        /// <summary>
        /// Returns consecutive indexes from dbColStart, e.g. start 3 and count 3 give {3,4,5}; a
        /// negative start or a count of zero or less gives an empty array.
        /// </summary>
        public static Int32[] CreateDbCols(Int32 dbColStart, Int32 dbColCount)
        {
            Int32[] dbCols = new Int32[0];
            if (dbColStart >= 0)
                if (dbColCount > 0)
                {
                    dbCols = new Int32[dbColCount];
                    for (Int32 i = 0; i < dbColCount; i++)
                        dbCols[i] = dbColStart + i;
                }
            return dbCols;
        }

        /// <summary>
        /// Shallow copy: ColumnTexts and DbCols are the same array objects, so an element edited
        /// through either instance shows in the other.
        /// </summary>
        public RowSettings CreateCopy()
        {
            RowSettings rowSettings = this;
            RowSettings copy = new RowSettings();
            copy.RowType = rowSettings.RowType;
            copy.RowStyle = rowSettings.RowStyle;
            copy.ColumnTexts = rowSettings.ColumnTexts;
            copy.DbCols = rowSettings.DbCols;
            return copy;
        }

        /// <summary>
        /// Clones both arrays so the copy can be edited independently of this instance.
        /// </summary>
        public RowSettings CreateDeepCopy()
        {
            RowSettings rowSettings = this;
            RowSettings copy = new RowSettings();
            copy.RowType = rowSettings.RowType;
            copy.RowStyle = rowSettings.RowStyle;
            copy.ColumnTexts = rowSettings.ColumnTexts != null ? rowSettings.ColumnTexts.ToArray() : new String[] { "" };
            copy.DbCols = rowSettings.DbCols != null ? rowSettings.DbCols.ToArray() : new Int32[0];
            return copy;
        }

        /// <summary>
        /// Only the sign of count matters: any positive value adds one index and any negative value
        /// removes one; zero or a null DbCols leaves it unchanged.
        /// </summary>
        public void ResizeColumns(Int32 count)
        {
            if (DbCols != null)
            {
                int oldLength;
                if (count > 0)
                {
                    // Appends the next index after the current last one, e.g. {3,4,5} becomes
                    // {3,4,5,6}. An empty DbCols has no last element, so index 0 is added.
                    int[] newArray = new int[(oldLength = DbCols.Length) + 1];
                    Array.Copy(DbCols, newArray, DbCols.Length);
                    newArray[newArray.Length - 1] = oldLength > 0 ? DbCols[oldLength - 1] + 1 : 0;
                    DbCols = newArray;
                }
                else if (count < 0)
                {
                    if (DbCols.Length > 0)
                    {
                        Int32 oldLastDbCol = DbCols[DbCols.Length - 1];
                        // Removes every entry equal to the last value, not just the final slot, so
                        // {3,4,4} becomes {3}.
                        DbCols = DbCols.Where(dbCol => dbCol != oldLastDbCol).ToArray();
                    }
                }
            }
        }

        public RowType RowType
        {
            get { return _rowType; }
            set { _rowType = value; }
        }

        public RowStyle RowStyle
        {
            get { return _rowStyle; }
            set { _rowStyle = value; }
        }

        /// <summary>
        /// Reads and writes slot 0 of ColumnTexts, which may be an array shared with a shallow
        /// copy.
        /// </summary>
        public string FirstColumnText
        {
            get { return ColumnTexts[0]; }
            set { ColumnTexts[0] = value; }
        }

        public string[] ColumnTexts
        {
            get { return _columnTexts; }
            // Null or empty arrays are ignored and the old texts kept, so ColumnTexts[0] always
            // exists.
            set
            {
                if (value != null)
                    if (value.Length > 0)
                        _columnTexts = value;
            }
        }

        public Int32[] DbCols
        {
            get { return _dbCols; }
            set { _dbCols = value; }
        }

        public Boolean HasDbCols
        {
            get { return DbCols != null && DbCols.Length > 0; }
        }
    }
}
