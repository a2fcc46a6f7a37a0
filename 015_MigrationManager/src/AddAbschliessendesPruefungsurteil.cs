/*
 * Inserts one default document under a fixed id and then runs the SQL that a second helper builds
 * from that same id string, each as a raw command in that order.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// AddAbschliessendesPruefungsurteil.cs
	/// MigrationID: 20140314103300
	/// </summary>
	[Description("AddAbschliessendesPruefungsurteil")]
	[Migration("20140314103300")]
	public class AddAbschliessendesPruefungsurteil : Migration
	{
		public override void Up()
		{
			// Kept as a string because it is used twice, parsed to a Guid for the insert and
			// passed as text to the second helper; AddAbschluessendesPruefungsurteilFolder points
			// its new folder at this same id.
			var newDefaultDocumentID = "B01C66C8-7838-4298-ACE8-C5D0A717FB15";
			var sql = DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(newDefaultDocumentID), "Abschließendes Prüfungsurteil", "Abschließendes Prüfungsurteil", "Abschließendes Prüfungsurteil", "", 300, "GarlaLio.Documents", "AbschliessendesPruefungsurteilPage", true, false, false, new Guid("58638D1F-3F22-4B27-8BC5-1325881089A0"), true, string.Empty, false);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(newDefaultDocumentID);
			this.ExecuteNativeCommand(sql);

		}

		public override void Down()
		{

		}
	}
}
