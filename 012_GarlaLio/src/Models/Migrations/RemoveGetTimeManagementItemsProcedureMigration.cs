/*
 * Drops the stored procedure dbo.GetTimeManagementItems with one SQL statement. Without an
 * existence check, SQL Server raises an error if the procedure is absent.
 */
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200331132000)]
    public class RemoveGetTimeManagementItemsProcedureMigration : Migration {
        public RemoveGetTimeManagementItemsProcedureMigration() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            var res = db.Database.ExecuteSqlCommand($"DROP PROCEDURE [dbo].[GetTimeManagementItems]");
        }
    }
}
