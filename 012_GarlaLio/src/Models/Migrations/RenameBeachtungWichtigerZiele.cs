/*
 * Renames the BeachtungWichtigerZiele entry in DocumentListMainKonzern to "Beachtung wichtiger
 * Ziele" in three updates. It updates the document itself, then its children still named
 * "Prüfurteil", then children whose NameWithDate is still "Prüfurteil".
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20221111172600)]
    public class RenameBeachtungWichtigerZiele : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            string OldDocumentName = "Prüfurteil";
            string newDocumentName = "Beachtung wichtiger Ziele";

            // This matches only by guid, so the three name columns are overwritten whatever they
            // held before.
            string sql = "UPDATE " + GarlaLio.Models.Document.DocumentListMainKonzern +
            " SET DocumentName = '" + newDocumentName + "', HeadlineName = '" + newDocumentName + "', PrintHeadlineName = '" + newDocumentName + "'" 
            + $" WHERE Guid = '{WpDefaultDocumentGuid.BeachtungWichtigerZiele}'";

            int updatedDocuments = db.Execute(sql);

            // The AND clause is appended after string.Format, so its text is not parsed for
            // placeholders. {0} fills all three name columns.
            string sqlRenameBeachtungWichtigerZieleInWichtigerZiele = string.Format("UPDATE " + GarlaLio.Models.Document.DocumentListMainKonzern +
                " SET DocumentName = '{0}', HeadlineName = '{0}', PrintHeadlineName = '{0}' WHERE ParentDocumentGUID = '{1}'", newDocumentName, WpDefaultDocumentGuid.BeachtungWichtigerZiele)
                + " AND DocumentName = '" + OldDocumentName + "'";

            int updatedChildDocuments = db.Execute(sqlRenameBeachtungWichtigerZieleInWichtigerZiele);

            // Matching is exact. A child whose NameWithDate is "Prüfurteil" becomes "Beachtung
            // wichtiger Ziele", while one holding "Prüfurteil" with any extra text is left
            // unchanged.
            string sqlWichtigerZiele = string.Format("UPDATE " + GarlaLio.Models.Document.DocumentListMainKonzern +
                " SET NameWithDate = '{0}' WHERE ParentDocumentGUID = '{1}'", newDocumentName, WpDefaultDocumentGuid.BeachtungWichtigerZiele)
                + " AND NameWithDate = '" + OldDocumentName + "'";
            int updatedNameWithDate = db.Execute(sqlWichtigerZiele);
        }
    }
}
