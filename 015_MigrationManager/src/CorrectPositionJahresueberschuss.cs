namespace MigrationManager
{
    using System;

    using Mindscape.LightSpeed.Migrations;
    using GarlaLio.Interface.Constants;

    /// <summary>
    /// Die Migration korrigiert die Position des Postens "Jahresüberschuss".
    /// </summary>
    [Migration("20170806111600")]
    public class CorrectPositionJahresueberschuss : Migration
    {
        /// <summary>
        /// CorrectPositionJahresueberschuss constructor
        /// </summary>
        public CorrectPositionJahresueberschuss()
        {
        }

        /// <summary>
        /// Ändert die Position des Postens "Jahresüberschuss"
        /// </summary>
        public override void Up()
        {
            // 1. ersetze alle Skew-Überschreibungen, welche auf eine veraltete ID verweisen
            var query = $@"UPDATE WpDocument SET ParentDocument_Guid = (
                SELECT Guid FROM WpDocument wd
                WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv}' 
                AND wd.ParentDocument_Guid = WpDocument.ParentDocument_Guid) 
                WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV1}'";
            // When no Passiv sibling shares the parent, the subquery gives NULL and the parent
            // link is cleared.
            this.ExecuteNativeCommand(query);

            // 2. lösche schlussendlich die alte Definition
            query = @"DELETE FROM WpDefaultDocument WHERE WpDocumentDefaultId = '71c83bc2-cc20-4e83-be30-950c246526f1'";

            // The statements are joined with a single space and no semicolons, and then sent as
            // one batch.
            query = query + $@" UPDATE WpDocument SET IsSumBilanz = 1 WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv}'";

            query = query + $@" UPDATE WpDocument SET IsSumBilanz = 1 WHERE WpDocumentDefaultId = '{WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv}'";

            // Deletes every document whose default definition no longer exists, including the rows
            // of the definition deleted above. This removes orphans left by any earlier migration
            // too.
            query = query + $@" DELETE FROM WpDocument WHERE WpDocument.guid IN (
            SELECT guid FROM WpDocument wd
            LEFT JOIN WpDefaultDocument dd on wd.WpDocumentDefaultId = dd.WpDocumentDefaultId
            WHERE dd.WpDocumentDefaultId IS NULL)";
            this.ExecuteNativeCommand(query);            
        }

        /// <summary>
        /// Methode wird nicht unterstützt
        /// </summary>
        public override void Down()
        {
        }
    }
}
