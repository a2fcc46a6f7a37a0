using Mindscape.LightSpeed.Migrations;

namespace LSMigrate.Tests.Migrations
{
    /// <summary>
    /// These versions set the run order and are the exact strings the tests expect in the output
    /// and in DBVersion.
    /// </summary>
    [Migration("20240101000000")]
    public class CreateAuthor : Migration
    {
        public override void Up()
        {
            AddTable("Author", new Field("Id", ModelDataType.Int32, false),
                new Field("Name", ModelDataType.String, true).WithSize(100),
                new Field("Active", ModelDataType.Boolean, true));
        }

        public override void Down()
        {
            DropTable("Author");
        }
    }

    [Migration("20240102000000")]
    public class CreateBook : Migration
    {
        public override void Up()
        {
            // Book references Author.Id, so CreateBook must come after CreateAuthor and be rolled
            // back before it.
            AddTable("Book", new Field("Id", ModelDataType.Int32, false),
                new ForeignKeyField("AuthorId", ModelDataType.Int32, true, "Author", null, "Id"));
        }

        public override void Down()
        {
            DropTable("Book");
        }
    }

    [Migration("20240103000000")]
    public class AddBookTitle : Migration
    {
        public override void Up()
        {
            // The tests detect this column through COUNT(Title) and expect Book to be gone once
            // the rollback goes below CreateBook.
            AddColumn("Book", "Title", ModelDataType.String);
        }

        public override void Down()
        {
            DropColumn("Book", "Title");
        }
    }
}
