namespace System
{
    /// <summary>
    /// The string.Contains overload with a StringComparison that the code calls and .NET Framework 4.8
    /// does not have.
    /// </summary>
    public static class StringComparisonExtensions
    {
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            return source.IndexOf(value, comparisonType) >= 0;
        }
    }
}
