/*
 * Copies Position from each document's default document into WpDocuments in a single statement. A
 * document whose WpDefaultDocumentId matches no row gets NULL, because the subquery then returns
 * nothing.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120127091102")]
    [Description("UpdateValuesOfPositionColumnFromWpDocument")]
    public class UpdateValuesOfPositionColumnFromWpDocument : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand(@"UPDATE WpDocuments SET Position=(SELECT Position FROM WpDefaultDocuments WHERE Id = WpDocuments.WpDefaultDocumentId)");
        }

        public override void Down()
        {
        }
    }
}
