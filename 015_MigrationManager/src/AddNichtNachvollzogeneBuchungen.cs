/*
 * Registers the Nicht nachvollzogene Buchungen page as a default document, then runs the SQL a
 * second helper builds from that id, each as raw SQL.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// AddNichtNachvollzogeneBuchungen.cs
	/// MigrationID: 20141114151200
	/// </summary>
	[Description("AddNichtNachvollzogeneBuchungen")]
	[Migration("20141114151200")]
	public class AddNichtNachvollzogeneBuchungen : Migration
	{
		public override void Up()
		{
			var sqlDefaultDoc = DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("B2668D18-90B5-4D06-8FA4-9E94FA1B1C29"), "Nicht nachvollzogene Buchungen", "Nicht nachvollzogene Buchungen", "Nicht nachvollzogene Buchungen", "", 450, "GarlaLio.Documents.Umbuchungsliste.View","NichtNachvollzogeneBuchungenPage", false, false, true, new Guid("3B57EC11-30B6-498F-AAF3-32D3C2135D2D"), false, string.Empty, false);
			ExecuteNativeCommand(sqlDefaultDoc);

			// The id is repeated here as a literal and must match the Guid above;
			// AddNichtNachvollzogeneBuchungenInOrdnerinhalte points a folder at it.
			var sqlDoc = DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument("B2668D18-90B5-4D06-8FA4-9E94FA1B1C29");
			ExecuteNativeCommand(sqlDoc);
		}
		
		public override void Down()
		{
			
		}
	}
}
