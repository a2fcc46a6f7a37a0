/*
 * Builds a tree of default documents under WpDefaultDocumentGuid.DavonVermerke, the row inserted
 * by InsertDavonVerMerkeDefaultDocument. A single string, lsStatement, is rebuilt by
 * DefaultConfigHelpers.GetSQLInsertDefaultDocument and executed before the next assignment
 * replaces it. Each parent is inserted before the rows that name it in their twelfth argument:
 * Eigenkapital before Bilanzgewinn, Verbindlichkeiten before its two children, and Personalaufwand
 * before soziale Abgaben. Unlike InsertDavonVerMerkeDefaultDocument, it inserts no WpDocuments
 * rows.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;

#endregion

namespace MigrationManager
{
  /// <summary>
  /// The version sorts after InsertDavonVerMerkeDefaultDocument, so with LightSpeed's ordering the
  /// DavonVermerke row these entries reference is already inserted.
  /// </summary>
  [Mindscape.LightSpeed.Migrations.Migration("20120820124000")]
  [Description("Insert Davon Vermerke WpDefaultDocuments")]
  public class InsertDavonVerMerkeDefaultDocuments : Mindscape.LightSpeed.Migrations.Migration
  {
    /// <summary>
    /// There is no try/catch, so an exception stops Up with only the earlier statements executed.
    /// Every call passes false in the ninth to eleventh places and AspartStyleWithParentIndex last.
    /// </summary>
    public override void Up()
    {
      // Eigenkapital
      string lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.DavonVermerkeEigenkapital
        , "Eigenkapital"
        , "Eigenkapital"
        , "Eigenkapital"
        , ""
        , 100
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Eigenkapital takes 100 among the rows directly under DavonVermerke. These continue with
      // Verbindlichkeiten at 200 and the remaining headings from 300 to 1200, skipping 600.
      ExecuteNativeCommand(lsStatement);

      // Eigenkapital >> Bilanzgewinn (Bilanzverlust)
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("AB6E1403-AD19-443D-AEF8-7E5634B4841D")
        , "Bilanzgewinn (Bilanzverlust)"
        , "Bilanzgewinn (Bilanzverlust)"
        , "Bilanzgewinn (Bilanzverlust)"
        , ""
        , 100
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerkeEigenkapital
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Bilanzgewinn names DavonVermerkeEigenkapital, inserted just above, and its sixth argument
      // starts again at 100.
      ExecuteNativeCommand(lsStatement);

      // Verbindlichkeiten
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.DavonVermerkeVerbindlichkeiten
        , "Verbindlichkeiten"
        , "Verbindlichkeiten"
        , "Verbindlichkeiten"
        , ""
        , 200
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Verbindlichkeiten uses the constant DavonVermerkeVerbindlichkeiten as its id, so the next
      // two calls can reference it without a literal GUID.
      ExecuteNativeCommand(lsStatement);

      // Verbindlichkeiten >> Anleihen
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("562E8F42-0E77-4EF0-A053-F4ED22902DE3")
        , "Anleihen"
        , "Anleihen"
        , "Anleihen"
        , ""
        , 100
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerkeVerbindlichkeiten
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // This is the first row under Verbindlichkeiten, numbered 100, and it is executed only after
      // its parent's statement.
      ExecuteNativeCommand(lsStatement);

      // Verbindlichkeiten >> sonstige Verbindlichkeiten
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("6856D216-02CC-468C-AA9E-9B3B2D1DC892")
        , "sonstige Verbindlichkeiten"
        , "sonstige Verbindlichkeiten"
        , "sonstige Verbindlichkeiten"
        , ""
        , 200
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerkeVerbindlichkeiten
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // This is the second row under Verbindlichkeiten, numbered 200.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> andere aktivierte Eigenleistungen
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("F6F5D7D6-F767-4513-9234-26C76B1FFC0A")
        , "andere aktivierte Eigenleistungen"
        , "andere aktivierte Eigenleistungen"
        , "andere aktivierte Eigenleistungen"
        , ""
        , 300
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Back directly under DavonVermerke at 300. AddGuvPositions has a row with this text, but
      // with a different GUID and reference.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> sonstige betriebliche Erträge
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("8F88E87B-C068-4BC6-B69D-C8F29B39739D")
        , "sonstige betriebliche Erträge"
        , "sonstige betriebliche Erträge"
        , "sonstige betriebliche Erträge"
        , ""
        , 400
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Directly under DavonVermerke at 400. No row with this heading is inserted by
      // AddGuvPositions.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> Personalaufwand
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.DavonVermerkePersonalaufwand
        , "Personalaufwand"
        , "Personalaufwand"
        , "Personalaufwand"
        , ""
        , 500
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Personalaufwand uses the constant DavonVermerkePersonalaufwand as its id, which the next
      // call names as its reference.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> Personalaufwand >> soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("1A614DEC-2554-4E2A-BF36-DD87568E0A62")
        , "soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung"
        , "soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung"
        , "soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung"
        , ""
        , 600
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerkePersonalaufwand
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // It references DavonVermerkePersonalaufwand, so it sits under that row, and its sixth
      // argument is 600.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> sonstige betriebliche Aufwendungen
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("04667F0D-473F-4196-A886-D55D464B8F32")
        , "sonstige betriebliche Aufwendungen"
        , "sonstige betriebliche Aufwendungen"
        , "sonstige betriebliche Aufwendungen"
        , ""
        , 700
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // Directly under DavonVermerke at 700, after the Personalaufwand branch.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> Erträge aus Beteiligungen
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("E97CEE8F-E6BD-48A0-A015-DBF830900F66")
        , "Erträge aus Beteiligungen"
        , "Erträge aus Beteiligungen"
        , "Erträge aus Beteiligungen"
        , ""
        , 800
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // At 800. This GUID differs from the AddGuvPositions row with the same heading, so both
      // records exist side by side.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens 
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("BC5BE41E-364B-46A2-A5BD-88AF38CF6E36")
        , "Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens"
        , "Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens"
        , "Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens"
        , ""
        , 900
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // At 900. Like every entry here, it passes empty strings where AddGuvPositions passes null
      // in the fifth, seventh and eighth places.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> sontige Zinsen und ähnliche Erträge
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("4CFC17D1-8280-49A4-A6E5-3739077B1BA7")
        , "sonstige Zinsen und ähnliche Erträge"
        , "sonstige Zinsen und ähnliche Erträge"
        , "sonstige Zinsen und ähnliche Erträge"
        , ""
        , 1000
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // At 1000, directly under DavonVermerke.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> Zinsen und ähnliche Aufwendungen
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("AA10F0B3-D55D-4FA1-8377-D00DE6287FE3")
        , "Zinsen und ähnliche Aufwendungen"
        , "Zinsen und ähnliche Aufwendungen"
        , "Zinsen und ähnliche Aufwendungen"
        , ""
        , 1100
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // At 1100, directly under DavonVermerke.
      ExecuteNativeCommand(lsStatement);

      // Davon Vermerk >> Steuern vom Einkommen und vom Ertrag
      lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("3ACBD2B0-2D2D-43F2-9649-EC5E30CE0622")
        , "Steuern vom Einkommen und vom Ertrag"
        , "Steuern vom Einkommen und vom Ertrag"
        , "Steuern vom Einkommen und vom Ertrag"
        , ""
        , 1200
        , ""
        , ""
        , false
        , false
        , false
        , WpDefaultDocumentGuid.DavonVermerke
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      // This is the last statement, at 1200, and lsStatement is not used after it.
      ExecuteNativeCommand(lsStatement);

    }

    /// <summary>
    /// Executes nothing, so migrating down past this version leaves all 15 inserted rows in place.
    /// </summary>
    public override void Down()
    {

    }
  }
}
