/*
 * Adds a Decimal column FixedSum to the WpDocument table; that single AddColumn is the whole
 * upward step.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20190701150040")]
    public class AddFixedSumToWpDocument : Migration
    {
        public AddFixedSumToWpDocument()
            : base()
        {
        }

        public override void Up()
        {
            AddColumn("WpDocument", null, "FixedSum", ModelDataType.Decimal, false);
        }

        public override void Down()
        {
        }
    }
}
