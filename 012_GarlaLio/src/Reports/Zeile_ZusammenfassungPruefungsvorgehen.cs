/*
 * Report row with three grouping levels, an item text and value, and six text values, all plain
 * auto-properties; only IsIKSPruefungValueEmpty is derived.
 */
using Telerik.Reporting;

namespace GarlaLio.Reports
{
    public class Zeile_ZusammenfassungPruefungsvorgehen : Zeile_Reports
    {
        public string Gruppe1 { set; get; }
        public string Gruppe2 { set; get; }
        public string Gruppe3 { set; get; }
        public string Postentext { set; get; }
        public string PostenWert { set; get; }
        public string SchwerpunktPositionValue { set; get; }
        public string InhRisikoValue { set; get; }
        public string IKSPruefungValue { set; get; }
        public string MindestPruefungValue { set; get; }
        public string EinzelfallPruefungPflichtValue { set; get; }
        public string EinzelfallPruefungFreiwilligValue { set; get; }

        /// <summary>
        /// True for both null and "", so a field set to an empty string counts as empty here.
        /// </summary>
        public bool IsIKSPruefungValueEmpty { get { return (string.IsNullOrEmpty(IKSPruefungValue)); } }
     

    }
}
