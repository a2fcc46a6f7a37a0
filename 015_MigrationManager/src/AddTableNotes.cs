/*
 * Creates the Note table with a Guid NoteId, a blob Content, a Done flag, a Title of size 254,
 * creation and change timestamps, and a foreign key to WpDocumentValue.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20180820085930")]
    public class AddTableNotes : Migration
    {
        public AddTableNotes()
            : base()
        {
        }

        public override void Up()
        {
            // Casting null to string makes the compiler pick the AddTable overload that takes a
            // schema name.
            AddTable("Note", (string)null, new Field("NoteId", ModelDataType.Guid, true),
                                new Field("Content", ModelDataType.Blob, false),
                                new Field("Done", ModelDataType.Boolean, false),
                                new Field("Title", ModelDataType.String, false).WithSize(254),
                                new Field("CreatedAt", ModelDataType.DateTime, false),
                                new Field("ChangedAt", ModelDataType.DateTime, false),
                                new ForeignKeyField("DocumentValuePersistenceId", ModelDataType.Guid, false, "WpDocumentValue", null, "DocumentValuePersistenceId"));
        }

        public override void Down()
        {
        }
    }
}
