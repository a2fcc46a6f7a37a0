using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20201113105500)]
    public class AddIsRoundingBlocked : Migration {
        public AddIsRoundingBlocked() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            // Table and column names come from the entity via nameof, so renaming the class or
            // property changes the SQL.
            AddColumn(db, nameof(WpDocument), nameof(WpDocument.IsRoundingBlocked), "bit", "not null", "0");
        }

        /// <summary>
        /// All parts are pasted into the DDL without quoting, so they must be valid SQL fragments;
        /// example: "ALTER TABLE WpDocument ADD IsRoundingBlocked bit not null default 0;".
        /// </summary>
        public void AddColumn(WpSoftDatabase db, string table, string columnName, string columnType, string constraint, string defaultValue) {
            var _sql = $"ALTER TABLE {table} ADD {columnName} {columnType} {constraint} default {defaultValue};";

            var res = db.Database.ExecuteSqlCommand($"{_sql}");
        }
    }
}
