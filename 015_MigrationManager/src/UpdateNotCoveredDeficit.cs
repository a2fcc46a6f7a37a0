/*
 * Clears GroupSum and IsAdjustable on two default documents, then sets selected decimal values to
 * zero.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190405143800")]
    public class UpdateNotCoveredDeficit : Migration
    {
        public UpdateNotCoveredDeficit()
            : base()
        {
        }

        public override void Up()
        {
            // Both default documents get the same change, and a PersistenceId with no row updates
            // nothing.
            var query = string.Format("UPDATE WpDefaultDocument SET [GroupSum] = NULL, IsAdjustable = 0 WHERE PersistenceId = '{0}'", WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv);
            ExecuteNativeCommand(query);
            query = string.Format("UPDATE WpDefaultDocument SET [GroupSum] = NULL, IsAdjustable = 0 WHERE PersistenceId = '{0}'", WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv);
            ExecuteNativeCommand(query);
            // Picks values whose document value has the given default tag, or whose document has
            // the given default document and sits in a folder made from the given default folder.
            // The parentheses make the NULL check apply to both cases, so NULL values stay NULL,
            // while a value such as 125.50 becomes 0 and ChangedAt is set to the current UTC time.
            ExecuteNativeCommand(@"UPDATE [WpDocumentValueDecimal]
                               SET[Value] = 0, ChangedAt = GETUTCDATE()
                               WHERE WpDocumentValuePersistenceId IN(
                               SELECT WpDocumentValueDecimal.WpDocumentValuePersistenceId
                               FROM WpDocumentValueDecimal
                               INNER JOIN WpDocumentValue ON WpDocumentValuePersistenceId = WpDocumentValue.PersistenceId
                               INNER JOIN WpDocument ON WpDocumentValue.OwningDocumentPersistenceId = WpDocument.PersistenceId
                               WHERE (WpDocumentValue.DefaultTagPersistenceId = '8FDE163F-BD3E-49B8-ADD2-779667FC146A' OR (WpDocument.DefaultDocumentPersistenceId = '0FA3012B-1D56-4AE9-A8C7-26F3DFB2414D' AND WpDocument.ParentFolderPersistenceId IN (SELECT WpFolder.PersistenceId FROM WpFolder WHERE WpFolder.DefaultFolderPersistenceId = '9236d511-c9f9-485a-917b-096c909c0b47')))
                                   AND[Value] IS NOT NULL
)");
        }

        public override void Down()
        {
        }
    }
}
