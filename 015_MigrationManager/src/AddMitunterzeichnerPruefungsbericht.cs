/*
 * Registers the MitunterzeichnerPruefungsbericht default document, creates the document from it,
 * then inserts the Mitunterzeichner default folder, all through SQL strings built by
 * DefaultConfigHelpers. The folder insert references both the Prüfungsbericht folder guid and the
 * new document id, so it runs after the two document inserts. A last command sets new numbering on
 * one further folder, identified by a fixed guid.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20150324082800")]
    [Description("AddMitunterzeichnerPruefungsbericht")]
    public class AddMitunterzeichnerPruefungsbericht : Migration
    {

        public override void Up()
        {
            var documentId = Constants.WpDefaultDocumentGuid.MitunterzeichnerPruefungsbericht;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId
                    , Resources.MitunterzeichnerPruefungsbericht
                    , Resources.MitunterzeichnerPruefungsbericht
                    , Resources.MitunterzeichnerPruefungsbericht
                    , "AWmLIT037021"
                    , 857668
                    , Resources.WPnLITPruefungWPn
                    , Resources.NoValue
                    , false
                    , false
                    , false
                    , Constants.WpDefaultDocumentGuid.MenuVII
                    , false
                    , string.Empty
                    , true
                )
            );

            // documentId is a Guid here, so ToString gives the lower-case hyphenated form that
            // this string-based helper receives.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId.ToString()));

            var sqlDefaultFolder = DefaultConfigHelpers.GetSQLInsertDefaultFolder(
                    Constants.WpDefaultFolderGuid.Mitunterzeichner
                    , "kP030,kp091"
                    , 454444
                    , Resources.kP40Str
                    , false //NoAW 
                    , false //NoAnsprechpartner
                    , true //WpNProlongation
                    , false //IsFinalFolderMirror
                    , Constants.WpDefaultFolderGuid.Prüfungsbericht
                    , documentId
                    , string.Empty //Path
                );

            ExecuteNativeCommand(sqlDefaultFolder);

            // Sets the numbering of the folder with this fixed id to the comma-separated codes
            // given, passed as they stand.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolderNumbering(new Guid("f3407199-e60b-4e0c-8a14-04d72fabd2f4"), "050,09p005"));

        }

        public override void Down()
        {
        }
    }
}
