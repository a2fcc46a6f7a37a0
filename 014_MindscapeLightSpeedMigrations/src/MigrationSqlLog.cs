/*
 * Adapts a migration logger to ISqlLog: each appended SQL string goes to LogSql, and a null logger
 * is rejected at construction.
 */
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Migrations
{
  internal class MigrationSqlLog
    : ISqlLog
  {
    private readonly IMigrationLogger _logger;

    public MigrationSqlLog(IMigrationLogger logger)
    {
      Invariant.ArgumentNotNull(logger, "logger");
      _logger = logger;
    }

    public void Append(string sql)
    {
      _logger.LogSql(sql);
    }
  }
}
