/*
 * Removes three default folders, each by its fixed Guid. Each statement is built by
 * GetSQLDeleteDefaultFolder and run in turn.
 */
using System;
using System.ComponentModel;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130311161600")]
    [Description("RemoveInvalidFolders")]
    public class RemoveInvalidFolders : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("82CF5FE7-36E6-41A4-B8D0-C1848185C604")));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("CB118153-915D-4913-B8EA-9EB8D7E252E0")));
            // This is the folder whose WpDefaultDocumentId UpdateWpDefaultFolders2 set to NULL.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("91F3AC84-D8BC-4BDB-B82C-856F11E6B9B3")));
        }

        public override void Down()
        {
        }
    }
}
