/*
 * Inherits the 2008 updater, and so 2005's behaviour, without changes.
 */
namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal class SqlServer2012Updater : SqlServer2008Updater
  {
  }
}
