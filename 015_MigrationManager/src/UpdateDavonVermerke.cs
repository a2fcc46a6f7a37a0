/*
 * Sets CanJobBePlanned to 0 on the single default document whose Id is
 * WpDefaultDocumentGuid.DavonVermerke.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120821191500")]
    [Description("Update Davon Vermerke. Fix Insert error")]
    public class UpdateDavonVermerke : Migration
    {
        public override void Up()
        {
            // string.Format writes the constant's string form into the quoted WHERE value; rows in
            // WpDocuments are not changed.
            var sql = string.Format(@"UPDATE WpDefaultDocuments SET CanJobBePlanned = 0 WHERE Id = '{0}'", WpDefaultDocumentGuid.DavonVermerke);

            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
            
        }
    }
}
