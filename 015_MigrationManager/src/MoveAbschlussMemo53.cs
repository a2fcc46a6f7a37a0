/*
 * Rearranges the document tree. Abschlussmemo, Berichtskritik and QS move under the 58638D1F...
 * node, which RenameMenuItems names VII. auftragsbezogene QS, and §53 moves under 86B26604....
 * Each move first updates the template row in WpDefaultDocuments and then the matching WpDocuments
 * rows of every Jahresabschluss.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120823163000")]
    [Description("Move Abschlussmemo from VI to VII, §53 from VII to VI, Berichtskritik and QS from VIII to VII")]
    public class MoveAbschlussMemo53 : Migration
    {
        public override void Up()
        {
            // ABSCHLUSSMEMO
            var tmp = @"UPDATE WpDefaultDocuments SET ParentDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0', Position = 150 WHERE Id = 'CED507E9-C3D1-4529-A0F1-ABE697A1910C' AND ParentDefaultDocumentId = '86B26604-D296-4AD6-A9EA-41ACEB608525'";
            // The template update also matches the old ParentDefaultDocumentId. A row that has
            // already been moved, or sits under some other parent, is left alone, so running this
            // again changes nothing.
            ExecuteNativeCommand(tmp);

            // A correlated subquery reparents each document to the row built from the target
            // default document within the same JahresabschlussId. If a Jahresabschluss has no such
            // row, ParentWpDocumentId becomes NULL. Unlike the template update, this one is not
            // filtered by the old parent, so every document made from this default document moves.
            tmp = @"UPDATE WpDocuments SET WpDocuments.Position = 150, WpDocuments.ParentWpDocumentId = (SELECT Id FROM WpDocuments wd2 WHERE wd2.WpDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0' AND wd2.JahresabschlussId = WpDocuments.JahresabschlussId) WHERE WpDocuments.WpDefaultDocumentId = 'CED507E9-C3D1-4529-A0F1-ABE697A1910C'";
            ExecuteNativeCommand(tmp);

            // §53
            tmp = @"UPDATE WpDefaultDocuments SET ParentDefaultDocumentId = '86B26604-D296-4AD6-A9EA-41ACEB608525', Position = 400 WHERE Id = 'A729BADF-D9C1-44D1-9FD5-CFD001C8D8BC' AND ParentDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0'";
            // §53 goes the opposite way, into the node that Abschlussmemo left, at position 400.
            ExecuteNativeCommand(tmp);

            tmp = @"UPDATE WpDocuments SET WpDocuments.Position = 400, WpDocuments.ParentWpDocumentId = (SELECT Id FROM WpDocuments wd2 WHERE wd2.WpDefaultDocumentId = '86B26604-D296-4AD6-A9EA-41ACEB608525' AND wd2.JahresabschlussId = WpDocuments.JahresabschlussId) WHERE WpDocuments.WpDefaultDocumentId = 'A729BADF-D9C1-44D1-9FD5-CFD001C8D8BC'";
            ExecuteNativeCommand(tmp);

            // BERICHTSKRITIK + QS
            tmp = @"UPDATE WpDefaultDocuments SET ParentDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0', Position = 100 WHERE Id = 'A7E6133D-1A83-4134-9FB6-E10BA3050C6D' AND ParentDefaultDocumentId = 'BC099BDC-96F9-4A8B-8668-F28394CAFFD1'";
            // Both entries leave BC099BDC..., which RenameMenuItems names VIII. interne Nachschau.
            // Under their new parent they take positions 100 and 200, placing Abschlussmemo at 150
            // between them.
            ExecuteNativeCommand(tmp);

            tmp = @"UPDATE WpDocuments SET WpDocuments.Position = 100, WpDocuments.ParentWpDocumentId = (SELECT Id FROM WpDocuments wd2 WHERE wd2.WpDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0' AND wd2.JahresabschlussId = WpDocuments.JahresabschlussId) WHERE WpDocuments.WpDefaultDocumentId = 'A7E6133D-1A83-4134-9FB6-E10BA3050C6D'";
            ExecuteNativeCommand(tmp);

            tmp = @"UPDATE WpDefaultDocuments SET ParentDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0', Position = 200 WHERE Id = '4E40711E-4F25-4040-9350-ACD55230DE6E' AND ParentDefaultDocumentId = 'BC099BDC-96F9-4A8B-8668-F28394CAFFD1'";
            ExecuteNativeCommand(tmp);

            tmp = @"UPDATE WpDocuments SET WpDocuments.Position = 200, WpDocuments.ParentWpDocumentId = (SELECT Id FROM WpDocuments wd2 WHERE wd2.WpDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0' AND wd2.JahresabschlussId = WpDocuments.JahresabschlussId) WHERE WpDocuments.WpDefaultDocumentId = '4E40711E-4F25-4040-9350-ACD55230DE6E'";
            ExecuteNativeCommand(tmp);
        }

        public override void Down()
        {
        }
    }
}
