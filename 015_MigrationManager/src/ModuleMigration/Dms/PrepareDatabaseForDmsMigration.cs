/*
 * DMS module migration that readies a database for FILESTREAM storage. It adds a FILESTREAM
 * filegroup, then adds a file to that group in the directory holding the database's 'DataServer'
 * file. Up opens one connection and reuses one SqlCommand for every statement, replacing
 * CommandText before each execution. The filegroup must exist before a file can be added to it,
 * which is why Up calls the two methods in this order.
 */
using System;
using System.Data.SqlClient;
using System.IO;

namespace MigrationManager.ModuleMigration.Dms
{
    [ModuleMigrationAttribute(201808091739, ModuleNames.DMS_MODULE)]
    public class PrepareDatabaseForDmsMigration : ModuleMigrationBase
    {
        public PrepareDatabaseForDmsMigration()
        {
        }

        public override void Up()
        {
            var databaseName = DbContext.DatabaseName;
            var filestreamGroupName = DmsHelper.GetFilestreamGroupName(databaseName);

            using (var connection = new SqlConnection(DbContext.ConnectionString))
            {
                connection.Open();
                var cmd = connection.CreateCommand();

                CreateFilestreamGroup(cmd, databaseName, filestreamGroupName);
                CreateFilestream(cmd, databaseName, filestreamGroupName);
            }
        }

        private void CreateFilestreamGroup(SqlCommand cmd, string databaseName, string filestreamGroupName)
        {
            // https://docs.microsoft.com/de-de/sql/relational-databases/blob/move-a-filestream-data-container-using-transact-sql

            cmd.CommandText = $@"
                            ALTER DATABASE [{DmsHelper.EscapeIdentifier(databaseName)}] 
                            ADD FILEGROUP [{DmsHelper.EscapeIdentifier(filestreamGroupName)}]
                            CONTAINS FILESTREAM
                            ";

            cmd.ExecuteNonQuery();
        }

        private void CreateFilestream(SqlCommand cmd, string databaseName, string filestreamGroupName)
        {
            // https://docs.microsoft.com/de-de/sql/relational-databases/blob/move-a-filestream-data-container-using-transact-sql

            var filestreamName = DmsHelper.GetFilestreamName(databaseName);
            // This runs its own query on the shared command, so the ALTER text below must be
            // assigned after it returns.
            var filestreamDataPath = GetFilestreamDataPath(cmd, filestreamName);


            // Names go inside brackets with ']' doubled, and the path goes inside quotes with "'"
            // doubled.
            cmd.CommandText = $@"
                            ALTER DATABASE [{DmsHelper.EscapeIdentifier(databaseName)}]
                            ADD FILE (
                                NAME = [{DmsHelper.EscapeIdentifier(filestreamName)}],
                                filename='{DmsHelper.EscapeLiteral(filestreamDataPath)}'
                            )
                            TO FILEGROUP [{DmsHelper.EscapeIdentifier(filestreamGroupName)}]
                            ";

            cmd.ExecuteNonQuery();
        }


        private string GetFilestreamDataPath(SqlCommand cmd, string filestreamName)
        {
            // Looks up the logical file named 'DataServer'. When no such file exists,
            // ExecuteScalar returns null, Convert.ToString turns that into an empty string, and
            // the check below throws.
            cmd.CommandText = "SELECT physical_name FROM sys.database_files WHERE name = 'DataServer'";
            var filename = Convert.ToString(cmd.ExecuteScalar());

            if (string.IsNullOrWhiteSpace(filename))
                throw new Exception("Could not find directory of main database");

            var directory = Path.GetDirectoryName(filename);
            if (string.IsNullOrWhiteSpace(directory)) throw new Exception("Could not find directory of main database");

            // Example: physical_name D:\Data\Db1.mdf and filestreamName Db1FsData give
            // D:\Data\Db1FsData.
            return Path.Combine(directory, filestreamName);
        }
    }
}
