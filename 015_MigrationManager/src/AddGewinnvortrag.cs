/*
 * Inserts a Gewinn-/Verlustvortrag default under WpDefaultDocumentGuid.Eigenkapital, passing
 * mapping 400 and 2 as the last argument. The second helper then creates the matching WpDocuments
 * rows from that default's guid. Down changes nothing.
 */
namespace MigrationManager
{
  using System;
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20120927184542")]
  [Description("Add Gewinnvortrag")]
  public class AddGewinnvortrag : Migration
  {
    public override void Up()
    {
      var name = "Gewinn-/Verlustvortrag";
      var mapping = 400;
      var fatherMapping = 2;
      var guid = "B5BA2341-E79C-46C3-B712-8F7D309B9B86";

      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));
    }

    public override void Down()
    {
    }
  }
}
