using System;
using System.Windows.Threading;

namespace Cyterix.Wpf.Mvvm.Helpers
{
    /// <summary>
    /// Runs an action once a delay has passed without a further Defer call: each Defer restarts
    /// the wait. The action runs on the dispatcher of the thread that called Create.
    /// </summary>
    public class DeferredAction
    {
        private readonly DispatcherTimer _Timer = new DispatcherTimer();

        private DeferredAction(Action action)
        {
            _Timer.Tick += (s, e) =>
            {
                _Timer.Stop();
                action();
            };
        }

        public static DeferredAction Create(Action action)
        {
            return new DeferredAction(action);
        }

        public void Defer(TimeSpan delay)
        {
            _Timer.Stop();
            _Timer.Interval = delay;
            _Timer.Start();
        }
    }
}
