using System;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Each member is one bit, so a cell can combine several flags.
    /// </summary>
    [Flags]
    public enum WpCellFlags
    {
        /// <summary>
        /// Zero means no flag is set; test other flags with HasFlag or bitmasks.
        /// </summary>
        None = 0,
        Indented = 1 << 0,
        DoubleIndented = 1 << 1,
        Readonly = 1 << 2,
        PartialyEditable = 1 << 3,
        TitleFirst = 1 << 4,
        TitleLast = 1 << 5,
        FinalSum = 1 << 6,
        PartialSum = 1 << 7,
        NoRowSum = 1 << 8,
        TitleEditable = 1 << 9,

        // Flags the Excel grid engine (Accounting/Reports/Excel/ViewModels BaseEditableRow,
        // EditableHeaderRow, the asset schedule table) sets on its cells; no stored grid of this
        // build carries them.
        CreditBalance = 1 << 10,
        DebitBalance = 1 << 11,
        IncExpMasterRow = 1 << 12,
        IncomeRow = 1 << 13,
        ExpenditureRow = 1 << 14,
        MainTotalRow = 1 << 15,
        TotalRow = 1 << 16,
        PercentRow = 1 << 17,
        AssetsRow = 1 << 18,
        AssetsTotalRow = 1 << 19,
        EquityRow = 1 << 20,
        SubTotalRow = 1 << 21,
        Static = 1 << 22,
        Textfield = 1 << 23

    }
}
