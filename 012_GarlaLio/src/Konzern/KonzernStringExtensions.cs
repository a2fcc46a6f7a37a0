namespace GarlaLio.Konzern
{
    internal static class KonzernStringExtensions
    {
        /// <summary>string.IsNullOrEmpty, called on the text (the group pages write text.IsNullOrEmpty()).</summary>
        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);
    }
}
