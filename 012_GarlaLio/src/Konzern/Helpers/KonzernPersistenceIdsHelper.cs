using System.Collections.Generic;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// The persistence ids the group keeps for page persistence ids; an id with no entry has none
    /// (null), and KonzernBasicPage then adds no entry for it.
    /// </summary>
    public static class KonzernPersistenceIdsHelper
    {
        public static readonly Dictionary<string, string> KonzernPersistenceIds = new Dictionary<string, string>();

        public static string GetKonzernPersistenceId(string persistenceId)
        {
            return KonzernPersistenceIds.TryGetValue(persistenceId, out var konzernPersistenceId) ? konzernPersistenceId : null;
        }
    }
}
