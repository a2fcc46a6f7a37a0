/*
 * Renames WpDocument.IsBlockDocument to HideAccounts, so the values carry over under the new name;
 * no separate HideAccounts column is added.
 */
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Description("rename IsBlockDocument and add HideAccounts")]
    [Migration("20180612093733")]
    public class RenameIsBlockDocument : Migration
    {
        public RenameIsBlockDocument()
            : base()
        {
        }

        public override void Up()
        {
            RenameColumn("WpDocument", null, "IsBlockDocument", "HideAccounts");
        }

        public override void Down()
        {
        }
    }
}
