/*
 * Adds a String column MandantNo of size 400 to the Mandant table, passing null as the second
 * argument.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	[Migration("20140724062654")]
	[Description ("AddMandantNo")]
	public class AddMandantNo : Migration
	{
		public override void Up()
		{
			this.AddColumn ("Mandant", null, "MandantNo", ModelDataType.String, true, 400);
		}

		public override void Down()
		{
			
		}
	}
}
