/*
 * Holds two shared read-only values: the default DBVersion table name and a year-to-second date
 * format.
 */
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Migrations
{
    internal static class Constants
    {
        public static readonly TableName DefaultVersionTable = new TableName("DBVersion");
        public static readonly string MigrationDateFormat = "yyyyMMddHHmmss";
    }
}
