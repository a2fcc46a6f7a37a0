using System;

namespace GarlaLio.Accounting.Reports.Excel
{
    /// <summary>
    /// How a row of a balance sheet or income statement table is drawn; the flags combine (rows test
    /// them with Has and add them with |=).
    /// </summary>
    [Flags]
    public enum BilanzRowType
    {
        None = 0,
        SummenZeile = 1 << 0,
        SummenZeileAnfang = 1 << 1,
        SummenZeileEnde = 1 << 2,
        SummaryLineBorder = 1 << 3,
        NurWert = 1 << 4,
        NurWert2 = 1 << 5,
        ShowLineAboveSums = 1 << 6,
        JahresabschlussParagraph = 1 << 7,
        EigenkapitalSaldo = 1 << 8,
        AnzahlundSaldoZeile = 1 << 9,
        UeberschriftJahresabschlussParagraph = 1 << 10,
        BoldAndUnderline = 1 << 11,
        LargerFont = 1 << 12,
        AddLineUnder = 1 << 13,
        ShowLineAboveText = 1 << 14,
        ShowLineBelowSums = 1 << 15,
        HideThousendDelimiter = 1 << 16,
        BoldBorderFirstCellInSummaryCell = 1 << 17,
        TextundWert = 1 << 18,
        UeberschriftTabelle = 1 << 19,
        SummaryLineNoBorder = 1 << 20,
        UseAdditionalNumberFormat = 1 << 21,
    }
}
