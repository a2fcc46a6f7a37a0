/*
 * Makes the report form's documents mandatory, links the form as depending on
 * ZusaetzlichZuPlanendePruefungszeiten, creates a document from its default, and removes the three
 * numbered ZusaetzlichZuPlanendePruefungszeiten defaults together with their history rows. Tracked
 * entity updates and raw SQL sent through db.Execute run in one method, in the order written.
 */
using System;
using System.Linq;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;
namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20210823161900)]
    public class UpdateJobOptionalKonzern2 : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            // Documents of the report form are made mandatory through tracked updates, which
            // the line after the loop then writes.
            var forms = db.WpDocuments.Where(i => i.WpDefaultDocumentId == Constants.WpDefaultDocumentKonzernGuid.ErstellungKonzernpruefungsbericht).ToList();
            foreach (var form in forms)
            {
                form.IsJobOptional = false;
            }

            forms.ForEach(form => db.Update(form));
            // ZusaetzlichZuPlanendePruefungszeiten is the parent and the report form is the
            // depending side of this dependency row.
            var id2 = db.Execute($"INSERT INTO WpDefaultDocumentDependency(ParentWpDefaultDocumentId ,DependingWpDefaultDocumentId) VALUES('{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten}', '{Constants.WpDefaultDocumentKonzernGuid.ErstellungKonzernpruefungsbericht}')");
            // DefaultConfigHelpers builds this SQL from the report form's Guid, passed as a
            // string.
            var id = db.Execute(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(Constants.WpDefaultDocumentKonzernGuid.ErstellungKonzernpruefungsbericht.ToString()));
            // These three Guids are the child entries that AddErstellungKonzernpruefungsbericht
            // registered; their WpDefaultDocument rows go first, and their history rows go in the
            // single statement below.
            db.Execute($"DELETE FROM WpDefaultDocument WHERE WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten1}'");
            db.Execute($"DELETE FROM WpDefaultDocument WHERE WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten2}'");
            var id3 = db.Execute($"DELETE FROM WpDefaultDocument WHERE WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten3}'");
            // One DELETE with three OR terms removes the history of all numbered entries at once.
            var oldId = db.Execute($"DELETE FROM WpApplicationHistory WHERE WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten1}'" + $" OR WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten2}' OR WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten3}'");
            UpdateForOptional(db, Constants.WpDefaultDocumentKonzernGuid.KonzernabschlussStichtag);
        }
        /// <summary>
        /// This is the same statement as in UpdateJobOptionalKonzern, and it sets IsOptional,
        /// whereas the loop above sets IsJobOptional on tracked entities.
        /// </summary>
        private void UpdateForOptional(WpSoftDatabase db, Guid wpDefaultDocumentId)
        {
            db.Execute($"UPDATE WpDocument SET IsOptional = 0 WHERE WpDefaultDocumentId = '{wpDefaultDocumentId}'");
        }

    }
}
