using System;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    /// <summary>
    /// What a row of an Excel-style report table is: header, data, sum or title rows and the
    /// styles added to them. The flags combine; rows test them with Has (all given flags set) and
    /// IsOnly (exactly these flags).
    /// </summary>
    [Flags]
    public enum RowType : long
    {
        None = 0,
        EditableRow = 1L << 0,
        FinalSum = 1L << 1,
        PartialSum = 1L << 2,
        Data = 1L << 3,
        DataRow = 1L << 4,
        UserDataRow = 1L << 5,
        HeaderRow = 1L << 6,
        NormalRow = 1L << 7,
        NewLineRow = 1L << 8,
        FooterRow = 1L << 9,
        SumRow = 1L << 10,
        Sum = 1L << 11,
        Total = 1L << 12,
        Header = 1L << 13,
        HeaderUnits = 1L << 14,
        Footer = 1L << 15,
        Bound = 1L << 16,
        ReadOnly = 1L << 17,
        Title = 1L << 18,
        TitleFirst = 1L << 19,
        TitleLast = 1L << 20,
        TitleFirstAndLast = 1L << 21,
        YellowHeader = 1L << 22,
        Other = 1L << 23,
        Generic = 1L << 24,
        Regular = 1L << 25,
        Items = 1L << 26,
        SubItems = 1L << 27,
        CategorySummary = 1L << 28,
        GroupSummary = 1L << 29,
        AccountCurrentAndLastYear = 1L << 30,
        AccountSummary = 1L << 31,
        AccountPartialSummary = 1L << 32,
        IncExp = 1L << 33,
        Ratios = 1L << 34,
        BalancesAssets = 1L << 35,
        BalancesLiabilitiesEquity = 1L << 36,
        Expenditure = 1L << 37,
        DataMainTotal = 1L << 38,
        DataTotal = 1L << 39,
        JahresabschlussBilanz = 1L << 40,
        TBL_ROW_BODY = 1L << 41,
        TBL_ROW_ROW_INDENTED = 1L << 42,
        TBL_COLUMH_HEADRT = 1L << 43,
        TBL_COLUMN_FOOTR = 1L << 44,
        BalancesAssetsTotal = 1L << 45,
        DataSubTotal = 1L << 46,
    }

    /// <summary>
    /// The fixed rows of the five- and six-column tables: the two header rows, the unit and
    /// boundary rows, the total footer and the rows shown in place of the month or half editable.
    /// </summary>
    public enum RowTypes
    {
        Header1_Main,
        Header2_Unit,
        Unit,
        Boundary,
        InsteadMonthRow,
        SemiEditableRow,
        Footer3_Total,
    }
}
