using ReportGenerator.Business.Specification.ReportFormat;
using ReportGenerator.ReportModels;
using Soft.Generator.Shared.SoftEnums;
using MinoTia;
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Accounting.Reports.Excel.ViewModels.Events;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Reports.ReportViewModels;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
  /// <summary>
  /// Interaktionslogik für ErtragslagePage.xaml
  /// </summary>
  public partial class ErtragslagePage : CustomizableReport
  {
    /// <summary>
    /// Both line flags combined, for callers that add or clear the separator above a row in one
    /// step.
    /// </summary>
    private const BilanzRowType LineSeparator = BilanzRowType.ShowLineAboveSums | BilanzRowType.ShowLineAboveText;

    #region Constructor

    public ErtragslagePage() : base()
    {
      InitializeComponent();
      // Settings are stored as strings; any value other than "0" counts as enabled, here and in
      // the flags below.
      UseYearInsteadOfDate = Settings.ReportSettings.WpReportVermögensertragslageJahr != "0";
      DefaultTemplate = Guid.Parse(WpDefaultDocumentGuid.ZahlenmodulHauptteil);
      // The profit-appropriation template replaces the default when UseGewinnverwendung is set.
      if (UseGewinnverwendung)
        DefaultTemplate = Guid.Parse(WpDefaultDocumentGuid.GewinnrücklagenHauptteil);
    }

    #endregion

    #region IReportPage

    public override bool CanPageBeOpened()
    {
      // The page opens only when it has rows to show.
      return HasRowsToShow;
    }

    public override void InitPage()
    {
      base.InitPage();

      // Deserialize the flags to show or hide certain report elements.
      HasBorders = Settings.ReportSettings.VermögensertragslageShowBorders != "0";
      HasDiffColumn = Settings.ReportSettings.VermögensertragslageShowDiffColumn != "0";
      HideFirstColumn = Settings.ReportSettings.VermögensertragslageHideFirstColumn != "0";

      SetFormat(contentStackPanel, WpDefaultFormat.Mittelgrau);
      // Persists the settings after the flags have been read.
      Settings.ReportSettings.SaveSetting();
    }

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

    #endregion

    #region Additional methods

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

    #endregion

    #region IReportWithRichtextbox

    public override bool HasRichtextboxAttachments
    {
      get { return Settings.AttachmentDocumentSettings.AttachmentVermögensertragslage != "0"; }
    }

    #endregion
  }
}
