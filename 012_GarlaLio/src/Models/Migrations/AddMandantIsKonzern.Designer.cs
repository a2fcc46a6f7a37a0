using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210121162300)]
    public class AddMandantIsKonzern : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            AddColumn(db, "Mandant", "IsKonzern", "bit", "NOT NULL", "0");
        }

        public void AddColumn(WpSoftDatabase db, string table, string columnName, string columnType, string constraint, string defaultValue)
        {
            var parts = new[]
            {
                "ALTER TABLE [dbo].[", table, "] ADD ", columnName, " ", columnType, " ", constraint, " DEFAULT (", defaultValue, ")"
            };
            var sql = string.Format(string.Concat(parts));

            var result = db.Execute(sql);
        }
    }
}
