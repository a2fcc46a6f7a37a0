using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// The documents DatentransferWindow takes as its pending list once a transfer has finished.
    /// Null until assigned; every caller shares this one static list.
    /// </summary>
    internal sealed class NoPendingDocuments
    {
        internal static List<WpDocument> Documents;
    }
}
