/*
 * Sets IsWorkflowItem to 'False' on one WpDefaultDocuments row, reversing
 * UmbuchungslisteIsWorkflow, whose earlier version sets it to 'True'.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;

#endregion

namespace MigrationManager
{
  [Mindscape.LightSpeed.Migrations.Migration("20120419122240")]
  [Description("DeactivateUmbuchungsliste")]
  public class DeactivateUmbuchungsliste : Mindscape.LightSpeed.Migrations.Migration
  {
    public override void Up()
    {
      try
      {
        ExecuteNativeCommand("UPDATE WpDefaultDocuments SET IsWorkflowItem = 'False' WHERE Id = '9DDD96C1-0AA3-46C4-99C3-7E66B874B85B' ");
      }
      catch (Exception loException)
      {
        // Printing swallows the exception, so Up returns normally even when the update fails.
        Console.WriteLine(loException);
      }
    }

    public override void Down()
    {

    }
  }
}
