namespace GarlaLio.Interface.Utilities
{
    /// <summary>
    /// T-SQL text for the ELS_* tables, which key their rows by GUID.
    /// </summary>
    public static class SqlHelpers
    {
        /// <summary>
        /// Sets the ACTIVE flag of the row with the given GUID; the row itself stays.
        /// </summary>
        public static string GetSQLUpdateActiveFlag(string tableName, string guid, string value)
        {
            return string.Format("UPDATE [{0}] SET ACTIVE = {1} WHERE GUID = '{2}'", tableName, value, guid.Replace("'", "''"));
        }
    }
}
