/*
 * Inserts fourteen default documents, each followed by a document statement built from the same
 * Guid. The first two hang under the SonstigeErtraege default document, the other twelve under
 * SonstigerAufwand. The local variables name, position and guid are overwritten for each entry,
 * while headerLevel keeps its value of 3 throughout. Each default document uses its name for all
 * three text values and passes null for the outline label and both type strings. Each therefore
 * has no page class, unlike the page migrations.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130131131500")]
    [Description("Add Missing Financial Positions")]
    public class AddMissingFinancialPositions : Migration
    {
        public override void Up()
        {
            // 3.01 periodenfremde Erträge
            string name = "periodenfremde Erträge";
            // Position is the outline number's suffix times 100 within each parent, so 3.01 gives
            // 100 and 3.02 gives 200.
            int position = 100;
            // This value is set once and passed as the last argument to all fourteen inserts. It
            // is never reassigned.
            int headerLevel = 3;
            // The Guid string is parsed with new Guid for the insert and passed as text to the
            // second statement. A malformed string would throw FormatException before this entry's
            // SQL runs.
            string guid = "B2E6090A-E5FD-4F48-9D36-BFDB09942927";
            // The parent is the SonstigeErtraege constant, which is shared with the 3.02 entry
            // only.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigeErtraege, false, "", false, headerLevel));
            // This is the Obsolete variant of the document insert, as in the page migrations of
            // the same period. It follows directly after its own default document insert.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 3.02 übrige sonstige betriebliche Erträge
            name = "übrige sonstige betriebliche Erträge";
            // Only name, position and guid are reassigned here. headerLevel still holds 3 from the
            // first entry.
            position = 200;
            guid = "132B3F97-1231-4B4D-AC8A-02384A0326FD";
            // Same parent and flags as 3.01. Only the Guid, name and position 200 differ.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigeErtraege, false, "", false, headerLevel));
            // Built from the 3.02 Guid, so it pairs with the default document inserted just above.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));






            // 4.01 periodenfremde Aufwendungen
            name = "periodenfremde Aufwendungen";
            // Position restarts at 100 because the 4.xx entries hang under a different parent,
            // SonstigerAufwand, so numbering is per parent.
            position = 100;
            guid = "FAC59FDC-BBD9-4D93-8412-0CBF3E7ADDC7";
            // This and the next eleven inserts all name SonstigerAufwand as the parent.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.02 Einstellungen in den Sonderposten mit Rücklageanteil
            name = "Einstellungen in den Sonderposten mit Rücklageanteil";
            // 4.02 gives 200, following the suffix-times-100 rule.
            position = 200;
            guid = "60D1EF22-4FDA-4B15-BE7F-5E51E55C3E58";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.03 personalähnliche Aufwendungen
            name = "personalähnliche Aufwendungen";
            // 4.03 gives 300.
            position = 300;
            guid = "76094366-0F43-4F56-AB1B-74B9DBFEA88E";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.04 Mieten, Pachten, Raumaufwendungen
            name = "Mieten, Pachten, Raumaufwendungen";
            // 4.04 gives 400.
            position = 400;
            guid = "6F6C3CA0-1D08-4689-BCD7-55375E4E0813";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.05 Gebühren, Beiträge, Versicherungen (ohne Kfz)
            name = "Gebühren, Beiträge, Versicherungen (ohne Kfz)";
            // 4.05 gives 500.
            position = 500;
            guid = "832BDAEC-F01B-4419-9880-EAF9EC4CBE22";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.06 Fahrzeugaufwendungen
            name = "Fahrzeugaufwendungen";
            // 4.06 gives 600.
            position = 600;
            guid = "865F6C59-9E7C-488F-9ADA-C8D3B7F0A051";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.07 Betriebs- und Instandhaltungsaufwendungen
            name = "Betriebs- und Instandhaltungsaufwendungen";
            // 4.07 gives 700.
            position = 700;
            guid = "81DAFE85-09FA-467C-855D-78EABC8BE32C";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.08 Verwaltungsaufwendungen
            name = "Verwaltungsaufwendungen";
            // 4.08 gives 800.
            position = 800;
            guid = "202900DA-9958-4384-912F-8B6B2FBE2749";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.09 Vertriebsaufwendungen
            name = "Vertriebsaufwendungen";
            // 4.09 gives 900.
            position = 900;
            guid = "12531AD0-44C8-49B9-A10F-139AF600CD9A";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));

            // 4.10 Abschreibung auf Forderungen
            name = "Abschreibung auf Forderungen";
            // 4.10 gives 1000, so a two-digit suffix still keeps numeric order: 1000 sorts after
            // 900, where the text "4.10" would not.
            position = 1000;
            guid = "2029D249-A08A-4F05-A679-E5A61947EF4E";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));            

            // 4.11 Zuführung zu den übrigen sonstigen Rückstellungen
            name = "Zuführung zu den übrigen sonstigen Rückstellungen";
            // 4.11 gives 1100.
            position = 1100;
            guid = "FB19799F-9518-4AFB-870E-77690BDA0D11";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));            

            // 4.12 übrige sonstige betriebliche Aufwendungen
            name = "übrige sonstige betriebliche Aufwendungen";
            // 4.12 gives 1200, the highest position among these entries under SonstigerAufwand.
            position = 1200;
            guid = "3F190752-D1E4-4858-92C1-9C27D65ED8B8";
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, null, position, null, null, false, true, true,
                GarlaLio.Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand, false, "", false, headerLevel));
            // This is the last pairing. Every one of the fourteen Guids gets exactly one default
            // document insert and one document insert.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));
        }
        public override void Down()
        {
        }        
    }
}
