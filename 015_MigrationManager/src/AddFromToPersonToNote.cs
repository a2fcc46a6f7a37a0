/*
 * Renames Note.Title to FromPerson, so existing title text stays under the new name, then adds
 * ToPerson as a string of size 254, the same size AddTableNotes gave Title.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20180824124625")]
    public class AddFromToPersonToNote : Migration
    {
        public AddFromToPersonToNote() : 
        base()
        {
        }

        public override void Up()
        {
            this.RenameColumn("Note", null, "Title", "FromPerson");
            this.AddColumn("Note", null, "ToPerson", ModelDataType.String, false, 254);
        }

        public override void Down()
        {
        }
    }
}
