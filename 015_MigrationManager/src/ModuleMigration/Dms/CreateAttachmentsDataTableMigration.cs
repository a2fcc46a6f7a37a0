using System.Data.SqlClient;

namespace MigrationManager.ModuleMigration.Dms
{
    /// <summary>
    /// Version 201808091740 is one higher than PrepareDatabaseForDmsMigration, so it runs after the
    /// filestream filegroup exists.
    /// </summary>
    [ModuleMigrationAttribute(201808091740, ModuleNames.DMS_MODULE)]
    public class CreateAttachmentsDataTableMigration : ModuleMigrationBase
    {
        public CreateAttachmentsDataTableMigration()
        {
        }

        public override void Up()
        {
            var filestreamGroupName = DmsHelper.GetFilestreamGroupName(DbContext.DatabaseName);

            using (var connection = new SqlConnection(DbContext.ConnectionString))
            {
                connection.Open();
                var cmd = connection.CreateCommand();

                // ALTER DATABASE CURRENT targets the database of the connection string, not
                // DatabaseName. The file path is the group name plus ".mdf", which is relative.
                cmd.CommandText = $@"
                            ALTER DATABASE CURRENT
                            ADD FILE (
                                NAME = [Dms_log],
                                FILENAME = '{DmsHelper.EscapeLiteral(filestreamGroupName)}.mdf'
                            )
                            TO FILEGROUP [{DmsHelper.EscapeIdentifier(filestreamGroupName)}]
                            ";

                cmd.ExecuteNonQuery();
            }
        }
    }
}
