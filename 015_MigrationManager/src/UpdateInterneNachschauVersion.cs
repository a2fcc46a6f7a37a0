/*
 * Sets the version value 0 for WpDefaultDocumentGuid.InterneNachschau through SQL built by the
 * helper. This migration carries no Description.
 */
namespace MigrationManager
{
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20121025144700")]
  public class UpdateInterneNachschauVersion : Migration
  {
    public override void Up()
    {
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.InterneNachschau, 0));
    }

    public override void Down()
    {
    }
  }
}
