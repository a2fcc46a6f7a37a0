namespace Holders
{
    /// <summary>
    /// Command parameter of the client window.
    /// </summary>
    internal static class AppText
    {
        internal static string CANCELLING_FROZEN_MODE
        {
            get { return "CANCELLING_FROZEN_MODE"; }
        }
    }
}
