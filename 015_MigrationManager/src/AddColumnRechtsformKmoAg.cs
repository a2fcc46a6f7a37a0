/*
 * Adds a Boolean RechtsformKmoAg column to the Mandant table, declared nullable by the true
 * argument, so existing rows may leave it empty.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20131029150527")]
    [Description("AddColumnRechtsformKmoAg")]
    public class AddColumnRechtsformKmoAg : Migration
    {
        public override void Up()
        {
            this.AddColumn("Mandant", null, "RechtsformKmoAg", ModelDataType.Boolean, true);
        }
        public override void Down()
        {
        }        
    }
}
