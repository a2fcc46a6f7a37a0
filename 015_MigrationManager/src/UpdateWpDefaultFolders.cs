/*
 * Links six default folders to default documents, then detaches the folders that pointed at the
 * UserDefined default document and adds one new UserDefined default folder.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;
using GarlaLio.Interface;
using System.Collections.Generic;

namespace MigrationManager
{
    [Migration("20130201201900")]
    [Description("Update the WpDefaultFolders coresponding WpDefaultDocuments")]
    public class UpdateWpDefaultFolders : Migration
    {
        public override void Up()
        {
            string sql = "UPDATE WpDefaultFolders SET WpDefaultDocumentId='{0}' WHERE Id='{1}'";
            // Keys are folder Id strings and values are Guid constants. Dictionary.Add throws on a
            // duplicate key before any SQL has run.
            Dictionary<string, Guid> tableMapping = new Dictionary<string, Guid>();
            tableMapping.Add("9FE53E19-2581-4419-8B74-192194EA19DD", Constants.WpDefaultDocumentGuid.ImmaterielleVermoegensGegenstaende);
            tableMapping.Add("195456FE-89E3-41D8-B54E-B7B0B5669818", Constants.WpDefaultDocumentGuid.Sachanlagen);
            tableMapping.Add("BACC5FA0-49AD-4719-B0F4-7476DBF9726C", Constants.WpDefaultDocumentGuid.Finanzanlagen);
            tableMapping.Add("E3C03EC2-B269-4A7A-B083-E179FC887185", Constants.WpDefaultDocumentGuid.Vorraete);
            tableMapping.Add("E0418B3B-F3B5-4F86-9DD4-C29B86415F0C", Constants.WpDefaultDocumentGuid.Forderungen);
            tableMapping.Add("DD650791-6617-4AB0-BB42-C40041FD5697", Constants.WpDefaultDocumentGuid.Eigenkapital);
            foreach (var item in tableMapping)
            {
                // Fills the template as value then key, so the first pair sets the
                // ImmaterielleVermoegensGegenstaende Guid on folder 9FE53E19-.... A key with no
                // matching row updates nothing and raises no error.
                ExecuteNativeCommand(string.Format(sql, item.Value, item.Key));
            }

            // This subquery is embedded as text in the next two commands, so it is evaluated
            // separately each time.
            string selectScript = string.Format("SELECT Id FROM WpDefaultFolders WHERE WpDefaultDocumentId='{0}'", Constants.WpDefaultDocumentGuid.UserDefined);
            
            // This must run before the next command, which clears WpDefaultDocumentId. After that,
            // this subquery would match no folders and the WpFolders rows would keep their
            // documents.
            this.ExecuteNativeCommand(string.Format("UPDATE WpFolders SET WpDocumentId=null WHERE WpDefaultFolderId IN ({0})", selectScript));
            // Adding 20000 moves these folders past the 9900 of the new folder, so a folder at 300
            // ends up at 20300.
            this.ExecuteNativeCommand(string.Format("UPDATE WpDefaultFolders SET WpDefaultDocumentId=null, Comment='EmptyFolder', Position=Position+20000 WHERE Id IN ({0})", selectScript));

            // The new default folder uses the UserDefined folder constant, position 9900, and the
            // UserDefined default document. It is added only after the old links are cleared.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(Constants.WpDefaultFolderGuid.UserDefined, "", 9900, "", false, false, true, true, null, Constants.WpDefaultDocumentGuid.UserDefined, "UserDefined"));
        }
        public override void Down()
        {
        }        
    }
}
