/*
 * Adds a Boolean column IsFolderNameReadonly to the WpFormalfelder table, passing null as the
 * second argument and false as the last.
 */
using System;


using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
	[Migration("20140808092204")]
	public class AddedIsFolderNameReadonly:Migration
	{
		public override void Up()
		{
			this.AddColumn("WpFormalfelder", null, "IsFolderNameReadonly", ModelDataType.Boolean, false);
		}
		public override void Down()
		{
			
		}
	}
}
