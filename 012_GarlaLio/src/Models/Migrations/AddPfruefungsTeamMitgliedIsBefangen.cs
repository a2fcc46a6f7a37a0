using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    /// <summary>
    /// Numbered after the newest migration the start applied while this one was kept out of the build
    /// (20260506111600; it was 20230427085500): Perform runs only migrations above a database's stored
    /// version, so a lower number would never reach a database the start has already migrated.
    /// </summary>
    [MigrationAttribute(20261214120000)]
    public partial class AddPfruefungsTeamMitgliedIsBefangen : Migration
    {
        public AddPfruefungsTeamMitgliedIsBefangen() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            // NOT NULL with DEFAULT 0 fills every existing row with 0, so old team members count
            // as not biased. The column goes to the table PruefungsTeamMitglied maps.
            AddColumn(db, "PruefungsTeamMitglieder", $"{nameof(PruefungsTeamMitglied.IsBefangen)}", "bit", string.Empty, "0");
        }

        /// <summary>
        /// Builds "ALTER TABLE t ADD c type constraint NOT NULL DEFAULT v". With an empty
        /// constraint, the only effect is an extra space.
        /// </summary>
        public void AddColumn(WpSoftDatabase db, string table, string columnName, string columnType, string constraint, string defaultValue)
        {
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
