using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// The stored text of a document value.
    /// </summary>
    internal sealed class DocumentValueText
    {
        internal static string GetControlValue(WpDocumentValue value) { return value.ControlValue; }
    }

    /// <summary>
    /// The persistence id (control key) of a document value.
    /// </summary>
    internal sealed class DocumentValuePersistenceId
    {
        internal static string GetPersistenceId(WpDocumentValue value) { return value.PersistenceId; }
    }

    internal sealed class DocumentValuesReader
    {
        internal static List<WpDocumentValue> GetValues(WpDocument document) { return document.WpDocumentValues; }
    }
}
