/*
 * Creates the DocumentVersions table with a Guid Id and required user name, document ids, document
 * name and update time, plus nullable Comment and XmlDocument blobs.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130205083026")]
    [Description("AddTableDocumentVersions")]
    public class AddTableDocumentVersions : Migration
    {
        public override void Up()
        {
            // Only JahresabschlussId and ParentId are foreign keys. ParentId is nullable and
            // points back into DocumentVersions itself, so a version may reference another version
            // or none. WpDocumentId and WpDefaultDocumentId are plain Guid fields without a
            // constraint.
            this.AddTable("DocumentVersions", (string)null,
                new Field("Id", ModelDataType.Guid, false),
                new Field("UserName", ModelDataType.String, false).WithSize(250),                
                new Field("WpDocumentId", ModelDataType.Guid, false),
                new Field("WpDefaultDocumentId", ModelDataType.Guid, false),
                new Field("DocumentName", ModelDataType.String, false).WithSize(250),                
                new Field("Comment", ModelDataType.Blob, true),
                new Field("XmlDocument", ModelDataType.Blob, true),
                new Field("UpdatedOn", ModelDataType.DateTime, false),
                new ForeignKeyField("JahresabschlussId", ModelDataType.Guid, false, "Jahresabschluss", null, "JahresabschlussId"),
                new ForeignKeyField("ParentId", ModelDataType.Guid, true, "DocumentVersions", null, "Id")
            );
        }
        public override void Down()
        {
        }        
    }
}
