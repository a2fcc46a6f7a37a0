/*
 * Reshapes the default folder tree by sending a fixed series of native SQL commands, each built by
 * a DefaultConfigHelpers method from hard-coded ids, names and numbers. Up runs them strictly in
 * order: one folder update, two renames, renumberings for sections 6 to 12, six deletions, then
 * inserts of a new section 5 and its eight subfolders. No step has a try, so the first command
 * that throws ends Up and no later statement is sent. Some ids are touched by more than one step,
 * so reordering steps can change the end state.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20121115160000")] // Year, Month, Day, Hour, Min, Sec
    [Description("ChangeFolderStructure")]
    public class ChangeFolderStructure: Migration
    {
        public override void Up()
        {
            #region Kapitalrücklage

            // Updates one existing folder with a full set of values. The arguments have the same
            // shape as the insert calls below: name, sort value 200, number K.2, four flags, a
            // second folder id, then null and an empty string.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(
                                   new Guid("5b5949c2-f3e1-4da2-b401-494f1ffde0f2"),
                                   "Kapitalrücklage/Rücklagen bei GmbH & Co. KG/OHG", 200, "K.2",
                                    false, false, true, false,
                                   new Guid("dd650791-6617-4ab0-bb42-c40041fd5697"),
                                   null, string.Empty));
            #endregion


            #region Ms.2 Bericht
            // Only the name changes here. The same id is renumbered to 6.2 with sort value 200
            // further down, so after Up the folder has both the new name and the new number.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameFolder(new Guid("15e52b1a-398a-420e-aae7-80548685bd2a"),
                           "Prüfungsbericht (gebundenes und gesiegeltes Exemplar)"));
            #endregion

            #region Ms.4 Umbuchungsliste

            // This follows the same pattern as the rename above. This id is renumbered to 6.5 with
            // sort value 500 later in Up.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameFolder(new Guid("ea561076-2f19-497a-9b29-d46a152d36d9"),
                          "Umbuchungsliste (von Mandanten) inkl. Liste der festgestellten, aber nicht berücksichtigten Fehler"));
            #endregion

            #region Ms.2 ändern verschieben

            // Each renumbering passes a display number and an integer sort value equal to the last
            // number segment times 100. For example, 6 gets 600, 6.1 gets 100 and 6.10 gets 1000.
            // Because the value follows the position within a level, the same value can appear on
            // two levels, as 600 does for both 6 and 6.6.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("0ee1a927-661c-4637-89c5-055466aff0c2"),
                "6", 600));

            #endregion

            #region 6.1 Vorabeinschätzungsbegleitbogen

            // The children of section 6 are numbered 6.1 to 6.10 with sort values 100 to 1000. The
            // extra parentheses around the argument change nothing.
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("14d3e57e-9483-4fb6-a459-57d3f3a29a21"), "6.1", 100)));
            #endregion
            #region 6.2 Prüfungsbericht mit Anlagen
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("15e52b1a-398a-420e-aae7-80548685bd2a"), "6.2", 200)));
                                                                                              


            #endregion

            #region 6.3 Ms.10	Erlässe, Gesetze, Kommentare, HGB, AktG

            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("c8d9f734-e264-43ea-a11f-7a399fca41b6"), "6.3", 300)));
            #endregion

            #region 6.4 Ms.3	Jahresabschluss
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("91679bde-c73e-4800-b752-3552596e5959"), "6.4", 400)));
            #endregion

            #region 6.5 Ms.4 Umbuchungsliste
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("ea561076-2f19-497a-9b29-d46a152d36d9"), "6.5", 500)));
            #endregion

            #region 6.6 Ms. 16 Eingeholter Fachl. Rat
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("9ec8e375-cefe-47d9-b6d0-38cf7db9bf6e"), "6.6", 600)));
            #endregion

            #region 6.7 Ms.17	Rechercheergebnisse
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("baedc317-eb10-4061-9582-a43c24f1d1f4"), "6.7", 700)));
            #endregion

            #region 6.8	Ms.11	Bilanzrichtlinie-Gesetzes
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("1ba6c06a-fea2-4950-944d-bd2a02842c2c"), "6.8", 800)));
            #endregion

            #region 6.9	Ms.21	Leitsätze des IDW
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("e69cf521-2c44-40c1-9e39-23688e30a534"), "6.9", 900)));
            #endregion

            #region	6.10 Ms.23	E-DRS 14
            // 6.10 gets 1000, not 610, which keeps it after 6.9 at 900 in a numeric sort. A text
            // sort of the number strings would put 6.10 before 6.2.
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("57cdebe2-3c7b-4cb4-ba0d-b1ddeece70b7"), "6.10", 1000)));
            #endregion

            #region 7	Allgemeine Auftragsdaten
            // Section 7 takes 700 by the same rule, and its children restart at 100.
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("43e18596-cce6-4503-89bd-a3b2f563e306"), "7", 700)));
            #endregion

            #region 7.1	FK1	Allgemeine Auftragsdaten
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("d71c81ed-22e5-48dd-a63c-c7215156a9cc"), "7.1", 100)));
            #endregion
            #region 7.2	FK13.1	Unternehmensgrundlagen
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("f4312efd-0504-4c35-abab-2503cca224fb"), "7.2", 200)));
            #endregion

            #region 7.3	13.2	Analyse Rechtliche Verhältnisse
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("ee063236-14ff-4753-b59e-2660ffb36ab9"), "7.3", 300)));
            #endregion

            #region 8	Prüfungsstrategie
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("2986ae10-8409-4cb2-b3e9-6b839b84665c"), "8", 800)));
            #endregion

            #region  9	Prüfungsdurchführung
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("191802a9-bd43-4126-95d1-e13c2dd69869"), "9", 900)));
            #endregion

            #region 9.1	Internes Kontrollsystem
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("9c3c4daf-4afd-4753-bab2-d25bdb2ee238"), "9.1", 100)));
            #endregion

            #region	9.2	Prüfungshandlungen Aktiva
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("43b59384-1fde-430e-ad55-28eca5a05b20"), "9.2", 200)));
            #endregion

            #region 9.3	Prüfungshandlungen Passiva
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("3cf7a207-52d2-48c2-a2f2-b05f983496b9"), "9.3", 300)));
            #endregion

            #region 10	Abschlussphase
            // Section 10 at 1000 has the same value as 6.10 above, another case of one value used
            // on two levels.
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("2160e5a4-9a1b-49a1-bef9-36b4b2465331"), "10", 1000)));
            #endregion

            #region 10.1	AC 1.3	Management Letter abschließend
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("d7fb02dd-5d47-45af-a3f6-be32334479e9"), "10.1", 100)));
            #endregion

            #region 10.2	AC 1.4	Wichtige Diskussionen
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("4d7bc00d-5cdc-491e-b092-33357add0256"), "10.2", 200)));
            #endregion

            #region 10.3	AC 1.5	Mandanteninformationen
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("5e009feb-ecbf-467e-8daa-d1fc85165bc8"), "10.3", 300)));
            #endregion

            #region 11	Berichterstattung
            // Section 11 gets 1100, continuing the top-level series after section 10 at 1000.
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("c09d87d4-282a-4020-bd8b-8c65e839157b"), "11", 1100)));
            #endregion

            #region 11.1		... Darstellung des Prüfungsergebnis
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("18c4f7ec-4e9d-4668-a753-1485fd0096c7"), "11.1", 100)));
            #endregion

            #region 11.2		... Aufgliederung von Posten der Bilanz oder der Gewinn- und
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("eaaccc63-a399-414a-b397-7fff63130a81"), "11.2", 200)));
            #endregion

            #region 11.3		... Schutzklausel - Mangelfreie Buchführung und Jahresabsch
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("db6a0492-eaae-4faf-81ae-1b6f46625520"), "11.3", 300)));
            #endregion

            #region 12	Berichtskritik
            // Section 12 at 1200 is the last top-level renumbering. Its two children follow at 100
            // and 200.
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("6d7a6479-cf9d-46ef-bbec-4acea92694ae"), "12", 1200)));
            #endregion

            #region	12.1	BeeRe-Aktionsliste
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("faafdcd9-4906-4303-82d8-9ca4a9d5cc61"), "12.1", 100)));
            #endregion

            #region 12.2	Mangelmeldebogen
            this.ExecuteNativeCommand((DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("6e1a2d0b-0e60-4696-b152-0523c22dd688"), "12.2", 200)));


            #endregion

           

            #region alt löschen

            // These deletions run before the inserts below. Each one removes one old default
            // folder by id, and no insert reuses any of these ids.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(
                new Guid("ec14493d-2bbf-484b-9175-2d68094691e1")));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(
                new Guid("d7b23380-5538-4489-b135-682b30acd282")));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(
                new Guid("5eeb5710-1cf9-4650-8cad-ad5bb21a8ca7")));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(
                new Guid("92766c2d-ba8f-462c-aec1-eaa3409482e4")));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(
                new Guid("56f6323c-b2f4-411f-bf6e-10095f449909")));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new Guid("abddb4ff-3d78-4c40-97c0-7748bb812012")));

            #endregion

            #region neu erstellen

            // Creates section 5 with sort value 500, null in both id positions and an empty last
            // string. Its id is the ninth argument of each of the eight inserts that follow, so it
            // must be inserted first. If it ran later, those rows would refer to a folder that
            // does not exist yet.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"), 
                "Zahlenmodul garlalio", 500, "5",
                false, true, false, false,
                null,null, string.Empty));


            // Subfolders 5.1 to 5.8 use sort values 100 to 800. Only 5.1 and 5.2 pass a tenth id;
            // the others pass null there. Each subfolder repeats its own name as the last
            // argument.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("BCACBC6A-F984-46D7-9187-3AA22739E1A1"),
                "Grundsatzfragen", 100, "5.1",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"), 
                new Guid("18a3b449-e4c5-4994-8005-ceda136ac03d"), "Grundsatzfragen"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("93FEB123-753C-4FE9-B057-3B656A4D6ED8"),
                "Umbuchungsvorschlagsliste", 200, "5.2",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"),
                new Guid("9ddd96c1-0aa3-46c4-99c3-7e66b874b85b"), 
                "Umbuchungsvorschlagsliste"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("194FD5BD-1FAA-4C20-9938-C0F75B96C477"),
                "Kontennachweis",300, "5.3",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"), 
                null, "Kontennachweis"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("015416CF-A37E-463C-9115-78FF2E18A4F6"),
                "Jahresabschluss", 400, "5.4",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"),
                null, "Jahresabschluss"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("EEDDDB2C-AC5A-4609-9A32-DF414265E986"),
                "Vermögenslage", 500, "5.5",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"),
                null, "Vermögenslage"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("4772EF28-B0CD-4FF6-87F6-22F6323404C2"),
                "Ertragslage", 600, "5.6",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"),
                null, "Ertragslage"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("F26F381C-80D9-4293-B5A7-7AD23111C205"),
                "Sonstige Anlagen zum Prüfungsbericht", 700, "5.7",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"),
                null, "Sonstige Anlagen zum Prüfungsbericht"));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                new Guid("52606E17-F175-4015-BFE3-FBFFDA10CC02"),
                "Hauptteil Prüfungsbericht", 800, "5.8",
                false, true, false, false,
                new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"),
                null, "Hauptteil Prüfungsbericht"));
            
            #endregion
        }

        public override void Down()
        {
            
        }
    }
}
