/*
 * Moves one default document and its documents to position 500, then deletes CalculatedValues rows
 * of value types 19 and 20.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20131106180000")]
    [Description("Move Bilanzgewinn")]
    public class MoveBilanzgewinn : Migration
    {
        public override void Up()
        {
            this.ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = 500 WHERE Id = '74253EFD-CCBA-4D1F-B662-FDB21852E320'");

            // Matching on WpDefaultDocumentId moves every document created from that default
            // document, so they keep the same position as their template.
            this.ExecuteNativeCommand("UPDATE WpDocuments SET Position = 500 WHERE WpDefaultDocumentId = '74253EFD-CCBA-4D1F-B662-FDB21852E320'");

            // These two deletes run unconditionally and remove every row of either value type,
            // whatever it belongs to.
            this.ExecuteNativeCommand("DELETE FROM CalculatedValues WHERE ValueType = 19");
            this.ExecuteNativeCommand("DELETE FROM CalculatedValues WHERE ValueType = 20");
        }
        
        public override void Down()
        {
        }        
    }
}
