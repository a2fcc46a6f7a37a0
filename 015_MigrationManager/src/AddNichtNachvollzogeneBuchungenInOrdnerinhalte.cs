/*
 * Puts the Nicht nachvollzogene Buchungen document in a new default folder numbered 5.4, under the
 * same parent as the folders of MoveZahlenmodulFolder. It then pushes the six folders that follow
 * down one number, using a helper for each.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// AddNichtNachvollzogeneBuchungenInOrdnerinhalte.cs
	/// MigrationID: 20141201090300
	/// </summary>
	[Description("AddNichtNachvollzogeneBuchungenInOrdnerinhalte")]
	[Migration("20141201090300")]
	public class AddNichtNachvollzogeneBuchungenInOrdnerinhalte : Migration
	{
		public override void Up()
		{
			var sqlDefaultFolder = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("672526B9-D86D-44AC-8C29-2D6774BF0A01"), "Nicht nachvollzogene Buchungen", 350, "5.4", false, true, false, false, new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"), new Guid("B2668D18-90B5-4D06-8FA4-9E94FA1B1C29"), "Nicht nachvollzogene Buchungen");
			ExecuteNativeCommand(sqlDefaultFolder);

			// MoveZahlenmodulFolder numbered each of these ids one lower, so 45706C18 goes from
			// 5.4 to 5.5 and 1C745015 from 5.9 to 5.10, which frees 5.4 for the folder inserted
			// above.
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("45706C18-B9D1-494B-9AFB-4F90022053FD"), "5.5"));
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("015416CF-A37E-463C-9115-78FF2E18A4F6"), "5.6"));
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("52606E17-F175-4015-BFE3-FBFFDA10CC02"), "5.7"));
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("F88ADEFD-B14D-451D-8A74-C6AB8561A6AB"), "5.8"));
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("337E627C-66D3-49BD-9A27-A037F3FE65D9"), "5.9"));
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("1C745015-97FE-4A16-AA75-5810CE699EEF"), "5.10"));
		}

		public override void Down()
		{
			
		}
	}
}
