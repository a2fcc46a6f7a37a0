/*
 * Makes three Guid reference columns non-nullable on Up: WpDocuments.JahresabschlussId,
 * TimeManagementItems.PruefungsTeamMitgliedId and WpDocumentValues.WpDocumentId. Down makes them
 * nullable again. Only column nullability changes.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using Mindscape.LightSpeed;

namespace MigrationManager.Migrations
{
    [Migration("20091210125351")]
    [Description("Set references to nullable false")]
    public class AddCascadedDeletes : Migration
    {
        public override void Up()
        {
            // The database rejects this change if any existing row holds null in the column, and
            // the exception is not caught.
            ChangeColumn("WpDocuments", null, "JahresabschlussId", ModelDataType.Guid, false);
            ChangeColumn("TimeManagementItems", null, "PruefungsTeamMitgliedId", ModelDataType.Guid, false);
            ChangeColumn("WpDocumentValues", null, "WpDocumentId", ModelDataType.Guid, false);
        }

        public override void Down()
        {
            ChangeColumn("WpDocuments", null, "JahresabschlussId", ModelDataType.Guid, true);
            ChangeColumn("TimeManagementItems", null, "PruefungsTeamMitgliedId", ModelDataType.Guid, true);
            ChangeColumn("WpDocumentValues", null, "WpDocumentId", ModelDataType.Guid, true);
        }
    }
}
