/*
 * Adds a nullable Int32 BackupStatus column to Jahresabschluss. Because it is nullable, existing
 * rows simply get NULL and no default is needed.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120926121044")]
    [Description("AddBackupStatus")]
    public class AddBackupStatus : Migration
    {
        public override void Up()
        {
            AddColumn("Jahresabschluss", null, "BackupStatus", ModelDataType.Int32, true);
        }

        public override void Down()
        {
        }
    }
}
