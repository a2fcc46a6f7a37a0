/*
 * Adds the NutzungTaetigkeitInterneRevision Konzern page. Before that, it runs for the
 * GrundsaetzeOrdnungsmaessigerAbschlusspruefung document the same pooled statement that
 * UpdateKonzernPages2 later applies to other documents. Each page is created by filling a shared
 * SQL template and then running a second statement with the page's content and GUID.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;
using Helpers2 = Holders;

namespace GarlaLio.Models.Migrations
{
    [Migration(20251121175600)]
    public class UpdateKonzernPages : Migration
    {
        public UpdateKonzernPages()
        {
        }

        public override void Migrate(WpSoftDatabase db)
        {
            Helpers2.SqlStatementRunner.Execute(db, Holders.OneValueFormat.Format(
                Helpers2.StringPool.ReadPackedString(134969),
                global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung));
            //Neue Seiten anlegen:
            //WpDefaultTemplateDocument.NutzungTaetigkeitInterneRevision
            Add_WpDefaultTemplateDocument(
                db,
                global::GarlaLio.Interface.Constants.WpDefaultDocumentKonzernGuid.NutzungTaetigkeitInterneRevision,
                Helpers2.StringPool.ReadPackedString(135145));
        }

        private void Add_WpDefaultTemplateDocument(WpSoftDatabase db, Guid guid, string content)
        {
            string sql = Helpers2.StringPool.ReadPackedString(117292);
            // The template is filled by position: content goes into three slots and guid into a
            // fourth. Array length and indices come from EmbeddedData, so a template change needs
            // those stored positions changed together.
            object[] args = Helpers2.ObjectArrayFactories.CreateObjectArray(Helpers2.EmbeddedData.ReadInt32(37544));
            args[Helpers2.EmbeddedData.ReadInt32(37548)] = content;
            args[Helpers2.EmbeddedData.ReadInt32(37552)] = content;
            args[Helpers2.EmbeddedData.ReadInt32(37556)] = content;
            args[Helpers2.EmbeddedData.ReadInt32(37560)] = guid;
            Helpers2.SqlStatementRunner.Execute(db, Holders.ArrayFormat.Format(sql, args));
            // Runs after the template insert and receives the same content and guid, so both
            // statements describe the same page.
            Helpers2.SqlStatementRunner.Execute(db, Holders.TwoValueFormat.Format(
                Helpers2.StringPool.ReadPackedString(135299),
                content,
                guid));
        }
    }
}
