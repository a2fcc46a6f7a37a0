/*
 * Inserts a GuV default document as the first child of the Ertragslage default document, creates
 * its documents, then moves NichtZugewiesen under it. The statements run in order, defaults first
 * and documents second, so each update finds the rows written before it. NichtZugewiesen shifts
 * down one position in both the default table and WpDocument.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190909154800")]
    public class AddGuvToIndivErtragslage : Migration
    {
        public AddGuvToIndivErtragslage()
            : base()
        {
        }

        public override void Up()
        {
            // Position 1 puts GuV first under AccountImportingErtragslage; the first title
            // argument is a literal, while the next two use the Texts constant.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingErtragslageGuV, "Gewinn- und Verlustrechnung", 
                Texts.GewinnUndVerlustrechnung, Texts.GewinnUndVerlustrechnung, "", 1, "",
                "", false, false, false, WpDefaultDocumentGuid.AccountImportingErtragslage, false, "",false,0));


            System.Guid wpDefaultDocumentId = WpDefaultDocumentGuid.AccountImportingErtragslageGuV;
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(wpDefaultDocumentId.ToString()));

            // Placeholder {1} is the GuV id and {0} is the NichtZugewiesen id, so NichtZugewiesen
            // becomes the child and not the other way round.
            var sqlCommand = string.Format(@"update WpDefaultDocument set ParentDefaultDocumentId = '{1}' where PersistenceId = '{0}' ", WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen, WpDefaultDocumentGuid.AccountImportingErtragslageGuV);
            ExecuteNativeCommand(sqlCommand);

            sqlCommand = string.Format(@"update WpDefaultDocument set Position = Position + 1 where PersistenceId = '{0}'", WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen);
            ExecuteNativeCommand(sqlCommand);

            // Re-parents each NichtZugewiesen document under the GuV document that shares its
            // Ertragslage parent, and moves it down by one position. The result is that the
            // document tree matches the default document tree.
            sqlCommand = UpdateQueryBuilder.Create("WpDocument", new Parameter[] { new Parameter("ParentDocumentPersistenceId", $"sourceValue.PersistenceId"),
            new Parameter("Position", $"source.Position + 1")})
                .Table("WpDocument", "source")
                .JoinTable("WpDocument", "sourceValue", "source.ParentDocumentPersistenceId=sourceValue.ParentDocumentPersistenceId")
                .Where($"source.DefaultDocumentPersistenceId='{WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen}' and sourceValue.DefaultDocumentPersistenceId='{WpDefaultDocumentGuid.AccountImportingErtragslageGuV}'")
                .Build();
            // Has to follow the GuV document insert, because the join pairs each NichtZugewiesen
            // document with a GuV sibling under the same parent. For example, a NichtZugewiesen
            // document at position 3 beside a GuV document gets that GuV as its parent and
            // position 4.
            ExecuteNativeCommand(sqlCommand);
        }

        public override void Down()
        {
        }
    }
}
