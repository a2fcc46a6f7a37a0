/*
 * Inserts the AbschlussMemo master folder as a DefaultFolder row under KonzernRoot, then creates
 * four numbered subfolders with up_createDefaultFolder. AddMassnahmenFolder fixes the parent to
 * QualitaetsSicherungsMassnahmen whatever GUID it is handed, so all four land there, with orders
 * 23 to 26. The AbschlussMemo row is the one that UpdateKonzernFolders later links
 * OffenlegungKonzernabschluss under.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20260427134900)]
    public class UpdateKonzernFolders3 : Migration
    {
        public UpdateKonzernFolders3() { }

        public override void Migrate(WpSoftDatabase db)
        {
            // add master folder Abschlussmemo under working paper konzernabschluss
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.AbschlussMemo, 4, "Abschlussmemo", "", false, false, true, true, Constants.WpDefaultFolderKonzernGuid.KonzernRoot, null, DocumentFormat.Dotx);

            // add new konzernabschluss folders
            this.AddMassnahmenFolder(db, 23, Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen);
            this.AddMassnahmenFolder(db, 24, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant);
            this.AddMassnahmenFolder(db, 25, Constants.WpDefaultFolderKonzernGuid.Hauptakte.Reports);
            this.AddMassnahmenFolder(db, 26, Constants.WpDefaultFolderKonzernGuid.Hauptakte.Sonstiges);
        }

        /// <summary>
        /// Uses the same one-to-one mapping as in UpdateKonzernFolders: the title goes to Path and
        /// the orientation is always Portrait.
        /// </summary>
        private void AddDefaultFolder(WpSoftDatabase db, Guid folderGuid, int order, string title, string defaultDocumentPath = default, bool deletableDefaultDocument = default, bool renamableDefaultDocument = default, bool editable = default, bool renamable = default, Guid? masterFolder = default, Guid? parentFolder = default, string documentFormat = null)
        {
            _ = db.DefaultFolder.Insert(() => new defaultFolder()
            {
                DefaultFolderGuid = folderGuid,
                Order = order,
                Path = title,
                DefaultDocumentPath = defaultDocumentPath,
                DeletableDefaultDocument = deletableDefaultDocument,
                RenamableDefaultDocument = renamableDefaultDocument,
                Editable = editable,
                Renamable = renamable,
                MasterFolderGuid = masterFolder,
                ParentFolderGuid = parentFolder,
                DefaultDocumentFormat = documentFormat,
                PageOrientation = PageOrientation.Portrait
            });
        }

        /// <summary>
        /// The title is built from the order, so order 23 gives "Unterordner 023". Callers choose
        /// only the order and the folder GUID.
        /// </summary>
        private void AddMassnahmenFolder(WpSoftDatabase db, int order, Guid folderGuid)
        {
            db.ExecuteProcedure("up_createDefaultFolder", new
            {
                p_order = order,
                p_title = $"Unterordner 0{order}",
                p_parentDefaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen,
                p_defaultFolderGuid = folderGuid
            });
        }
    }
}
