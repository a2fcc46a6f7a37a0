using System;
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.CommandLine
{
    /// <summary>
    /// Command line argument evaluator for the generator's ProviderType names, ignoring case
    /// </summary>
    public class ProviderTypeArgumentEvaluator : ICommandLineArgumentEvaluator
    {
        #region ICommandLineArgumentEvaluator Members

        /// <summary>
        /// Implementation of Evaluate
        /// </summary>
        public object Evaluate(string argument)
        {
            return Enum.Parse(typeof(ProviderType), argument, true);
        }

        /// <summary>
        /// Implementation of ErrorMessage
        /// </summary>
        public string ErrorMessage
        {
            get { return "Unrecognised provider type.  Valid values are: " + string.Join(", ", Enum.GetNames(typeof(ProviderType))); }
        }
        #endregion
    }
}
