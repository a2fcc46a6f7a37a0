/*
 * Removes the history and generated-type rows of the TeilnahmeAufsichtsratssitzung default
 * document, then registers the ErstellungKonzernpruefungsbericht form and four
 * ZusaetzlichZuPlanendePruefungszeiten entries through db.Execute. Each entry takes two statements
 * built by Insert.Form.Konzern: first the overload with the form settings, then the overload given
 * only formId, which is the same Guid as a string. CreateSimpleControlTable repeats that pair with
 * fixed settings and varies only the Guid, name, tree position and root. Entries are added parent
 * first, because the three numbered ones name ZusaetzlichZuPlanendePruefungszeiten as their
 * rootBaseDocumentId.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;
namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20210719110800)]
    public class AddErstellungKonzernpruefungsbericht : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            // Both deletes key on the same Guid, so WpApplicationHistory and WpGenDocTypDefault
            // drop every row of that document before any new form is added.
            var oldName = $"DELETE FROM WpApplicationHistory WHERE WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.TeilnahmeAufsichtsratssitzung}'";
            var oldId = db.Execute(oldName);
            var genDocTyp = $"DELETE FROM WpGenDocTypDefault WHERE WpDefaultDocumentId = '{Constants.WpDefaultDocumentKonzernGuid.TeilnahmeAufsichtsratssitzung}'";
            db.Execute(genDocTyp);
            // The report form sits under MenuVIII at tree position 8 and is created inactive, with
            // no base document.
            var id = db.Execute(Insert.Form.Konzern(
               name: "ErstellungKonzernpruefungsbericht",
               willKeepQM: true,
               permissionEdit: true,
               permissionFreigabe: true,
               wpDefaultDocumentId: Constants.WpDefaultDocumentKonzernGuid.ErstellungKonzernpruefungsbericht,
               controlInTreeViewId: 8,
               isReadOnly: false,
               hasExportFolder: true,
               inTreeView: true,
               createLink: true,
               rootBaseDocumentId: Constants.WpDefaultDocumentKonzernGuid.MenuVIII,
               isActive: false,
               basedOn: string.Empty,
               hasReminder: false,
               protectMailVorlage: false
            ));
            // This second statement for the same form passes its Guid as a string, and
            // CreateSimpleControlTable issues the same pair for each entry.
            var sqlTablePage = Insert.Form.Konzern(
               formId: Constants.WpDefaultDocumentKonzernGuid.ErstellungKonzernpruefungsbericht.ToString()
            );
            db.Execute(sqlTablePage);
            // Only this entry gets a name, and its root is KonzernRoot; the next three use it as
            // their root, with positions 6, 4 and 3.
            CreateSimpleControlTable(db, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten, "ErstellungKonzernpruefungsbericht", 7, false, Constants.WpDefaultDocumentKonzernGuid.KonzernRoot);
            CreateSimpleControlTable(db, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten1, string.Empty, 6, false, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten);
            CreateSimpleControlTable(db, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten2, string.Empty, 4, false, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten);
            CreateSimpleControlTable(db, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten3, string.Empty, 3, false, Constants.WpDefaultDocumentKonzernGuid.ZusaetzlichZuPlanendePruefungszeiten);
        }
        /// <summary>
        /// Every flag except inTreeView is fixed to the report form's values, and all four callers
        /// pass false for inTreeView.
        /// </summary>
        private void CreateSimpleControlTable(WpSoftDatabase db, Guid wpDefaultDocumentId, string name, int controlInTreeViewId, bool inTreeView, Guid rootBaseDocumentId)
        {
            db.Execute(Insert.Form.Konzern(
               name: name,
               willKeepQM: true,
               permissionEdit: true,
               permissionFreigabe: true,
               wpDefaultDocumentId: wpDefaultDocumentId,
               controlInTreeViewId: controlInTreeViewId,
               isReadOnly: false,
               hasExportFolder: true,
               inTreeView: inTreeView,
               createLink: true,
               rootBaseDocumentId: rootBaseDocumentId,
               isActive: false,
               basedOn: string.Empty,
               hasReminder: false,
               protectMailVorlage: false
            ));
            var pageId = db.Execute(Insert.Form.Konzern(
               formId: wpDefaultDocumentId.ToString()
            ));
        }
    }
}
