/*
 * Inserts five unnamed default folders under one parent folder, numbered 12.3 to 12.7. Each has no
 * default document, the same boolean flags and an empty last string, and each runs as its own raw
 * SQL command. The class has a Migration id but no Description attribute.
 */
using System;


using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	[Migration("20140812095600")]
	public class AddedFolderOrdnerablageHauptakte:Migration
	{
		public override void Up()
		{
			// Position rises by 100 with each numbering step, from 300 for 12.3 up to 700 for
			// 12.7, so positions and numbers keep the same order.
			string sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("17254434-42E1-4F1F-91F9-39847A13E919"), "", 300, "12.3", false, true, false, true, new Guid("6d7a6479-cf9d-46ef-bbec-4acea92694ae"), null, string.Empty);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("7FAB6646-A456-44C3-B0F7-CDA5B0F06288"), "", 400, "12.4", false, true, false, true, new Guid("6d7a6479-cf9d-46ef-bbec-4acea92694ae"), null, string.Empty);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("F8CEE235-76B0-43D6-B5B1-99087C9AAE87"), "", 500, "12.5", false, true, false, true, new Guid("6d7a6479-cf9d-46ef-bbec-4acea92694ae"), null, string.Empty);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("39AC329F-6E77-4D9E-AB92-0C8AEB0CA457"), "", 600, "12.6", false, true, false, true, new Guid("6d7a6479-cf9d-46ef-bbec-4acea92694ae"), null, string.Empty);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("66CA5B27-9A6D-4FB1-8EAC-A0DCAA3BE22C"), "", 700, "12.7", false, true, false, true, new Guid("6d7a6479-cf9d-46ef-bbec-4acea92694ae"), null, string.Empty);
			this.ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
