/*
 * Sets the version of default document 18A3B449 to 2, through the same helper
 * UpdateGrundsatzfragen used to set it to 1.
 */
using System;


using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
	/// <summary>
	/// UpdateGrundsatzfragenVersion.cs
	/// MigrationID: 20140320111800
	/// </summary>
	[Description("new documentversion")]
	[Migration("20140320111800")]
	public class UpdateGrundsatzfragenVersion : Migration
	{
		
		public override void Up()
		{
			this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(new Guid("18A3B449-E4C5-4994-8005-CEDA136AC03D"), 2));
		}

		public override void Down()
		{

		}
	}
}
