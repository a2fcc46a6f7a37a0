/*
 * Sets the stored version of two default documents, PruefungAnhang and KontrollenImITBereich, to
 * 1, running one helper-built SQL statement for each.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120927120900")]
    [Description("Change Version of Anhang und Kontrollen im IT-Bereich")]
    public class ChangeVersionOfAnhangUndKontrollenImITB : Migration
    {
        public override void Up()
        {
            // The two statements touch different default documents and are independent of each
            // other.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(GarlaLio.Interface.Constants.WpDefaultDocumentGuid.PruefungAnhang, 1));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(GarlaLio.Interface.Constants.WpDefaultDocumentGuid.KontrollenImITBereich, 1));
        }

        public override void Down()
        {
        }
    }
}
