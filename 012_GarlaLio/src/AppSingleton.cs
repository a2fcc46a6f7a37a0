using System.Diagnostics;
using System.Windows;

namespace GarlaLio
{
    /// <summary>
    /// How CloseApplication ends the program.
    /// </summary>
    public enum ApplicationCloseOptionEnum
    {
        Close,
        Restart
    }

    /// <summary>
    /// Titles of the message boxes.
    /// </summary>
    public static class MessageBoxText
    {
        public const string Warning = "Warnung";
        public const string Error = "Fehler";
    }

    /// <summary>
    /// Ends the program, or starts it anew so that changed settings are read at start-up.
    /// </summary>
    public static class AppSingleton
    {
        public static void CloseApplication(Window owner, string[] arguments, ApplicationCloseOptionEnum option)
        {
            if (option == ApplicationCloseOptionEnum.Restart)
            {
                Process.Start(Application.ResourceAssembly.Location, arguments == null ? string.Empty : string.Join(" ", arguments));
            }
            Application.Current.Shutdown();
        }
    }
}
