/*
 * Creates a folder from the SQL that CreateFolderSql builds for the BesonderheitenErstpruefung
 * guid, passing the Verstaendnis folder guid among its arguments. It then moves the folder with
 * the EmptyDefaultFolderVerstaendnis1 guid under the folder row that holds the highest Id.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220923160400)]
    public class AddBesonderheitenErstpruefungFolder : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            int newFolderId = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.CreateFolderSql(
                WpDefaultFolderKonzernGuid.Hauptakte.BesonderheitenErstpruefung, 
                "Besonderheiten Erstprüfung", 
                GarlaLio.Models.Folder.Konzern_folder, 
                "notiz", 
                true, 
                true, 
                true, 
                true, 
                WpDefaultFolderKonzernGuid.Hauptakte.Verstaendnis, 
                WpDefaultDocumentKonzernGuid.BesonderheitenErstpruefung, 
                null, 
                true));


            // MAX(Id) is read when this update runs, so it must come after the insert above. It
            // picks the new folder only while that row has the highest Id.
            string sqlEmptyPage = string.Format("UPDATE [dbo].[Folder] SET ParentFolderId = (SELECT MAX(Id) FROM [dbo].[Folder]) WHERE Guid = '{0}'", WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderVerstaendnis1);

            db.Execute(sqlEmptyPage);
        }
    }
}
