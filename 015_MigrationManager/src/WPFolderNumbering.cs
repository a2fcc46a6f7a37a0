namespace MigrationManager
{
    /// <summary>
    /// Folder numbering of the user-defined positions; the value is written as their position.
    /// </summary>
    public enum WPFolderNumbering
    {
        XXP
    }
}
