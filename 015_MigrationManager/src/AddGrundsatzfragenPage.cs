#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;

#endregion


namespace MigrationManager
{
  [Mindscape.LightSpeed.Migrations.Migration("20120723111137")]
  [Description("AddGrundsatzfragenPage")]
  public class AddGrundsatzfragenPage : Mindscape.LightSpeed.Migrations.Migration
  {
    /// <summary>
    /// Adds a page default document that, unlike the virtual positions, names the type
    /// GrundsatzfragenPage in GarlaLio.Documents.AccountingImport.
    /// </summary>
    public override void Up()
    {
      // Only eleven arguments are passed here, so the remaining parameters take whatever defaults
      // the helper declares.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("18A3B449-E4C5-4994-8005-CEDA136AC03D")
        , "Grundsatzfragen"
        , "Grundsatzfragen"
        , "Grundsatzfragen"
        , ""
        , 100
        , "GarlaLio.Documents.AccountingImport"
        , "GrundsatzfragenPage"
        , false
        , false
        , true
        ));
    }

    public override void Down()
    {

    }
  }
}
