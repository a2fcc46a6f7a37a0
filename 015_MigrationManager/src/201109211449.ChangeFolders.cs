/*
 * Reshapes stored folder rows by running a fixed sequence of native SQL commands in the LightSpeed
 * migration's Up method. Each command string comes from a DefaultConfigHelpers call and is passed
 * straight to ExecuteNativeCommand. The migration keeps no state of its own and only supplies
 * literal folder GUIDs, folder codes, counters, names, flags and referenced GUIDs. The commands
 * run top to bottom, and several later calls pass GUIDs that earlier calls insert, update or
 * renumber. The order of the statements is therefore part of the result.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using MigrationManager;

namespace MigrationManager
{
    /// <summary>
    /// Ändert Ordner so ab, dass sie in den neuen Standard übernommen werden können.
    /// </summary>
    [Migration("20110921144920")]
    public class ChangeFolders : Migration
    {
        /// <summary>
        /// Runs every folder command in source order. Some GUIDs that are set up early are passed
        /// again as the ninth argument of later calls. The Änderungen - Prüfung folder inserted
        /// mid-method is named by the Aufmaße, Urlaub and Recall gebracht calls. The Bautagebuch
        /// update comes before the Regiebericht and Bericht updates that name it. The last insert
        /// names the Endkontrolle folder renumbered above. The \x escapes are padded to four hex
        /// digits because C# reads up to four hex characters after \x, so \xdfe would pull the
        /// following e into the code point.
        /// </summary>
        public override void Up()
        {
            //Kostenplan
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLDeleteDefaultFolder(new System.Guid("{A3E256DD-FB95-49b2-BCB4-F57F04672FD6}")));
            // Kostenplan: the numbering call gets code 00-00.10 and value 10, and the reset call
            // that follows targets the same GUID, so this pair must stay in this order. The third
            // argument of the numbering calls grows in steps of 10 down the method: 10, 20, 50,
            // then 60 through 130 for the 16-13 folders.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("{7B94A5C5-895A-4ebd-8AE0-A6B10B266922}"), "00-00.10", 10));
            // Comes after the numbering update for the same GUID, and the reset is looked up by
            // that GUID as the default folder id.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLResetFolderByWpDefaultFolderId(new System.Guid("{7B94A5C5-895A-4ebd-8AE0-A6B10B266922}")));
            //Rechnungen
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("{478E3169-96E1-41f8-BA2A-B79F1F6A32A9}"), "00-00.14", 20));
            // Same pair as Kostenplan: the Rechnungen numbering call, with 00-00.14 and 20, runs
            // just before this reset for the same GUID.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLResetFolderByWpDefaultFolderId(new System.Guid("{478E3169-96E1-41f8-BA2A-B79F1F6A32A9}")));
            //Arbeitsanweisung
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("{816CDF72-4F6F-413c-93BA-3D957B567973}"), "00-00.15", 0,"Arbeitsanweisung", true, false, false, false, new Guid("{8AE9F71A-6842-4c4d-BC92-03EC58B8C897}"), null, ""));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(Guid.Empty, "", 50));
            //Stundenerfassung Formulare
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{BBD632F4-097C-4af7-B16E-F8FAEE69CC19}"), "16-13.32", 60));
            //QS - Allgemein
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{EC5F4157-3F29-40ac-8E76-F0CE40F92321}"), "16-13.21", 70));
            //QS - Auftrag - Baubesprechung
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{AAE79710-725A-4b02-9D12-F98D6A6466B6}"), "16-13.22", 80));
            //QS - Auftrag - Wöchentliche Qualitätsbegehung/Qualitätstagebuch
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{548886D7-0DAD-4528-83E1-95FB08CA20C4}"), "16-13.23", 90));
            //QS - Endkontrolle
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{B8ADBD62-DA85-4fc7-8C13-53FFD08C3B05}"), "16-13.24", 100));
            //QS - Mängelliste
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{F438667E-84A1-444f-891E-AA33AE974C74}"), "16-13.25", 110));
            //QS - Abnahmeprotokoll + Vorabnahmeprotokoll
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{88647E13-ECC6-4f59-9434-4EE6E33029C0}"), "16-13.26", 120));
            //QS - Stundenerfassung - Tagesbericht
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new System.Guid("{02F999E0-8B88-4cc9-88AF-5927F44557AE}"), "16-13.31", 130));
            //Änderungen - Formulare
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameFolder(new System.Guid("{AAE79710-725A-4b02-9D12-F98D6A6466B6}"), "16-13.41"));
            //Änderungen - Prüfung - Baustellenbesprechung
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("{C9867772-6A85-4a43-B4DA-1C7E1ABC4CB0}"), "16-13.51", 0, "Änderungen - Pr\x00fcfung", false, false, true, false, null, null, ""));

            //Aufmaße
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("{1F7D2441-C36C-482c-B6A6-377078FA4404}"),"00-00.16",0,"Aufma\x00dfe",true,false,false,false,new Guid("{C9867772-6A85-4a43-B4DA-1C7E1ABC4CB0}"),new Guid("{8AE9F71A-6842-4c4d-BC92-03EC58B8C897}"),""));
            //Urlaub
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("{7119E187-F3B6-49ee-9080-FEDF29502F1E}"),"01-01.03",0,"Urlaub",false,false,true,false,new Guid("{C9867772-6A85-4a43-B4DA-1C7E1ABC4CB0}"),new Guid("{C9867772-6A85-4a43-B4DA-1C7E1ABC4CB0}"),""));
            
            
            //Recall gebracht
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("{ACE9AE5E-D089-4471-A574-32C2CEFB8BC3}"),"", 0, "Recall gebracht",true,false,false,false,new Guid("{C9867772-6A85-4a43-B4DA-1C7E1ABC4CB0}"), null, ""));

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(Guid.Empty, "", 0, "", false, false, false, false, new Guid("{C27358BA-7EBF-4d79-83AD-549D5A7B38CE}"), null, ""));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(Guid.Empty, "", 0, "", false, false, false, false, new Guid("{C27358BA-7EBF-4d79-83AD-549D5A7B38CE}"), null, ""));

            //Recall abzuholen
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("{A9C87F1A-F601-4e96-9213-8645F81E6B9A}"),"", 0, "Recall abzuholen", true, false, false, false, new Guid("{C27358BA-7EBF-4d79-83AD-549D5A7B38CE}"), null, ""));

            //Bautagebuch
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("{FD70ABBD-0563-4640-9DB4-E4D4256D8C9F}"),"", 0, "Bautagebuch",true,false,false,false, null, null,""));
            
            //Regiebericht
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("{D7C827DF-BE94-4951-8278-90461F1AFCCF}"), "", 0, "Regiebericht", false, true, false, false, new Guid("{FD70ABBD-0563-4640-9DB4-E4D4256D8C9F}"), null, ""));
            
            //Bericht
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(new Guid("{665DECD5-F0C8-4445-8965-2AA48A2C9BBB}"),"",0,"Bericht",false,false,true,false,new Guid("{FD70ABBD-0563-4640-9DB4-E4D4256D8C9F}"), null, ""));
            
            
            //16-13.52 Mängelfanyalyse
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("{E7BEC318-FF5A-4d6d-9B99-76491AE4B168}"), "16-13.52", 0, "M\u00e4ngelfanyalyse", false, false, true, false, new Guid("{B8ADBD62-DA85-4fc7-8C13-53FFD08C3B05}"), Guid.Empty, ""));

        }

        public override void Down()
        {
        }
    }
}
