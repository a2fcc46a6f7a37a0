/*
 * Points one default document, chosen by its id, at the page class PrueffeldMainPage in
 * GarlaLio.Documents.Ruecklagen. It also sets CanJobBePlanned and IsWorkflowItem to 'True'. Down
 * changes nothing.
 */
namespace MigrationManager
{
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20121029171137")]
  [Description("UpdateRuecklagenPage")]
  public class UpdateRuecklagenPage : Migration
  {
    public override void Up()
    {
      ExecuteNativeCommand("UPDATE WpDefaultDocuments SET ClassNameSpace = 'GarlaLio.Documents.Ruecklagen', ClassName = 'PrueffeldMainPage', CanJobBePlanned = 'True', IsWorkflowItem = 'True' WHERE Id = '972A54C1-F802-40AF-B826-32161C8ECC49'");
    }

    public override void Down()
    {
    }
  }
}
