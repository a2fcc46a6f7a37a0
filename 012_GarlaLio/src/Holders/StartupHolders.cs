using GarlaLio;
using AppSettings = GarlaLio.Properties.Settings;

namespace Holders
{
    /// <summary>
    /// The program's connection settings (connection type, database, server, client data file).
    /// </summary>
    internal sealed class XylemMarker
    {
        internal static AppSettings GetSettings() { return AppSettings.Default; }
        internal static AppSettings GetInstance() { return AppSettings.Default; }
    }

    /// <summary>
    /// Terminal-server operation: only the central server is tested, no local database is tried,
    /// and a failed connection ends the program instead of offering the settings dialog.
    /// </summary>
    internal sealed class SelfHolder088
    {
        internal static bool IsServerMode(AppSettings settings) { return settings.IsTerminalServer; }
        internal static bool IsActive(AppSettings settings) { return settings.IsTerminalServer; }
    }

    internal sealed class SelfHolder018
    {
        internal static string GetConnectionType(AppSettings settings) { return settings.ConnectionType; }
    }

    internal sealed class InstanceHolder06512
    {
        internal static void SetConnectionType(AppSettings settings, string connectionType) { settings.ConnectionType = connectionType; }
    }

    /// <summary>
    /// The local database file (.mdf) that is attached when no connection works.
    /// </summary>
    internal sealed class RouteHandler
    {
        internal static string GetDatabaseName(AppSettings settings) { return settings.ClientDataFile; }
    }

    internal sealed class InstanceHolder1314
    {
        internal static string GetServerName(AppSettings settings) { return settings.ServerName; }
    }

    internal sealed class InstanceHolder23
    {
        internal static void SetConnectionString(AppSettings settings, string clientDataFile) { settings.ClientDataFile = clientDataFile; }
    }

    internal sealed class SharedHolder0302
    {
        internal static void Save(AppSettings settings) { settings.Save(); }
    }

    internal sealed class Relay
    {
        internal static void SetConnectionString(GarlaLio.Models.WpSoftDatabase database, string connectionString) { database.SetConnectionString(connectionString); }
    }

    /// <summary>
    /// Login and instance for attaching the database file on the local instance (as ChangeSettingsWindow does).
    /// </summary>
    internal sealed class StaticHolder021
    {
        internal static string GetServer() { return WpSingleton.DatabaseDefaultUser; }
    }

    internal sealed class StaticHolder068
    {
        internal static string GetUser() { return WpSingleton.DatabaseDefaultPassword; }
    }

    internal sealed class StaticHolder0893
    {
        internal static string GetPassword() { return WpSingleton.LocalInstanceDefaultName; }
    }

    /// <summary>
    /// The default database file is &lt;current directory&gt;\&lt;default database name&gt;.mdf (as ChangeSettingsWindow builds it).
    /// </summary>
    internal sealed class StaticHolder0983
    {
        internal static string GetDataSource() { return System.Environment.CurrentDirectory; }
    }

    internal sealed class DatabaseFileHolder
    {
        internal static string GetFilePath() { return WpSingleton.DatabaseDefaultName; }
    }

    /// <summary>
    /// A dialog's nullable result read as a plain bool (no result counts as false).
    /// </summary>
    internal sealed class HistoryStack
    {
        internal static bool GetValue(ref bool? value) { return value.GetValueOrDefault(); }
        internal static bool GetValueOrDefault(ref bool? value) { return value.GetValueOrDefault(); }
        internal static bool Check(ref bool? value) { return value.GetValueOrDefault(); }
        internal static bool Invoke(ref bool? value) { return value.GetValueOrDefault(); }
    }

    internal sealed class DialogResultReader2
    {
        internal static bool? ShowDialog(System.Windows.Window window) { return window.ShowDialog(); }
        internal static bool? Get(System.Windows.Window window) { return window.DialogResult; }
        internal static bool? Invoke(System.Windows.Window window) { return window.ShowDialog(); }
    }

    /// <summary>
    /// The Yes/No buttons of a question.
    /// </summary>
    internal sealed class SingletonHolder0222
    {
        internal static System.Collections.Generic.IEnumerable<MinoTia.SynMessageBoxButton> GetButtons() { return MinoTia.SynMessageBoxButtons.YesNo; }
    }

    /// <summary>
    /// The template data folder: whether it exists, removing it with its content, creating it.
    /// </summary>
    internal sealed class EmptyStringCheck
    {
        internal static bool Exists(string folderPath) { return System.IO.Directory.Exists(folderPath); }
        internal static bool Invoke(string folderPath) { return System.IO.Directory.Exists(folderPath); }
        internal static bool Call(string folderPath) { return System.IO.Directory.Exists(folderPath); }
    }

    internal sealed class Holder0912
    {
        internal static void SetReadOnly(string folderPath, bool recursive) { System.IO.Directory.Delete(folderPath, recursive); }
    }

    internal sealed class ListHolder
    {
        internal static System.IO.DirectoryInfo Open(string folderPath) { return System.IO.Directory.CreateDirectory(folderPath); }
        internal static System.IO.DirectoryInfo Invoke(string folderPath) { return System.IO.Directory.CreateDirectory(folderPath); }
    }

    internal sealed class InstanceHolder1058
    {
        internal static void Invoke() { System.GC.Collect(); }
    }

    internal sealed class InstanceHolder0909
    {
        internal static void Invoke() { System.GC.WaitForPendingFinalizers(); }
    }

    /// <summary>
    /// Whether key events are intercepted; the window pauses it while pages are saved or closed.
    /// </summary>
    internal static class KeyboardHooks
    {
        internal static bool IsIntercepting { get; private set; } = true;

        internal static void StopLoggingKeyEvents() { IsIntercepting = false; }

        internal static void ResumeIntercepting() { IsIntercepting = true; }
    }

    /// <summary>
    /// The wait cursor while a page is opened or printed (InstanceHolder0956 takes it away again).
    /// </summary>
    internal sealed class IndigoMarker
    {
        internal static void Invoke() { System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait; }
    }

    internal sealed class InstanceHolder0956
    {
        internal static void Invoke() { System.Windows.Input.Mouse.OverrideCursor = null; }
    }
}
