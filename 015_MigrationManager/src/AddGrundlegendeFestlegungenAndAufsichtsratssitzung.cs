/*
 * Four migrations that add or adjust default documents and folders through SQL text built by
 * DefaultConfigHelpers and run with ExecuteNativeCommand. AddGrundlegendeFestlegungen inserts a
 * document and a folder that refers to it. AddVorabdurchfuehrungMPH inserts a document only.
 * AddTeilnahmeAufsichtsratssitzung inserts a document and points an existing folder at it.
 * ChangeTeilnahmeAufsichtsratssitzungPosition rewrites that same document through the update
 * helper. The last two share one document GUID, and the update relies on the row that the insert
 * created.
 */
using System;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Mindscape.LightSpeed.Migrations.Migration("20110822144341")]
    [System.ComponentModel.Description("Grundlegende Festlegungen")]
    public class AddGrundlegendeFestlegungen : Mindscape.LightSpeed.Migrations.Migration
    {
        public AddGrundlegendeFestlegungen()
        {
        }

        public override void Up()
        {
            // The document GUID comes from the WpDefaultDocumentGuid constant rather than a
            // literal. The folder insert below passes the same constant, and that shared value
            // joins the two rows.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                WpDefaultDocumentGuid.GrundlegendeFestlegungen, "Grundlegende Festlegungen",
                "Grundlegende Festlegungen", "Grundlegende Festlegungen", "", 1,
                "F00-R01-a", "", true, false, true, new Guid("2CDB6E1E-44FE-4759-9EE5-F7CB65C3A810"), true, string.Empty, false));

            // Runs after the document insert, so the document that this folder references already
            // exists.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("B7A0D593-B9CD-4D53-807B-B2DB174830DD"), 
                "Grundlegende Festlegungen", 100, "", false, false, false, false, 
                new Guid("2080317A-4F59-48C4-8A54-D6FCB589E736"), WpDefaultDocumentGuid.GrundlegendeFestlegungen, string.Empty));
        }

        public override void Down()
        {
        }
    }

    [Mindscape.LightSpeed.Migrations.Migration("20110919144341")]
    [System.ComponentModel.Description("Vorabdurchführung prüffeldübergreifender Mindestprüfungshandlungen")]
    public class AddVorabdurchfuehrungMPH : Mindscape.LightSpeed.Migrations.Migration
    {
        public AddVorabdurchfuehrungMPH()
        {
        }

        public override void Up()
        {
            // Only a document is added here; no folder is inserted or updated for it.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("5544D94A-F8CB-4FDB-B6F3-7A79E7C7CEE5"), 
                "Vorabdurchführung prüffeldübergreifender Mindestprüfungshandlungen",
                "Vorabdurchführung prüffeldübergreifender Mindestprüfungshandlungen", 
                "Vorabdurchführung prüffeldübergreifender Mindestprüfungshandlungen", 
                "", 1, "F00-R01-a", "", true, false, true, 
                new Guid("151E43ED-3F15-46F9-91A2-7240B7FBC737"), true, string.Empty, false));
        }

        public override void Down()
        {
        }
    }

    [Mindscape.LightSpeed.Migrations.Migration("20110922144341")]
    [System.ComponentModel.Description("Teilnahme an der Aufsichtssratssitzung")]
    public class AddTeilnahmeAufsichtsratssitzung : Mindscape.LightSpeed.Migrations.Migration
    {
        public AddTeilnahmeAufsichtsratssitzung()
        {
        }

        public override void Up()
        {
            // This GUID literal is repeated in the folder update below and in
            // ChangeTeilnahmeAufsichtsratssitzungPosition. All copies must stay identical for
            // those statements to reach this document.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid("9303cb7a-3e60-490f-ba71-28744b92f8ee"),
                                                                                                      "Durchführung Aufsichtsratssitzung",
                                                                                                      "Durchführung Aufsichtsratssitzung",
                                                                                                      "Durchführung Aufsichtsratssitzung",
                                                                                                      "",  1,
                                                                                                      "F00-R01-a", "",  true, false, true,
                                                                                                      new Guid("A18764CB-4FE4-47D1-B524-092254F8DFEB"), 
                                                                                                      true, string.Empty, false));

            // Updates an existing folder instead of inserting one, so a folder with this GUID must
            // already be in the database. The document GUID argument points it at the document
            // inserted just above.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("0282E488-F7BC-4E91-B0DB-069B91A25527"),
                                                                         "Sitzungen, Fragebögen und Unbefangenheit", 250, "", false, 
                                                                         false, false, false, new Guid("8D441FDA-00AC-403B-9AC6-B0A68A6740E5"),
                                                                         new Guid("9303cb7a-3e60-490f-ba71-28744b92f8ee"), 
                                                                         string.Empty));
        }

        public override void Down()
        {
        }
    }

    /// <summary>
    /// Carries the same Description as AddTeilnahmeAufsichtsratssitzung; only the version string
    /// and the class name tell the two apart.
    /// </summary>
    [Mindscape.LightSpeed.Migrations.Migration("20111017144341")]
    [System.ComponentModel.Description("Teilnahme an der Aufsichtssratssitzung")]
    public class ChangeTeilnahmeAufsichtsratssitzungPosition : Mindscape.LightSpeed.Migrations.Migration
    {
        public ChangeTeilnahmeAufsichtsratssitzungPosition()
        {
        }

        public override void Up()
        {
            // Passes exactly the values that AddTeilnahmeAufsichtsratssitzung inserted, this time
            // to the update variant of the helper. It targets the row by the same document GUID,
            // so it relies on that insert having run before it.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateDefaultDocument(new Guid("9303cb7a-3e60-490f-ba71-28744b92f8ee"),
                                "Durchführung Aufsichtsratssitzung",
                                "Durchführung Aufsichtsratssitzung",
                                "Durchführung Aufsichtsratssitzung",
                                "", 1,
                                "F00-R01-a", "", true, false, true,
                                new Guid("A18764CB-4FE4-47D1-B524-092254F8DFEB"),
                                true, string.Empty, false));
        }

        public override void Down()
        {
        }
    }
}
