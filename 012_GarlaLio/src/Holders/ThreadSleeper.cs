using System.Threading;

namespace Holders
{
    /// <summary>
    /// A pause of the given milliseconds before the progress window shows a failed transfer, as
    /// ProgressInfoWindow.Close(int) pauses before it closes.
    /// </summary>
    internal sealed class ThreadSleeper
    {
        internal static void Sleep(int milliseconds) { Thread.Sleep(milliseconds); }
    }
}
