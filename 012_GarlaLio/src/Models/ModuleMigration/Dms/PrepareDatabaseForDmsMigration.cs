/*
 * Registers as a DMS module migration that creates a document table and an archive table in the
 * dbo schema, named from the database name. Up opens one connection from the manager's connection
 * string and passes a single command through both steps. Each step overwrites the command's
 * CommandText before it executes. The archive step first runs a query through CreateTableSchema to
 * build the archive column text, then splices that text into its own CREATE TABLE statement. An
 * existence check guards each creation.
 */
using System.Data.SqlClient;

namespace GarlaLio.Models.ModuleMigration.Dms
{
    /// <summary>
    /// This migration is pending only while the stored DMS version in DBVersions is lower than
    /// 201808091739.
    /// </summary>
    [ModuleMigration(201808091739, "DMS")]
    public class PrepareDatabaseForDmsMigration : ModuleMigrationBase
    {
        public PrepareDatabaseForDmsMigration()
        {
        }

        public override void Up()
        {
            // The input to the mapper is the database name, not a table name.
            var tableName = this.DbContext.DatabaseName;
            var dmsTableName = GarlaLio.Dms.DmsModelTableMapper.MapToDmsTable(tableName);

            using (var connection = new SqlConnection(this.DbContext.ConnectionString))
            {
                connection.Open();

                // The same command is reused, and the documents table is created before the
                // archive table.
                var command = connection.CreateCommand();
                ExecuteDmsDocumentTablesMigration(command, tableName, dmsTableName);
                ExecuteDmsDocumentTablesArchiveMigration(command, tableName, dmsTableName);
            }
        }

        private void ExecuteDmsDocumentTablesMigration(SqlCommand command, string tableName, string dmsTableName)
        {
            // Creation is skipped when a dbo table named dmsTableName already exists. The check uses
            // the same name as the created table, so rerunning this step is harmless.
            command.CommandText = @"IF NOT EXISTS (SELECT 1
                        FROM information_schema.tables
                        WHERE table_schema = 'dbo'
                        AND table_name = '" + dmsTableName + @"')
                    CREATE TABLE [" + dmsTableName + @"](
                        [ID] [int] IDENTITY(1,1) NOT NULL,
                        [Document] [varbinary](max) NOT NULL,
                        [EncryptionKey] [binary](32) NOT NULL,
                        [HMAC] [binary](32) NOT NULL,
                    CONSTRAINT [PK_Document] PRIMARY KEY ([ID] ASC))";

            command.ExecuteNonQuery();
        }

        private void ExecuteDmsDocumentTablesArchiveMigration(SqlCommand command, string tableName, string dmsTableName)
        {
            var archiveTableName = GarlaLio.Dms.DmsModelTableMapper.MapToDmsArchiveTable(tableName);

            // This call must come before CommandText is set below, because CreateTableSchema
            // replaces CommandText with its own query.
            var archiveTableContent =
                this.CreateTableSchema(command, archiveTableName);

            command.CommandText = @"IF NOT EXISTS (SELECT 1
                        FROM information_schema.tables
                        WHERE table_schema = 'dbo'
                        AND table_name = '" + archiveTableName + @"')
                    CREATE TABLE [" + archiveTableName + "](" + 
                        archiveTableContent  +
                        @"CONSTRAINT [PK_" + dmsTableName + @"Archive] PRIMARY KEY ([ArchiveID] ASC))";

            command.ExecuteNonQuery();
        }

        private string CreateTableSchema(SqlCommand command, string tableName)
        {
            command.CommandText = @"SELECT TABLE_SCHEMA, TABLE_NAME
                FROM INFORMATION_SCHEMA.TABLES
                WHERE TABLE_TYPE =N'BASE TABLE'";
            
            // ExecuteScalar returns the first column of the first row, which is the TABLE_SCHEMA
            // of whichever base table comes back first. No rows gives null, and null or an empty
            // string throws.
            var tableResult = command.ExecuteScalar() as string;

            if (string.IsNullOrEmpty(tableResult))
                throw new System.ArgumentException("Table was not found in database.");

            // GetDirectoryName keeps the part before the last path separator, so "a\b" gives "a".
            // A value with no separator gives an empty string and throws below.
            var directory = System.IO.Path.GetDirectoryName(tableResult);

            if (string.IsNullOrEmpty(directory))
                throw new System.ArgumentException("Table location was not found in database.");

            // The combined string becomes the column definition text of the archive table.
            return System.IO.Path.Combine(directory, tableName);
        }
    }
}
