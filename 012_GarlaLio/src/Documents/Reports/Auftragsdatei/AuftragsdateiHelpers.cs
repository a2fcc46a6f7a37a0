using System;
using System.Collections.Generic;
using System.Windows.Controls;
using GarlaLio.Reports;

namespace GarlaLio.Documents.Reports.Auftragsdatei
{
    // The page-framework calls AuftragsdateiPage makes, under the members the live WpBasicPage holds.
    internal static class WpBasicDocument
    {
        /// <summary>
        /// The WpBasicPage constructor already adds the default command bindings (load, save, next,
        /// print, print position, confirm), so nothing is left to add here.
        /// </summary>
        internal static void AddDefaultBindings(WpBasicPage page, bool addPrintBindings)
        {
        }

        internal static WpPrintOptions GetPageSettings(WpBasicPage page)
        {
            return page.PrintOptions;
        }
    }

    internal static class WpXmlHelpers
    {
        // A live page keeps its values in its WpDocumentValues, which WpBasicPage's LoadPage and
        // SavePage read and write; there is no separate XML copy of the document properties.
        internal static void CopyXmlDataToWpDocumentProperties(WpBasicPage page)
        {
        }

        internal static void CreateXmlDataFromWpDocumentProperties(WpBasicPage page)
        {
        }
    }

    internal static class ModusDateiRegionHelper
    {
        /// <summary>
        /// The mode regions active before the page adds those of its checked order roots: none.
        /// </summary>
        internal static List<int> GetAktiveModiRegionen()
        {
            return new List<int>();
        }
    }

    internal static class AuftragsBorderExtensions
    {
        internal static int GetRequestedMaxHeight(this Border border)
        {
            return Convert.ToInt32(border.MaxHeight);
        }
    }
}
