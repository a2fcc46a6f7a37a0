using System.Windows;

namespace GarlaLio.Windows
{
    public static partial class WindowHelper
    {
        /// <summary>
        /// Gives the window the system's dialog face colour; with fix false the window keeps the
        /// colour it has.
        /// </summary>
        public static void FixBackgroundColor(Window window, bool fix = true)
        {
            if (fix)
            {
                window.Background = SystemColors.ControlBrush;
            }
        }
    }
}
