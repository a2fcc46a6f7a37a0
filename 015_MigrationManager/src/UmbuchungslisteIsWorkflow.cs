/*
 * Sets IsWorkflowItem to 'True' on the WpDefaultDocuments row 9DDD96C1-..., which
 * DeactivateUmbuchungsliste, at a later version, sets back to 'False'.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;

#endregion


namespace MigrationManager
{
  [Mindscape.LightSpeed.Migrations.Migration("20120330172240")]
  [Description("DeactivateDatevModul")]
  public class UmbuchungslisteIsWorkflow : Mindscape.LightSpeed.Migrations.Migration
  {
    public override void Up()
    {
      try
      {
        ExecuteNativeCommand("UPDATE WpDefaultDocuments SET IsWorkflowItem = 'True' WHERE Id = '9DDD96C1-0AA3-46C4-99C3-7E66B874B85B'");
      }
      catch (Exception loException)
      {
        // Any failure is only printed, so Up still returns normally.
        Console.WriteLine(loException); 
      }
    }

    public override void Down()
    {

    }
  }
}
