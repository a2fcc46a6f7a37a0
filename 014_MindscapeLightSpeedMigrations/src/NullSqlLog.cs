/*
 * Log sink that discards all SQL, exposed through one shared Instance.
 */
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Migrations
{
    class NullSqlLog : ISqlLog
    {
        public static readonly ISqlLog Instance = new NullSqlLog();

        public void Append(string sql) { }
    }
}
