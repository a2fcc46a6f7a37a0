/*
 * Adds a non-null bit column IsTeur to the WpExcelGrid table and fills existing rows with 0. It
 * builds an ALTER TABLE statement from ten string pieces and runs it through the database's
 * Execute.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20240306124700)]
    public class AddErlaeuterungsteilIsTeur : Migration
    {
        public AddErlaeuterungsteilIsTeur() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            AddColumn(db, nameof(WpExcelGrid), $"{nameof(WpExcelGrid.IsTeur)}", "bit", string.Empty, "0");
        }

        /// <summary>
        /// Same statement shape as in the audit-team migration, e.g. "ALTER TABLE
        /// WpExcelGrid ADD IsTeur bit NOT NULL DEFAULT 0".
        /// </summary>
        public void AddColumn(WpSoftDatabase db, string table, string columnName, string columnType, string constraint, string defaultValue)
        {
            // The pieces are joined with no extra separators, so a non-empty constraint must end
            // in a space to stay apart from NOT NULL. An empty constraint leaves a single space
            // after the type.
            var query = new string[10];
            query[0] = "ALTER TABLE ";
            query[1] = table;
            query[2] = " ADD ";
            query[3] = columnName;
            query[4] = " ";
            query[5] = columnType;
            query[6] = " ";
            query[7] = constraint;
            query[8] = "NOT NULL DEFAULT ";
            query[9] = defaultValue;
            var result = db.Execute(string.Format(string.Concat(query)));
        }
    }
} 
