using System.Configuration;
using System.Windows;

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

        public static bool KonzernSimpleConsolidatedValues => ReadBoolConfig(nameof(KonzernSimpleConsolidatedValues));

        /// <summary>
        /// The helper table of companies under 5 or 20 percent: shown when its switch is on; the NotShow value is the opposite.
        /// </summary>
        public static Visibility ShowHelperTableUnternehmenKleiner5oder20pzHack => ReadBoolConfig(nameof(ShowHelperTableUnternehmenKleiner5oder20pzHack)) ? Visibility.Visible : Visibility.Collapsed;

        public static Visibility NotShowHelperTableUnternehmenKleiner5oder20pzHack => ReadBoolConfig(nameof(ShowHelperTableUnternehmenKleiner5oder20pzHack)) ? Visibility.Collapsed : Visibility.Visible;
    }
}
