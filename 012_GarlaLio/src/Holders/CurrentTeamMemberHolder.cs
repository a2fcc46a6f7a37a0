/*
 * Holds one PruefungsTeamMitglied in a static field for any caller in the assembly; it is null
 * until assigned.
 */
using GarlaLio.Models.Entities;

namespace Holders {
    internal sealed class CurrentTeamMemberHolder {
        internal static PruefungsTeamMitglied CurrentTeamMember;
    }
}
