/*
 * Holds a line, a section column index and the report item together for one total sum.
 */
using ReportGenerator.ReportModels;

namespace GarlaLio.Reports.ExcelReports
{
    struct TotalSum
    {
        public int Line;
        public int sectionColIndex;
        public ReportItem ReportItem;
    }
}
