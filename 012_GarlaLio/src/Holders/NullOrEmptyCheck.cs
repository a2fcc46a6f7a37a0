namespace Holders
{
    /// <summary>
    /// Empty test of a tag, file name or context id: a value is used only when it is not empty.
    /// </summary>
    internal sealed class NullOrEmptyCheck
    {
        internal static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }
    }
}
