/*
 * Adds two Konzern template pages, Organisationsstruktur and
 * AnalyseFinanzwirtschaftlicherInformationen, each as a default document plus a default folder
 * under the PruefungKonzernebene folder. Migrate runs every step as raw SQL through
 * Helpers2.SqlStatementRunner against the database it is given. It first runs a statement keyed to
 * the parent folder. Then, for each page, it adds the document before the folder whose dochtmlguid
 * points at it, and it ends with an update of the parent folder. SQL texts come from
 * Helpers2.StringPool and numbers and flags from Helpers2.EmbeddedData, so this code only decides
 * which GUIDs and which stored values go into each statement.
 */
using GarlaLio.Models.MigrationManagement;
using Helpers2 = Holders;
using GarlaLio.Interface;
using System;

namespace GarlaLio.Models.Migrations
{
    [Migration(20251120175000)]
    public class AddOrganisationsstrukturFinanzwirtschaftKonzern : Migration
    {
        public AddOrganisationsstrukturFinanzwirtschaftKonzern()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            // The first statement takes only the PruefungKonzernebene folder GUID. That is the
            // same GUID later passed as parent of both new folders and to the closing update.
            Helpers2.SqlStatementRunner.Execute(db, Holders.OneValueFormat.Format(
                Helpers2.StringPool.ReadPackedString(134213),
                global::GarlaLio.Interface.Constants.WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene));

            //Neue Seiten anlegen:
            //WpDefaultTemplateDocument.Organisationsstruktur
            Add_WpDefaultTemplateDocument(db, global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.Organisationsstruktur, Helpers2.StringPool.ReadPackedString(134393),
                Helpers2.EmbeddedData.ReadInt32(37468), Helpers2.StringPool.ReadPackedString(126945), Helpers2.StringPool.ReadPackedString(134476), global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.MenuIV);
            //WpDefaultTemplateFolder.Organisationsstruktur
            Create_WpDefaultTemplateFolder(db, global::GarlaLio.Interface.Constants.WpDefaultFolderKonzernGuid.Hauptakte.Organisationsstruktur, Helpers2.StringPool.ReadPackedString(134393),
                Helpers2.EmbeddedData.ReadInt32(37472),
                Helpers2.StringPool.ReadPackedString(134527),
                Helpers2.EmbeddedData.ReadInt32(37476) != 0,
                Helpers2.EmbeddedData.ReadInt32(37480) != 0,
                Helpers2.EmbeddedData.ReadInt32(37484) != 0,
                Helpers2.EmbeddedData.ReadInt32(37488) != 0,
                global::GarlaLio.Interface.Constants.WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene,
                global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.Organisationsstruktur,
                Holders.NoText.Value
            );
            //WpDefaultTemplateDocument.AnalyseFinanzwirtschaftlicherInformationen
            Add_WpDefaultTemplateDocument(db, global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.AnalyseFinanzwirtschaftlicherInformationen, Helpers2.StringPool.ReadPackedString(134538),
                Helpers2.EmbeddedData.ReadInt32(37492), Helpers2.StringPool.ReadPackedString(126945), Helpers2.StringPool.ReadPackedString(134627), global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.MenuIV);
            //WpDefaultTemplateFolder.AnalyseFinanzwirtschaftlicherInformationen
            Create_WpDefaultTemplateFolder(db, global::GarlaLio.Interface.Constants.WpDefaultFolderKonzernGuid.Hauptakte.AnalyseFinanzwirtschaftlicherInformationen, Helpers2.StringPool.ReadPackedString(134538),
                Helpers2.EmbeddedData.ReadInt32(37496),
                Helpers2.StringPool.ReadPackedString(134720),
                Helpers2.EmbeddedData.ReadInt32(37500) != 0,
                Helpers2.EmbeddedData.ReadInt32(37504) != 0,
                Helpers2.EmbeddedData.ReadInt32(37508) != 0,
                Helpers2.EmbeddedData.ReadInt32(37512) != 0,
                global::GarlaLio.Interface.Constants.WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene,
                global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.AnalyseFinanzwirtschaftlicherInformationen,
                Holders.NoText.Value
            );

            // Runs last, after both child folders have been inserted. The GUID is passed as a
            // string because Update_WpDefaultTemplateFolder splices it as text into the statement.
            Update_WpDefaultTemplateFolder(db, global::GarlaLio.Interface.Constants.WpDefaultFolderKonzernGuid.Hauptakte.PruefungKonzernebene.ToString());
        }

        /// <summary>
        /// Inserts one default folder row built by DefaultConfigHelpers.GetSQLInsertDefaultFolder.
        /// The four bool parameters are the caller's EmbeddedData integers read as
        /// nonzero-means-true. The extra trailing flag is read here, so it is identical for every
        /// folder this class creates. parentfolderguid and dochtmlguid are nullable, but Migrate
        /// supplies both in each call.
        /// </summary>
        private void Create_WpDefaultTemplateFolder(WpSoftDatabase db, Guid folderguid, string content, int insertWpItemTypeID, string hintcontent, bool prn_wpdoknr, bool prn_wpdoknr_second, bool hintfixed, bool headline_second, Guid? parentfolderguid, Guid? dochtmlguid, string label)
        {
            //Add new Folder
            Helpers2.SqlStatementRunner.Execute(db, DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                folderguid,
                content,
                insertWpItemTypeID,
                hintcontent,
                prn_wpdoknr,
                prn_wpdoknr_second,
                hintfixed,
                headline_second,
                parentfolderguid,
                dochtmlguid,
                label,
                Helpers2.EmbeddedData.ReadInt32(37540) != 0)
            );
        }

        /// <summary>
        /// Creates a page in two statements: a default-document row whose content fills three text
        /// slots, then a document generated from that default document. The flags and the final
        /// integer are read inside this method, so every document added here gets the same values
        /// and only guid, content, type, ext, documenttype and parent differ.
        /// </summary>
        private void Add_WpDefaultTemplateDocument(WpSoftDatabase db, Guid guid, string content, int insertWpItemTypeID,
            string ext, string documenttype, Guid parentfolderguid)
        {
            Helpers2.SqlStatementRunner.Execute(db, DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                guid,
                content,
                content,
                content,
                String.Empty,
                insertWpItemTypeID,
                ext,
                documenttype,
                Helpers2.EmbeddedData.ReadInt32(37516) != 0,
                Helpers2.EmbeddedData.ReadInt32(37520) != 0,
                Helpers2.EmbeddedData.ReadInt32(37524) != 0,
                parentfolderguid,
                Helpers2.EmbeddedData.ReadInt32(37528) != 0,
                String.Empty,
                Helpers2.EmbeddedData.ReadInt32(37532) != 0,
                Helpers2.EmbeddedData.ReadInt32(37536)));
            // Looks up the default document by the guid inserted just above, so it must follow
            // that insert. guid.ToString() gives the hyphenated 8-4-4-4-12 hex form.
            Helpers2.SqlStatementRunner.Execute(db, DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid.ToString()));
        }

        /// <summary>
        /// Builds the statement by concatenating a pooled prefix, the folder GUID text and a pooled
        /// suffix. The GUID text therefore appears verbatim inside the SQL rather than as a bound
        /// value.
        /// </summary>
        private void Update_WpDefaultTemplateFolder(WpSoftDatabase db, string folderguid)
        {
            Helpers2.SqlStatementRunner.Execute(db, Holders.ThreeValueConcat.Concat(
                Helpers2.StringPool.ReadPackedString(134731),
                folderguid,
                Helpers2.StringPool.ReadPackedString(19577)));
        }
    }
}
