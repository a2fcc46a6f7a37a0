/*
 * Adds the AbschlussMemo Konzern page, then runs one per-document statement for four
 * NutzungTaetigkeit documents. The add helper follows the two-statement pattern of
 * UpdateKonzernPages with the same pooled SQL. The update helper uses the statement
 * UpdateKonzernPages ran for GrundsaetzeOrdnungsmaessigerAbschlusspruefung. As a result,
 * NutzungTaetigkeitInterneRevision, which that migration created, is now processed by it as well.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;
using Helpers2 = Holders;

namespace GarlaLio.Models.Migrations
{
    [Migration(20251125174400)]
    public class UpdateKonzernPages2 : Migration
    {
        public UpdateKonzernPages2()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            Add_WpDefaultTemplateDocument(
                db,
                global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.AbschlussMemo,
                Helpers2.StringPool.ReadPackedString(135404));
            //Anpassungen / Hinzufügen von Wp Documents
            Update_WpDefaultTemplateDocument(db, global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.NutzungTaetigkeitDienstleister);
            // Targets the page that UpdateKonzernPages inserted in its own Migrate.
            Update_WpDefaultTemplateDocument(db, global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.NutzungTaetigkeitInterneRevision);
            Update_WpDefaultTemplateDocument(db, global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement);
            Update_WpDefaultTemplateDocument(db, global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvAbschlusspruefer);
        }

        private void Add_WpDefaultTemplateDocument(WpSoftDatabase db, Guid guid, string content)
        {
            string sql = Helpers2.StringPool.ReadPackedString(117292);
            // Array size and slot indices come from EmbeddedData entries separate from those
            // UpdateKonzernPages reads, although the template text is the same. Those entries must
            // keep matching the template's placeholders.
            object[] args = Helpers2.ObjectArrayFactories.CreateObjectArray(Helpers2.EmbeddedData.ReadInt32(37564));
            args[Helpers2.EmbeddedData.ReadInt32(37568)] = content;
            args[Helpers2.EmbeddedData.ReadInt32(37572)] = content;
            args[Helpers2.EmbeddedData.ReadInt32(37576)] = content;
            args[Helpers2.EmbeddedData.ReadInt32(37580)] = guid;
            Helpers2.SqlStatementRunner.Execute(db, Holders.ArrayFormat.Format(sql, args));
            Helpers2.SqlStatementRunner.Execute(db, Holders.TwoValueFormat.Format(
                Helpers2.StringPool.ReadPackedString(135299),
                content,
                guid));
        }

        /// <summary>
        /// Formats the pooled statement with the GUID's default string form as its only value and
        /// executes it once. Each call in Migrate therefore issues exactly one statement for one
        /// document.
        /// </summary>
        private void Update_WpDefaultTemplateDocument(WpSoftDatabase db, Guid guid)
        {
            Helpers2.SqlStatementRunner.Execute(db, Holders.OneValueFormat.Format(
                Helpers2.StringPool.ReadPackedString(134969),
                guid));
        }
    }
}
