/*
 * Adds a default folder numbered 9.1 that shows the default document created by
 * AddAbschliessendesPruefungsurteil. It then moves three existing default folders down one slot:
 * 9.1 to 9.2, 9.2 to 9.3 and 9.3 to 9.4. Each move is a pair of updates, first the default-folder
 * row by Id, then the WpFolders rows that point at it.
 */
using System;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
	/// <summary>
	/// AddAbschluessendesPruefungsurteilFolder.cs
	/// MigrationID: 20140325151200
	/// </summary>
	[Description("AddAbschluessendesPruefungsurteilFolder")]
	[Migration("20140325151200")]
	public class AddAbschluessendesPruefungsurteilFolder : Migration
	{
		public override void Up()
		{
			var sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("5590C59A-3EB2-4A8A-9025-E95D2498757E"), "Abschließendes Prüfungsurteil", 50, "9.1", false, true, false, false, new Guid("191802A9-BD43-4126-95D1-E13C2DD69869"), new Guid("B01C66C8-7838-4298-ACE8-C5D0A717FB15"), "");
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpDefaultFolders SET FolderNumbering = '9.2' WHERE Id = '9C3C4DAF-4AFD-4753-BAB2-D25BDB2EE238'";
			this.ExecuteNativeCommand(sql);
			// The extra FolderNumbering test moves only rows still on the old number, so a
			// 9C3C4DAF folder at 9.1 becomes 9.2, while one already set to another number is left
			// alone.
			sql = "UPDATE WpFolders SET FolderNumbering = '9.2' WHERE WpDefaultFolderId = '9C3C4DAF-4AFD-4753-BAB2-D25BDB2EE238' AND FolderNumbering = '9.1'";
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpDefaultFolders SET FolderNumbering = '9.3' WHERE Id = '43B59384-1FDE-430E-AD55-28ECA5A05B20'";
			this.ExecuteNativeCommand(sql);
			sql = "UPDATE WpFolders SET FolderNumbering = '9.3' WHERE WpDefaultFolderId = '43B59384-1FDE-430E-AD55-28ECA5A05B20' AND FolderNumbering = '9.2'";
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpDefaultFolders SET FolderNumbering = '9.4' WHERE Id = '3CF7A207-52D2-48C2-A2F2-B05F983496B9'";
			this.ExecuteNativeCommand(sql);
			sql = "UPDATE WpFolders SET FolderNumbering = '9.4' WHERE WpDefaultFolderId = '3CF7A207-52D2-48C2-A2F2-B05F983496B9' AND FolderNumbering = '9.3'";
			this.ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
