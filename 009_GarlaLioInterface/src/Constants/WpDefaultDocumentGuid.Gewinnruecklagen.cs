using System;

namespace GarlaLio.Interface.Constants
{
    public static partial class WpDefaultDocumentGuid
    {
        // The profit-appropriation template ErtragslagePage (012) switches to; no default document of this build
        // stands for it, so its id is Guid.Empty, which no document carries.
        public static readonly Guid GewinnrücklagenHauptteil = Guid.Empty;
    }
}
