/*
 * Registers the Druckauswahl Zahlenmodul page as a default document, then runs the SQL a second
 * helper builds from the same id, as two raw commands in that order.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// AddDruckauswahlZahlenmodul.cs
	/// MigrationID: 20140213195100
	/// </summary>
	[Description("AddDruckauswahlZahlenmodul")]
	[Migration("20140213195100")]
	public class AddDruckauswahlZahlenmodul : Migration
	{
		public override void Up()
		{
			// Written in lower case; new Guid parses either case, and this exact string goes to
			// the second helper.
			var newDefaultDocumentID = "892d0efd-c87b-43c7-86bf-4be467846a67";
			var sql = DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(newDefaultDocumentID), "Druckauswahl", "Druckauswahl", "Druckauswahl Zahlenmodul", "", 100, "GarlaLio.Accounting.Documents", "DruckauswahlZMPage", false, false, true, null, false, string.Empty, false);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(newDefaultDocumentID);
			this.ExecuteNativeCommand(sql);

		}

		public override void Down()
		{

		}
	}
}
