/*
 * Creates the RessourceItem table in one AddTable call with a Guid ID, a 512-character Name, a
 * Blob Data and a 255-character NameFile field, each marked not nullable. The cast fixes the null
 * schema argument as a string.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20111110074206")]
    [Description("CreateRessourceItemTable")]
    public class CreateRessourceItemTable : Migration
    {
        public override void Up()
        {
            this.AddTable("RessourceItem", (string)null, new Field("ID", ModelDataType.Guid, false), new Field("Name", ModelDataType.String,false).WithSize(512), new Field("Data", ModelDataType.Blob, false), new Field("NameFile", ModelDataType.String,false).WithSize(255));
        }

        public override void Down()
        {
        }
    }
}
