/*
 * Sets WpDefaultDocumentId on eleven WpDefaultFolders rows, each chosen by Id, from a fixed
 * mapping of folder Id to default document Id.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface;
using System.Collections.Generic;

namespace MigrationManager
{
    [Migration("20130301154300")]
    [Description("Update the WpDefaultFolders coresponding WpDefaultDocuments")]
    public class UpdateWpDefaultFolders3 : Migration
    {
        public override void Up()
        {
            string sql = "UPDATE WpDefaultFolders SET WpDefaultDocumentId='{0}' WHERE Id='{1}'";
            // Keys are folder Ids and values are default document Ids, both as strings. Add throws
            // ArgumentException on a repeated key, so all pairs are checked before any update
            // runs.
            Dictionary<string, string> tableMapping = new Dictionary<string, string>();
            tableMapping.Add("B47489A4-0C97-4A10-9719-0AEB6587A7EF", "656AFC3A-8387-4E33-9D37-ADF47C93414A");
            tableMapping.Add("A11BFEDA-61C2-40CB-AFD1-233DAEC5C51C", "8A7C5CBE-65FE-4E42-8451-A9C0EFDD8C9B");
            tableMapping.Add("43BC6E44-DE34-40BE-9987-583B7C75B989", "83ABA46C-6036-40CD-B48D-C1935C259AFD");
            tableMapping.Add("89E084D9-7393-4D08-848E-7364B89CE485", "28BF63C6-517C-4798-84A2-165A8EBE87B1");
            tableMapping.Add("843CB78F-85F2-40B7-A13E-741B43F8E4EE", "8CD813B5-48C8-46CA-B908-9C5ECDE821FE");
            tableMapping.Add("5DEF441F-8CAB-4856-8BC3-AF139F9F8BFB", "1EE284CE-D4AE-4A23-B918-8440F0F54249");
            tableMapping.Add("B99EE69A-DDDA-4DD6-BF7E-D3281AADD67A", "CD482808-11D9-4B6B-B9A9-012CAB5E8244");
            tableMapping.Add("4BD93E8F-3ADC-4A93-871E-D90DBBE5C0DF", "604D84F6-0AEF-424D-8230-F89B201863D7");
            tableMapping.Add("A474D7DF-1091-46ED-9B27-E259EE1F601B", "523E26D9-4F06-4C2C-8482-CCDE2CC79681");
            tableMapping.Add("096DB079-F90E-4939-982D-EEF5AB9A3DD5", "DFEBA9C2-D41A-4908-8E75-D25AC000E47F");
            tableMapping.Add("4CF54C23-DACF-4993-A254-F4F4D1E01500", "A0D58BB9-042A-404E-AC44-D87C510D441A");
            // Each pair updates at most one row, matched by Id. Enumeration order has no effect
            // because no two updates touch the same folder. A folder Id with no match changes
            // nothing and raises no error.
            foreach (var item in tableMapping)
            {

                // Arguments go in as value then key, matching the template, so the first pair sets
                // 656AFC3A-... on folder B47489A4-....
                ExecuteNativeCommand(string.Format(sql, item.Value, item.Key));
            }
        }
        public override void Down()
        {
        }        
    }
}
