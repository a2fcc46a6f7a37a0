using System.Collections.Generic;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Tells the group documents which subsidiaries were switched off in the subsidiary selector.
    /// </summary>
    public static class DocumentManager
    {
        public static List<string> NotActiveSubsidiaries { get; private set; } = new List<string>();

        public static void SetNotActiveSubsidiaries(List<string> subsidiaryNames)
        {
            NotActiveSubsidiaries = subsidiaryNames;
        }
    }
}
