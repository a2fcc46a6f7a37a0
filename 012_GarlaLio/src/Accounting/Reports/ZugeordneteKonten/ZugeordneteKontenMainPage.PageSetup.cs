using System;
using System.Windows.Controls;
using GarlaLio.Documents;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public partial class ZugeordneteKontenMainPage
    {
        /// <summary>
        /// Whether the list may be sent on; the page turns it off. No code of this build sends pages,
        /// so nothing reads it.
        /// </summary>
        protected bool CanBeSent { get; set; }

        /// <summary>
        /// Whether the printed pages get the page footer; the page turns it on. Nothing reads it:
        /// the list's print (PrintPageNormal) hands PagesToPdf its own footer argument.
        /// </summary>
        protected bool HasPagePrintFooter { get; set; }

        protected static void SetSendFlags(ZugeordneteKontenMainPage page, bool canBeSent)
        {
            page.CanBeSent = canBeSent;
        }

        protected static void SetPagePrintFooter(ZugeordneteKontenMainPage page, bool hasFooter)
        {
            page.HasPagePrintFooter = hasFooter;
        }

        /// <summary>
        /// The list holds no data grid (its tabs show rows of group boxes), so there is nothing to
        /// set up.
        /// </summary>
        protected static void InitDataGrid(ZugeordneteKontenMainPage page)
        {
        }

        /// <summary>
        /// Fills a tab with a page of the given type under the given header: the page is made for
        /// this page's document as CreatePageForTabsheet makes it, hosted in the tab, and initialised
        /// at once, as a page opened as a document is (its InitPage builds the tab's list).
        /// </summary>
        internal static void InitTabPage(ZugeordneteKontenMainPage page, TabItem tabItem, Type pageType, string header)
        {
            tabItem.Header = header;
            var subPage = (WpBasicPage)Activator.CreateInstance(pageType);
            subPage.WpDocument = page.WpDocument;
            subPage.ParentPage = page;
            page.SetTabItemContent(tabItem, subPage);
            subPage.InitPage();
        }

        /// <summary>
        /// The name of the list as its default document names it (migration AddZugeordneteKontenPage).
        /// </summary>
        protected static class Formulare
        {
            internal const string MainPageTitel = "Liste zugeordneter Konten";
        }

        /// <summary>
        /// The seven tab headers, in tab order. They are the texts the final and the development
        /// list read for the same tabs, from the encoded string pool (not part of this build: every
        /// read throws).
        /// </summary>
        protected static class Titeln
        {
            internal static string Gedruckt => Holders.StringPool.ReadPackedString(435532);
            internal static string ZuFallenummern => Holders.StringPool.ReadPackedString(435559);
            internal static string Kundenname => Holders.StringPool.ReadPackedString(40748);
            internal static string Massendruck => Holders.StringPool.ReadPackedString(41271);
            internal static string ProtokollJaehrlich => Holders.StringPool.ReadPackedString(41290);
            internal static string Kundenauswertung => Holders.StringPool.ReadPackedString(435588);
            internal static string Kundenkatalog => Holders.StringPool.ReadPackedString(435619);
        }

        /// <summary>
        /// Log text and print names of the derived lists.
        /// </summary>
        protected static class Texts
        {
            /// <summary>The name of the final list as its default document names it (migration AddZugeordneteKontenEndgueltigPage).</summary>
            internal const string Report_EndgueltigeZuordnungsliste = "endgültige Liste zugeordneter Konten";

            /// <summary>
            /// The name of the development list as its default document names it: migration
            /// AddZugeordneteKontenEntwicklungPage stores the numbered text "134959", an encoded read.
            /// </summary>
            internal static string Report_EntwicklungZuordnungsliste => Holders.StringPool.ReadPackedString(134959);

            internal static string InitPageWithContext(string context)
            {
                return "InitPage: " + context;
            }
        }
    }
}
