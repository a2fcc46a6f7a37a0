using System;
using Mindscape.LightSpeed.CommandLine;

namespace Mindscape.LightSpeed.Migrations.LSMigrate
{
    /// <summary>
    /// Command line argument evaluator for migrations versions
    /// </summary>
    public class MigrationVersionArgumentEvaluator : ICommandLineArgumentEvaluator
    {
        #region ICommandLineArgumentEvaluator Members

        /// <summary>
        /// Implementation of Evaluate
        /// </summary>
        public object Evaluate(string argument)
        {
            // An empty value gives null, which ToVersion treats as the latest version.
            if (string.IsNullOrEmpty(argument))
            {
                return null;
            }

            // Which strings are accepted is decided by MigrationVersion.FromString.
            return MigrationVersion.FromString(argument);
        }

        /// <summary>
        /// Implementation of ErrorMessage
        /// </summary>
        public string ErrorMessage
        {
            get { return "Version must be a valid migration version, or omitted"; }
        }
        #endregion
    }
}
