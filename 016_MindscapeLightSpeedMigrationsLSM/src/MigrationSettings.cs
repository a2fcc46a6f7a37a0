/*
 * Holds the command-line options for one migration run. Each property is filled from the flag
 * named on its attribute, and the provider, version and source values are converted by their own
 * evaluator classes.
 */
using Mindscape.LightSpeed.CommandLine;

namespace Mindscape.LightSpeed.Migrations.LSMigrate
{
    public class MigrationSettings : CommandLineOptions
    {
        [NamedCommandLineOption("p", "Database provider type", typeof(MigrationProviderTypeArgumentEvaluator), Mandatory=true)]
        public ProviderType Provider { get; set; }

        [NamedCommandLineOption("c", "Connection string", Mandatory = true, StripQuotes = true)]
        public string ConnectionString { get; set; }

        /// <summary>
        /// The version evaluator turns an empty argument into null, and a null here is passed to
        /// the migrator as the target version.
        /// </summary>
        [NamedCommandLineOption("v", "To version (latest if omitted)", typeof(MigrationVersionArgumentEvaluator), Mandatory = false)]
        public MigrationVersion? ToVersion { get; set; }

        [NamedCommandLineOption("s", "Migrations source (current directory if omitted)", typeof(MigrationSourceArgumentEvaluator), Mandatory = false)]
        public IMigrationLoader Source { get; set; }

        [SwitchCommandLineOption("x", "Print exception details")]
        public bool PrintExceptionDetails { get; set; }
    }
}
