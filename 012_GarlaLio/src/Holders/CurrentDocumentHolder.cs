/*
 * Holds one WpDocument in a static field shared across the assembly; it is null until assigned.
 */
using GarlaLio.Models.Entities;

namespace Holders {
    internal sealed class CurrentDocumentHolder {
        internal static WpDocument CurrentDocument;
    }
}
