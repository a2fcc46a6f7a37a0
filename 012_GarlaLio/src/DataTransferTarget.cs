namespace GarlaLio
{
    /// <summary>
    /// Models the target of an attempt to copy data values between Workpaper2013 and WpSoft3
    /// </summary>
    public class DataTransferTarget
    {
        /// <summary>
        /// Fields start as empty strings, so a default-initialised instance never reports null,
        /// though the constructor may still store null.
        /// </summary>
        private string persistenceId = string.Empty;
        private string contextId = string.Empty;
        private string targetValue = string.Empty;

        /// <summary>
        /// Arguments are stored as given, with no trimming or null check.
        /// </summary>
        public DataTransferTarget(string _persistenceId, string _contextId, string _targetValue)
        {
            PersistenceId = _persistenceId;
            ContextId = _contextId;
            TargetValue = _targetValue;
        }

        public string PersistenceId { get => persistenceId; set => persistenceId = value; }
        public string ContextId { get => contextId; set => contextId = value; }
        public string TargetValue { get => targetValue; set => targetValue = value; }
    }
}
