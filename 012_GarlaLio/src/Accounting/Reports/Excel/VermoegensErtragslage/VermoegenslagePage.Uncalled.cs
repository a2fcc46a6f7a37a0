// Members of VermoegenslagePage that nothing calls (FillRows, the only caller of AddExcelRow, exists nowhere; nothing reads RoundValues or HasRichtextboxAttachments), moved verbatim; they need names that exist nowhere. Kept out of the build.
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Reports.ReportViewModels;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class VermoegenslagePage
    {
        protected override void AddExcelRow(IReportViewModel reportViewModel, BilanzTable table, ExcelRow excelRow)
        {
            HighlightingManagement.AddExcelRow(excelRow);
            // Only top-level rows get bold, underlined and larger text.
            if (excelRow.VisualLevel == 0)
            {
                excelRow.rowType |= BilanzRowType.BoldAndUnderline;
                excelRow.rowType |= BilanzRowType.LargerFont;
                // A separator line needs both the current and the next item; the last row or a row
                // without an item never gets one.
                if (excelRow.reportItem != null && excelRow.nextReportItem != null)
                {
                    // The line goes under a row with Reihenfolge 2 only when the next item's
                    // Reihenfolge is not greater and the two share a linked chart item or an equal
                    // Reihenfolge.
                    if (excelRow.reportItem.Reihenfolge >= excelRow.nextReportItem.Reihenfolge && excelRow.reportItem.Reihenfolge == 2)
                    {
                        if (excelRow.reportItem.LinkedKontenrahmenItem == excelRow.nextReportItem.LinkedKontenrahmenItem || excelRow.reportItem.Reihenfolge == excelRow.nextReportItem.Reihenfolge)
                        {
                            excelRow.rowType |= BilanzRowType.AddLineUnder;
                        }
                    }
                }
            }

            RichtextboxAttachmentManagement.AddExcelRow(this, reportViewModel, table, excelRow);
        }

        public override bool RoundValues
        {
            get
            {
                // When an active rounding flag is stored in the user profile, it overrides the
                // template field, and a null stored value counts as no rounding.
                if (ProfileDatabase.UserProfile.GetValueFrom(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_Bilanz_Runden_Aktiv, false))
                {
                    bool? rundenAktiv = ProfileDatabase.UserProfile.GetBoolValueFrom(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_Bilanz_Runden_Aktiv);
                    return LinqExtensions.AsTrue(rundenAktiv);
                }
                return GetInt(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_Bilanz_Runden) != 0;
            }
        }

        public override bool HasRichtextboxAttachments
        {
            get
            {
                return GetInt(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_HasRichtextboxAttachments) != 0;
            }
        }
    }
}
