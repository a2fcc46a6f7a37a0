namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    #region TableSettings

    /// <summary>
    /// Settings of an editable table; the defaults for edit rights and edit mode come from embedded
    /// data, not from the constructor arguments.
    /// </summary>
    public class TableSettings
    {
        public bool CanEditRows;
        public bool CanEditColumns;
        private int columns;

        public int ColumnCount;

        public ColumnEditMode ColumnEditMode;
        public bool? HasBorders;

        public TableSettings(int columns)
        {
            CanEditColumns = Holders.EmbeddedData.ReadInt32(106392) != 0;
            CanEditRows = Holders.EmbeddedData.ReadInt32(106396) != 0;
            // ColumnCount is a public field and may later change, while the private columns field
            // behind OriginalColumnCount is set only through its private setter.
            ColumnCount = columns;
            ColumnEditMode = (ColumnEditMode)Holders.EmbeddedData.ReadInt32(106400);
            Holders.NullableBoolResetter.ResetNullableBool(ref HasBorders);
            OriginalColumnCount = columns;
        }

        /// <summary>
        /// Both limits are read on each access and are not checked against ColumnCount here.
        /// </summary>
        public static int MaxColumnCount => Holders.EmbeddedData.ReadInt32(106404);
        public static int MaxRowCount => Holders.EmbeddedData.ReadInt32(106408);

        public int OriginalColumnCount
        {
            get { return columns; }
            private set { columns = value; }
        }
    }

    #endregion

    /// <summary>How the columns of a table may be edited (Editable5ColumnsTable sets EditableColumns).</summary>
    public enum ColumnEditMode
    {
        EditableColumns
    }
}
