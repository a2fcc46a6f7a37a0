/*
 * Adds a Boolean column IsUnrelated to the AccountingRecords table, passing null as the second
 * argument and false as the last.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	[Description ("AddColumnIsUnrelated")]
	[Migration("20141105151652")]
	public class AddColumnIsUnrelated : Migration
	{
		public override void Up()
		{
			this.AddColumn ("AccountingRecords", null, "IsUnrelated", ModelDataType.Boolean, false);
		}

		public override void Down()
		{
			
		}
	}
}
