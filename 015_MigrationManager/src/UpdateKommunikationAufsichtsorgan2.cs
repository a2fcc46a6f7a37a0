/*
 * Sets HideTitle to 1 on every WpDocument created from the KommunikationAufsichtsorgan default
 * document and leaves the default row unchanged. The concatenated parts form one statement with a
 * single placeholder.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20180709124800")]
    [Description("Update Kommunikation mit dem Aufsichtsorgan")]
    public class UpdateKommunikationAufsichtsorgan2 : Migration
    {
        public UpdateKommunikationAufsichtsorgan2()
            : base()
        {
        }

        public override void Up()
        {
            var query = string.Format("UPDATE WpDocument " +
                    "SET HideTitle = 1 " +
                    "WHERE DefaultDocumentPersistenceId = '{0}'", WpDefaultDocumentGuid.KommunikationAufsichtsorgan);
            ExecuteNativeCommand(query);
        }

        public override void Down()
        {
        }
    }
}
