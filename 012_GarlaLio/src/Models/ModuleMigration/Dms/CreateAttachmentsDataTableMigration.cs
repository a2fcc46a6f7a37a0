using GarlaLio.Models.MigrationManagement;
using System.Data.SqlClient;

namespace GarlaLio.Models.ModuleMigration.Dms
{
    /// <summary>
    /// Migration key 201808091740 in the DMS module; the filestream filegroup must exist before any
    /// table can store FILESTREAM attachment data in it.
    /// </summary>
    [ModuleMigrationAttribute(201808091740, "DMS")]
    public class CreateAttachmentsDataTableMigration : ModuleMigrationBase
    {
        public CreateAttachmentsDataTableMigration() : base() { }

        public override void Up()
        {
            // Derived from the database name, e.g. "Audit" gives "AuditFsGroup", so each database
            // gets its own filegroup.
            var sqlFilestreamGroupName = DmsHelper.GetFilestreamGroupName(DbContext.DatabaseName);

            SqlConnection connection = new SqlConnection(DbContext.ConnectionString);
            try
            {
                connection.Open();

                SqlCommand command = connection.CreateCommand();

                // CURRENT targets the database the connection opened; the file is added to the
                // filegroup created by the first statement, so their order matters.
                command.CommandText = @"ALTER DATABASE CURRENT ADD FILEGROUP [" + sqlFilestreamGroupName + @"] CONTAINS FILESTREAM;
ALTER DATABASE CURRENT ADD FILE (NAME=[AttachmentsData], FILENAME = '') TO FILEGROUP [" + sqlFilestreamGroupName + @"];";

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
