/*
 * Adds one column, runs one fixed statement, and then registers four default documents. All four
 * share the same title text and the same literal sequence Guid. AddWpDocument does the
 * per-document work: it inserts the default document row and then creates a document from that
 * row, so the two statements in each call must keep their order.
 */
using System;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20250717163500)]
    public class AddContextId2Jahresabschluss : Migration
    {
        public AddContextId2Jahresabschluss()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            db.Execute(DefaultConfigHelpers.AddColumn(StringPool.ReadPackedString(44323), StringPool.ReadPackedString(129621), StringPool.ReadPackedString(129640), StringPool.ReadPackedString(129667), StringPool.ReadPackedString(129667)));

            string statement = StringPool.ReadPackedString(129676);
            db.Execute(statement);

            // EmbeddedData offsets advance by 4 per value across all four calls, from 37076 to
            // 37168, and AddWpDocument reads 37172. Each flag is true for any nonzero value.
            AddWpDocument(db, WpDefaultDocumentKonzernGuid.AuswirkungenI, StringPool.ReadPackedString(129824), EmbeddedData.ReadInt32(37076),
                StringPool.ReadPackedString(129853), StringPool.ReadPackedString(129966),
                EmbeddedData.ReadInt32(37080) != 0, EmbeddedData.ReadInt32(37084) != 0, EmbeddedData.ReadInt32(37088) != 0, new Guid("8851B8FF-07FF-4CA6-BBF6-E01CDCF9794D"), EmbeddedData.ReadInt32(37092) != 0, EmbeddedData.ReadInt32(37096) != 0);
            AddWpDocument(db, WpDefaultDocumentKonzernGuid.AuswirkungenII, StringPool.ReadPackedString(130001), EmbeddedData.ReadInt32(37100),
                StringPool.ReadPackedString(129853), StringPool.ReadPackedString(130032),
                EmbeddedData.ReadInt32(37104) != 0, EmbeddedData.ReadInt32(37108) != 0, EmbeddedData.ReadInt32(37112) != 0, new Guid("8851B8FF-07FF-4CA6-BBF6-E01CDCF9794D"), EmbeddedData.ReadInt32(37116) != 0, EmbeddedData.ReadInt32(37120) != 0);
            AddWpDocument(db, WpDefaultDocumentKonzernGuid.AuswirkungenIII, StringPool.ReadPackedString(130069), EmbeddedData.ReadInt32(37124),
                StringPool.ReadPackedString(129853), StringPool.ReadPackedString(130102),
                EmbeddedData.ReadInt32(37128) != 0, EmbeddedData.ReadInt32(37132) != 0, EmbeddedData.ReadInt32(37136) != 0, new Guid("8851B8FF-07FF-4CA6-BBF6-E01CDCF9794D"), EmbeddedData.ReadInt32(37140) != 0, EmbeddedData.ReadInt32(37144) != 0);
            AddWpDocument(db, WpDefaultDocumentKonzernGuid.AuswirkungenVI, StringPool.ReadPackedString(130141), EmbeddedData.ReadInt32(37148),
                StringPool.ReadPackedString(129853), StringPool.ReadPackedString(130172),
                EmbeddedData.ReadInt32(37152) != 0, EmbeddedData.ReadInt32(37156) != 0, EmbeddedData.ReadInt32(37160) != 0, new Guid("8851B8FF-07FF-4CA6-BBF6-E01CDCF9794D"), EmbeddedData.ReadInt32(37164) != 0, EmbeddedData.ReadInt32(37168) != 0);
        }

        /// <summary>
        /// displayName fills the first three name parameters of GetSQLInsertDefaultDocument, and
        /// the two other text parameters are always empty. sequenceKonzernGuid is nullable, but
        /// every call here passes the same literal Guid.
        /// </summary>
        private void AddWpDocument(WpSoftDatabase db, Guid documentConstantName,
            string displayName, int iconId, string title, string defaultFileName,
            bool reportCollection, bool reportSummary, bool reportDetail, Guid? sequenceKonzernGuid,
            bool excludeFromCollection, bool attachmentCollectionIsRequired)
        {
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(documentConstantName, displayName, displayName, displayName, string.Empty, iconId, title, defaultFileName,
                reportCollection, reportSummary, reportDetail, sequenceKonzernGuid, excludeFromCollection, string.Empty, attachmentCollectionIsRequired, EmbeddedData.ReadInt32(37172)));

            // Guid.ToString gives the lowercase hyphenated form, so a Guid such as
            // 8851B8FF-07FF-4CA6-BBF6-E01CDCF9794D is passed as
            // 8851b8ff-07ff-4ca6-bbf6-e01cdcf9794d. This call must follow the default document
            // insert above, because it works from that row.
            db.Execute(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentConstantName.ToString()));
        }
    }
}
