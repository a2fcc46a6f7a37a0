/*
 * Supplies an Excel report's file name and display name by reading packed strings at fixed keys.
 */
using GarlaLio.DataAccess;
using GarlaLio.Reports.ExcelReports;

namespace Holders
{
  class ExcelReportDefinition : ExcelReportBase
  {
    public ExcelReportDefinition() : base() { }

    /// <summary>
    /// Each access reads the string again, with no caching here.
    /// </summary>
    public override string ReportFilename => StringPool.ReadPackedString(99217);

    public override string ReportName => StringPool.ReadPackedString(46690);
  }
}
