using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// Finds a legacy document's counterpart among the year-end's documents: the document made from the same
    /// default document (LegacyDocumentInfo.FindTargetDocuments does this on the old paragraph table).
    /// </summary>
    internal sealed class LegacyDocumentTarget
    {
        internal static void FindTarget(LegacyDocumentInfo info, List<WpDocument> documents)
        {
            info.TargetWpDoc = documents.FirstOrDefault(d => d.WpDefaultDocumentId == info.DefaultDocumentId);
        }
    }
}
