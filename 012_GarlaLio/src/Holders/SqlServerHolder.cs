/*
 * Shares one SMO Server object process-wide through a static field, which stays null until
 * assigned.
 */
using Microsoft.SqlServer.Management.Smo;

namespace Holders {
    internal sealed class SqlServerHolder {
        internal static Server SqlServer;
    }
}
