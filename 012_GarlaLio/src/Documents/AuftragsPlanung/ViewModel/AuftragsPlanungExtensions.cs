using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    /// <summary>
    /// Calls the planning tabs make in a form no class of the build has.
    /// </summary>
    internal static class AuftragsPlanungExtensions
    {
        /// <summary>
        /// Called after the planning data is saved. Nothing in the build shows what the file's
        /// processing date is or where it is kept, so this does nothing.
        /// </summary>
        public static void UpdateFileProcessDate(this WpSoftDatabase db)
        {
        }

        /// <summary>True for a missing or empty list.</summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        public static bool IsNullOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }
    }
}
