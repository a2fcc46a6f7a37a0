/*
 * Points default document 56C1A811 at ZugeordneteKontenMainPage in the
 * GarlaLio.Accounting.Reports.ZugeordneteKonten namespace with one UPDATE; MoveZahlenmodulFolder
 * attaches this document to its 5.2 folder.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// UpdateZugeordneteKonten.cs
	/// MigrationID: 20140220145900
	/// </summary>
	[Description("UpdateZugeordneteKonten")]
	[Migration("20140220145900")]
	public class UpdateZugeordneteKonten : Migration
	{
		public override void Up()
		{
			var sql = "UPDATE WpDefaultDocuments SET ClassNameSpace = 'GarlaLio.Accounting.Reports.ZugeordneteKonten', ClassName = 'ZugeordneteKontenMainPage' WHERE Id = '56C1A811-E4A6-4410-BE3F-C13527EF21D4'";
			ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
