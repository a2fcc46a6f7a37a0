/*
 * Inserts four rows into the Tags table, one named tag per statement, in a fixed order.
 */
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220324175300)]
    public class AddTags : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            // The N prefix makes each name a Unicode literal. The values Execute returns are
            // stored in locals but never read.
            string sql = "INSERT INTO [dbo].[Tags]([Name]) VALUES(N'Variables')";
            int tagVariablesId = db.Execute(sql);

            string sql2 = "INSERT INTO [dbo].[Tags]([Name]) VALUES(N'Hightlight')";
            int tagHighlightId = db.Execute(sql2);

            string sql3 = "INSERT INTO [dbo].[Tags]([Name]) VALUES(N'Manual execution')";
            int tagFacultativeId = db.Execute(sql3);

            string sql4 = "INSERT INTO [dbo].[Tags]([Name]) VALUES(N'Hide child documents')";
            int tagHideChildDocuments = db.Execute(sql4);
        }
    }
}
