/*
 * Deletes user-defined WpDocuments that either have no parent, or have a MenuV document as parent
 * and no children of their own. Rows in six dependent tables that point at those documents are
 * deleted with them.
 */
using System.Linq;
using System.Text;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20121019090000")]
    public class RemoveParentlessUserdefinedDocuments : Migration
    {
        public override void Up()
        {
            //Those with no parent   OR   With a parent being a MenuV  AND  has to be empty
            string searchSql = "SELECT pd.Id " +
                               "FROM WpDocuments pd " +
                               "WHERE pd.WpDefaultDocumentId = '" + WpDefaultDocumentGuid.UserDefined + "' " +
                               "AND (pd.ParentWpDocumentId IS NULL OR " +
                               "(pd.ParentWpDocumentId IN (SELECT Id FROM WpDocuments md WHERE md.WpDefaultDocumentId = '" + WpDefaultDocumentGuid.MenuV + "') " +
                               "AND (SELECT count(*) FROM WpDocuments sd WHERE sd.ParentWpDocumentId = pd.Id) = 0 ))";

            // Gathers all the delete statements so they are sent as one batch.
            var sqlBuilder = new StringBuilder();

            // The dependent tables are cleared before WpDocuments, so no row is left pointing at a
            // deleted document. Each statement runs the search query again, and because these
            // tables are not WpDocuments, the matched set stays the same.
            foreach (string tableName in new string[] { "TimeManagementItems", "AuditStrategyItems", "WpFolders", "AccountToWpDocumentAssignments", "WpFormalfelder", "WpDocumentValues" })
            {
                sqlBuilder.Append("DELETE FROM " + tableName + " WHERE WpDocumentId IN (" + searchSql + ");");
            }

            sqlBuilder.Append("DELETE FROM WpDocuments WHERE Id IN (" + searchSql + ")");

            string sqlDelete = sqlBuilder.ToString();
            ExecuteNativeCommand(sqlDelete);

            // Re-enables every constraint on every table with SQL Server's sp_msforeachtable and
            // checks the existing rows against them.
            ExecuteNativeCommand("exec sp_msforeachtable 'ALTER TABLE ? WITH CHECK CHECK CONSTRAINT all'");
        }

        public override void Down()
        {
        }
    }
}
