/*
 * Moves the Grundsatzfragen default document to the GarlaLio.Accounting.Documents namespace and
 * rewrites the WpFormalfelder context ids from the old AccountingImport page name to the new one.
 * It then sets the document version to 1.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface;

namespace MigrationManager
{
	/// <summary>
	/// UpdateGrundsatzfragen.cs
	/// MigrationID: 20140226183600
	/// </summary>
	[Description("Move Grundsatzfragen and new documentversion")]
	[Migration("20140226183600")]
	public class UpdateGrundsatzfragen : Migration
	{
		
		public override void Up()
		{
			string sql = "UPDATE WpDefaultDocuments SET ClassNameSpace = 'GarlaLio.Accounting.Documents'" +
				" WHERE Id = '18A3B449-E4C5-4994-8005-CEDA136AC03D'";
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpFormalfelder SET ContextId = 'GarlaLio.Accounting.Documents.GrundsatzfragenPage' WHERE ContextId = 'GarlaLio.Documents.AccountingImport.GrundsatzfragenPage'";
			this.ExecuteNativeCommand(sql);

			// UpdateGrundsatzfragenVersion uses this helper to raise the same document to version
			// 2.
			this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(new Guid("18A3B449-E4C5-4994-8005-CEDA136AC03D"), 1));

		}

		public override void Down()
		{

		}
	}
}
