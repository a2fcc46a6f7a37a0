using System.Windows;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Small steps the program's windows share.
    /// </summary>
    public static partial class WindowHelper
    {
        /// <summary>
        /// Closes the window after its DialogResult was set; a modal window is then closed already
        /// and this does nothing more.
        /// </summary>
        public static void CancelDialogAndClose(Window window)
        {
            window.Close();
        }

        public static void SetTitle(Window window, string title)
        {
            window.Title = title;
        }
    }
}
