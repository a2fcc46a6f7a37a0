/*
 * Adds a set of Konzern document entries to the database as a migration step. Migrate makes
 * seventeen calls to one private helper, and each call describes one entry by GUID, title, display
 * order, two optional prueffeld lists, several flags and a parent GUID. The helper turns each
 * description into an insert statement from DefaultConfigHelpers, runs it, and then runs a second
 * statement built from the same GUID. The entries form a tree: three hang directly under
 * WpDefaultDocumentKonzernGuid.MenuV, and every other entry hangs from an entry inserted earlier
 * in the same method. Because of this, the call order always places a parent before the entries
 * that name it.
 */
using System;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20250314180000)]
    public class AddNewKonzernPages : Migration
    {
        public AddNewKonzernPages() : base()
        {
        }

        /// <summary>
        /// Each call reads its display order and its five flags from EmbeddedData, and any nonzero
        /// value becomes true through the != 0 test. Entries with no prueffeld lists pass null for
        /// both lists. Entries that have lists all pass the same Konzern list string (pool index
        /// 126945) and differ only in the Mandanten list. GUIDs that are not constants are parsed
        /// from pool strings, so a parent link only holds while the parent and the child read the
        /// same pool index.
        /// </summary>
        public override void Migrate(WpSoftDatabase db)
        {
            // This is the first entry under MenuV. Three later calls use its GUID constant as
            // their parent.
            AddNewKonzernPagesToWpDokumente(db, WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche, StringPool.GetString2(126494), EmbeddedData.GetInt(36664),
                null, null, EmbeddedData.GetInt(36668) != 0, EmbeddedData.GetInt(36672) != 0, EmbeddedData.GetInt(36676) != 0,
                WpDefaultDocumentKonzernGuid.MenuV, EmbeddedData.GetInt(36680) != 0, EmbeddedData.GetInt(36684) != 0);
            // The GUID parsed here from index 126601 is parsed again from the same index in the
            // next two calls. Parsing the same string gives an equal Guid, which makes this entry
            // their parent.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(126601)), StringPool.GetString2(126674), EmbeddedData.GetInt(36688),
                null, null, EmbeddedData.GetInt(36692) != 0, EmbeddedData.GetInt(36696) != 0, EmbeddedData.GetInt(36700) != 0,
                WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche, EmbeddedData.GetInt(36704) != 0, EmbeddedData.GetInt(36708) != 0);
            // The title index 126844 also appears in two other calls. Titles are not unique in
            // this method, and the entries differ in GUID and parent.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(126771)), StringPool.GetString2(126844), EmbeddedData.GetInt(36712),
                StringPool.GetString2(126945), StringPool.GetString2(126994), EmbeddedData.GetInt(36716) != 0, EmbeddedData.GetInt(36720) != 0, EmbeddedData.GetInt(36724) != 0,
                new Guid(StringPool.GetString2(126601)), EmbeddedData.GetInt(36728) != 0, EmbeddedData.GetInt(36732) != 0);
            // This child of the 126601 entry shares its title index 127146 with a later child of
            // the 127451 entry.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(127073)), StringPool.GetString2(127146), EmbeddedData.GetInt(36736),
                StringPool.GetString2(126945), StringPool.GetString2(127247), EmbeddedData.GetInt(36740) != 0, EmbeddedData.GetInt(36744) != 0, EmbeddedData.GetInt(36748) != 0,
                new Guid(StringPool.GetString2(126601)), EmbeddedData.GetInt(36752) != 0, EmbeddedData.GetInt(36756) != 0);
            // This is the second MenuV entry. No call in this method uses its GUID as a parent.
            AddNewKonzernPagesToWpDokumente(db, WpDefaultDocumentKonzernGuid.VomTeilbereichsprueferGepruefteTeilbereiche, StringPool.GetString2(127352), EmbeddedData.GetInt(36760),
                null, null, EmbeddedData.GetInt(36764) != 0, EmbeddedData.GetInt(36768) != 0, EmbeddedData.GetInt(36772) != 0,
                WpDefaultDocumentKonzernGuid.MenuV, EmbeddedData.GetInt(36776) != 0, EmbeddedData.GetInt(36780) != 0);
            // The GUID from index 127451 becomes the parent of the seven calls that follow. It
            // must be inserted first because they name it as default_ParentGuid.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(127451)), StringPool.GetString2(127524), EmbeddedData.GetInt(36784),
                null, null, EmbeddedData.GetInt(36788) != 0, EmbeddedData.GetInt(36792) != 0, EmbeddedData.GetInt(36796) != 0,
                WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche, EmbeddedData.GetInt(36800) != 0, EmbeddedData.GetInt(36804) != 0);
            // This entry has the same title and list indexes as the first child of the 126601
            // entry. Only its GUID and its parent differ.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(127611)), StringPool.GetString2(126844), EmbeddedData.GetInt(36808),
                StringPool.GetString2(126945), StringPool.GetString2(126994), EmbeddedData.GetInt(36812) != 0, EmbeddedData.GetInt(36816) != 0, EmbeddedData.GetInt(36820) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36824) != 0, EmbeddedData.GetInt(36828) != 0);
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(127684)), StringPool.GetString2(127757), EmbeddedData.GetInt(36832),
                StringPool.GetString2(126945), StringPool.GetString2(127834), EmbeddedData.GetInt(36836) != 0, EmbeddedData.GetInt(36840) != 0, EmbeddedData.GetInt(36844) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36848) != 0, EmbeddedData.GetInt(36852) != 0);
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(127921)), StringPool.GetString2(127994), EmbeddedData.GetInt(36856),
                StringPool.GetString2(126945), StringPool.GetString2(128069), EmbeddedData.GetInt(36860) != 0, EmbeddedData.GetInt(36864) != 0, EmbeddedData.GetInt(36868) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36872) != 0, EmbeddedData.GetInt(36876) != 0);
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(128150)), StringPool.GetString2(128223), EmbeddedData.GetInt(36880),
                StringPool.GetString2(126945), StringPool.GetString2(128288), EmbeddedData.GetInt(36884) != 0, EmbeddedData.GetInt(36888) != 0, EmbeddedData.GetInt(36892) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36896) != 0, EmbeddedData.GetInt(36900) != 0);
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(128353)), StringPool.GetString2(128426), EmbeddedData.GetInt(36904),
                StringPool.GetString2(126945), StringPool.GetString2(128483), EmbeddedData.GetInt(36908) != 0, EmbeddedData.GetInt(36912) != 0, EmbeddedData.GetInt(36916) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36920) != 0, EmbeddedData.GetInt(36924) != 0);
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(128556)), StringPool.GetString2(128629), EmbeddedData.GetInt(36928),
                StringPool.GetString2(126945), StringPool.GetString2(128720), EmbeddedData.GetInt(36932) != 0, EmbeddedData.GetInt(36936) != 0, EmbeddedData.GetInt(36940) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36944) != 0, EmbeddedData.GetInt(36948) != 0);
            // This is the last child of the 127451 entry. Its title index 127146 matches an
            // earlier entry under a different parent.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(128801)), StringPool.GetString2(127146), EmbeddedData.GetInt(36952),
                StringPool.GetString2(126945), StringPool.GetString2(128874), EmbeddedData.GetInt(36956) != 0, EmbeddedData.GetInt(36960) != 0, EmbeddedData.GetInt(36964) != 0,
                new Guid(StringPool.GetString2(127451)), EmbeddedData.GetInt(36968) != 0, EmbeddedData.GetInt(36972) != 0);
            // This is the third MenuV entry. Like the second one, it has no children added here.
            AddNewKonzernPagesToWpDokumente(db, WpDefaultDocumentKonzernGuid.NichtGepruefteTeilbereiche, StringPool.GetString2(128973), EmbeddedData.GetInt(36976),
                null, null, EmbeddedData.GetInt(36980) != 0, EmbeddedData.GetInt(36984) != 0, EmbeddedData.GetInt(36988) != 0,
                WpDefaultDocumentKonzernGuid.MenuV, EmbeddedData.GetInt(36992) != 0, EmbeddedData.GetInt(36996) != 0);
            // The GUID from index 129028 becomes the parent of the last two calls.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(129028)), StringPool.GetString2(129101), EmbeddedData.GetInt(37000),
                null, null, EmbeddedData.GetInt(37004) != 0, EmbeddedData.GetInt(37008) != 0, EmbeddedData.GetInt(37012) != 0,
                WpDefaultDocumentKonzernGuid.VomKonzernabschlussprueferGepruefteTeilbereiche, EmbeddedData.GetInt(37016) != 0, EmbeddedData.GetInt(37020) != 0);
            // The first of the two children of the 129028 entry reuses title index 126844 again.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(129178)), StringPool.GetString2(126844), EmbeddedData.GetInt(37024),
                StringPool.GetString2(126945), StringPool.GetString2(129251), EmbeddedData.GetInt(37028) != 0, EmbeddedData.GetInt(37032) != 0, EmbeddedData.GetInt(37036) != 0,
                new Guid(StringPool.GetString2(129028)), EmbeddedData.GetInt(37040) != 0, EmbeddedData.GetInt(37044) != 0);
            // This is the final entry. Its parent GUID is parsed from index 129028, which was
            // inserted two calls earlier.
            AddNewKonzernPagesToWpDokumente(db, new Guid(StringPool.GetString2(129364)), StringPool.GetString2(129437), EmbeddedData.GetInt(37048),
                StringPool.GetString2(126945), StringPool.GetString2(129532), EmbeddedData.GetInt(37052) != 0, EmbeddedData.GetInt(37056) != 0, EmbeddedData.GetInt(37060) != 0,
                new Guid(StringPool.GetString2(129028)), EmbeddedData.GetInt(37064) != 0, EmbeddedData.GetInt(37068) != 0);
        }

        /// <summary>
        /// The helper inserts one entry in two SQL steps against db. All of its parameters are
        /// passed through to the insert builder unchanged, and it applies no validation or defaults
        /// of its own.
        /// </summary>
        private void AddNewKonzernPagesToWpDokumente(WpSoftDatabase db, Guid guid, string bezeichnung, 
            int anzeigereihenfolge, string prueffeldGuidListKonzern,
            string prueffeldGuidListMandanten, bool splitPrueffeldNach, bool colorizeAsInactive, 
            bool keinNachsteKlassifikationErforderlich,
            Guid? default_ParentGuid, bool ergebnis_ist_SchwebenderSaldoKarteiMandant,
            bool ergebnis_ist_SchwebenderSaldoKarteiKonzern)
        {
            // The title is passed as three separate text arguments, and two other text arguments
            // receive string.Empty. The last argument is read from EmbeddedData at a fixed index,
            // so every entry in this migration gets the same value there.
            var sqlCmd = DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                guid,
                bezeichnung,
                bezeichnung,
                bezeichnung,
                string.Empty,
                anzeigereihenfolge,
                prueffeldGuidListKonzern,
                prueffeldGuidListMandanten,
                splitPrueffeldNach,
                colorizeAsInactive,
                keinNachsteKlassifikationErforderlich,
                default_ParentGuid,
                ergebnis_ist_SchwebenderSaldoKarteiMandant,
                string.Empty,
                ergebnis_ist_SchwebenderSaldoKarteiKonzern,
                EmbeddedData.GetInt(37072));

            // The default-document statement runs first, and the second statement only starts
            // after this call returns.
            var val1 = SqlStatementRunner.Execute(db, sqlCmd);
            // The second statement is built from nothing but guid.ToString(). It therefore refers
            // to the entry written in the previous step through that GUID alone.
            var val2 = SqlStatementRunner.Execute(db, DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid.ToString()));
        }

    }
}
