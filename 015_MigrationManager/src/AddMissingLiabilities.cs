/*
 * Adds five default documents on the liabilities side. Three go under Eigenkapital at positions
 * 400, 500 and 700, and two go under GezeichnetesKapitalKapitalanteile at 100 and 200.
 * positionLevel 2 is used for all of them. Each region runs GetSQLInsertDefaultDocument and then
 * GetSQLInsertDocumentByDefaultDocument with the same Id. The Ids of the three Eigenkapital
 * entries are the ones that UpdatePositions, which carries a later version string, deletes from
 * WpDocuments and WpDefaultDocuments.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120910104300")]
    [Description("Add Missing Liabilities")]
    public class AddMissingLiabilities : Migration
    {
        public override void Up()
        {
            #region Gewinn-/Verlustvortrag
            var name = "Gewinn-/Verlustvortrag";
            var position = 400;
            // Assigned once, so level 2 carries into all five regions, including the two under
            // GezeichnetesKapitalKapitalanteile.
            var positionLevel = 2;
            // UpdatePositions deletes this Id together with its WpDocuments rows, so changes made
            // here do not outlast that migration.
            var docToAddId = "B5BA2341-E79C-46C3-B712-8F7D309B9B86";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Jahresüberschuss/-fehlbetrag
            name = "Jahresüberschuss/-fehlbetrag";
            position = 500;
            docToAddId = "E0988540-74D0-455E-8AFC-462F714D97C9";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Bilanzgewinn/-verlust
            name = "Bilanzgewinn/-verlust";
            // The value 700 leaves a gap after 500 among the Eigenkapital children.
            // UpdatePositions later adds other Eigenkapital entries at 140 and 170.
            position = 700;
            docToAddId = "1E30D1D4-4650-48E6-B3CA-C45E27FB9EDE";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Komplementär
            name = "Komplementär";
            // The positions restart at 100 because this entry and the next sit under
            // GezeichnetesKapitalKapitalanteile and are ordered only against each other.
            position = 100;
            docToAddId = "9E75F71F-21C1-40FE-BA97-B679C2EB33C2";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Kommanditisten
            name = "Kommanditisten";
            position = 200;
            docToAddId = "3758EDE5-6005-45E0-93A1-5A4D2F08E503";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion
        }

        /// <summary>
        /// Down executes no statement, so reverting keeps the five default documents and their
        /// per-document copies.
        /// </summary>
        public override void Down()
        {
            
        }
    }
}
