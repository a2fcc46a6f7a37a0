using System.Collections.Generic;
using System.Linq;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.TeilbereichsWesentlichkeiten
{
    /// <summary>
    /// Texts of the question the component materiality page asks when no component has a name.
    /// </summary>
    internal static class Konstanten
    {
        // The texts exist nowhere in the code; none is invented here, each read throws.
        public static string FrageAnwenderSicher => throw new System.NotSupportedException("The text FrageAnwenderSicher is not part of this build");

        public static string AlleTeilbereichsWesentlichkeitenDeaktiviert => throw new System.NotSupportedException("The text AlleTeilbereichsWesentlichkeitenDeaktiviert is not part of this build");
    }

    /// <summary>
    /// The sign-off rows (WpFormalfeld) of the component pages the main page hosts: each component's
    /// page stores its row under the page's document and the component's id as context.
    /// </summary>
    internal static class SegmentAuditorFormalfeldExtensions
    {
        public static List<WpFormalfeld> ReadForSegmentAuditor(this WpSoftDatabase db, WpBasicPage mainPage)
        {
            var documentId = mainPage.WpDocument.Id;
            return db.WpFormalfelders.Where(c => c.WpDocumentId == documentId && c.ContextId != null && c.ContextId != "").ToList();
        }

        /// <summary>
        /// Nothing in the program says which rows go before reading; the rows of components that no
        /// longer exist are deleted by the caller's loop.
        /// </summary>
        public static void DeleteForSegmentAuditor(this WpSoftDatabase db, WpBasicPage mainPage)
        {
        }
    }
}
