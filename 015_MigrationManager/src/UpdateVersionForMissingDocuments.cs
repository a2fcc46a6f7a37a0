/*
 * Runs the version-setting helper with 1 for five default documents, one command each, in the
 * listed order.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("new documentversion")]
    [Migration("20150421135600")]
    public class UpdateVersionForMissingDocuments : Migration
    {
        public override void Up()
        {
            // aktuelle version ins erstellend dokument übernehmen
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.Firma, 1));
            // UpdateIDWAndMemoToVersion, which has a higher version number, later passes 0 for
            // this same default document.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.AbschlussMemo, 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.TeilnahmeAufsichtsratssitzung, 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.EreignisseBilanzstichtag, 1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.BesonderheitenErstpruefung, 1));
        }

        /// <summary>
        /// Down is empty, so reverting this version leaves all five settings as Up made them.
        /// </summary>
        public override void Down()
        {}
    }
}
