// Kept out of the build (*.Uncalled.cs): UpdateExistingPruefer, moved verbatim out of the migration, which no longer
// calls it. Its UPDATE names a table and columns of another model (WpPruefungsTeamMitglied, IstBefangen,
// WpDefaultDocumentGuid) that PruefungsTeamMitglieder lacks; the added column's DEFAULT 0 already sets every member to 0.
using GarlaLio.Interface.Constants;

namespace GarlaLio.Models.Migrations
{
    public partial class AddPfruefungsTeamMitgliedIsBefangen
    {
        /// <summary>
        /// Sets the flag explicitly to 0 for members of the independence-check document, on top of
        /// the column default.
        /// </summary>
        public void UpdateExistingPruefer(WpSoftDatabase db)
        {
            var result = db.Execute($"UPDATE {nameof(WpPruefungsTeamMitglied)} SET {nameof(WpPruefungsTeamMitglied.IstBefangen)} = 0 WHERE {nameof(WpPruefungsTeamMitglied.WpDefaultDocumentGuid)} = '{WpDefaultDocumentGuid.UnabhaengigkeitsPruefung}'");
        }
    }
}
