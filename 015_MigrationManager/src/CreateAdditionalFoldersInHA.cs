/*
 * Seeds a default folder tree of three top-level folders, each followed by its two subfolders.
 * Every call builds an insert through DefaultConfigHelpers.GetSQLInsertDefaultFolder and runs it
 * as native SQL. A subfolder passes its parent's Guid as the ninth argument, and top-level folders
 * pass null there, so each parent is inserted before the children that name it. The integer third
 * argument rises from 2 to 12 in call order, skipping 5 and 9.
 */
using System;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{    
    [Migration("20110209091122")]
    [System.ComponentModel.Description("Create Additional Folders in Hauptakte")]
    public class CreateAdditionalFoldersInHA : Migration
    {
        public CreateAdditionalFoldersInHA()
        {
        }

        public override void Up()
        {
            #region Modul Auftragsplanung

            // This is a top-level folder with a null parent. It is the only call in this method
            // whose fourth boolean flag is true.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("B493CED1-8510-47a1-9080-158F1DF9539D"),
                               string.Empty, 2, "Rechtsformspezifika", true, true, false, true, null, null,
                               string.Empty));
            
           #region Unterordner Rechtsformspezifika

            // The parent Guid repeats the literal of the folder above as a separate string. Both
            // copies must stay identical, or this subfolder is linked to a different Guid.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("F6C4EC53-22EC-416B-8D13-BED8CB67D7D3"),
                                string.Empty, 3, "Personengesellschaften", true, true, false, false, new Guid("B493CED1-8510-47a1-9080-158F1DF9539D"),
                                null,
                                string.Empty));

            // This is the second child of the same parent, with the next number, 4.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("4C17161E-C77E-4336-96A8-627B7AE91B05"),
                                string.Empty, 4, "Kapitalgesellschaften", true, true, false, false, new Guid("B493CED1-8510-47a1-9080-158F1DF9539D"),
                                null,
                                string.Empty));
            
            #endregion



            // This is the second top-level folder; the numbering jumps from 4 to 6 here.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("38D9939B-A605-4dee-8A9F-03B0F8568CAE"), 
                               string.Empty, 6, "Stundensätze der Mitarbeiter", true, true, false, false, null, null,
                               string.Empty));

            #region Unterordner Stundensätze der Mitarbeiter

            // The children of the folder above reuse its Guid literal as their parent, exactly as
            // written there.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("10BC404C-C880-41a1-99F4-FAD67F78F082"), 
                               string.Empty, 7, "Bearbeitungszeit", true, true, false, false, new Guid("38D9939B-A605-4dee-8A9F-03B0F8568CAE"), null,
                               string.Empty));

            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("9106DA64-49BB-4e84-BDD5-0126C222878B"), 
                               string.Empty, 8, "Mandantenwechsel", true, true, false, false, new Guid("38D9939B-A605-4dee-8A9F-03B0F8568CAE"), null,
                               string.Empty));

            #endregion
            
            // The folder Guid is parsed with new Guid from
            // WpDefaultFolderGuid.NebenkostenInIntelliDok, so that constant must be a valid Guid
            // string or the constructor throws. RenumberChildDefaultFolders later sets this
            // folder's IntOrder to 4.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid(WpDefaultFolderGuid.NebenkostenInIntelliDok), 
                               string.Empty, 10, "Nebenkosten im IntelliDok", true, true, false, false, null, null,
                              string.Empty));

            #region Unterordner Nebenkosten im IntelliDok

            // The parent is parsed from the same constant as the folder above, so the link does
            // not depend on a repeated literal.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("23E4C743-F924-4822-8032-0CB3774BBF04"), 
                               string.Empty, 11, "ReDesk kostbar", true, true, false, false, new Guid(WpDefaultFolderGuid.NebenkostenInIntelliDok),
                   null,
                               string.Empty));

            // This is the last child of that parent, numbered 12.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("BBCD11FE-A1F0-4876-8641-49DF27C688BA"), 
                               string.Empty, 12, "Umsatzsteuer-üÜ-Meldung einkürzen", true, true, false, false, new Guid(WpDefaultFolderGuid.NebenkostenInIntelliDok), null,
                               string.Empty));
            
            #endregion
            #endregion
        }

        public override void Down()
        {

        }
    }
}
