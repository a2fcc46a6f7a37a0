using System.Configuration;

namespace GarlaLio.Konzern.Helpers
{
    /// <summary>
    /// Switches of the selector dialogs, read from the appSettings of the program's config file;
    /// a missing key or a value other than "true" counts as off.
    /// </summary>
    internal static class Config
    {
        public static bool ReadBoolConfig(string key)
        {
            return bool.TryParse(ConfigurationManager.AppSettings[key], out var value) && value;
        }
    }
}
