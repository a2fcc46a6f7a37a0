/*
 * Shows a progress window over a disabled main window while the caller does long work on the UI
 * thread. The caller sets Steps, calls StartProgress, calls Step once per unit of work, and ends
 * with Finished or the static Close, which reaches the last started helper through a shared static
 * field. DoEvents processes pending messages so the bar repaints while the thread is busy, and
 * errors from the window are swallowed.
 */
using System;
using System.Windows;
using log4net;
using GarlaLio;
using GarlaLio.Windows;

namespace GarlaLio.Helpers
{
    public class ShowProgressHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ShowProgressHelper));

        /// <summary>The helper started last; the static Close finishes it.</summary>
        private static ShowProgressHelper _Current;

        private ProgressInfoWindow _ProgressWindow;

        /// <summary>
        /// The number of Step calls that make up the full bar; while it is zero or negative, Step
        /// does nothing.
        /// </summary>
        private int _Steps = 0;

        public ShowProgressHelper()
        {
        }

        public int Steps
        {
            get { return _Steps; }
            set { _Steps = value; }
        }


        public void StartProgress()
        {
            if (_ProgressWindow == null)
                _ProgressWindow = new ProgressInfoWindow();

            try
            {
                // The window shows modeless while the main window is disabled, so the caller's work
                // goes on with the progress in front.
                _ProgressWindow.Title = "Bitte warten";
                // This is recorded before Show, so if showing the window or disabling the main
                // window throws, the static Close still reaches this helper.
                _Current = this;
                _ProgressWindow.Show();
                Application.Current.MainWindow.IsEnabled = false;
            }
            catch (Exception)
            {
            }
        }

        public void ShowMessage(string message)
        {
            var ctrl = _ProgressWindow;
            if (ctrl == null)
                return;
            ctrl.AddMessage(message, false);
        }

        public void Step()
        {
            if (_ProgressWindow == null || Steps <= 0)
                return;

            try
            {
                // Each call adds an equal share: Steps = 4 adds 25 per call and reaches 100 after
                // four calls. The guard above keeps Steps from being zero here.
                double progress = 100.0/Steps;
                 System.Windows.Forms.Application.DoEvents();

                 _ProgressWindow.ProgressValue += progress;
                 Logger.Debug($"ShowProgressHelper.Step: ProgressBarValue: {_ProgressWindow.ProgressValue}, progres: {progress}, steps: {Steps}");
                 System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception)
            {
            }
        }

        public void Finished()
        {
            if (_ProgressWindow == null)
                return;
            try
            {
                System.Windows.Forms.Application.DoEvents();
                // This fills the bar even when fewer Step calls were made than Steps.
                _ProgressWindow.ProgressValue = 100;
                System.Windows.Forms.Application.DoEvents();
                _ProgressWindow.Close();
                Application.Current.MainWindow.IsEnabled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finishes the helper started last (if any).
        /// </summary>
        public static void Close()
        {
            _Current?.Finished();
        }
    }
}
