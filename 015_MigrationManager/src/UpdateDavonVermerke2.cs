/*
 * Adds child notes ("davon" lines) under existing Davon Vermerke parents. It also adds two
 * außerordentliche positions under WpDefaultDocumentGuid.DavonVermerkeGuV, each with one child.
 * After locking the root names, Up repeats one pattern nineteen times: set name, mapping and guid,
 * insert the default under a parent constant, then create its documents with the second helper.
 * Every insert passes the same text for all three name arguments and 7 as the last argument. This
 * migration's number is higher than that of AddDavonRoots, so it runs after those parents were
 * regrouped. Down makes no changes.
 */
namespace MigrationManager
{
  using System;
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  [Migration("20121018150400")]
  [Description("Update Davon Vermerke")]
  public class UpdateDavonVermerke2 : Migration
  {
    /// <summary>
    /// The first statement matches by Mapping rather than by Id. Every default row with Mapping 7
    /// therefore gets HasChangeableName 'False', not only one row.
    /// </summary>
    public override void Up()
    {
      // Root auf nicht änderbar setzen
      ExecuteNativeCommand("UPDATE WpDefaultDocuments SET HasChangeableName = 'False' WHERE Mapping = 7");

      // The first child goes under DavonVermerkeBilanzgewinn. Name, mapping and guid are
      // reassigned before each later insert, while fatherMapping stays 7 throughout.
      var name = "davon Gewinnvortrag (Verlustvortrag):";
      var mapping = 100;
      var guid = "8F665B96-070C-42CC-8DB8-EC2EF2E0BD67";
      var fatherMapping = 7;

      // All arguments other than guid, name, mapping and the parent constant are identical in
      // every insert of this file.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeBilanzgewinn, false, string.Empty, false, fatherMapping));

      // The same guid string feeds both calls of a pair. If the string were not a valid GUID, new
      // Guid would throw a FormatException before either call of that pair ran, leaving the
      // earlier pairs already applied.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon konvertibel:";
      mapping = 100;
      guid = "A1808478-62EC-4BF5-A08C-02864BE0DDA0";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeAnleihen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon aus Steuern:";
      mapping = 100;
      guid = "220079EF-0867-4A95-9D1D-6EB91D35F232";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeSonstigeVerbindlichkeiten, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // A second child of DavonVermerkeSonstigeVerbindlichkeiten takes mapping 200. Here two
      // children of one parent always get 100 and 200, while 100 recurs under different parents.
      name = "davon im Rahmen der sozialen Sicherheit:";
      mapping = 200;
      guid = "62ADA413-5824-40FB-9636-7B40239F57B8";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeSonstigeVerbindlichkeiten, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon Erträge aus der Währungsumrechung:";
      mapping = 100;
      guid = "F7D44566-0607-4DB5-AB5C-362C09C1B808";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeEigenleistungen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon Auflösung von Sonderposten mit Rücklageanteil:";
      mapping = 100;
      guid = "87F14134-C699-4056-BBED-0904816BAB50";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeBetrieblicheErtraege, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon für Altersversorgung:";
      mapping = 100;
      guid = "5AF7F0FD-32BC-492D-8349-2E545E0F5D95";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeSozialeAbgaben, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon Aufwendungen aus der Währungsumrechung:";
      mapping = 100;
      guid = "5C3A2631-D09B-4C74-87C0-97920E2877FE";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeBetrieblicheAufwendungen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // This name occurs three times, under Beteiligungen, Wertpapiere and SonstigeZinsen, and
      // only the guid tells the rows apart.
      name = "davon aus verbundenen Unternehmen:";
      mapping = 100;
      guid = "702A8A2D-A1CF-48D2-A8CC-CC7E2306B72E";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeBeteiligungen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon aus verbundenen Unternehmen:";
      mapping = 100;
      guid = "75654F63-08DB-4DD4-9FF7-C883AB7C9DB2";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeWertpapiere, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon aus verbundenen Unternehmen:";
      mapping = 100;
      guid = "78FE07A9-4110-4616-9FEB-477DDFC22023";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeSonstigeZinsen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // This is the second child of DavonVermerkeSonstigeZinsen, after the verbundenen Unternehmen
      // child with mapping 100.
      name = "davon Erträge aus der Abzinsung:";
      mapping = 200;
      guid = "20A054EA-58FF-43A9-87F0-6A8E88C86C4C";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeSonstigeZinsen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // DavonVermerkeZinsen likewise receives two children, with mapping 100 and 200.
      name = "davon an verbundene Unternehmen:";
      mapping = 100;
      guid = "3B3737AB-4A17-4042-B646-7B78CF1123A9";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeZinsen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "davon Aufwendungen aus der Abzinsung:";
      mapping = 200;
      guid = "CAC8598A-8967-4590-A913-DDD201CA3941";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeZinsen, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // Unlike the davon lines, this position and the Aufwendungen position below go directly
      // under DavonVermerkeGuV. They use mapping 1130 and 1160.
      name = "außerordentliche Erträge";
      mapping = 1130;
      guid = "65F7D772-D6DD-48BB-9277-FBA07535FDE8";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeGuV, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // The parent is given by the constant DavonVermerkeAusserordentlicherErtrag, not by the guid
      // variable of the preceding insert.
      name = "davon aus der Anwendung der Übergangsvorschriften nach BilMoG zum 1.1.2010:";
      mapping = 100;
      guid = "B42889CF-7E9F-46F9-97B8-6460485C9BDC";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeAusserordentlicherErtrag, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      name = "außerordentliche Aufwendungen";
      mapping = 1160;
      guid = "132A75B0-182A-459E-85B7-66E598C2D984";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeGuV, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // Same name as the Ertrag child above, placed under DavonVermerkeAusserordentlicherAufwand
      // with its own guid.
      name = "davon aus der Anwendung der Übergangsvorschriften nach BilMoG zum 1.1.2010:";
      mapping = 100;
      guid = "FFFA2FE7-4230-410F-840E-F0C952C1F83C";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeAusserordentlicherAufwand, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));

      // The last insert goes under DavonVermerkeSteuern, one of the parents that AddDavonRoots
      // moved into its Gewinn- und Verlustrechnung group.
      name = "davon Aufwand/ Ertrag aus der Veränderung bilanzierter latenter Steuern:";
      mapping = 100;
      guid = "41197FA4-6D6A-4134-8E5B-23C2939342DE";
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, mapping, null, null, false, true, true, WpDefaultDocumentGuid.DavonVermerkeSteuern, false, string.Empty, false, fatherMapping));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));
    }

    public override void Down()
    {
    }
  }
}
