/*
 * Holds the report keys that ReportFactory.CreateReport switches on; a name matching none of its
 * cases makes it return null.
 */
namespace GarlaLio.Reports
{
    public class ReportName
    {
        public const string AnalyseEntwicklung = "AnalyseEntwicklung";
        public const string Bilanz = "Bilanz";
        public const string Ertragslage = "Ertragslage";
        public const string GuV = "GuV";
        /// <summary>
        /// Callers must pass these values exactly, umlauts included, for the factory switch to
        /// match them.
        /// </summary>
        public const string Vermoegenslage = "Vermögenslage";
        public const string Anlagespiegel = "Anlagespiegel";
        public const string Erlaeuterungsteil = "Erläuterungsteil";
        public const string ZugeordneteKontenEntwicklung = "ZugeordneteKontenEntwicklung";
    }
}
