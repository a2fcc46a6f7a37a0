/*
 * Configures a report page whose constructor picks a default document template and whose InitPage
 * reads display flags from the report settings. Every flag is a string compared to "0", so any
 * other value, empty or null included, turns it on. CanPageBeOpened lets the page open only when
 * HasRowsToShow is true. InitPage calls the base first, then sets the flags, applies the
 * Mittelgrau format to contentStackPanel and saves the settings.
 */
using ReportGenerator.ReportModels;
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
    /// Bitwise OR of two BilanzRowType flags, so a row marked with it carries both the line above
    /// sums and the line above text.
    /// </summary>
    private const BilanzRowType LineSeparator = BilanzRowType.ShowLineAboveSums | BilanzRowType.ShowLineAboveText;

    #region Constructor

    public ErtragslagePage() : base()
    {
      InitializeComponent();
      // A setting of "1" gives true and "0" gives false, so the page uses years instead of dates
      // unless the setting is exactly "0".
      UseYearInsteadOfDate = Settings.ReportSettings.WpReportVermögensertragslageJahr != "0";
      DefaultTemplate = WpDefaultDocumentGuid.ZahlenmodulHauptteil.ToString();
      // The ZahlenmodulHauptteil default is assigned first, so the GewinnrücklagenHauptteil
      // template replaces it only when UseGewinnverwendung is true.
      if (UseGewinnverwendung)
        DefaultTemplate = WpDefaultDocumentGuid.GewinnrücklagenHauptteil.ToString();
    }

    #endregion

    #region IReportPage

    public override bool CanPageBeOpened()
    {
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
      Settings.ReportSettings.SaveSetting();
    }


    #endregion

    #region Additional methods


    #endregion

    #region IReportWithRichtextbox


    #endregion
  }
}
