using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Replaces the progress window's text with the given message.
    /// </summary>
    internal sealed class SelfHolder0782
    {
        internal static void SetMessage(ProgressInfoWindow window, string message)
        {
            window.ClearMessage();
            window.AddMessage(message);
        }
    }
}
