/*
 * Inserts 23 GuV default documents, each through DefaultConfigHelpers.GetSQLInsertDefaultDocument,
 * running every statement immediately with ExecuteNativeCommand. The twelfth argument ties a row
 * to another GUID. Most rows name 0A805B50-..., but the Materialaufwand and Abschreibungen rows
 * inserted here are themselves named by the two calls that follow each of them. Every call passes
 * 3 as its last argument, where AddBalanceSheetPositions passes 2. RenameAbschreibungen later
 * rewrites the texts of one of these rows by its id.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;

#endregion

namespace MigrationManager
{
  /// <summary>
  /// This version sorts lowest among the migrations shown, so LightSpeed applies it before all of
  /// them.
  /// </summary>
  [Mindscape.LightSpeed.Migrations.Migration("20120312144341")]
  [Description("Hinzufügen virtueller GuV Positionen")]
  public class AddGuvPositions : Mindscape.LightSpeed.Migrations.Migration
  {
    /// <summary>
    /// The calls run in source order with no try/catch, so if one throws, Up stops and the later
    /// inserts are never attempted.
    /// </summary>
    public override void Up()
    {
      // The sixth argument is 25. The rows that point at 0A805B50-... use 25, 50, 75, 150 and 250,
      // then 400 to 1500 in steps of 100.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("8A7C5CBE-65FE-4e42-8451-A9C0EFDD8C9B")
        , "Umsatzerlöse"
        , "Umsatzerlöse"
        , "Umsatzerlöse"
        , null
        , 25
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Like every call in this file, it passes null in the fifth, seventh and eighth places,
      // where AddGrundsatzfragenPage passes an empty string, a namespace and a type name.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("0E4561B1-B792-4f4d-B646-A42936DBFA0B")
        , "Erhöhung des Bestands an fertigen und unfertigen Erzeugnissen"
        , "Erhöhung des Bestands an fertigen und unfertigen Erzeugnissen"
        , "Erhöhung des Bestands an fertigen und unfertigen Erzeugnissen"
        , null
        , 50
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // A row with this heading under Davon Vermerke is inserted later with its own GUID,
      // F6F5D7D6-..., so the two are separate records.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("1EC389D3-E4BB-405c-8684-A1786B0BF9A0")
        , "andere  aktivierte Eigenleistungen"
        , "andere  aktivierte Eigenleistungen"
        , "andere  aktivierte Eigenleistungen"
        , null
        , 75
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Inserts the row with id A0D58BB9-..., which the next two calls pass as their twelfth
      // argument. Changing this GUID alone breaks the match with those calls.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("A0D58BB9-042A-404e-AC44-D87C510D441A")
        , "Materialaufwand"
        , "Materialaufwand"
        , "Materialaufwand"
        , null
        , 150
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // The twelfth argument is the Materialaufwand id from the call above, and the sixth argument
      // starts again at 100 for rows that share it.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("48800308-B6B4-48c3-8FA4-930F07911C87")
        , "Aufwendungen für Roh-, Hilfs- und Betriebsstoffe und für bezogene Waren"
        , "Aufwendungen für Roh-, Hilfs- und Betriebsstoffe und für bezogene Waren"
        , "Aufwendungen für Roh-, Hilfs- und Betriebsstoffe und für bezogene Waren"
        , null
        , 100
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("A0D58BB9-042A-404e-AC44-D87C510D441A")
        , false
        , string.Empty
        , false
        , 3));
      // This is the second row that references A0D58BB9-..., numbered 200.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("72B1A8D5-300A-4eb5-9920-AC961575E115")
        , "Aufwendungen für bezogene Leistungen"
        , "Aufwendungen für bezogene Leistungen"
        , "Aufwendungen für bezogene Leistungen"
        , null
        , 200
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("A0D58BB9-042A-404e-AC44-D87C510D441A")
        , false
        , string.Empty
        , false
        , 3));
      // It references 64A9C893-..., which no call in this file inserts. The two rows that
      // reference it take 100 and 200.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("AF095887-785A-40a5-8FE3-A67E767073F8")
        , "Löhne und Gehälter"
        , "Löhne und Gehälter"
        , "Löhne und Gehälter"
        , null
        , 100
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("64A9C893-9693-432F-B78D-2B99E13A9771")
        , false
        , string.Empty
        , false
        , 3));
      // The same heading appears again under Davon Vermerke in InsertDavonVerMerkeDefaultDocuments
      // with GUID 1A614DEC-..., which is a distinct record.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("F86E3B27-57F0-44b5-A8C4-311A60E4941C")
        , "soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung"
        , "soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung"
        , "soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung"
        , null
        , 200
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("64A9C893-9693-432F-B78D-2B99E13A9771")
        , false
        , string.Empty
        , false
        , 3));
      // Inserts the Abschreibungen row, id 8CD813B5-..., which the next two calls name in their
      // twelfth argument. The row itself is numbered 250 under 0A805B50-....
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("8CD813B5-48C8-46ca-B908-9C5ECDE821FE")
        , "Abschreibungen"
        , "Abschreibungen"
        , "Abschreibungen"
        , null
        , 250
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // RenameAbschreibungen later updates this id, written there in upper case, and replaces its
      // three texts with ones that end in Sachanlagen.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("C1F12240-7E00-45ab-9794-0C548D1C0ED5")
        , "auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlage"
        , "auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlage"
        , "auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlage"
        , null
        , 100
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("8CD813B5-48C8-46ca-B908-9C5ECDE821FE")
        , false
        , string.Empty
        , false
        , 3));
      // This is the second row under 8CD813B5-..., numbered 200. The long text is passed unchanged
      // in all three text places.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("A658824B-D649-48f8-AB45-8B14A1664E2B")
        , "auf Vermögensgegenstände des Umlaufvermögens, soweit diese die in der Gesellschaft üblichen Abschreibungen überschreiten"
        , "auf Vermögensgegenstände des Umlaufvermögens, soweit diese die in der Gesellschaft üblichen Abschreibungen überschreiten"
        , "auf Vermögensgegenstände des Umlaufvermögens, soweit diese die in der Gesellschaft üblichen Abschreibungen überschreiten"
        , null
        , 200
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("8CD813B5-48C8-46ca-B908-9C5ECDE821FE")
        , false
        , string.Empty
        , false
        , 3));
      // Back under 0A805B50-..., the sixth argument resumes at 400, after the 250 used by
      // Abschreibungen.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("656AFC3A-8387-4e33-9D37-ADF47C93414A")
        , "Erträge aus Gewinnabführungsverträgen"
        , "Erträge aus Gewinnabführungsverträgen"
        , "Erträge aus Gewinnabführungsverträgen"
        , null
        , 400
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // A later migration inserts a Davon Vermerke row with this heading as E97CEE8F-.... Because
      // the GUIDs differ, each insert creates its own record.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("28BF63C6-517C-4798-84A2-165A8EBE87B1")
        , "Erträge aus Beteiligungen"
        , "Erträge aus Beteiligungen"
        , "Erträge aus Beteiligungen"
        , null
        , 500
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Numbered 600. From here through 1500, each call under 0A805B50-... adds 100.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("DADBBDF2-BDA7-49fc-8DDA-4380000A8735")
        , "Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens"
        , "Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens"
        , "Erträge aus anderen Wertpapieren und Ausleihungen des Finanzanlagevermögens"
        , null
        , 600
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // A Davon Vermerke counterpart, 4CFC17D1-..., is added by a later migration.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("604D84F6-0AEF-424d-8230-F89B201863D7")
        , "sonstige Zinsen und ähnliche Erträge"
        , "sonstige Zinsen und ähnliche Erträge"
        , "sonstige Zinsen und ähnliche Erträge"
        , null
        , 700
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Each GUID is parsed from a literal with Guid.Parse, so a malformed literal would throw
      // FormatException before any SQL for that row is built.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("D272B444-DDBB-4681-BCE6-B5A7C8FBEFEE")
        , "Abschreibungen auf Finanzanlagen und auf Wertpapiere des Umlaufvermögens"
        , "Abschreibungen auf Finanzanlagen und auf Wertpapiere des Umlaufvermögens"
        , "Abschreibungen auf Finanzanlagen und auf Wertpapiere des Umlaufvermögens"
        , null
        , 800
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Numbered 900. The matching income heading, Erträge aus Verlustübernahme, is the last call,
      // numbered 1500.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("20754CDD-90DC-4b67-9B89-ABF1A09B1561")
        , "Aufwendungen aus Verlustübernahme"
        , "Aufwendungen aus Verlustübernahme"
        , "Aufwendungen aus Verlustübernahme"
        , null
        , 900
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // InsertDavonVerMerkeDefaultDocuments adds a Davon Vermerke counterpart with GUID
      // AA10F0B3-....
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("83ABA46C-6036-40cd-B48D-C1935C259AFD")
        , "Zinsen und ähnliche Aufwendungen"
        , "Zinsen und ähnliche Aufwendungen"
        , "Zinsen und ähnliche Aufwendungen"
        , null
        , 1000
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Numbered 1100. AddBalanceSheetPositions also uses 1100 for Investitionszuschüsse, but
      // under a different reference GUID and last argument.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("1EE284CE-D4AE-4a23-B918-8440F0F54249")
        , "außerordentliche Erträge"
        , "außerordentliche Erträge"
        , "außerordentliche Erträge"
        , null
        , 1100
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Numbered 1200, directly after the 1100 row under the same reference GUID.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("523E26D9-4F06-4c2c-8482-CCDE2CC79681")
        , "außerordentliche Aufwendungen"
        , "außerordentliche Aufwendungen"
        , "außerordentliche Aufwendungen"
        , null
        , 1200
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // The counterpart under Davon Vermerke is 3ACBD2B0-..., inserted by a later migration.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("1ABD4B07-36DD-42f5-BB87-B9735263C373")
        , "Steuern vom Einkommen und vom Ertrag"
        , "Steuern vom Einkommen und vom Ertrag"
        , "Steuern vom Einkommen und vom Ertrag"
        , null
        , 1300
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // Numbered 1400 under 0A805B50-..., one step below the final row.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("DFEBA9C2-D41A-4908-8E75-D25AC000E47F")
        , "sonstige Steuern"
        , "sonstige Steuern"
        , "sonstige Steuern"
        , null
        , 1400
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
      // This is the last insert, numbered 1500. If any earlier call threw, this one never runs.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("CD482808-11D9-4b6b-B9A9-012CAB5E8244")
        , "Erträge aus Verlustübernahme"
        , "Erträge aus Verlustübernahme"
        , "Erträge aus Verlustübernahme"
        , null
        , 1500
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("0A805B50-A7C6-4DEC-81C6-04EDBBDE421A")
        , false
        , string.Empty
        , false
        , 3));
    }

    /// <summary>
    /// Executes nothing, so migrating down past this version leaves all 23 rows in place.
    /// </summary>
    public override void Down()
    {

    }
  }
}
