/*
 * Adds two columns through DefaultConfigHelpers.AddColumn, runs one fixed statement, and then
 * inserts three pairs of default folders through WpSoftDatabase.Execute. In each pair, the first
 * folder gets a WpDefaultFolderKonzernGuid constant and PruefungJahresabschluesse. The second gets
 * a Guid parsed from the pool plus the first folder's constant, so each second insert names a
 * folder inserted just before it. Texts and numbers are read from StringPool and EmbeddedData by
 * offset, and the integer offsets advance in steps of 4.
 */
using System;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20250809083000)]
    public class AddContextId2Folder : Migration
    {
        public AddContextId2Folder()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            // Both columns are added before the fixed statement below runs, so they already exist
            // when it executes.
            db.Execute(DefaultConfigHelpers.AddColumn(StringPool.ReadPackedString(130416), StringPool.ReadPackedString(130449), StringPool.ReadPackedString(120327), StringPool.ReadPackedString(120334), StringPool.ReadPackedString(8140)));
            // Shares its last four arguments with the AddColumn call in
            // AddContextId2Jahresabschluss, and only the first differs. The last two are read from
            // one offset and so are equal.
            db.Execute(DefaultConfigHelpers.AddColumn(StringPool.ReadPackedString(130474), StringPool.ReadPackedString(129621), StringPool.ReadPackedString(129640), StringPool.ReadPackedString(129667), StringPool.ReadPackedString(129667)));

            // The statement is taken whole from the pool and executed as is, with nothing
            // formatted into it.
            string statement = StringPool.ReadPackedString(130493);
            db.Execute(statement);

            // Each flag is an EmbeddedData integer compared with zero, so 0 gives false and 1 or
            // -1 gives true. The first folder of each pair passes an empty string where its second
            // folder passes pooled text.
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.VomKonzernabschlussprueferGepruefteTeilbereiche, StringPool.ReadPackedString(126494), EmbeddedData.ReadInt32(37176), StringPool.ReadPackedString(130616),
                EmbeddedData.ReadInt32(37180) != 0, EmbeddedData.ReadInt32(37184) != 0, EmbeddedData.ReadInt32(37188) != 0, EmbeddedData.ReadInt32(37192) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche, string.Empty, EmbeddedData.ReadInt32(37196) != 0));
            // new Guid throws FormatException if the pooled text is not a GUID, and Migrate then
            // stops before the later inserts. All three second folders read their display name
            // from the same offset, 130696.
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid(StringPool.ReadPackedString(130623)), StringPool.ReadPackedString(130696), EmbeddedData.ReadInt32(37200), StringPool.ReadPackedString(130723),
                EmbeddedData.ReadInt32(37204) != 0, EmbeddedData.ReadInt32(37208) != 0, EmbeddedData.ReadInt32(37212) != 0, EmbeddedData.ReadInt32(37216) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.VomKonzernabschlussprueferGepruefteTeilbereiche, new Guid(StringPool.ReadPackedString(126601)), StringPool.ReadPackedString(130734), EmbeddedData.ReadInt32(37220) != 0));
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.VomTeilbereichsprueferGepruefteTeilbereiche, StringPool.ReadPackedString(130855), EmbeddedData.ReadInt32(37224), StringPool.ReadPackedString(130956),
                EmbeddedData.ReadInt32(37228) != 0, EmbeddedData.ReadInt32(37232) != 0, EmbeddedData.ReadInt32(37236) != 0, EmbeddedData.ReadInt32(37240) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereiche, string.Empty, EmbeddedData.ReadInt32(37244) != 0));
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid(StringPool.ReadPackedString(130963)), StringPool.ReadPackedString(130696), EmbeddedData.ReadInt32(37248), StringPool.ReadPackedString(131036),
                EmbeddedData.ReadInt32(37252) != 0, EmbeddedData.ReadInt32(37256) != 0, EmbeddedData.ReadInt32(37260) != 0, EmbeddedData.ReadInt32(37264) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.VomTeilbereichsprueferGepruefteTeilbereiche, new Guid(StringPool.ReadPackedString(127451)), StringPool.ReadPackedString(131047), EmbeddedData.ReadInt32(37268) != 0));
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderKonzernGuid.Arbeitspapiere.NichtGepruefteTeilbereiche, StringPool.ReadPackedString(128973), EmbeddedData.ReadInt32(37272), StringPool.ReadPackedString(131160),
                EmbeddedData.ReadInt32(37276) != 0, EmbeddedData.ReadInt32(37280) != 0, EmbeddedData.ReadInt32(37284) != 0, EmbeddedData.ReadInt32(37288) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesse, WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche, string.Empty, EmbeddedData.ReadInt32(37292) != 0));
            // Unlike the other two second folders, this one uses a literal Guid. It is the same
            // Guid that AddContextId2Jahresabschluss passes to every AddWpDocument call.
            db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid(StringPool.ReadPackedString(131167)), StringPool.ReadPackedString(130696), EmbeddedData.ReadInt32(37296), StringPool.ReadPackedString(131240),
                EmbeddedData.ReadInt32(37300) != 0, EmbeddedData.ReadInt32(37304) != 0, EmbeddedData.ReadInt32(37308) != 0, EmbeddedData.ReadInt32(37312) != 0,
                WpDefaultFolderKonzernGuid.Arbeitspapiere.NichtGepruefteTeilbereiche, new Guid("8851B8FF-07FF-4CA6-BBF6-E01CDCF9794D"), StringPool.ReadPackedString(131251), EmbeddedData.ReadInt32(37316) != 0));
        }
    }
}
