/*
 * Renames the Umbuchungsvorschlagsliste default document by setting its Name, ShortName and Hint
 * to the same text. Down is empty.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120515122611")]
    [Description("RenameUmbuchungslisteToUmbuchungsvorschlagsliste")]
    public class RenameUmbuchungslisteToUmbuchungsvorschlagsliste : Migration
    {
        public override void Up()
        {
            var name = "Umbuchungsvorschlagsliste";
            // All three columns get the same value; only the row with the
            // Umbuchungsvorschlagsliste Id changes.
            ExecuteNativeCommand(string.Format("UPDATE WpDefaultDocuments SET Name = '{0}', ShortName = '{1}', Hint = '{2}' WHERE Id='{3}'", name, name, name, WpDefaultDocumentGuid.Umbuchungsvorschlagsliste));
        }

        public override void Down()
        {
        }
    }
}
