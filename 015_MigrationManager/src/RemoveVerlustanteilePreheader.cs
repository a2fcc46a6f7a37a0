/*
 * Clears the PreHeader text to an empty string on four default documents in a single UPDATE; any
 * id with no row is simply not matched.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// RemoveVerlustanteilePreheader.cs
	/// MigrationID: 20140124151040
	/// </summary>
	[Description("RemoveVerlustanteilePreheader")]
	[Migration("20140124151040")]
	public class RemoveVerlustanteilePreheader : Migration
	{
		public override void Up()
		{
			var sql = @"UPDATE WpDefaultDocuments SET PreHeader = '' WHERE Id IN ('CB0E69B4-F0F5-43CE-803A-B29A79520C90', '6F0DC856-09C7-4740-96F8-FF91CB3D7EE7', '3556EDAC-AA94-4B93-A5F7-14F130149011', '4F6FFAAE-5C19-4875-AAD7-F7ACB02493A0')";
			ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
