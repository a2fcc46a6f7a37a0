/*
 * Deletes every Attachments row whose Filename starts with [BilMoG].
 */
#region References

using System.ComponentModel;
using GarlaLio.Interface;

#endregion

namespace MigrationManager
{
  [Mindscape.LightSpeed.Migrations.Migration("20120802131500")]
  [Description("BilMoG attachments no longer needed => remove all")]
  public class RemoveBilMoGAttachments : Mindscape.LightSpeed.Migrations.Migration
  {
    public override void Up()
    {
      // In SQL Server LIKE, '[[]' matches a literal bracket, so '[BilMoG] a.pdf' matches and
      // 'BilMoG.pdf' does not.
      ExecuteNativeCommand("DELETE FROM Attachments WHERE Filename LIKE '[[]BilMoG]%'");
    }

    public override void Down()
    {

    }
  }
}
