/*
 * Sets addfunction to 1 on every documentbydefaultdocument row whose DefaultDocumentID is the
 * Umsatzerloese or the MaterialAufwand GUID, running one update per GUID through executeUpdate.
 * Down does nothing.
 */
using System;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20171110165300")]
    public class AddOptionalGuvPositions : Migration
    {

        public AddOptionalGuvPositions()
        {
        }

        public override void Up()
        {
            executeUpdate(WpDefaultDocumentGuid.Umsatzerloese);
            executeUpdate(WpDefaultDocumentGuid.MaterialAufwand);
        }

        private void executeUpdate(Guid defaultDocumentId)
        {
            var command = string.Format(@"update documentbydefaultdocument set addfunction = 1 where DefaultDocumentID = '{0}'", defaultDocumentId);
            ExecuteNativeCommand(command);
        }

        public override void Down()
        {
        }
    }
}
