namespace MigrationManager
{
    /// <summary>
    /// Tables that migrations point foreign keys at.
    /// </summary>
    public static class WellKnownTableNames
    {
        public const string ParentFolders = "WpFolders";
    }
}
