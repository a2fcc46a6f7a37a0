/*
 * Wraps one shared WPF Dispatcher, set once through CreateInstance, so callers can run an
 * operation on that dispatcher's thread through Instance.PerformAction.
 */
using System.Windows.Threading;

namespace GarlaLio
{
    class AsyncHelper
    {
        private Dispatcher _dispatcher;
        private static AsyncHelper _instance;
        /// <summary>
        /// Only the first call creates the instance, and any later dispatcher is ignored.
        /// </summary>
        public static void CreateInstance(Dispatcher dispatcher)
        {
            if (_instance == null)
            {
                _instance = new AsyncHelper(dispatcher);
            }
        }

        /// <summary>
        /// This is null until CreateInstance has run.
        /// </summary>
        public static AsyncHelper Instance { get { return _instance; } }
        private AsyncHelper(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void PerformAction(AsyncOperation operation)
        {
            // Invoke blocks the caller until the operation has run on the dispatcher's thread.
            _dispatcher.Invoke(DispatcherPriority.Normal, operation);
        }
    }
}
