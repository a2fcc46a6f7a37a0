namespace GarlaLio.Properties
{
    /// <summary>
    /// SQL scripts of the program.
    /// </summary>
    internal static class DataResources
    {
        internal static string SQL_Create_WpSoftDb
        {
            get { throw new global::System.NotSupportedException("The script that creates the database structure is not part of this build."); }
        }
    }
}
