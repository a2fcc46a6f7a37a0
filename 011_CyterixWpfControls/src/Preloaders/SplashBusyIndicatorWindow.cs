/*
 * A splash window with its own view model. CloseSplash closes it either at once or after fading
 * its opacity from 1 to 0 over 500 ms, and in the faded case activates the main window before
 * closing. Both paths go through the window's Dispatcher, so CloseSplash may be called from
 * another thread.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cyterix.Wpf.Controls.Preloaders
{
    public class SplashBusyIndicatorWindow : Window
    {
        #region Public Properties
        public DoubleAnimation Animation { get; private set; }

        /// <summary>
        /// ParentBounds and Token are not read anywhere in this class.
        /// </summary>
        public Rect? ParentBounds { get; set; }

        public object Token { get; set; }
        #endregion

        public SplashBusyIndicatorWindow()
        {
            DataContext = new SplashBusyIndicatorViewModel();
        }

        private void CreateStoryboard()
        {
            Animation = new DoubleAnimation
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(500)
            };
            Animation.Completed += OnAnimationCompleted;
        }

        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            // Unsubscribes first, so the handler runs only once for this animation.
            Animation.Completed -= OnAnimationCompleted;
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if(Application.Current.MainWindow != null)
                        Application.Current.MainWindow.Activate();
                });
            }
            Close();
        }

        public void CloseSplash(bool animated)
        {
            if (animated)
            {
                Dispatcher.Invoke(() =>
                {
                    CreateStoryboard();
                    BeginAnimation(OpacityProperty, Animation);
                });
            }
            else
                Dispatcher.Invoke(Close);
        }
    }
}
