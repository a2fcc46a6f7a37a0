/*
 * Names the keys under which the license info list reports license and ping servers and under
 * which logging settings are passed, plus fixed count and length limits.
 */
namespace CyvaTec
{
  internal class LicenseConstants
  {
    public static string Key_LicenseServer = "_licServer";
    public static string Key_PingServer = "_pingServer";
    public static string Key_LogFlags = "_dbgFlags";
    public static string Key_LogFilePath = "_dbgFilePath";

    public static readonly int MaxElements = 40;

    public static readonly int LIC_MAX_STR_KEY_LEN = 40;
    public static readonly int LIC_MAX_STR_VAL_LEN = 256;
  }
}
