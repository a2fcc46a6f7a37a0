using GarlaLio.Reports.ExcelReports;

namespace GarlaLio.Reports
{
    public class ReportFactory
    {
        public static IReport CreateReport(string reportName)
        {
            var isSilent = false;
#if DEBUG
            isSilent = true;
#endif
            return CreateReport(reportName, isSilent);
        }

        public static IReport CreateReport(string reportName, bool isSilent)
        {
            switch (reportName)
            {
                case ReportName.Bilanz:
                    return new BilanzExcelReport(new MappedKontensaldenReportItems(BilanzMapping.GenerateMapping).Items, isSilent, new BilanzParameter());

                case ReportName.Vermoegenslage:
                    return new VermoegenslageExcelReport(new MappedKontensaldenReportItems(VermögenslageMapping.GenerateMapping).Items, isSilent, new VermoegenslageParameter());

                case ReportName.Ertragslage:
                    return new ErtragslageExcelReport(new MappedKontensaldenReportItems(ErtragslageMapping.GenerateMapping).Items, isSilent, new VermoegenslageParameter());

                case ReportName.GuV:
                    return new GuVExcelReport(new MappedKontensaldenReportItems(GuVMapping.GenerateMapping).Items, isSilent, new BilanzParameter());
                case ReportName.Erlaeuterungsteil:
                    return new ErlaeuterungsteilExcelReport(new Parameters());
                case ReportName.Anlagespiegel:
                    return new AnlagenspiegelExcelReport(new ErlaeuterungsteilReportItems().Items);
                case ReportName.ZugeordneteKontenEntwicklung:
                    return new ZugeordneteKontenEntwicklungExcelReport(new ZugeordneteKontenReportItems().Items);
                case ReportName.AnalyseEntwicklung:
                    return new AnalyseEntwicklungExcelReport(new AnalyseEntwicklungReportItems().Items);
            }
            return null;
        }
    }
}
