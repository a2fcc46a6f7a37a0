/*
 * Names database providers as enum values, with separate members for different versions of one
 * product.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
    public enum ProviderType
    {
        /// <summary>
        /// Values are implicit, counting from zero in declaration order, so inserting or reordering
        /// members renumbers the ones after.
        /// </summary>
        AmazonSimpleDB,
        DB2,
        Firebird2,
        MySql5,
        Oracle9,
        PostgreSql8,
        Sqlite3,
        SqlServer2000,
        SqlServer2005,
        SqlServerCE,
        SqlServerCE4,
        VistaDB3,
        VistaDB4,
    }
}
