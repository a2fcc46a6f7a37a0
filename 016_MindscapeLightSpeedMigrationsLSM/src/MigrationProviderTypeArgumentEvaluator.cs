using System;
using System.Linq;
using Mindscape.LightSpeed.CommandLine;

namespace Mindscape.LightSpeed.Migrations.LSMigrate
{
    /// <summary>
    /// Command line argument evaluator for migrations ProviderType values
    /// </summary>
    public class MigrationProviderTypeArgumentEvaluator : ICommandLineArgumentEvaluator
    {
        #region ICommandLineArgumentEvaluator Members

        /// <summary>
        /// Implementation of Evaluate
        /// </summary>
        public object Evaluate(string argument)
        {
            // Parsing is left to the general ProviderTypeArgumentEvaluator, and its result is cast
            // to the migrations ProviderType.
            return (ProviderType) _impl.Evaluate(argument);
        }

        /// <summary>
        /// Implementation of ErrorMessage
        /// </summary>
        public string ErrorMessage
        {
            get 
            {
                // Names are read from the enum on every call, so new ProviderType members show up
                // here without edits.
                var values = string.Join(", ", Enum.GetNames(typeof(ProviderType)));
                return "Unrecognised provider type.  Valid values are: " + values; 
            }
        }
        #endregion

        private ProviderTypeArgumentEvaluator _impl = new ProviderTypeArgumentEvaluator();
    }
}
