using System;

namespace GarlaLio.Documents
{
    /// <summary>
    /// The numbered text table the pages read their messages from (e.g. "075120"). The table is
    /// not part of this build, so every read fails.
    /// </summary>
    internal static class WPLocalizer
    {
        internal static string S(string id)
        {
            throw new NotSupportedException("the text table is not part of this build");
        }
    }
}
