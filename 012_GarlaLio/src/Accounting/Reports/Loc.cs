using System;

namespace GarlaLio.Accounting.Reports
{
    /// <summary>
    /// The numbered text table the report pages read their texts from. The table is not part of
    /// this build, so every read fails.
    /// </summary>
    internal static class Loc
    {
        internal static string Tx(string id)
        {
            throw new NotSupportedException("the text table is not part of this build");
        }

        internal static string Get(string id)
        {
            throw new NotSupportedException("the text table is not part of this build");
        }
    }
}
