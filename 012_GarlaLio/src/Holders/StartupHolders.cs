using GarlaLio;
using AppSettings = GarlaLio.Properties.Settings;

namespace Holders
{
    /// <summary>
    /// The program's connection settings (connection type, database, server, client data file).
    /// </summary>
    internal sealed class SettingsAccess
    {
        internal static AppSettings GetSettings() { return AppSettings.Default; }
    }

    /// <summary>
    /// Terminal-server operation: only the central server is tested, no local database is tried,
    /// and a failed connection ends the program instead of offering the settings dialog.
    /// </summary>
    internal sealed class TerminalServerSetting
    {
        internal static bool IsTerminalServer(AppSettings settings) { return settings.IsTerminalServer; }
    }

    internal sealed class ConnectionTypeReader
    {
        internal static string GetConnectionType(AppSettings settings) { return settings.ConnectionType; }
    }

    internal sealed class ConnectionTypeSetter
    {
        internal static void SetConnectionType(AppSettings settings, string connectionType) { settings.ConnectionType = connectionType; }
    }

    /// <summary>
    /// The local database file (.mdf) that is attached when no connection works.
    /// </summary>
    internal sealed class ClientDataFileReader
    {
        internal static string GetClientDataFile(AppSettings settings) { return settings.ClientDataFile; }
    }

    internal sealed class ServerNameReader
    {
        internal static string GetServerName(AppSettings settings) { return settings.ServerName; }
    }

    internal sealed class ClientDataFileSetter
    {
        internal static void SetClientDataFile(AppSettings settings, string clientDataFile) { settings.ClientDataFile = clientDataFile; }
    }

    internal sealed class SettingsPersistence
    {
        internal static void Save(AppSettings settings) { settings.Save(); }
    }

    internal sealed class DatabaseConnectionSetter
    {
        internal static void SetConnectionString(GarlaLio.Models.WpSoftDatabase database, string connectionString) { database.SetConnectionString(connectionString); }
    }

    /// <summary>
    /// Login and instance for attaching the database file on the local instance (as ChangeSettingsWindow does).
    /// </summary>
    internal sealed class DefaultDatabaseUser
    {
        internal static string GetUser() { return WpSingleton.DatabaseDefaultUser; }
    }

    internal sealed class DefaultDatabasePassword
    {
        internal static string GetPassword() { return WpSingleton.DatabaseDefaultPassword; }
    }

    internal sealed class DefaultLocalInstance
    {
        internal static string GetInstanceName() { return WpSingleton.LocalInstanceDefaultName; }
    }

    /// <summary>
    /// The default database file is &lt;current directory&gt;\&lt;default database name&gt;.mdf (as ChangeSettingsWindow builds it).
    /// </summary>
    internal sealed class CurrentDirectoryReader
    {
        internal static string GetCurrentDirectory() { return System.Environment.CurrentDirectory; }
    }

    internal sealed class DefaultDatabaseName
    {
        internal static string GetName() { return WpSingleton.DatabaseDefaultName; }
    }

    /// <summary>
    /// A dialog's nullable result read as a plain bool (no result counts as false).
    /// </summary>
    internal sealed class NullableBoolReader
    {
        internal static bool GetValueOrDefault(ref bool? value) { return value.GetValueOrDefault(); }
    }

    internal sealed class DialogRunner
    {
        internal static bool? ShowDialog(System.Windows.Window window) { return window.ShowDialog(); }
        internal static bool? GetDialogResult(System.Windows.Window window) { return window.DialogResult; }
    }

    /// <summary>
    /// The Yes/No buttons of a question.
    /// </summary>
    internal sealed class YesNoButtons
    {
        internal static System.Collections.Generic.IEnumerable<MinoTia.SynMessageBoxButton> GetButtons() { return MinoTia.SynMessageBoxButtons.YesNo; }
    }

    /// <summary>
    /// Whether key events are intercepted; the window pauses it while pages are saved or closed.
    /// </summary>
    internal static class KeyboardHooks
    {
        internal static bool IsIntercepting { get; private set; } = true;

        internal static void StopIntercepting() { IsIntercepting = false; }

        internal static void ResumeIntercepting() { IsIntercepting = true; }
    }

    /// <summary>
    /// The wait cursor while a page is opened or printed (CursorOverrideClearer takes it away again).
    /// </summary>
    internal sealed class WaitCursorSetter
    {
        internal static void SetWaitCursor() { System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait; }
    }

    internal sealed class CursorOverrideClearer
    {
        internal static void ClearOverride() { System.Windows.Input.Mouse.OverrideCursor = null; }
    }
}
