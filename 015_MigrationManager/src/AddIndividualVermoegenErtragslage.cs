/*
 * Builds two small trees of default documents together with the documents created from them:
 * Vermögenslage with Aktiva, Passiva and Nicht zugewiesen beneath it, and Ertragslage with its own
 * Nicht zugewiesen. Each node takes two commands, one inserting the default-document row and one
 * inserting a document derived from that row by its guid. The guid in the twelfth argument ties
 * each node to its parent, MenuV for the two top nodes, so parents are inserted before their
 * children.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Utilities;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("Add individual Vermoegenslage and Ertragslage tree")]
    [Migration("20160628115000")]
    public class AddIndividualVermoegenErtragslage : Migration
    {
        /// <summary>
        /// Each insert passes the same fixed flags and empty strings; only the guid, the labels,
        /// the number argument (rising 62 through 67 in insertion order) and the parent guid change
        /// between nodes.
        /// </summary>
        public override void Up()
        {
            // Vermögenslage
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslage, "Vermögenslage", "Vermögenslage", "Vermögenslage", "", 62, "", "", true, false, false, WpDefaultDocumentGuid.MenuV, false, string.Empty, false, -1));
            // This call receives only the default document's guid, so it depends on the row
            // inserted just above and must stay after it.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslage.ToString()));

            // Aktiva
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslageAktiv, "Aktiva", "Aktiva", "Aktiva", "", 63, "", "", true, false, false, WpDefaultDocumentGuid.AccountImportingVermoegenslage, false, string.Empty, false, -1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslageAktiv.ToString()));

            // Passiva
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslagePassiv, "Passiva", "Passiva", "Passiva", "", 64, "", "", true, false, false, WpDefaultDocumentGuid.AccountImportingVermoegenslage, false, string.Empty, false, -1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslagePassiv.ToString()));

            // Nicht zugewiesen
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslageNichtZugewiesen, "Nicht zugewiesen", "Nicht zugewiesen", "Nicht zugewiesen", "", 65, "", "", true, false, false, WpDefaultDocumentGuid.AccountImportingVermoegenslage, false, string.Empty, false, -1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AccountImportingVermoegenslageNichtZugewiesen.ToString()));

            // Ertragslage
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingErtragslage, "Ertragslage", "Ertragslage", "Ertragslage", "", 66, "", "", true, false, false, WpDefaultDocumentGuid.MenuV, false, string.Empty, false, -1));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AccountImportingErtragslage.ToString()));

            // Nicht zugewiesen
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen, "Nicht zugewiesen", "Nicht zugewiesen", "Nicht zugewiesen", "", 67, "", "", true, false, false, WpDefaultDocumentGuid.AccountImportingErtragslage, false, string.Empty, false, -1));
            // Its parent is AccountImportingErtragslage, inserted just above, not the
            // Vermögenslage node, although its label matches the earlier Nicht zugewiesen.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen.ToString()));
        }

        /// <summary>
        /// Down is empty, so rolling back this version leaves all six nodes and their documents in
        /// place.
        /// </summary>
        public override void Down()
        {}
    }
}
