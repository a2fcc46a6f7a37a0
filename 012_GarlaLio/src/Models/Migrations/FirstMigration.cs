/*
 * Declares a migration whose Migrate body is empty, so applying it leaves the database unchanged.
 */
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200325151400)]
    public class FirstMigration : Migration {
        public FirstMigration() : base() {

        }

        public override void Migrate(WpSoftDatabase db) { }
    }
}
