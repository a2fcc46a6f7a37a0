using Telerik.Reporting;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Report row for a principle entry: prolog, percentage texts and values, then a closing
    /// sentence.
    /// </summary>
    public class Zeile_Grundsatzeintrag : Zeile_Reports
    {
        /// <summary>
        /// Der Text, der die Prozenteinträge einleitet
        /// </summary>
        public string Prolog { set; get; }

        /// <summary>
        /// Die Texte - entweder in eins zusammengehängt, oder sepparat in der Liste
        /// </summary>
        public string ProzentTexte { set; get; }

        /// <summary>
        /// Werte - entweder in eins zusammengehängt, oder sepparat in der Liste
        /// </summary>
        public string ProzentWerte { set; get; }

        /// <summary>
        /// Text - Schlusssatz
        /// </summary>
        public string Epilog { set; get; }
    }
}
