namespace Holders
{
    /// <summary>
    /// Empty test of a tag, file name or context id: a value is used only when it is not empty.
    /// </summary>
    internal sealed class LabelSlotToken
    {
        internal static bool ParseFlag(string value) { return string.IsNullOrEmpty(value); }
    }
}
