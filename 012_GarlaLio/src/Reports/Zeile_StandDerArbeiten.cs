/*
 * Report row holding two grouping texts, a position name and a done flag, all plain
 * auto-properties.
 */
using Telerik.Reporting;

namespace GarlaLio.Reports
{
    public class Zeile_StandDerArbeiten : Zeile_Reports
    {
        public string Gruppe2 { get; set; }
        public string Gruppe1 { get; set; }
        public string Positionsname { get; set; }
        public bool IstBearbeitetErledigt { get; set; }
    }
}
