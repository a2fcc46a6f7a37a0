/*
 * Holds three strings, a persistence id, a context id and a target value, set in the constructor
 * and replaceable later through public setters.
 */
namespace GarlaLio.DataTransfer
{
    public class DataTransferTarget
    {
        /// <summary>
        /// Stores each argument as given, with no null or empty checks.
        /// </summary>
        public DataTransferTarget(string _persistenceId, string _contextId, string _targetValue)
        {
            PersistenceId = _persistenceId;
            ContextId = _contextId;
            TargetValue = _targetValue;
        }

        public string PersistenceId { get; set; }

        public string ContextId { get; set; }

        public string TargetValue { get; set; }
    }
}
