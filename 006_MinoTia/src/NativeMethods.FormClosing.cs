using System.ComponentModel;
using System.Windows;

namespace MinoTia
{
    public static partial class NativeMethods
    {
        /// <summary>
        /// While disabled, the window that holds the element refuses to close.
        /// </summary>
        public static void DisableFormClosing(DependencyObject element, bool disable)
        {
            var window = Window.GetWindow(element);
            if (window == null)
                return;

            window.Closing -= CancelClosing;
            if (disable)
                window.Closing += CancelClosing;
        }

        private static void CancelClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
