/*
 * Adds a Boolean column IsStartup to the Jahresabschluss table, passing null as the second
 * argument and true as the last.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
	[Migration("20141104094549")]
	[Description ("AddColumnIsStartup")]
	public class AddColumnIsStartup : Migration
	{
		public override void Up()
		{
			this.AddColumn ("Jahresabschluss", null, "IsStartup", ModelDataType.Boolean, true);
		}

		public override void Down()
		{

		}
	}
}
