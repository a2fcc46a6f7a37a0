using System;
using System.Globalization;

namespace CyvaTec
{
  internal static class LicenseParsers
  {
    /// <summary>
    /// Parses a license date ("yyyyMMddTHHmmss", UTC) as LicenseCheck.GetDate does; null if unparsable.
    /// </summary>
    public static DateTime? GetDate(string value)
    {
      DateTime val;
      if (value != null && DateTime.TryParseExact(value, "yyyyMMddTHHmmss", new CultureInfo("de-de"),
                                                  DateTimeStyles.AssumeUniversal, out val))
      {
        return val;
      }
      return null;
    }
  }
}
