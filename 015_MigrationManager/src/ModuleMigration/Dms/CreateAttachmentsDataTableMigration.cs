/*
 * DMS module migration that creates the AttachmentsData table, with one row per attachment keyed
 * by AttachmentId and the bytes held in a FILESTREAM column. Its version is one above
 * PrepareDatabaseForDmsMigration, so ExecuteMigrations runs it after that one.
 */
using System.Data.SqlClient;

namespace MigrationManager.ModuleMigration.Dms
{
    [ModuleMigrationAttribute(201808091740, ModuleNames.DMS_MODULE)]
    public class CreateAttachmentsDataTableMigration : ModuleMigrationBase
    {
        public CreateAttachmentsDataTableMigration()
        {
        }

        public override void Up()
        {
            // Built from DbContext.DatabaseName by the same helper that the preparing migration
            // used, so both migrations name the same filegroup.
            var filestreamGroupName = DmsHelper.GetFilestreamGroupName(DbContext.DatabaseName);

            using (var connection = new SqlConnection(DbContext.ConnectionString))
            {
                connection.Open();
                var cmd = connection.CreateCommand();

                // The attachment bytes are stored as FILESTREAM in the filegroup that
                // PrepareDatabaseForDmsMigration created; FILESTREAM needs the ROWGUIDCOL key.
                cmd.CommandText = $@"
                            CREATE TABLE [dbo].[AttachmentsData] (
                                [AttachmentId] uniqueidentifier ROWGUIDCOL NOT NULL CONSTRAINT [PK_AttachmentsData] PRIMARY KEY,
                                [Data] varbinary(max) FILESTREAM NOT NULL
                            )
                            FILESTREAM_ON [{DmsHelper.EscapeIdentifier(filestreamGroupName)}]
                            ";

                // A failure here propagates, and ExecuteMigrations then leaves this DMS version
                // unrecorded.
                cmd.ExecuteNonQuery();
            }
        }
    }
}
