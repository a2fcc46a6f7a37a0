/*
 * Reworks KG equity positions in a fixed sequence. It moves the Komplementär entry's link under
 * Eigenkapital and then its document row, deletes two default documents named by GUID literals,
 * and moves the Kommanditist link. It then adds AusgleichspostenAktivierteEigeneAnteile together
 * with its documentbydefaultdocument data and repositions that entry's link under
 * Ruecklagenr6Kstg. Every step is a separate command, and the last two depend on the insert that
 * precedes them.
 */
using System;
using System.ComponentModel;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20150210141100")]
    [Description("Update/Rename KG Positions")]
    public class UpdateKgPositions2 : Migration
    {
        public UpdateKgPositions2()
        {
        }

        public override void Up()
        {
            // rename positions
            var command =
                @"update defaultdocumentbydefaultdocument set position=13020 where guid1='" +
                WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv + @"' and guid2='" +
                WpDefaultDocumentGuid.Eigenkapital + @"'";
            // The link gets 13020 and the document row set next gets 3020, so the two values
            // differ by 10000.
            ExecuteNativeCommand(command);

            // rename positions
            command =
                @"update defaultdocument set position=3020 where guid='" +
                WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv + @"'";
            ExecuteNativeCommand(command);

            // delete default documents
            command = DefaultConfigHelpers.GetSQLDeleteDefaultDocument(
                new Guid("7D408339-1FEE-43d7-BF94-F268C9B3FDBC"));
            // The Guid constructor parses the literal before any SQL is built. A malformed string
            // would throw here, after the earlier commands had already run.
            ExecuteNativeCommand(command);

            // rename positions
            command =
                @"update defaultdocumentbydefaultdocument set position=13050 where guid1='" +
                WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv + @"' and guid2='" +
                WpDefaultDocumentGuid.Eigenkapital + @"'";
            // Only the Kommanditist link changes, to 13050; this migration leaves that entry's
            // defaultdocument row as it was.
            ExecuteNativeCommand(command);

            // delete default documents
            command = DefaultConfigHelpers.GetSQLDeleteDefaultDocument(
                new Guid("4a05ba3f-d257-4bc5-b3a5-b5b40d119b94"));
            ExecuteNativeCommand(command);

            // add default positions
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    WpDefaultDocumentGuid.AusgleichspostenAktivierteEigeneAnteile,
                "Ausgleichsposten aktivierte eigene Anteile", "Ausgleichsposten aktivierte eigene Anteile", "Ausgleichsposten aktivierte eigene Anteile", "", 1200, string.Empty, string.Empty, true, true, true,
                    WpDefaultDocumentGuid.MenuV,
                                            true, "Ausgleichsposten aktivierte eigene Anteile", false, 2));
            // Runs after the insert above, so the default document with this GUID exists when it
            // executes.
            ExecuteNativeCommand(
                    DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AusgleichspostenAktivierteEigeneAnteile.ToString()));

            // update default positions
            command =
                @"update defaultdocumentbydefaultdocument set position=9730 where guid1='" +
                WpDefaultDocumentGuid.AusgleichspostenAktivierteEigeneAnteile + @"' and guid2='" +
                WpDefaultDocumentGuid.Ruecklagenr6Kstg + @"'";
            // The insert passed MenuV as its GUID argument, while this update matches the pair
            // with Ruecklagenr6Kstg; it changes a row only if that pair exists.
            ExecuteNativeCommand(command);
        }

        /// <summary>
        /// Empty, so migrating down does not bring back the deleted documents or the old positions.
        /// </summary>
        public override void Down()
        {
        }
    }
}
