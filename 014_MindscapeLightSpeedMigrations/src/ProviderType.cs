/*
 * Supported database providers with explicit numbers, starting at 1 and skipping 5;
 * ProviderTypeExtensions converts them by plain casts, so these numbers are what carries over.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Migrations
{
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
    public enum ProviderType
    {
        DB2 = 1,

        MySql5 = 2,

        Oracle9 = 3,

        PostgreSql8 = 4,

        Sqlite3 = 6,

        SqlServer2000 = 7,

        SqlServer2005 = 8,

        SqlServer2008 = 9,

        SqlServer2012 = 10,

        SqlServerCE = 11,

        SqlServerCE4 = 12,

        VistaDB4 = 13
    }
}
