/*
 * Adds the default documents Disagio and Sonstige under the RechnungsAbgrenzungsPostenAktiv
 * parent, then copies each one into the existing Jahresabschluss document trees. Each block first
 * runs the SQL built by DefaultConfigHelpers.GetSQLInsertDefaultDocument for a fixed Id, then runs
 * an inline INSERT ... SELECT that reads that new default row back by the same Id. The two
 * statements in a block must keep this order, or the SELECT finds no row and inserts nothing. The
 * blocks share the name, position, positionLevel, docToAddId and sql locals, and each block
 * reassigns all of them.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120906152042")]
    [Description("Add Missing Assets")]
    public class AddMissingAssets : Migration
    {
        public override void Up()
        {
            // Aktiva
            #region Disagio
            var name = "Disagio";
            var position = 100;
            var positionLevel = 1;
            // The same string is parsed into the Guid for the default row and spliced into the
            // WHERE clause below, so both statements point at one Id; a malformed string makes new
            // Guid throw before this block runs any SQL.
            var docToAddId = "4053B6C8-99EE-48D6-A063-6A18132C963D";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktiv, false, String.Empty, false, positionLevel));
            // For every WpDocuments row whose default document is the parent of the new default
            // row, one child row is inserted in the same Jahresabschluss, with that row as
            // ParentWpDocumentId, an empty Name and ShortName, and the name in Hint. For example,
            // if two annual closings each hold one parent row, two rows are inserted; a closing
            // with no parent row gets none.
            var sql = "INSERT INTO WpDocuments (Id, Name, ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, JahresabschlussId,  " +
                    "WpDefaultDocumentId, Position, ParentWpDocumentId, Mapping)  " +
                    "SELECT NEWID(), '', '', '" + name + "',  'False', 'True', 'True', 'True', ja.JahresabschlussId, wdd.Id, " + position + ", wd.Id, " + positionLevel + " FROM Jahresabschluss ja " +
                    "INNER JOIN WpDocuments wd ON ja.JahresabschlussId = wd.JahresabschlussId  " +
                    "INNER JOIN WpDefaultDocuments wdd ON wd.WpDefaultDocumentId = wdd.ParentDefaultDocumentId " +
                    "WHERE wdd.Id = '" + docToAddId + "';";

            ExecuteNativeCommand(sql);
            #endregion

            #region Sonstige
            name = "Sonstige";
            position = 200;
            positionLevel = 1;
            docToAddId = "FCB75CCB-F834-4125-9DFE-DF12E22FB9EA";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktiv, false, String.Empty, false, positionLevel));
            sql = "INSERT INTO WpDocuments (Id, Name, ShortName, Hint, IsChecked, IsEnabled, IsVisible, IsJobRelevant, JahresabschlussId,  " +
                     "WpDefaultDocumentId, Position, ParentWpDocumentId, Mapping)  " +
                     "SELECT NEWID(), '', '', '" + name + "',  'False', 'True', 'True', 'True', ja.JahresabschlussId, wdd.Id, " + position + ", wd.Id, " + positionLevel + " FROM Jahresabschluss ja " +
                     "INNER JOIN WpDocuments wd ON ja.JahresabschlussId = wd.JahresabschlussId  " +
                     "INNER JOIN WpDefaultDocuments wdd ON wd.WpDefaultDocumentId = wdd.ParentDefaultDocumentId " +
                     "WHERE wdd.Id = '" + docToAddId + "';";

            ExecuteNativeCommand(sql);
            #endregion

        }

        /// <summary>
        /// Down runs nothing, so reverting this migration leaves the default and document rows
        /// added by Up in place.
        /// </summary>
        public override void Down()
        {
            
        }
    }
}
