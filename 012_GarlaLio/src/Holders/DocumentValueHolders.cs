using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// The stored text of a document value.
    /// </summary>
    internal sealed class Singleton76
    {
        internal static string Invoke(WpDocumentValue value) { return value.ControlValue; }
        internal static string GetValue(WpDocumentValue value) { return value.ControlValue; }
    }

    /// <summary>
    /// The persistence id (control key) of a document value.
    /// </summary>
    internal sealed class InstanceHolder0849
    {
        internal static string Invoke(WpDocumentValue value) { return value.PersistenceId; }
        internal static string GetKey(WpDocumentValue value) { return value.PersistenceId; }
    }

    internal sealed class Slot091
    {
        internal static List<WpDocumentValue> Invoke(WpDocument document) { return document.WpDocumentValues; }
    }
}
