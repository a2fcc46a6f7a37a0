using System.Linq;

namespace GarlaLio.Models.Entities
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Joins the two texts with the separator; an empty or missing text is left out together with
        /// its separator.
        /// </summary>
        public static string ConcatenateStringsWith(string first, string separator, string second)
        {
            return string.Join(separator, new[] { first, second }.Where(s => !string.IsNullOrEmpty(s)));
        }
    }
}
