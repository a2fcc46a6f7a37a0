using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Holds the documents a running transfer writes to (DatentransferWindow registers them before the transfer starts).
    /// </summary>
    public interface IDocumentRegistry
    {
        void RegisterDocuments(List<WpDocument> documents);
    }
}
