/*
 * Runs one helper-built SQL command for default document E269F861 with the strings GuV and Bilanz
 * - GuV; ChangeErlaeuterungsteilNames passes GuV as its last string for this same id.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// ChangeErlaeuterungsteilBilanzGuVPageName.cs
	/// MigrationID: 20140122110320
	/// </summary>
	[Description("ChangeErlaeuterungsteilBilanzGuVPageName")]
	[Migration("20140122110320")]
	public class ChangeErlaeuterungsteilBilanzGuVPageName : Migration
	{
		public override void Up()
		{
			var sql = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("E269F861-CD3A-46D4-8A8C-946E3CA7A672", "GuV", "Bilanz - GuV");
			ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
