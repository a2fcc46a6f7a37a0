/*
 * Sets the version value 1 for WpDefaultDocumentGuid.ErsteRisikoEinschaetzung through SQL built by
 * the helper. Down leaves it as it is.
 */
namespace MigrationManager
{
  using System;
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20121129120900")]
  [Description("Change Version of Beauftragung")]
  public class ChangeVersionOfBeauftragung : Migration
  {
    public override void Up()
    {
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.ErsteRisikoEinschaetzung, 1));
    }

    public override void Down()
    {
    }
  }
}
