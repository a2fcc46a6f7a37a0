/*
 * Adds a DateTime column FinishedAt to the Note table, which AddTableNotes creates under a smaller
 * version key.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20180828103515")]
    public class AddFinishedAtToNote : Migration
    {
        public AddFinishedAtToNote()
            : base()
        {
        }

        public override void Up()
        {
            AddColumn("Note", null, "FinishedAt", ModelDataType.DateTime, false);
        }

        public override void Down()
        {
        }
    }
}
