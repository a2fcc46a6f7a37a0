/*
 * Holds one WeiterePruefungLageberichtPage in a static field for access across the assembly; it is
 * null until assigned.
 */
using GarlaLio.Documents.Lagebericht;

namespace Holders {
    internal sealed class LageberichtPageHolder {
        internal static WeiterePruefungLageberichtPage LageberichtPage;
    }
}
