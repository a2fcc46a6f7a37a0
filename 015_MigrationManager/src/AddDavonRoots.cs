/*
 * Adds two grouping defaults under WpDefaultDocumentGuid.DavonVermerke and places existing Davon
 * Vermerke positions beneath them. The change is made both in the WpDefaultDocuments templates and
 * in the WpDocuments rows of every Jahresabschluss. For each group, Up inserts the default and
 * points the chosen defaults' ParentDefaultDocumentId at it. It then has the helper create the
 * matching documents and uses getMoveSql to reparent the existing documents. Every statement is
 * built as SQL text and run in order through ExecuteNativeCommand; Down makes no changes.
 */
namespace MigrationManager
{
  using System;
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20121018095100")]
  [Description("Add Root Positions Davon Vermerke")]
  public class AddDavonRoots : Migration
  {
    public override void Up()
    {
      var name = "Bilanz";
      var mapping = 100;
      var guid = "925CE9F8-9379-4A09-AE82-C0A1569D578D";
      var fatherMapping = 7;

      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerke, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand("UPDATE WpDefaultDocuments SET ParentDefaultDocumentId = '" + guid + "' WHERE Id = '" + WpDefaultDocumentGuid.DavonVermerkeEigenkapital + "' OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeVerbindlichkeiten + "'");
      // Documents for the new default must exist before the moves below. getMoveSql joins on a
      // WpDocuments row with this WpDefaultDocumentId, and without such a row nothing matches and
      // nothing is moved.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeEigenkapital, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeVerbindlichkeiten, new Guid(guid)));



      // The second group reuses fatherMapping 7 from the first group, because that variable is
      // never reassigned.
      name = "Gewinn- und Verlustrechnung";
      mapping = 200;
      guid = "61623AE0-15AF-43A6-A38F-4CC85E100E8C";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerke, false, string.Empty, false, fatherMapping));
      // This template-level update covers the same nine defaults whose documents are moved one by
      // one below.
      ExecuteNativeCommand(
        "UPDATE WpDefaultDocuments SET ParentDefaultDocumentId = '" + guid + "' WHERE Id = '" + WpDefaultDocumentGuid.DavonVermerkeEigenleistungen + "' OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeBetrieblicheErtraege + "' " +
        " OR Id = '" + WpDefaultDocumentGuid.DavonVermerkePersonalaufwand + "' OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeBetrieblicheAufwendungen + "' " +
        " OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeBeteiligungen + "' OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeWertpapiere + "' " +
        " OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeSonstigeZinsen + "' OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeZinsen + "' " +
        " OR Id = '" + WpDefaultDocumentGuid.DavonVermerkeSteuern + "'");
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeEigenleistungen, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeBetrieblicheErtraege, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkePersonalaufwand, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeBetrieblicheAufwendungen, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeBeteiligungen, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeWertpapiere, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeSonstigeZinsen, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeZinsen, new Guid(guid)));
      ExecuteNativeCommand(this.getMoveSql(WpDefaultDocumentGuid.DavonVermerkeSteuern, new Guid(guid)));
    }

    public override void Down()
    {
    }

    /// <summary>
    /// Builds T-SQL that, within each Jahresabschluss, sets ParentWpDocumentId of the document
    /// created from _document2Move to the Id of the document created from _moveAfter. The WHERE
    /// test on d2 discards rows where the LEFT JOIN found nothing, so a Jahresabschluss lacking the
    /// target document keeps its old parent. For example, in Jahresabschluss J the
    /// DavonVermerkeEigenkapital document receives the Id of J's new Bilanz document.
    /// </summary>
    private string getMoveSql(Guid _document2Move, Guid _moveAfter)
    {
      return "UPDATE d1 SET ParentWpDocumentId = d2.Id FROM Jahresabschluss j " + 
        "INNER JOIN WpDocuments d1 ON j.JahresabschlussId = d1.JahresabschlussId " + 
        "LEFT JOIN WpDocuments d2 ON j.JahresabschlussId = d2.JahresabschlussId " + 
        "WHERE d1.WpDefaultDocumentId = '"+_document2Move+"' " + 
        "AND d2.WpDefaultDocumentId = '"+_moveAfter+"';";
    }
  }
}
