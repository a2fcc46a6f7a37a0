/*
 * Deletes the default documents and default folders of two document groups, Z711 and Z712. After
 * each group it renumbers the folders under a parent: WpDefaultFolderGuid.AllgemeinerTeil after
 * Z711, and WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil after Z712.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20240909123000)]
    public class RemoveAuswirkungenCoronaDefaultFolder : Migration
    {
        public RemoveAuswirkungenCoronaDefaultFolder() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            // A group's documents are removed before the folders of the same group. The parent
            // guid is passed in its string form for the SQL literal.
            DeleteCommentaryDefaultDocument(db, "Z711");
            DeleteCommentaryDefaultFolder(db, "Z711");
            UpdateMandatContentDefaultFolder(db, WpDefaultFolderGuid.AllgemeinerTeil.ToString());

            DeleteCommentaryDefaultDocument(db, "Z712");
            DeleteCommentaryDefaultFolder(db, "Z712");
            UpdateMandatContentDefaultFolder(db, WpDefaultFolderKonzernGuid.Hauptakte.AllgemeinerTeil.ToString());
        }

        private void DeleteCommentaryDefaultDocument(WpSoftDatabase db, string documentGroup)
        {
            _ = db.Execute($"DELETE FROM {nameof(WpDefaultDocument)} WHERE {nameof(WpDefaultDocument.DocumentGroup)} = '{documentGroup}'");
        }

        private void DeleteCommentaryDefaultFolder(WpSoftDatabase db, string documentGroup)
        {
            _ = db.Execute($"DELETE FROM {nameof(WpDefaultFolder)} WHERE {nameof(WpDefaultFolder.DocumentGroup)} = '{documentGroup}'");
        }

        private void UpdateMandatContentDefaultFolder(WpSoftDatabase db, string mandatContentFolderGuid)
        {
            // Folders under the parent whose FunctionalArea sorts after 'Wirtschaftlichkeit' in
            // the database's string order are raised here and again by the next statement, so they
            // move up by two and the rest by one. For example, SortingIndex 3 becomes 5 with area
            // 'Zusatz' and 4 with area 'Anlagen'.
            _ = db.Execute($"UPDATE {nameof(WpDefaultFolder)} SET {nameof(WpDefaultFolder.SortingIndex)}={nameof(WpDefaultFolder.SortingIndex)}+1 WHERE {nameof(WpDefaultFolder.WpDefaultFolderGuid1)}='{mandatContentFolderGuid}' AND {nameof(WpDefaultFolder.FunctionalArea)}>'Wirtschaftlichkeit'");
            _ = db.Execute($"UPDATE {nameof(WpDefaultFolder)} SET {nameof(WpDefaultFolder.SortingIndex)}={nameof(WpDefaultFolder.SortingIndex)}+1 WHERE {nameof(WpDefaultFolder.WpDefaultFolderGuid1)}='{mandatContentFolderGuid}'");
        }
    }
}
