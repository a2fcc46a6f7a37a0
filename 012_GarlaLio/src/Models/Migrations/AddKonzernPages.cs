/*
 * Registers a fixed tree of Konzern document pages in the database when the migration runs.
 * Migrate walks the tree from the top down, passing the same db to every call. Most nodes go
 * through InsertDokuKonzern, which writes two rows per node: a WpPage built by
 * Model.WpPage.CreateForKonzern, then a SettingsBlattname keyed by the node's GUID string. Three
 * nodes go through InsertDokuKonzernTable instead, which runs two statements through db.Execute.
 * Each child names its parent through object_parent, and every parent GUID is inserted earlier in
 * Migrate than any child that refers to it.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20210309100300)]
    public class AddKonzernPages : Migration
    {
        /// <summary>
        /// Builds four branches under KonzernRoot, each headed by a menu node from MenuI to MenuIV,
        /// and MenuIII also holds the nested Verstaendnis group. Menu and group nodes pass null for
        /// both the formula prefix and the table name, while leaf pages pass a prefix string and a
        /// table constant. Only the root passes true for has_memo, has_conclusion and has_procedure
        /// and null as parent. Every call passes false for link_created and link_name_constant.
        /// </summary>
        public override void Migrate(WpSoftDatabase db)
        {
            //1.0
            //Stammdokument:
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.KonzernRoot,
                Constants.WpDefaultDocumentKonzernName.KonzernRoot, 1, null, null,
                true, true, true, null, false, false);
            //1.1
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.MenuI,
                Constants.WpDefaultDocumentKonzernName.Art267aListe, 2, null, null,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.KonzernRoot, false, false);
            // Each leaf under MenuI passes the literal "Menü I" as page_name_formula_prefix,
            // together with a table constant and MenuI as object_parent.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.PruefungsTeam,
                Constants.WpDefaultDocumentKonzernName.PruefungsTeam, 3, "Menü I", Constants.WpDefaultDocumentKonzernTable.PruefungsTeam,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuI, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.Firma,
                Constants.WpDefaultDocumentKonzernName.Firma, 4, "Menü I", Constants.WpDefaultDocumentKonzernTable.Firma,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuI, false, false);
            // The name constant AnsprechPartner is paired with the
            // EinzelpruefungsbereicheAnsprechpartner table constant, so name and table constants
            // are not always matched by identifier.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.AnsprechPartner,
                Constants.WpDefaultDocumentKonzernName.AnsprechPartner, 5, "Menü I", Constants.WpDefaultDocumentKonzernTable.EinzelpruefungsbereicheAnsprechpartner,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuI, false, false);
            // Konzernrechnungslegungspflicht goes through InsertDokuKonzernTable, which takes only
            // the GUID, page number 6 and parent MenuI; no name, prefix, table or flags are passed
            // for this node.
            InsertDokuKonzernTable(db, Constants.WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht,
                6, Constants.WpDefaultDocumentKonzernGuid.MenuI);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.Groessenklassen,
                Constants.WpDefaultDocumentKonzernName.Groessenklassen, 7, "Menü I", Constants.WpDefaultDocumentKonzernTable.Groessenklasse,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuI, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.GrundlegendeFestlegungen,
                Constants.WpDefaultDocumentKonzernName.GrundlegendeFestlegungen, 8, "Menü I", Constants.WpDefaultDocumentKonzernTable.GrundlegendeFestlegung,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuI, false, false);
            //1.2
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.MenuII,
                Constants.WpDefaultDocumentKonzernName.Art207cListe, 9, null, null,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.KonzernRoot, false, false);
            // Leaves under MenuII pass "Menü II" as the prefix and MenuII as the parent.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.UnabhaengigkeitsPruefung,
                Constants.WpDefaultDocumentKonzernName.UnabhaengigkeitsPruefung, 10, "Menü II", Constants.WpDefaultDocumentKonzernTable.Unabhängigkeitprüfung,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuII, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.ErsteRisikoEinschaetzung,
                Constants.WpDefaultDocumentKonzernName.ErsteRisikoEinsch, 11, "Menü II", Constants.WpDefaultDocumentKonzernTable.ErsteRisikoeinschaetzung,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuII, false, false);
            //1.3
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.MenuIII,
                Constants.WpDefaultDocumentKonzernName.AufPruefungsplanungListe, 12, null, null,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.KonzernRoot, false, false);
            // Leaves directly under MenuIII pass "Menü III" as the prefix.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.Auftragsplanung,
                Constants.WpDefaultDocumentKonzernName.Auftragsplanung, 13, "Menü III", Constants.WpDefaultDocumentKonzernTable.Auftragsplanung,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIII, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.AuswirkungenCorona,
                Constants.WpDefaultDocumentKonzernName.AuswirkungenPandemie, 13, "Menü III", Constants.WpDefaultDocumentKonzernTable.AuswirkungenPandemie,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIII, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.AnleitungPruefungsteam,
                Constants.WpDefaultDocumentKonzernName.AnleitungPruefungsteam, 13, "Menü III", Constants.WpDefaultDocumentKonzernTable.Anleitung,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIII, false, false);
            // Verstaendnis is a group node inside MenuIII, with a null prefix and table like the
            // menu nodes. The next nine calls name it as parent, and the seven of them that use
            // InsertDokuKonzern pass "Verständnis" as prefix.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis,
                Constants.WpDefaultDocumentKonzernName.Verstaendnis, 9, null, null,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIII, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.GrundlegendeFragen,
                Constants.WpDefaultDocumentKonzernName.GrundlegendeFragen, 9, "Verständnis", Constants.WpDefaultDocumentKonzernTable.GrundlegendeFragen,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.VorabeinschätzungIks,
                Constants.WpDefaultDocumentKonzernName.VorabeinschätzungIks, 10, "Verständnis", Constants.WpDefaultDocumentKonzernTable.VorabeinschätzungIks,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            // Konzernrichtlinie and Konsolidierungskreis take the InsertDokuKonzernTable path with
            // page numbers 11 and 12 under Verstaendnis.
            InsertDokuKonzernTable(db, Constants.WpDefaultDocumentKonzernGuid.Konzernrichtlinie,
                11, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis);
            InsertDokuKonzernTable(db, Constants.WpDefaultDocumentKonzernGuid.Konsolidierungskreis,
                12, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.Wesentlichkeit,
                Constants.WpDefaultDocumentKonzernName.Wesentlichkeit, 13, "Verständnis", Constants.WpDefaultDocumentKonzernTable.Wesentlichkeit,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.BeziehungenNahestendePersonen,
                Constants.WpDefaultDocumentKonzernName.BeziehungenNahestendePersonen, 14, "Verständnis", Constants.WpDefaultDocumentKonzernTable.BeziehungenNahestendePersonen,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            // Unregelmaessigkeiten is stored with the Betrug table constant.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.Unregelmaessigkeiten,
                Constants.WpDefaultDocumentKonzernName.Unregelmaessigkeiten, 15, "Verständnis", Constants.WpDefaultDocumentKonzernTable.Betrug,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.GoingConcern,
                Constants.WpDefaultDocumentKonzernName.GoingConcern, 16, "Verständnis", Constants.WpDefaultDocumentKonzernTable.Goingconcern,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.BesonderheitenErstpruefung,
                Constants.WpDefaultDocumentKonzernName.BesonderheitenErstpruefung, 17, "Verständnis", Constants.WpDefaultDocumentKonzernTable.BesonderheitenErstpruefung,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.Verstaendnis, false, false);
            // After the Verstaendnis group, KommunikationAufsichtsorgan names MenuIII again as its
            // parent, with prefix "Menü III".
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.KommunikationAufsichtsorgan,
                Constants.WpDefaultDocumentKonzernName.KommunikationAufsichtsorgan, 9, "Menü III", Constants.WpDefaultDocumentKonzernTable.KommunikationAufsichtsorgan,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIII, false, false);
            //1.4
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.MenuIV,
                Constants.WpDefaultDocumentKonzernName.RISIKOBEURTEILUNGListe, 17, null, null,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.KonzernRoot, false, false);
            // Leaves under MenuIV pass "Menü IV" as the prefix and MenuIV as the parent.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.InhRisikoRechnungslegungspolitik,
                Constants.WpDefaultDocumentKonzernName.InhRisikoRechnungslegungspolitik, 18, "Menü IV", Constants.WpDefaultDocumentKonzernTable.InhRisikoRechnungslegungspolitik,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIV, false, false);
            // The name constant here is KontrollumfeldImRechnungswesen, while the GUID and table
            // constants use KontrollRisikoKontrollumfeld.
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.KontrollRisikoKontrollumfeld,
                Constants.WpDefaultDocumentKonzernName.KontrollumfeldImRechnungswesen, 18, "Menü IV", Constants.WpDefaultDocumentKonzernTable.KontrollRisikoKontrollumfeld,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIV, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.KontrollRisikoKontrollenImRechnungswesen,
                Constants.WpDefaultDocumentKonzernName.KontrollenImRechnungswesen, 19, "Menü IV", Constants.WpDefaultDocumentKonzernTable.KontrollRisikoKontrollenImRechnungswesen,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIV, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.KontrollenImITBereich,
                Constants.WpDefaultDocumentKonzernName.KontrollenImITBereich, 20, "Menü IV", Constants.WpDefaultDocumentKonzernTable.KontrollenImITBereich,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIV, false, false);
            InsertDokuKonzern(db, Constants.WpDefaultDocumentKonzernGuid.KontrollenImKonsolidierungsprozess,
                Constants.WpDefaultDocumentKonzernName.KontrollenImKonsolidierungsprozess, 21, "Menü IV", Constants.WpDefaultDocumentKonzernTable.KontrollenImKonsolidierungsprozess,
                false, false, false, Constants.WpDefaultDocumentKonzernGuid.MenuIV, false, false);
        }

        /// <summary>
        /// Receives every page setting as a separate argument and stores the node with two inserts
        /// on db: the WpPage first, then a SettingsBlattname for the same GUID. No check is made
        /// beforehand, so a doc_guid that already exists is handed to db.Insert as given.
        /// </summary>
        private void InsertDokuKonzern(WpSoftDatabase db, Guid doc_guid,
            string document_name, int page_name_static, string page_name_formula_prefix, string Tablename,
            bool has_memo, bool has_conclusion, bool has_procedure, Guid? object_parent, bool link_created, bool link_name_constant)
        {
            // document_name fills three argument slots of CreateForKonzern, so those three values
            // are always equal for pages created here. Two other string slots get string.Empty and
            // the last argument is 0, and none of these can be set by the caller.
            db.Insert(Model.WpPage.CreateForKonzern(doc_guid,
                document_name, document_name, document_name, string.Empty, page_name_static, page_name_formula_prefix, Tablename, has_memo,
                has_conclusion, has_procedure, object_parent, link_created, string.Empty, link_name_constant, 0));
            //Stammblattname setzen:
            db.Insert(Model.SettingsBlattname.Create(doc_guid.ToString()));
        }

        /// <summary>
        /// Sets up a node from only its GUID, page number and parent by running two statements
        /// through db.Execute, instead of building model objects. No page name, table or memo,
        /// conclusion or procedure flags are passed.
        /// </summary>
        private void InsertDokuKonzernTable(WpSoftDatabase db, Guid doc_guid,
            int page_name_static, Guid? object_parent)
        {
            // The first statement's format arguments are, in this order, page_name_static,
            // object_parent, the constant 0 and doc_guid.
            string sql = string.Format("", page_name_static, object_parent, 0, doc_guid);
            // The value returned by Execute is not read.
            db.Execute(sql);
            // The second statement's format arguments come in a different order: 0, then
            // page_name_static, then doc_guid. No parent is passed.
            string sqlBlattname = string.Format("", 0, page_name_static, doc_guid);
            // Neither Execute call is wrapped in error handling, so an exception from either one
            // leaves Migrate at this node, and the calls after it do not run.
            db.Execute(sqlBlattname);
        }
    }
}
