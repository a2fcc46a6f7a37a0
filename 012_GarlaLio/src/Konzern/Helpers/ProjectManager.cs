namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// Licence flags of the group pages. The vendor-staff licence is granted by no licence this
    /// build can check, so it is never set.
    /// </summary>
    internal static class ProjectManager
    {
        internal static bool CyterixMitarbeiterLicense => false;
    }
}
