using System;
using GarlaLio;
using GarlaLio.Windows;

namespace GarlaLio.Helpers
{
    public class ShowProgressHelper
    {
        /// <summary>
        /// Created on first start and then reused; every other method returns early while it is
        /// still null.
        /// </summary>
        private ProgressInfoWindow _ProgressWindow;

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

            // Errors from showing the window are swallowed, so a failed start leaves the caller
            // running without a progress window.
            try
            {
                _ProgressWindow.ShowDialog(Strings.Warten, Résources.PleaseWait);
                MainWindow.Disable(_ProgressWindow);
                MainWindow.ShowProgress(_ProgressWindow, config.IsMobileApplication);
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
            ctrl.Refresh(message);
        }

        public void Step()
        {
            if (_ProgressWindow == null || Steps <= 0)
                return;

            try
            {
                // Each call adds an equal share of 100, so Steps = 4 gives 25 per call and four
                // calls reach 100; Steps <= 0 was rejected above to avoid dividing by zero.
                double progress = 100.0/Steps;
                 // Pumping pending messages before and after the change lets the bar repaint while
                 // the caller keeps the UI thread busy.
                 MainWindow.DoEvents();

                 _ProgressWindow.ProgressBarValue += progress;
                 Logger.Log($"ShowProgressHelper.Step: ProgressBarValue: {_ProgressWindow.ProgressBarValue}, progres: {progress}, steps: {Steps}");
                 MainWindow.DoEvents();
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
                MainWindow.DoEvents();
                // Forces the bar to full even when fewer than Steps calls to Step were made.
                _ProgressWindow.ProgressBarValue = 100;
                MainWindow.DoEvents();
                MainWindow.OK(_ProgressWindow, false);
                MainWindow.HideProgress();
            }
            catch (Exception)
            {
            }
        }
    }
}
