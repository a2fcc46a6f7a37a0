namespace MigrationManager
{
    using System;
    using Mindscape.LightSpeed.Migrations;
    using GarlaLio.Interface.Constants;

    /// <summary>
    /// Stellt eine Migration zur verfügung.
    /// </summary>
    [Migration("20160810125100")]
    public class UnifyIsTeur : Migration
    {
        /// <summary>
        /// Erstellt eine neue Instanz des <see cref="UnifyIsTeur"/>-Objekts.
        /// </summary>
        public UnifyIsTeur()
        {
        }

        /// <summary>
        /// Aktualisiert die Bezeichnungen der Vermögens- und Ergebnisübersicht.
        /// </summary>
        public override void Up()
        {
            // Clearing every display text first means documents that are not renamed below fall
            // back to no display text; only the two default documents get a value again.
            base.ExecuteNativeCommand(@"UPDATE WpDocument SET DisplayText = NULL");
            RenameDocument(@"Vermögensübersicht", WpDefaultDocumentGuid.AccountImportingVermoegenslage);
            RenameDocument(@"Ergebnisübersicht", WpDefaultDocumentGuid.AccountImportingErtragslage);
        }

        /// <summary>
        /// Setzt die Migration wieder zurück.
        /// </summary>
        public override void Down()
        {
        }

        private void RenameDocument(string newName, Guid defaultDocumentId)
        {
            // Doubling single quotes keeps a name like "Kunde's" inside the SQL literal; a null
            // name becomes an empty string instead of throwing.
            var escapedName = (newName ?? string.Empty).Replace("'", "''");
            // Only rows without embedded content are renamed, so documents carrying their own
            // content keep their names.
            base.ExecuteNativeCommand($@"UPDATE WpDocument SET Name = '{escapedName}' WHERE WpDocumentDefaultId = '{defaultDocumentId}' AND EmbeddedContent IS NULL");
            base.ExecuteNativeCommand($@"UPDATE WpDocument SET DisplayText = '{escapedName}' WHERE WpDocumentDefaultId = '{defaultDocumentId}' AND EmbeddedContent IS NULL");
        }
    }
}
