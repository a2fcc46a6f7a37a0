/*
 * A borderless splash window that closes either at once or after a one-second fade of Opacity from
 * 1 to 0. On close it clears SynSplashScreen.SplashContainer, so the splash counts as inactive.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cyterix.Wpf.Controls.SplashScreen
{
	public class SynSplashScreenWindow : Window
	{
		public DoubleAnimation Animation { get; private set; }

		public SynSplashScreenWindow()
		{
			this.Initialized += SynSplashScreenWindow_Initialized;
			Closed += SynSplashScreenWindow_Closed;
		}


		private void SynSplashScreenWindow_Closed(object sender, EventArgs e)
		{
			SynSplashScreen.SplashContainer = null;
		}

		private void SynSplashScreenWindow_Initialized(object sender, EventArgs e)
		{
		}

		private void CreateStoryboard()
		{
			Animation = new DoubleAnimation()
			{
				From = 1,
				To = 0,
				Duration = TimeSpan.FromMilliseconds(1000)
			};

			Animation.Completed += OnAnimationCompleted;
		}

		/// <summary>
		/// Unhooks itself from the finished animation and brings the application's main window
		/// forward if there is one, then closes the splash.
		/// </summary>
		private void OnAnimationCompleted(object sender, EventArgs e)
		{
			Animation.Completed -= OnAnimationCompleted;

			if (Application.Current != null)
			{
				Application.Current.Dispatcher.Invoke(() =>
				{
					if (Application.Current.MainWindow != null)
						Application.Current.MainWindow.Activate();
				});
			}
			Close();
		}

		/// <summary>
		/// Both paths go through this window's Dispatcher, so SynSplashScreen can call this from
		/// its own thread.
		/// </summary>
		public void CloseSplash(bool animated)
		{
			if (animated)
			{
				this.Dispatcher.Invoke(() =>
				{
					CreateStoryboard();
					this.BeginAnimation(UIElement.OpacityProperty, Animation);
				});
			}
			else
			{
				this.Dispatcher.Invoke(Close);
			}


		}
	}
}
