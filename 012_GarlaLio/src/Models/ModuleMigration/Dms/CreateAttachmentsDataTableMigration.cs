/*
 * Adds a FILESTREAM filegroup and one file to the current database, both named from the database
 * name through DmsHelper. Up runs a single batch on its own SqlConnection and closes it in
 * finally, so a failing batch still releases the connection before the exception propagates.
 */
using GarlaLio.Models.MigrationManagement;
using System.Data.SqlClient;

namespace GarlaLio.Models.ModuleMigration.Dms
{
    [ModuleMigrationAttribute(201808091740, "DMS")]
    public class CreateAttachmentsDataTableMigration : ModuleMigrationBase
    {
        public CreateAttachmentsDataTableMigration() : base() { }

        public override void Up()
        {
            var sqlFilestreamGroupName = DmsHelper.GetFilestreamGroupName(DbContext.DatabaseName);

            SqlConnection connection = new SqlConnection(DbContext.ConnectionString);
            try
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();

                // ADD FILE cannot take a variable, so the statement is built as a string and run
                // with EXEC, with quotes doubled in the path and group name. For physical_name
                // 'D:\Data\Db.mdf' (14 characters), the reversed string has its first backslash at
                // 7, so LEFT keeps 14 - 7 + 1 = 8 characters: 'D:\Data\'.
                command.CommandText = @"ALTER DATABASE CURRENT ADD FILEGROUP [" + sqlFilestreamGroupName + @"] CONTAINS FILESTREAM;
DECLARE @dataDir nvarchar(260) = (SELECT TOP 1 LEFT(physical_name, LEN(physical_name) - CHARINDEX('\', REVERSE(physical_name)) + 1) FROM sys.database_files WHERE type = 0);
DECLARE @sql nvarchar(max) = N'ALTER DATABASE CURRENT ADD FILE (NAME=[AttachmentsData], FILENAME = ''' + REPLACE(@dataDir + @fsName, '''', '''''') + N''') TO FILEGROUP [" + sqlFilestreamGroupName.Replace("'", "''") + @"];';
EXEC (@sql);";
                command.Parameters.AddWithValue("@fsName", DmsHelper.GetFilestreamName(DbContext.DatabaseName));

                command.ExecuteNonQuery();
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }
    }

    /// <summary>
    /// Appends fixed suffixes to the database name, so a database named Audit gets the filegroup
    /// AuditFsGroup and the file name AuditFsData.
    /// </summary>
    public static class DmsHelper
    {
        const string tableGroupSuffix = "FsGroup";
        const string tableSuffix = "FsData";

        public static string GetFilestreamGroupName(string databaseName)
        {
            return databaseName + tableGroupSuffix;
        }

        public static string GetFilestreamName(string databaseName)
        {
            return databaseName + tableSuffix;
        }
    }
}
