using System.Configuration;
using System.Data.SqlClient;

namespace GarlaLio.Interface.Constants.Settings
{
    /// <summary>
    /// The parts of the program's database connection, read from its "WpSoftDatabase" connection
    /// string in the application configuration.
    /// </summary>
    public static class Connection
    {
        private static readonly SqlConnectionStringBuilder Builder =
            new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["WpSoftDatabase"]?.ConnectionString);

        public static string SqlServer => Builder.DataSource;

        public static string InitialCatalog => Builder.InitialCatalog;

        public static string IntegratedSecurity => Builder.IntegratedSecurity.ToString();

        public static string MultipleActiveResultSets => Builder.MultipleActiveResultSets.ToString();

        /// <summary>
        /// Query read once to the end at start-up so that later queries find the log table cached.
        /// </summary>
        public const string FakeLoggerReaderText = "SELECT * FROM dbo.Loggings";

        public const string FakeLoggerReaderResultText = "Log table read into the cache";
    }
}
