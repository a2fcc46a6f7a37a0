// The value access the Auswirkungen view models call, on the live document values (WpDocument.WpDocumentValues).
using System;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    public static class AuswirkungenValueExtensions
    {
        /// <summary>
        /// The document's value stored under the key (WpDocument.GetWpDocumentValue); with
        /// <paramref name="create"/> a missing one is added as a new row, as WpBasicPage's
        /// MainResult.GetOrCreate adds it.
        /// </summary>
        public static WpDocumentValue GetValue(this WpDocument document, string persistenceId, bool create = true)
        {
            var value = WpDocument.GetWpDocumentValue(document, persistenceId, false);
            if (value == null && create)
            {
                value = WpDocument.GetWpDocumentValue(document, persistenceId, true);
                value.Id = Guid.NewGuid();
                value.EntityState = EntityState.New;
            }
            return value;
        }

        /// <summary>Stores the text as the value's text; the plainest form: every text is taken.</summary>
        public static bool ValueFromString(this WpDocumentValue value, string text)
        {
            value.ControlValue = text;
            return true;
        }

        public static bool IsNull(this object value) => value == null;

        public static bool IsNotNull(this object value) => value != null;

        public static bool TryToConvert(this string text, out double value) => double.TryParse(text, out value);

        public static bool TryToConvert(this string text, out bool value) => bool.TryParse(text, out value);
    }
}
