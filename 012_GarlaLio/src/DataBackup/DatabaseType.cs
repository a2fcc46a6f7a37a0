namespace GarlaLio.DataBackup
{
    /// <summary>
    /// The databases a backup moves data between: the SQL Server database (Sql; LocalDB in the
    /// backup query helper) and the SQL Server Compact backup file (Sdf, also named SqlCe;
    /// BackupDB in the backup query helper).
    /// </summary>
    public enum DatabaseType
    {
        Sql,
        LocalDB = Sql,
        Sdf,
        BackupDB = Sdf,
        SqlCe = Sdf
    }
}
