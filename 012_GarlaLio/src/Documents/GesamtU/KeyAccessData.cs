namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Edition and access keys of the licence data. The key of the Tp edition is not part of this build:
    /// it is null, which the running edition (App.Version, never null) never equals, so what only that
    /// edition shows stays hidden. Likewise no long-term access key is part of this build, so no page has
    /// long-term access.
    /// </summary>
    internal static class KeyAccessData
    {
        internal const string VersionTp = null;

        internal static bool HasLongTermAccess(this WpBasicPage page)
        {
            return false;
        }
    }
}
