// Members of ErtragslagePage that nothing calls (FillRows, the only caller of AddExcelRow, exists nowhere; nothing reads RoundValues or HasRichtextboxAttachments), moved verbatim; they need names that exist nowhere. Kept out of the build.
using ReportGenerator.Business.Specification.ReportFormat;
using Soft.Generator.Shared.SoftEnums;
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Reports.ReportViewModels;
using GarlaLio.Documents;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
  public partial class ErtragslagePage
  {
    protected override void AddExcelRow(IReportViewModel reportViewModel, BilanzTable table, ExcelRow excelRow)
    {
      var reportItem = excelRow.reportItem;
      if (reportItem != null)
      {
        if (reportItem.IsRecordAssignedToItem())
        {
          if (!string.IsNullOrEmpty(reportItem.CriterionName))
          {
            // A criterion row whose group has incorrect values or is not checked by the
            // Steuerberater gets a line above its sums; every criterion row gets one below.
            if (!BilanzBase.RowHasCorrectValues(reportItem.ReportGroup, Global.Instance) || !reportItem.ReportGroup.IsCheckedBySteuerberater())
            {
              excelRow.rowType |= BilanzRowType.ShowLineAboveSums;
            }
            excelRow.rowType |= BilanzRowType.ShowLineBelowSums;
          }
          else
          {
            // Rows without a criterion show no thousands delimiter and lose any line above their
            // sums.
            excelRow.rowType |= BilanzRowType.HideThousendDelimiter;
            excelRow.rowType &= ~BilanzRowType.ShowLineAboveSums;
          }
        }
        else if (reportItem.GetItemType() == ReportItemType.Steuerberater)
        {
          // Adviser rows are shown without numbering.
          excelRow.numbering = string.Empty;
        }
      }

      base.AddExcelRow(reportViewModel, table, excelRow);
    }

    public override bool RoundValues
    {
      get
      {
        // A report-level checkbox, when set, overrides the global rounding setting; its associated
        // value defaults to false when absent.
        if (ReportViewModel.GetPropertyBoolean(Settings.ReportSettings.WpReportVermögensertragslageCheckbox, false, isWpSetting: true))
          return ReportViewModel.GetPropertyBoolean(Settings.ReportSettings.WpReportVermögensertragslageCheckbox + C.CheckboxAssociatedValue) ?? false;
        return Settings.ReportSettings.VermögensertragslageRoundValues != "0";
      }
    }

    public override bool HasRichtextboxAttachments
    {
      get { return Settings.AttachmentDocumentSettings.AttachmentVermögensertragslage != "0"; }
    }
  }
}
