using System;
using GarlaLio.Models;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// The signature-state write TeilbereichsprueferPage.SavePage makes for another document. No code
    /// in the program stores a signature state of a document (WpDocument and the signature control keep
    /// none), so the write does nothing.
    /// </summary>
    internal static class TeilbereichsprueferPageDatabaseExtensions
    {
        internal static void saveSignatureState(this WpSoftDatabase db, Guid wpDefaultDocumentId, bool signatureState, bool save)
        {
        }
    }
}
