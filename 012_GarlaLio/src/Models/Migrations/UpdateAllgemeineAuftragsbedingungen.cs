/*
 * Sets AppendPreviousPage to false and GeneratePDF to true, using explicit bit casts, on the
 * Folder row for the ZahlenmodulAllgemeineAuftragsbedingungen guid.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220506175500)]
    public class UpdateAllgemeineAuftragsbedingungen : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            int folderRows = db.Execute("UPDATE [Folder] SET AppendPreviousPage = CAST(0 AS bit), GeneratePDF = CAST(1 AS bit)" + $" WHERE Guid = '{WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen}'");
        }
    }
}
