namespace Holders
{
    /// <summary>
    /// The step DatentransferWindow hands LoadDocuments to run once the document trees are loaded;
    /// nothing in this program sets one, so it stays null.
    /// </summary>
    internal static class CallbackHolder
    {
        internal static System.Action Callback { get; set; }
    }
}
