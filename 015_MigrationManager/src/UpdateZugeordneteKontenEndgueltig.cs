/*
 * Points default document 4A251BED at ZugeordneteKontenEndgueltigMainPage, in the same namespace
 * UpdateZugeordneteKonten uses, with one UPDATE; MoveZahlenmodulFolder shows this document in its
 * new 5.4 folder.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// UpdateZugeordneteKontenEndgueltig.cs
	/// MigrationID: 20140225141800
	/// </summary>
	[Description("UpdateZugeordneteKontenEndgueltig")]
	[Migration("20140225141800")]
	public class UpdateZugeordneteKontenEndgueltig : Migration
	{
		public override void Up()
		{
			var sql = "UPDATE WpDefaultDocuments SET ClassNameSpace = 'GarlaLio.Accounting.Reports.ZugeordneteKonten', ClassName = 'ZugeordneteKontenEndgueltigMainPage' WHERE Id = '4A251BED-2AB0-4970-883F-3B26C5CE0DA5'";
			ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
