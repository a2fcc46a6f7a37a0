using System;
using System.Threading;

namespace GarlaLio.Helpers.Progress
{
    /// <summary>
    /// Enable a progress reporter that uses the current synchronization context
    /// to report progress.
    /// </summary>
    /// <typeparam name="T">The type to report.</typeparam>
    public sealed class ProgressReporter<T> : IProgress<T>, IDisposable
    {
        private readonly CancellationTokenSource _cancellationSource;
        private readonly IProgress<T> _inner;

        /// <summary>
        /// Create a new instance of the class.
        /// </summary>
        /// <param name="handleProgress">A delegate to handle the progress
        /// on the current synchronization context.</param>
        public ProgressReporter ( Action<T> handleProgress )
        {
            if ( handleProgress == null )
                throw new ArgumentNullException ( nameof ( handleProgress ) );

            // Progress<T> captures the synchronization context current at construction, so the
            // handler runs there. Without one, it runs on the thread pool.
            _inner = new Progress<T> ( handleProgress );
            _cancellationSource = new CancellationTokenSource ( );
        }

        /// <summary>
        /// A cancellation token that denotes if the <see cref="AbortProgress"/>
        /// method has been called. 
        /// </summary>
        public CancellationToken CancellationToken { get { return _cancellationSource.Token; } }

        /// <summary>
        /// Cause the <see cref="CancellationToken"/> of this instance to signal
        /// that cancellation has been requested. 
        /// </summary>
        public void AbortProgress ( )
        {
            _cancellationSource.Cancel ( );
        }

        /// <summary>
        /// Report progress of type <typeparamref name="T"/> to the calling
        /// context.
        /// </summary>
        /// <param name="value">A valid instance of <typeparamref name="T"/>,
        /// such as a percentage value, an error code, or an object
        /// that has both.</param>
        public void Report ( T value )
        {
            _inner.Report ( value );
        }

        /// <summary>
        /// After Dispose, reading CancellationToken or calling AbortProgress throws
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose ( )
        {
            _cancellationSource.Dispose ( );
        }
    }
}
