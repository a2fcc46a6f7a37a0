namespace GarlaLio.Windows
{
    /// <summary>
    /// Settings of the local database that the remove windows open.
    /// </summary>
    internal static class LocalSettings
    {
        internal static class Settings
        {
            /// <summary>
            /// The connection string of the program's database, from the application settings.
            /// </summary>
            internal static string ConnectString
            {
                get { return global::GarlaLio.Properties.Settings.Default.DBConnectionString; }
            }
        }
    }
}
