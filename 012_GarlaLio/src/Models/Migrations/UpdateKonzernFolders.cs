/*
 * Seeds the group-audit default folder tree. Report-template folders are inserted as rows of the
 * DefaultFolder table through AddDefaultFolder, while subfolders and links to existing folders go
 * through the stored procedure up_createDefaultFolder. Migrate first builds the
 * KonzernabschlussLagebericht branch, then links OffenlegungKonzernabschluss under AbschlussMemo,
 * and then adds four quality-assurance subfolders. No state is kept between calls, and each helper
 * works only on the database it is passed. AbschlussMemo itself is inserted by
 * UpdateKonzernFolders3.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    /// <summary>
    /// The key 20260427135000 is just above the 20260427134900 of UpdateKonzernFolders3, the
    /// migration that inserts the AbschlussMemo folder this one links to.
    /// </summary>
    [Migration(20260427135000)]
    public class UpdateKonzernFolders : Migration
    {
        public UpdateKonzernFolders() { }

        public override void Migrate(WpSoftDatabase db)
        {
            // KonzernabschlussLagebericht
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, 01, "Berichte", "Pruefungsbericht MG Konzernabschluss(E05).dotm", true, true, true, true, Constants.WpDefaultFolderKonzernGuid.KonzernRoot, null, DocumentFormat.Dotx);
            // Every row after the first names KonzernabschlussLagebericht as its master, so the
            // row for that folder is inserted before them. All of these rows pass no parent and
            // the literal 01, the integer 1, as order.
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.Leseexemplar, 01, "Leseexemplar", "Leseexemplar_GJ vom JJJJ.dotm", true, false, true, true, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, null, DocumentFormat.Dotx);
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernPrüfungsbericht, 01, "Prüfungsbericht", "Prüfungsbericht MG Konzernabschluss (K03b).dotx", true, true, true, true, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, null, DocumentFormat.Dotx);
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.BerichtsBegleitbogen, 01, "Berichtsbegleitbogen", "MG - Berichtsbegleitbogen - Dokumentation der Berichtserstellung.dotm", true, false, true, true, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, null, DocumentFormat.Dotx);
            // Unlike its neighbours, Berichtskritik is created by the procedure with
            // KonzernabschlussLagebericht as its parent rather than its master, and it is given no
            // template path.
            this.AddMassnahmenFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, 01, "Berichtskritik", Constants.WpDefaultFolderKonzernGuid.Hauptakte.Berichtskritik);
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.Umbuchungsliste, 01, "Umbuchungsliste", "MG - Berichtsbegleitbogen Anhang II - Umbuchungsliste.dotm", true, false, true, true, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, null, DocumentFormat.Dotx);
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.Vollstaendigkeitserklaerung, 01, "Vollständigkeitserklärung", "Vollständigkeitserklärung (E06).dotm", true, false, true, true, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, null, DocumentFormat.Dotx);
            // This row has an empty title and document path and neither default-document flag set,
            // yet it stays editable and renamable like the other rows.
            this.AddDefaultFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderKonzernabschlussLagebericht1, 01, string.Empty, string.Empty, false, false, true, true, Constants.WpDefaultFolderKonzernGuid.Hauptakte.KonzernabschlussLagebericht, null, DocumentFormat.Dotx);

            // Offenlegung Konzernabschluss
            this.AddOffenlegungFolder(db);

            // Qualitätssicherungsmaßnahmen
            this.AddMassnahmenFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, 05, "Auftragsbegleitende Qualitätssicherung", Constants.WpDefaultFolderKonzernGuid.Hauptakte.AuftragsbegleitendeQualitaetssicherung);
            // Together with the order 5 call above, these calls give orders 11, 12 and 13 under
            // QualitaetsSicherungsMassnahmen. p_makeEditable is not passed, so the procedure's own
            // default applies.
            this.AddMassnahmenFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, 11, "Mitunterzeichner Prüfungsbericht", Constants.WpDefaultFolderKonzernGuid.Hauptakte.MitunterzeichnerPruefungsbericht);
            this.AddMassnahmenFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, 12, "Abschließendes Prüfungsurteil", Constants.WpDefaultFolderKonzernGuid.Hauptakte.AbschliessendesPruefungsurteil);
            this.AddMassnahmenFolder(db, Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen, 13, "Interne Nachschau", Constants.WpDefaultFolderKonzernGuid.Hauptakte.InterneNachschau);
        }

        /// <summary>
        /// Copies each argument one-to-one onto a new defaultFolder row, storing the title in Path
        /// and always setting Portrait orientation. The insert is built from an object-initializer
        /// expression, and its return value is discarded. Optional arguments that are left out
        /// become null or false.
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
        /// Attaches the existing disclosure folder under the closing-memo folder. That folder is
        /// created in UpdateKonzernFolders3, which carries an earlier migration number.
        /// </summary>
        private void AddOffenlegungFolder(WpSoftDatabase db)
        {
            // Only the parent and folder GUIDs are sent, with p_makeEditable 0; order and title
            // are not sent.
            _ = db.ExecuteProcedure("up_createDefaultFolder", new
            {
                p_parentDefaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.AbschlussMemo,
                p_defaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.OffenlegungKonzernabschluss,
                p_makeEditable = 0
            });
        }

        /// <summary>
        /// Forwards order, title, parent and folder GUID as the procedure's named parameters.
        /// Unlike AddOffenlegungFolder, it omits p_makeEditable.
        /// </summary>
        private void AddMassnahmenFolder(WpSoftDatabase db, Guid parentFolder, int order, string title, Guid folderGuid)
        {
            _ = db.ExecuteProcedure("up_createDefaultFolder", new
            {
                p_order = order,
                p_title = title,
                p_parentDefaultFolderGuid = parentFolder,
                p_defaultFolderGuid = folderGuid
            });
        }
    }
}
