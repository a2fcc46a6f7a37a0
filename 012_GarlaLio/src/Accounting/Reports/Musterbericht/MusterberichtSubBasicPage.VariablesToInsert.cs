using System.Collections.Generic;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage
    {
        /// <summary>
        /// The variables offered for insertion, for the Erlaeuterungsteil pages (Deckblatt, Anlagen,
        /// Abkuerzungsverzeichnis): their own list (ErlaeuterungsteilBasicPage.variablesToInsert) is
        /// kept out with the row builders, and this is the list that stands in for it.
        /// </summary>
        internal static Dictionary<string, string> VariablesToInsertList => variablesToInsert;
    }
}
