namespace MinoTia
{
    using System.Windows;
    using System.Windows.Interop;
    using System.Linq;
    using CastHelpers;

    public static class WpfExtensions
    {
        /// <summary>
        /// Removes the icon from the window's system menu.
        /// </summary>
        /// <param name="i_window">The i_window.</param>
        public static void RemoveIcon(this Window i_window)
        {
            // The handle is IntPtr.Zero until the window's native window exists, so call this only
            // after the source is initialized.
            var windowHandle = new WindowInteropHelper(i_window).Handle;
            // The current value is read and ORed with the extra flags so that bits already set are
            // kept.
            var extendedAttributes = NativeMethods.GetWindowLong(windowHandle, BinaryBlobReader.ReadInt32(2452));
            extendedAttributes = extendedAttributes | BinaryBlobReader.ReadInt32(2456);

            // ReSharper disable RedundantAssignment
            var sender = NativeMethods.SetWindowLong(windowHandle, BinaryBlobReader.ReadInt32(2460), extendedAttributes);
            // This runs after the attribute write so that the window is updated with the new
            // attributes.
            NativeMethods.SetWindowPos(windowHandle, System.IntPtr.Zero, BinaryBlobReader.ReadInt32(2464), BinaryBlobReader.ReadInt32(2468), BinaryBlobReader.ReadInt32(2472), BinaryBlobReader.ReadInt32(2476), (uint)BinaryBlobReader.ReadInt32(2480));
            var iconRef = NativeMethods.SendMessage(windowHandle, (uint)BinaryBlobReader.ReadInt32(2484), System.IntPtr.Zero, System.IntPtr.Zero);
            // ReSharper restore RedundantAssignment
        }

        /// <summary>
        /// Gets the currently active window from an application. 
        /// ASSUMPTIONS:
        /// - Only one window is active in the application at any time
        /// </summary>
        /// <param name="currentApp">The current app.</param>
        /// <returns>The active window, or null if there isn't one</returns>
        public static Window GetActiveWindow(this Application currentApp)
        {
            // SingleOrDefault returns null when no window is active and throws
            // InvalidOperationException when more than one is.
            return Application.Current.Windows.Cast<Window>().SingleOrDefault(x => x.IsActive);
        }
    }
}
