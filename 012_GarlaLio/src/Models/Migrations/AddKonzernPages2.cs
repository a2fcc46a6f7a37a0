/*
 * Inserts a tree of document rows into the database when the migration runs. Migrate calls
 * NewChapter and NewChildItem in a fixed order, and each call runs stored-procedure commands
 * through the WpSoftDatabase it is given. The menu rows hang off KonzernRoot, and each later block
 * of rows names the menu or sub-chapter created just above it as its documentId or parent, so
 * every parent row is inserted before the rows that point to it. NewChapter inserts a row and then
 * runs a second procedure keyed by the row's Guid as a string. NewChildItem inserts a child row
 * and then updates its maintitle. No state is kept between calls except what is written to the
 * database.
 */
using System;
using System.Data.SqlClient;
using LinqToDB;
using LinqToDB.Data;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210311151800)]
    public class AddKonzernPages2 : Migration
    {
        public AddKonzernPages2() { }

        /// <summary>
        /// Issues the commands in source order, one pair per call. Titles, maintext and document
        /// are passed as numeric strings and forwarded unchanged. The menu rows MenuV to MenuX are
        /// parented to KonzernRoot, and the rows after each menu point back to it or to a
        /// sub-chapter created earlier in the same block.
        /// </summary>
        public override void Migrate(WpSoftDatabase db)
        {
            // MenuV passes no maintext or document, so both reach the procedure as null
            // parameters. The other menu rows, VerstaendnisTeilbereichsprueferUndTeilbereiche and
            // UeberpruefungTeilbereichspruefer are called the same way.
            NewChapter(db, WpDefaultDocumentKonzernGuid.MenuV, "129404", documentId: WpDefaultDocumentKonzernGuid.KonzernRoot);

            NewChapter(db, WpDefaultDocumentKonzernGuid.PruefungJahresabschluesseKonzernU, "129475", maintext: "124909", document: "129584", documentId: WpDefaultDocumentKonzernGuid.MenuV);

            NewChapter(db, WpDefaultDocumentKonzernGuid.VerstaendnisTeilbereichsprueferUndTeilbereiche, "129659", documentId: WpDefaultDocumentKonzernGuid.MenuV);

            // Nested one level below the menu rows, because its documentId is the sub-heading row
            // created by the previous call rather than MenuV.
            NewChapter(db, WpDefaultDocumentKonzernGuid.GrundlegendesUmfangTeilbereichsprueferObsolete, "129793", maintext: "124909", document: "129929", documentId: WpDefaultDocumentKonzernGuid.VerstaendnisTeilbereichsprueferUndTeilbereiche);

            NewChapter(db, WpDefaultDocumentKonzernGuid.Teilbereichspruefer, "130022", maintext: "124909", document: "130065", documentId: WpDefaultDocumentKonzernGuid.VerstaendnisTeilbereichsprueferUndTeilbereiche);

            NewChapter(db, WpDefaultDocumentKonzernGuid.TeilbereichsWesentlichkeiten, "130112", maintext: "114362", document: "127452", documentId: WpDefaultDocumentKonzernGuid.VerstaendnisTeilbereichsprueferUndTeilbereiche);

            NewChapter(db, WpDefaultDocumentKonzernGuid.UeberpruefungTeilbereichspruefer, "130175", documentId: WpDefaultDocumentKonzernGuid.MenuV);

            NewChapter(db, WpDefaultDocumentKonzernGuid.PruefungshandlungenBedeutsameTeileinheiten, "130250", maintext: "124909", document: "130424", documentId: WpDefaultDocumentKonzernGuid.UeberpruefungTeilbereichspruefer);

            NewChapter(db, WpDefaultDocumentKonzernGuid.PruefungshandlungenNichtBedeutsameTeileinheiten, "130517", maintext: "124909", document: "130703", documentId: WpDefaultDocumentKonzernGuid.UeberpruefungTeilbereichspruefer);

            NewChapter(db, WpDefaultDocumentKonzernGuid.MenuVI, "130806", documentId: WpDefaultDocumentKonzernGuid.KonzernRoot);



            // NewChildItem takes its maintitle as an int, not a string. The value 130883 given
            // here is the same one the next NewChapter call passes as its title string.
            NewChildItem(db, WpDefaultDocumentKonzernGuid.KonzernabschlussStichtag, 130883, WpDefaultDocumentKonzernGuid.MenuVI);

            NewChapter(db, WpDefaultDocumentKonzernGuid.EinheitlichkeitBilanzierungBewertung, "130883", maintext: "124909", document: "130976", documentId: WpDefaultDocumentKonzernGuid.MenuVI);

            NewChapter(db, WpDefaultDocumentKonzernGuid.Fremdwaehrungsumrechnung, "131057", maintext: "124909", document: "131104", documentId: WpDefaultDocumentKonzernGuid.MenuVI);



            NewChapter(db, WpDefaultDocumentKonzernGuid.MenuVII, "131161", documentId: WpDefaultDocumentKonzernGuid.KonzernRoot);

            NewChapter(db, WpDefaultDocumentKonzernGuid.KapitalKonsolidierung, "131218", maintext: "124909", document: "131261", documentId: WpDefaultDocumentKonzernGuid.MenuVII);

            // Like KonzernabschlussStichtag, this row goes through p_InsertDocumentChildRow with
            // the fixed chapter value and gets no maintext or document, unlike its NewChapter
            // siblings under MenuVII.
            NewChildItem(db, WpDefaultDocumentKonzernGuid.Schuldenkonsolidierung, 131292, WpDefaultDocumentKonzernGuid.MenuVII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.AufwandsErtragsKonsolidierung, "131312", maintext: "124909", document: "131383", documentId: WpDefaultDocumentKonzernGuid.MenuVII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.ZwischenergebnisEliminierung, "131450", maintext: "124909", document: "131507", documentId: WpDefaultDocumentKonzernGuid.MenuVII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.KonsolidierungNachEquityMethode, "131572", maintext: "124909", document: "131641", documentId: WpDefaultDocumentKonzernGuid.MenuVII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.LatenteSteuern, "131712", maintext: "124909", document: "131743", documentId: WpDefaultDocumentKonzernGuid.MenuVII);




            NewChapter(db, WpDefaultDocumentKonzernGuid.MenuVIII, "131780", documentId: WpDefaultDocumentKonzernGuid.KonzernRoot);

            NewChapter(db, WpDefaultDocumentKonzernGuid.KonzernEigenkapitalspiegel, "131827", maintext: "124909", document: "131880", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.KonzernAnlagespiegel, "131941", maintext: "124909", document: "131982", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.KonzernAnhang, "132031", maintext: "114362", document: "132058", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.KonzernKapitalflussrechnung, "132095", maintext: "124909", document: "132150", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.SegmentberichtErstattung, "132213", maintext: "124909", document: "132262", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            // One of two rows whose maintext is neither 124909 nor 114362; the other is
            // Berichtskritik under MenuIX.
            NewChapter(db, WpDefaultDocumentKonzernGuid.PruefungLagebericht, "132319", maintext: "132356", document: "132413", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.NachtraeglicheEreignisse, "132452", maintext: "124909", document: "132501", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);

            NewChapter(db, WpDefaultDocumentKonzernGuid.TeilnahmeAufsichtsratssitzung, "132558", maintext: "114362", document: "132613", documentId: WpDefaultDocumentKonzernGuid.MenuVIII);




            NewChapter(db, WpDefaultDocumentKonzernGuid.MenuIX, "132680", documentId: WpDefaultDocumentKonzernGuid.KonzernRoot);

            NewChapter(db, WpDefaultDocumentKonzernGuid.Berichtskritik, "132727", maintext: "132756", document: "132819", documentId: WpDefaultDocumentKonzernGuid.MenuIX);

            NewChapter(db, WpDefaultDocumentKonzernGuid.AuftragsbegleitendeQualitaetssicherung, "132864", maintext: "114362", document: "132909", documentId: WpDefaultDocumentKonzernGuid.MenuIX);

            NewChapter(db, WpDefaultDocumentKonzernGuid.AbschlussMemo, "132960", maintext: "114362", document: "133001", documentId: WpDefaultDocumentKonzernGuid.MenuIX);

            NewChapter(db, WpDefaultDocumentKonzernGuid.MitunterzeichnerPruefungsbericht, "133036", maintext: "114362", document: "133115", documentId: WpDefaultDocumentKonzernGuid.MenuIX);

            NewChapter(db, WpDefaultDocumentKonzernGuid.AbschliessendesPruefungsurteil, "133188", maintext: "114362", document: "133247", documentId: WpDefaultDocumentKonzernGuid.MenuIX);




            NewChapter(db, WpDefaultDocumentKonzernGuid.MenuX, "133316", documentId: WpDefaultDocumentKonzernGuid.KonzernRoot);

            NewChapter(db, WpDefaultDocumentKonzernGuid.InterneNachschau, "133357", maintext: "114362", document: "133394", documentId: WpDefaultDocumentKonzernGuid.MenuX);
        }

        /// <summary>
        /// The same title string feeds the chapter, ch and title procedure parameters, while the
        /// bool named ch goes to isChapter. Every call in Migrate leaves maintitle at its default
        /// of 0 and leaves active, show, includes, ch and h true. usertitle and remark are always
        /// empty strings, and IdArt is the literal 1 inside the command text.
        /// </summary>
        private void NewChapter(WpSoftDatabase db, Guid guid, string title, int maintitle = 0, string maintext = null, string document = null, bool active = true, bool show = true, bool includes = true, Guid? documentId = null, bool ch = true, bool h = true)
        {
            // All values are bound by name as linq2db DataParameter objects, so the optional
            // maintext, document and documentId are sent as parameters rather than spliced into
            // the SQL text.
            db.Execute("EXEC p_InsertDocumentRow @URN_Id = @URN_Id, @chapter = @chapter, @ch = @ch, @title = @title, @usertitle = @usertitle, @maintitle = @maintitle, @maintext = @maintext, @document = @document, @active = @active, @show = @show, @includes = @includes, @DocumentId = @DocumentId, @isChapter = @isChapter, @remark = @remark, @h = @h, @IdArt = 1",
                new DataParameter("URN_Id", guid),
                new DataParameter("chapter", title),
                new DataParameter("ch", title),
                new DataParameter("title", title),
                new DataParameter("usertitle", string.Empty),
                new DataParameter("maintitle", maintitle),
                new DataParameter("maintext", maintext),
                new DataParameter("document", document),
                new DataParameter("active", active),
                new DataParameter("show", show),
                new DataParameter("includes", includes),
                new DataParameter("DocumentId", documentId),
                new DataParameter("isChapter", ch),
                new DataParameter("remark", string.Empty),
                new DataParameter("h", h));
            // Runs after the insert above and is keyed by the same Guid, but in its string form,
            // whereas the insert bound the Guid value itself.
            db.Execute("EXEC p_provideDocumentUrn_e @ParentURN_Id = @ParentURN_Id", new DataParameter("ParentURN_Id", guid.ToString()));
        }

        /// <summary>
        /// Inserts a row under parentGuid with chapter fixed to 124909 and h given as the literal
        /// '1'. It then writes maintitle a second time through a separate update procedure with
        /// IdArt 1. Unlike NewChapter, it sends no title, maintext or document.
        /// </summary>
        private void NewChildItem(WpSoftDatabase db, Guid guid, int maintitle, Guid? parentGuid)
        {
            // Here chapter is bound as the int 124909, while NewChapter binds its chapter
            // parameter as a string.
            db.Execute("EXEC p_InsertDocumentChildRow @ParentURN_Id = @ParentURN_Id, @URN_Id = @URN_Id, @chapter = @chapter, @h = '1', @maintitle = @maintitle",
                new DataParameter("ParentURN_Id", parentGuid),
                new DataParameter("URN_Id", guid),
                new DataParameter("chapter", 124909),
                new DataParameter("maintitle", maintitle));
            // Repeats the maintitle value already given to the insert, keyed by the new row's
            // Guid. The two commands are separate Execute calls, and nothing in this method wraps
            // them in one transaction.
            db.Execute("EXEC p_UpdateDocumentMaintitle @IdArt = 1, @maintitle = @maintitle, @URN_Id = @URN_Id",
                new DataParameter("maintitle", maintitle),
                new DataParameter("URN_Id", guid));
        }
    }
}
