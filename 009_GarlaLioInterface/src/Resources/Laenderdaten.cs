using System.Collections.Generic;

namespace GarlaLio.Interface.Resources
{
    /// <summary>
    /// Document titles of the German balance-sheet and income-statement positions, keyed by the
    /// generated document name (the WpDefaultDocumentGuid field name).
    /// </summary>
    public static class Laenderdaten
    {
        /// <summary>
        /// Keys must equal the generated document names exactly, because the default comparer is
        /// ordinal and case-sensitive. A duplicate key in this initializer throws when the class is
        /// first used. Titles are returned unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> titles = new Dictionary<string, string>
        {
            { "GezeichnetesKapitalKapitalanteile", "Gezeichnetes Kapital / Kapitalanteile" },
            { "GezeichnetesKapitalGrundkapital", "Gezeichnetes Kapital (Grundkapital)" },
            { "GezeichnetesKapitalKommandit", "Gezeichnetes Kapital (Kommanditkapital)" },
            { "AnderesImmaterielleVermoegen", "Entgeltlich erworbene Konzessionen, gewerbliche Schutzrechte und ähnliche Rechte und Werte sowie Lizenzen an solchen Rechten und Werten" },
            { "GrundstueckeAusgenommenUnbebauteGrundstuecke", "Grundstücke, grundstücksgleiche Rechte und Bauten einschließlich der Bauten auf fremden Grundstücken" },
            { "AusleihungenMitBeteiligungsverhaeltnis", "Ausleihungen an Unternehmen, mit denen ein Beteiligungsverhältnis besteht" },
            { "ForderungenMitBeteiligungsverhaeltnis", "Forderungen gegen Unternehmen, mit denen ein Beteiligungsverhältnis besteht" },
            { "KassenbestandUndGuthabenBeiKreditinstituten", "Kassenbestand, Bundesbankguthaben, Guthaben bei Kreditinstituten und Schecks" },
            { "VerbindlichkeitenGegenueberKreditinstituten", "Verbindlichkeiten gegenüber Kreditinstituten" },
            { "RechnungsAbgrenzungsPostenAktiv", "Rechnungsabgrenzungsposten" },
            { "VerbindlichkeitenAusGeleistetenAnzahlungenBesteht", "Verbindlichkeiten gegenüber Unternehmen, mit denen ein Beteiligungsverhältnis besteht" },
            { "IngangsetzungsAufwand", "Aufwendungen für die Ingangsetzung und Erweiterung des Geschäftsbetriebs" },
            { "SonderpostenRuecklageanteil", "Sonderposten mit Rücklageanteil" },
            { "SonstigeErtraege", "Sonstige Erträge" },
            { "SonstigerAufwand", "Sonstige Aufwendungen" },
            { "ErtragsSteuer", "Steuern" }
        };

        /// <summary>
        /// The title stored under name, or null when there is none (the default title is kept).
        /// </summary>
        public static string item(string name)
        {
            string title;
            // A name without an entry yields null rather than an exception. A null name makes
            // TryGetValue throw ArgumentNullException.
            return titles.TryGetValue(name, out title) ? title : null;
        }
    }
}
