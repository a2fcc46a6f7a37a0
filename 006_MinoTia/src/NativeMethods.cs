using System;
using System.Runtime.InteropServices;


namespace MinoTia
{
	/// <summary>
	/// Contains declarations for interoping with native Win32 DLLs.
	/// </summary>
	public static partial class NativeMethods
	{
		/// <summary>Retrieves extended window styles (like the icon in the window's title bar).</summary>
		/// <param name="hwnd">Handle to the window.</param>
		/// <param name="index">Index of the value to retrieve.</param>
		/// <returns>If successful, the requested value.  Otherwise, `0`.</returns>
		[DllImport("user32.dll")]
		public static extern int GetWindowLong(IntPtr hwnd, int index);

		/// <summary>Changes extended window styles (like the icon in the window's title bar).</summary>
		/// <param name="hwnd">Handle to the window.</param>
		/// <param name="index">Index of the value to set.</param>
		/// <param name="newStyle">New value.</param>
		[DllImport("user32.dll")]
		public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

		/// <summary>Sets the position - the Z order, as well as the size and location - of a window.  Does not activate it.</summary>
		/// <param name="hwnd">Handle to the window.</param>
		/// <param name="hwndInsertAfter">Handle to the window that precedes this one in the Z order.</param>
		/// <param name="x">New X position.</param>
		/// <param name="y">New Y position.</param>
		/// <param name="width">New width.</param>
		/// <param name="height">New height.</param>
		/// <param name="flags">New styles.</param>
		/// <returns>`False` on error.</returns>
		[DllImport("user32.dll")]
		[return: MarshalAsAttribute(UnmanagedType.Bool)]
		public static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

		/// <summary>Sends a message to a window procedure.</summary>
		/// <param name="hwnd">Handle to the window.</param>
		/// <param name="msg">Message ID.</param>
		/// <param name="wParam">Extra parameter specific to the message.</param>
		/// <param name="lParam">Extra parameter specific to the message.</param>
		/// <returns>The value returned depends on the message.</returns>
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Index of the window's extended styles.
		/// </summary>
		public const int GWL_EXSTYLE = -0x14;

		/// <summary>
		/// Creates a window with a double border.
		/// </summary>
		public const int WS_EX_DLGMODALFRAME = 0x1;

		/// <summary>
		/// Retains the current size of the window.
		/// </summary>
		public const int SWP_NOSIZE = 0x1;

		/// <summary>
		/// Retains the current position of the window.
		/// </summary>
		public const int SWP_NOMOVE = 0x2;

		/// <summary>
		/// Retains the current Z order of the window.
		/// </summary>
		public const int SWP_NOZORDER = 0x4;

		/// <summary>
		/// Forces a WM_NCCALCSIZE message to be applied.
		/// </summary>
		public const int SWP_FRAMECHANGED = 0x20;

		/// <summary>
		/// Used to change the icon in the window's title bar.
		/// </summary>
		public const uint WM_SETICON = 0x0080;
	}
}
