/*
 * Merges every WpDefaultDocuments row whose ClassNameSpace is the user-defined Prueffeld class
 * into one row with a fixed Id. Up inserts that row, moves the rows that point at the old ones
 * over to it, and then deletes the old rows. The order of the statements matters because later
 * steps read columns that earlier steps leave in place. Down is empty, so the migration cannot be
 * undone.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120210105522")]
    [Description("AddUpdateUserDefinedwpDefaultDocuments")]
    public class AddUpdateUserDefinedwpDefaultDocuments : Migration
    {
        /// <summary>
        /// The fixed Id of the merged row, written into each statement below as a quoted string
        /// literal.
        /// </summary>
        public readonly Guid usedDefinedWpDefaultDocumentId = new Guid("36CE6C84-25E2-4324-8BA4-739FFB2CD60C");

        public override void Up()
        {
            // Runs first, so that every row moved below points at a default document that already
            // exists.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(usedDefinedWpDefaultDocumentId, "", "", "", "", 12345, "WpSoft.Documents.PrueffeldUserdefined", "PrueffeldMainPage", true, true, true, null, true, "", false));
            ExecuteNativeCommand(
                        "UPDATE WpDocuments " +
                        "SET WpDefaultDocumentId = '" + usedDefinedWpDefaultDocumentId.ToString() + "' " +
                        "WHERE WpDefaultDocumentId IN (SELECT Id FROM WpDefaultDocuments WHERE ClassNameSpace = 'WpSoft.Documents.PrueffeldUserdefined')");


            ExecuteNativeCommand(
                        "UPDATE WpDefaultFolders " +
                        "SET WpDefaultDocumentId = '" + usedDefinedWpDefaultDocumentId.ToString() + "' " +
                        "WHERE WpDefaultDocumentId IN (SELECT Id FROM WpDefaultDocuments WHERE ClassNameSpace = 'WpSoft.Documents.PrueffeldUserdefined')");


            // Sets each audit strategy item's WpDocumentId by joining through its current default
            // document to the WpDocument of the same Jahresabschluss. It must run before the next
            // statement, which overwrites the WpDefaultDocumentId that this join reads.
            ExecuteNativeCommand(
                        "UPDATE a " +
                        "SET a.WpDocumentId = d.Id " +
                        "FROM AuditStrategyItems as a " +
                        "JOIN WpDefaultDocuments as dd " +
                        "ON a.WpDefaultDocumentId = dd.Id " +
                        "JOIN WpDocuments as d " +
                        "ON dd.Id = d.WpDefaultDocumentId " +
                        "WHERE d.JahresabschlussId = a.JahresabschlussId");

            //AuditStrategyItems
            ExecuteNativeCommand(
                        "UPDATE AuditStrategyItems " +
                        "SET WpDefaultDocumentId = '" + usedDefinedWpDefaultDocumentId.ToString() + "' " +
                        "WHERE WpDefaultDocumentId IN (SELECT Id FROM WpDefaultDocuments WHERE ClassNameSpace = 'WpSoft.Documents.PrueffeldUserdefined')");

            // Does the same for time management items, finding the Jahresabschluss through the
            // item's PruefungsTeamMitglied. It runs before the item's WpDefaultDocumentId is
            // rewritten.
            ExecuteNativeCommand(
                        "UPDATE t " +
                        "SET t.WpDocumentId = d.Id " +
                        "FROM TimeManagementItems as t " +
                        "JOIN WpDefaultDocuments as dd " +
                        "ON t.WpDefaultDocumentId = dd.Id " +
                        "JOIN WpDocuments as d " +
                        "ON dd.Id = d.WpDefaultDocumentId " +
                        "JOIN PruefungsTeamMitglieder as p " +
                        "ON p.PruefungsTeamMitgliedId = t.PruefungsTeamMitgliedId " +
                        "WHERE p.JahresabschlussId = d.JahresabschlussId");

            ExecuteNativeCommand(
                        "UPDATE TimeManagementItems " +
                        "SET WpDefaultDocumentId = '" + usedDefinedWpDefaultDocumentId.ToString() + "' " +
                        "WHERE WpDefaultDocumentId IN (SELECT Id FROM WpDefaultDocuments WHERE ClassNameSpace = 'WpSoft.Documents.PrueffeldUserdefined')");


            // Runs last, after every reference has been moved. The Id filter keeps the new merged
            // row from being deleted.
            ExecuteNativeCommand(
                        "DELETE FROM WpDefaultDocuments WHERE Id " +
                        "IN (SELECT Id FROM WpDefaultDocuments WHERE ClassNameSpace = 'WpSoft.Documents.PrueffeldUserdefined' AND Id <> '" +
                        usedDefinedWpDefaultDocumentId.ToString() + "')");
        }

        /// <summary>
        /// Empty, so rolling back leaves the merged data as it is.
        /// </summary>
        public override void Down()
        {
        }
    }
}
