/*
 * Registers the Bestätigungsvermerk page as a default document under a fixed id, then runs the SQL
 * a second helper builds from that id, each as a raw command in that order.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// AddBestaetigungsvermerk.cs
	/// MigrationID: 20140228125100
	/// </summary>
	[Description("AddBestaetigungsvermerk")]
	[Migration("20140228125100")]
	public class AddBestaetigungsvermerk : Migration
	{
		public override void Up()
		{
			var newDefaultDocumentID = "E174D2F9-EE45-43F6-BB10-7D3A8620642B";
			// Passes null where AddAbschliessendesPruefungsurteil passes a Guid, and uses a
			// different pattern of boolean flags.
			var sql = DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(newDefaultDocumentID), "Bestätigungsvermerk", "Bestätigungsvermerk", "Bestätigungsvermerk", "", 100, "GarlaLio.Accounting.Reports", "BestaetigungsvermerkPage", false, false, true, null, false, string.Empty, false);
			this.ExecuteNativeCommand(sql);

			sql = DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(newDefaultDocumentID);
			this.ExecuteNativeCommand(sql);

		}

		public override void Down()
		{

		}
	}
}
