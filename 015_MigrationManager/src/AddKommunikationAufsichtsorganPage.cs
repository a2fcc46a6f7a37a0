/*
 * Inserts the KommunikationAufsichtsorgan default document as a child of FinalePruefungabschluss
 * at position 3 with numbering "III.3.", then creates its documents.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20180621140200")]
    [Description("Add III.3 Kommunikation mit dem Aufsichtsorgan")]
    public class AddKommunikationAufsichtsorganPage : Migration
    {
        public AddKommunikationAufsichtsorganPage() : base()
        {
        }

        public override void Up()
        {
            // Unlike the sibling migrations, this call passes null where they pass string.Empty,
            // and its last flag is true.
            var insertCommand = DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.KommunikationAufsichtsorgan, Texts.KommunikationMitDemAufsichtsorgan, Texts.KommunikationMitDemAufsichtsorgan, Texts.KommunikationMitDemAufsichtsorgan, null, 3, "III.3.", "III.3.", false, false, false, WpDefaultDocumentGuid.FinalePruefungabschluss, false, string.Empty, true);
            ExecuteNativeCommand(insertCommand);
            // Keyed by the id inserted above, so it has to run second.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.KommunikationAufsichtsorgan.ToString()));
        }

        public override void Down()
        {
        }
    }
}
