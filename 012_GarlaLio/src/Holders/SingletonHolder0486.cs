using Microsoft.SqlServer.Management.Smo;

namespace Holders {
    internal sealed class SingletonHolder0486 {
        /// <summary>
        /// Static field, null until assigned; every reader shares this one Server instance.
        /// </summary>
        internal static Server SqlServer;
    }
}
