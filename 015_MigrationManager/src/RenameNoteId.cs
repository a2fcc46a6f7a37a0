/*
 * Renames the Note table's NoteId column to DocumentValuePersistenceId; Note is created by
 * AddTableNotes, which has a smaller version key.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20180820135118")]
    public class RenameNoteId : Migration
    {
        public RenameNoteId()
            : base()
        {
        }

        public override void Up()
        {
            this.RenameColumn("Note", null, "NoteId", "DocumentValuePersistenceId");
        }

        public override void Down()
        {
        }
    }
}
