/*
 * Inserts two default folders, each under an existing parent folder. After each insert it deletes
 * the default documents that belong to a second folder, matched by that folder's guid. Both
 * folders are added with all four add-to flags false, document group Z000 and the shared default
 * dmode constant.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20230331162500)]
    public class AddKmuFolders : Migration
    {
        public AddKmuFolders() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            AddDocumentFolder(db, WpDefaultFolderGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung, "Berichterstattung über die Grundsätze ordnungsmäßiger Abschlussprüfung", 0, "Grundsätze ordnungsmäßiger Abschlussprüfung", false, false, false, false, WpDefaultFolderGuid.BasisDaten, null);
            // Removes every default document whose folder guid is EmptyDefaultFolderBasisDaten,
            // right after the new BasisDaten child folder is inserted.
            db.Delete<WpDefaultDocument>(document => document.WpDefaultFolderGuid == WpDefaultFolderGuid.EmptyDefaultFolderBasisDaten);


            AddDocumentFolder(db, WpDefaultFolderGuid.NutzungTaetigkeitInterneRevision, "KMU AP Weitere Dokumente", 2, "Nutzung der Tätigkeiten der Internen Revision", false, false, false, false, WpDefaultFolderGuid.AllgemeinerTeil, null);
            db.Delete<WpDefaultDocument>(document => document.WpDefaultFolderGuid == WpDefaultFolderGuid.VorabdurchfuehrungMindestpruefung);
        }

        /// <summary>
        /// Only the first parent guid is ever given a value here. documentGroup falls back to Z000
        /// because neither call sets it.
        /// </summary>
        private void AddDocumentFolder(WpSoftDatabase db, Guid guid, string title, int sortingIndex, string functionalArea, bool addToKonzernMandant, bool addToKonzernPruefung, bool addToMandant, bool addToPruefung, Guid? wpDefaultFolderGuid1, Guid? wpDefaultFolderGuid2, string documentGroup = "Z000")
        {
            db.Insert(new WpDefaultFolder(guid, title, sortingIndex, functionalArea, addToKonzernMandant, addToKonzernPruefung, addToMandant, addToPruefung, wpDefaultFolderGuid1, wpDefaultFolderGuid2, documentGroup, dmode: CWpDefaultDocumentConstants.DefaultFolderDemode));
        }
    }
}
