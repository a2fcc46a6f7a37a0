/*
 * Uses every SQL Server 2005 template and rule unchanged, adding nothing.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal class SqlServer2008Updater : SqlServer2005Updater
  {
  }
}
