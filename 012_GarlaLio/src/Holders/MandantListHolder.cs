/*
 * Holds a static List of Mandant shared across the assembly; the field is null, not an empty list,
 * until assigned.
 */
using GarlaLio.Models.Entities;
using System.Collections.Generic;

namespace Holders {
    internal sealed class MandantListHolder {
        internal static List<Mandant> Mandants;
    }
}
