/*
 * Derives the FILESTREAM filegroup and file names from a database name and escapes text for T-SQL.
 * It doubles ']' for bracketed identifiers and "'" for quoted literals, and null passes through
 * unchanged.
 */
namespace MigrationManager.ModuleMigration.Dms
{
    public static class DmsHelper
    {
        private const string FilestreamGroupSuffix = "FsGroup";
        private const string FilestreamNameSuffix = "FsData";

        public static string GetFilestreamGroupName(string databaseName)
        {
            // For database Db1 this yields Db1FsGroup, and GetFilestreamName yields Db1FsData.
            return $"{databaseName}{FilestreamGroupSuffix}";
        }

        public static string GetFilestreamName(string databaseName)
        {
            return $"{databaseName}{FilestreamNameSuffix}";
        }

        internal static string EscapeIdentifier(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        internal static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
