/*
 * Log that discards every SQL string, shared through one static instance.
 */
namespace Mindscape.LightSpeed.Generator.Extraction {
    internal class NullSqlLog : ISqlLog {
        internal static readonly ISqlLog Instance = new NullSqlLog();
        public void Append(string sql) { }
    }
}
