/*
 * Runs one splash window on its own STA thread with its own dispatcher loop, driven from the
 * calling thread. A Show overload builds the window on that thread, attaches a new
 * SplashScreenViewModel and blocks until both exist. SetProgress updates the view model, and Close
 * ends the splash, either called directly or once progress reaches the maximum. The window clears
 * SplashContainer when it closes, and IsActive reads that field, so Show must come before Invoke,
 * Hide, SetProgress or Close.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace Cyterix.Wpf.Controls.SplashScreen
{
	public static class SynSplashScreen
	{
		internal static SynSplashScreenWindow SplashContainer { get; set; }
		private static SplashScreenViewModel VM { get; set; }
		private static SplashClosingMode ClosingMode { get; set; }

		public static bool IsActive => SplashContainer != null;
		public static double MaxProgress => VM == null ? 0 : VM.MaxProgress;

		public static bool EnableCloseAnimation = true;

		public static void Invoke(Action action)
		{
			SplashContainer.Dispatcher.Invoke(action);
		}

		public static void Show(Func<SynSplashScreenWindow> createWindow, double maxProgress, SplashClosingMode closingMode = SplashClosingMode.Explicit, string appVersion = null)
		{
			Initialize(()=>
			{
				SplashContainer = createWindow();
				Show(maxProgress, closingMode, appVersion);
			});
		}

		public static void Show<T>(double maxProgress, SplashClosingMode closingMode = SplashClosingMode.Explicit, string appVersion = null)
		{
			Initialize(() =>
			{
				SplashContainer = (SynSplashScreenWindow)Activator.CreateInstance(typeof(T));
				Show(maxProgress, closingMode, appVersion);
			});
		}

		public static void Close()
		{
			if (IsActive == false)
				throw new Exception("The Splash Screen is not currently active.");

			SplashContainer.CloseSplash(EnableCloseAnimation);
		}

		/// <summary>
		/// Equality is exact: with maxProgress 10 and SplashClosingMode.MaxProgress,
		/// SetProgress(10, …) closes the splash but 9.99 does not. Every call then blocks the
		/// caller for 200 ms.
		/// </summary>
		public static void SetProgress(double progress, string message)
		{
			VM.Progress = progress;
			VM.Message = message;

			if (progress == VM.MaxProgress)
				if (ClosingMode == SplashClosingMode.MaxProgress)
					Close();

			System.Threading.Thread.Sleep(200);
		}

		public static void Hide()
		{
			SplashContainer.Dispatcher.Invoke(() =>
			{
				SplashContainer.Opacity = 0;
			});
		}

		/// <summary>
		/// Only restores opacity after Hide; the private overload below is what first shows the
		/// window.
		/// </summary>
		public static void Show()
		{
			SplashContainer.Dispatcher.Invoke(() =>
			{
				SplashContainer.Opacity = 1;
			});
		}

		public static void RunActionAndClose(Action action)
		{
			Hide();
			action();
			Close();
		}

		private static void Show(double maxProgress, SplashClosingMode closingMode, string appVersion = null)
		{
			ClosingMode = closingMode;
			ApplyContainerProperties(maxProgress, appVersion);

			SplashContainer.Show();
			Mouse.OverrideCursor = Cursors.Arrow;
		}

		private static void ApplyContainerProperties(double maxProgress, string appVersion)
		{
			VM = new SplashScreenViewModel()
			{
				MaxProgress = maxProgress,
				AppVersion = appVersion
			};

			SplashContainer.DataContext = VM;
			SplashContainer.AllowsTransparency = true;
			SplashContainer.WindowStyle = WindowStyle.None;
			SplashContainer.ShowInTaskbar = false;
			SplashContainer.ResizeMode = ResizeMode.NoResize;
			SplashContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

		/// <summary>
		/// The action and Dispatcher.Run both run on the new thread, so the window is created there
		/// and that thread keeps pumping its messages. As a background thread it does not keep the
		/// process alive. The caller polls every 100 ms until the window exists, is initialized and
		/// VM is set.
		/// </summary>
		private static void Initialize(Action action)
		{
			var thread = new System.Threading.Thread(() =>
			{
				action();
				System.Windows.Threading.Dispatcher.Run();
			});
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();

			do
				System.Threading.Thread.Sleep(100);
			while (SplashContainer == null || SplashContainer.IsInitialized == false || VM == null);
		}
	}
}
