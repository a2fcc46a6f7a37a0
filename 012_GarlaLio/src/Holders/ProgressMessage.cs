using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Replaces the progress window's text with the given message.
    /// </summary>
    internal sealed class ProgressMessage
    {
        internal static void SetMessage(ProgressInfoWindow window, string message)
        {
            window.ClearMessage();
            window.AddMessage(message);
        }
    }
}
