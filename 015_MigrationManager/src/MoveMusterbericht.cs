/*
 * Moves the Musterbericht pages to a new namespace. First the default document's ClassNameSpace is
 * changed, then the stored context ids of twelve page names are rewritten in both WpFormalfelder
 * and WpDocumentValues, with two UPDATEs per name.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// MoveMusterbericht.cs
	/// MigrationID: 20140303110245
	/// </summary>
	[Description("MoveMusterbericht")]
	[Migration("20140303110245")]
	public class MoveMusterbericht : Migration
	{
		public override void Up()
		{
			var defaultDocumentSql = "UPDATE WpDefaultDocuments SET ClassNameSpace = 'GarlaLio.Accounting.Reports.Musterbericht' WHERE Id = '4DD28273-205D-4208-82C9-99AC577A348B'";
			ExecuteNativeCommand(defaultDocumentSql);

			// These are the full old context ids; each keeps its page class name after the prefix
			// swap below.
			var names = new [] { "GarlaLio.Documents.Musterbericht.AnalyseVermoegensErtragsFinanzlagePage",
				"GarlaLio.Documents.Musterbericht.AnlagenverzeichnisPage",
				"GarlaLio.Documents.Musterbericht.DurchfuehrungPruefungPage",
				"GarlaLio.Documents.Musterbericht.FeststellungenErweiterungenPage",
				"GarlaLio.Documents.Musterbericht.GrundsaetzlicheFeststellungenPage",
				"GarlaLio.Documents.Musterbericht.InhaltsverzeichnisPage",
				"GarlaLio.Documents.Musterbericht.OrdnungsmaessigkeitRechnungslegungPage",
				"GarlaLio.Documents.Musterbericht.PruefungsauftragPage",
				"GarlaLio.Documents.Musterbericht.RechtlicheWirtschaftlicheVerhaeltnissePage",
				"GarlaLio.Documents.Musterbericht.SchlussbemerkungPage",
				"GarlaLio.Documents.Musterbericht.WesentlichesJahresabschlussPage",
				"GarlaLio.Documents.Musterbericht.WiedergabeBestaetigungsvermerkPage"
			};

			foreach (var oldName in names)
			{
				// Swaps only the prefix, so
				// GarlaLio.Documents.Musterbericht.AnlagenverzeichnisPage becomes
				// GarlaLio.Accounting.Reports.Musterbericht.AnlagenverzeichnisPage.
				var newName = oldName.Replace("GarlaLio.Documents.Musterbericht.", "GarlaLio.Accounting.Reports.Musterbericht.");
				// The match is on the old name, so a second run finds no rows and changes nothing.
				var sql = string.Format("UPDATE WpFormalfelder SET ContextId = '{0}' WHERE ContextId = '{1}'", newName, oldName);
				ExecuteNativeCommand(sql);
				var sql2 = string.Format("UPDATE WpDocumentValues SET ContextId = '{0}' WHERE ContextId = '{1}'", newName, oldName);
				ExecuteNativeCommand(sql2);
			}
		}
		
		public override void Down()
		{
			
		}
	}
}
