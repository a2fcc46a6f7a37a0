/*
 * Builds and runs one helper SQL command for each of three default documents, pairing each id with
 * an Erläuterungsteil string and a shorter Bilanz or GuV string.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// ChangeErlaeuterungsteilNames.cs
	/// MigrationID: 20140131121900
	/// </summary>
	[Description("ChangeErlaeuterungsteilNames")]
	[Migration("20140131121900")]
	public class ChangeErlaeuterungsteilNames : Migration
	{
		public override void Up()
		{
			var sql = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("48320D1F-B25A-4839-A68D-73FAA59531F5", "Erläuterungsteil - Aktiva", "Bilanz - Aktiva");
			ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("F9916128-9967-4490-AC95-BCACACB0C7FA", "Erläuterungsteil - Passiva", "Bilanz - Passiva");
			ExecuteNativeCommand(sql);

			// The last string here, GuV, is the first string that
			// ChangeErlaeuterungsteilBilanzGuVPageName passes for the same id.
			sql = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("E269F861-CD3A-46D4-8A8C-946E3CA7A672", "Erläuterungsteil - GuV", "GuV");
			ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
