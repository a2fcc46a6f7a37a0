/*
 * Adds two nullable columns to WpDocuments: a Boolean IsAccountingRelevant and a String
 * AccountingNumbering that holds at most 25 characters. The trailing true on each call is the
 * nullability flag.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130416133039")]
    [Description("AddAccountingColumnsToWpDocument")]
    public class AddAccountingColumnsToWpDocument : Migration
    {
        public override void Up()
        {
            this.AddColumn("WpDocuments", null, "IsAccountingRelevant", ModelDataType.Boolean, true);
            // The extra 25 after the nullability flag is the column size, so longer numbering
            // strings will not fit.
            this.AddColumn("WpDocuments", null, "AccountingNumbering", ModelDataType.String, true, 25);

        }
        public override void Down()
        {
        }        
    }
}
