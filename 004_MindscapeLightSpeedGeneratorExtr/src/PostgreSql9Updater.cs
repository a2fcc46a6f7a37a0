/*
 * Reuses the PostgreSQL 8 dialect unchanged for PostgreSQL 9.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class PostgreSql9Updater : PostgreSql8Updater
	{
	}
}
