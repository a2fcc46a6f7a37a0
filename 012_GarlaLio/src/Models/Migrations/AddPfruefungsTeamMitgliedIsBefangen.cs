using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20230427085500)]
    public class AddPfruefungsTeamMitgliedIsBefangen : Migration
    {
        public AddPfruefungsTeamMitgliedIsBefangen() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            // NOT NULL with DEFAULT 0 fills every existing row with 0, so old team members count
            // as not biased.
            AddColumn(db, nameof(WpPruefungsTeamMitglied), $"{nameof(WpPruefungsTeamMitglied.IstBefangen)}", "bit", string.Empty, "0");
            UpdateExistingPruefer(db);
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

        /// <summary>
        /// Sets the flag explicitly to 0 for members of the independence-check document, on top of
        /// the column default.
        /// </summary>
        public void UpdateExistingPruefer(WpSoftDatabase db)
        {
            var result = db.Execute($"UPDATE {nameof(WpPruefungsTeamMitglied)} SET {nameof(WpPruefungsTeamMitglied.IstBefangen)} = 0 WHERE {nameof(WpPruefungsTeamMitglied.WpDefaultDocumentGuid)} = '{WpDefaultDocumentGuid.UnabhaengigkeitsPruefung}'");
        }
    }
}
