/*
 * Adds an Int32 column VirtualMapping to the WpDocuments table, passing null as the second
 * argument and false as the last.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	/// <summary>
	/// AddVirtualMappingColumn.cs
	/// MigrationID: 20140225114344
	/// </summary>
	[Migration("20140225114344")]
	[Description("AddVirtualMappingColumn")]
	public class AddVirtualMappingColumn : Migration
	{
		
		public override void Up()
		{			
			this.AddColumn("WpDocuments", null, "VirtualMapping", ModelDataType.Int32, false);
		}

		public override void Down()
		{

		}
	}
}
