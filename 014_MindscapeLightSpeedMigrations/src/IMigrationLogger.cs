/*
 * Contract for a sink that receives SQL text, one string per call.
 */
namespace Mindscape.LightSpeed.Migrations
{
    public interface IMigrationLogger
    {
        void LogSql(string sql);
    }
}
