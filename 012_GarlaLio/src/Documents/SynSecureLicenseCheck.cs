using System;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Server-side time check of the licence service. The licence server is not part of this build,
    /// so no server time is ever confirmed and pages that require it (GroessenKlassePage) refuse to
    /// open.
    /// </summary>
    public static class SynSecureLicenseCheck
    {
        public static DateTime? GetServerSideDateTime()
        {
            return null;
        }
    }
}
