using GarlaLio.Models.Entities;
using GarlaLio.Reports.ExcelReports;
using GarlaLio.Reports.ReportViewModels;
using ReportGenerator.ReportViewModels;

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

        /// <summary>
        /// The reports read the year the accounting pages work on through their view model.
        /// </summary>
        private static Jahresabschluss Jahresabschluss => WpSingleton.Instance.JahresabschlussForAccounting;

        public static IReport CreateReport(string reportName, bool isSilent)
        {
            switch (reportName)
            {
                case ReportName.Bilanz:
                    return new BilanzExcelReport { ReportViewModel = new BilanzViewModel(Jahresabschluss, isSilent) };

                case ReportName.Vermoegenslage:
                    return new VermoegenslageExcelReport { ReportViewModel = new VermoegenslageViewModel(Jahresabschluss, isSilent) };

                case ReportName.Ertragslage:
                    return new ErtragslageExcelReport { ReportViewModel = new ErtragslageViewModel(Jahresabschluss, isSilent) };

                case ReportName.GuV:
                    return new GuVExcelReport { ReportViewModel = new GuVViewModel(Jahresabschluss, isSilent) };
                case ReportName.Erlaeuterungsteil:
                    return new ErlaeuterungsteilExcelReport { ReportViewModel = new ErlaeuterungsteilViewModel(Jahresabschluss) };
                case ReportName.Anlagespiegel:
                    return new AnlageSpiegelExcelReport { ReportViewModel = new AnlagenspiegelViewModel(Jahresabschluss) };
                case ReportName.ZugeordneteKontenEntwicklung:
                    return new ZugeordneteKontenEntwicklungExcelReport { ReportViewModel = new ZugeordneteKontenEntwicklungViewModel(Jahresabschluss) };
                case ReportName.AnalyseEntwicklung:
                    return new AnalyseEntwicklungExcelReport { ReportViewModel = new AnalyseEntwicklungViewModel(Jahresabschluss) };
                case global::ReportGenerator.ReportName.Musterbericht:
                    return new WordReports.MusterberichtWordReport { ReportViewModel = new MusterberichtViewModel(Jahresabschluss) };
            }
            return null;
        }
    }
}
