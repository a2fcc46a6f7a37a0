/*
 * Draws black connector lines onto a PDF rendered from HTML. They link two marked sections that
 * can span several pages, and the PDF is written back to the given path. PlaceHtmlElements finds
 * marker elements by tag name and decides which section sits higher in the document. It then
 * gathers the text blocks of the matching container and walks every page between the two markers.
 * The matcher classes share one ElementMatcher whose PageIndex the loop advances, so their
 * predicates test only the page being drawn. CachedCallbacks supplies the selectors the LINQ
 * queries use to filter, sort and measure.
 */
using EO.Pdf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.AccessControl;

namespace GarlaLio.Reports
{
    public partial class WpPrinter
    {

        /// <summary>
        /// Any tag lookup may return null. The gray line needs only the search element and the
        /// connectors need all eight detail and print markers, and each branch saves to path on its
        /// own, so the file can be written twice.
        /// </summary>
        private void PlaceHtmlElements(HtmlToPdfResult tx, string path)
        {
            float? totalHeightFromMax = null;
            float? whiteSpace = null;
            float? whiteOnNext = null;
            float? dobjST = null;


            if (tx != null)
            {
                HtmlElement spaceDET = tx.RootElement.GetElementByTagName("spaceDET");
                HtmlElement detailTX = tx.RootElement.GetElementByTagName("detailTX");
                HtmlElement detailCR = tx.RootElement.GetElementByTagName("detailCR");
                HtmlElement detailBR = tx.RootElement.GetElementByTagName("detailBR");

                HtmlElement spacePR = tx.RootElement.GetElementByTagName("spacePR");
                HtmlElement printTX = tx.RootElement.GetElementByTagName("printTX");
                HtmlElement printCR = tx.RootElement.GetElementByTagName("printCR");
                HtmlElement printBR = tx.RootElement.GetElementByTagName("printBR");

                HtmlElement pagesCT = tx.RootElement.GetElementByTagName("pagesCT");
                HtmlElement rowST = tx.RootElement.GetElementByTagName("rowST");

                if (tx.Pdf.Pages.Count > 0)
                {
                    if (Options.Orientation == GarlaLio.Documents.PageOrientation.Portrait)
                    {
                        HtmlElement search = tx.RootElement.GetElementByTagName("search");

                        if (search != null)
                        {
                            // Page height minus Y gives the element's distance from the page
                            // bottom, scaled by 112 like every coordinate handed to DrawLine here;
                            // the line spans the full page width at that height.
                            float spaceByDet = (search.Location.Page.Size.Height - search.Location.Y) * 112;
                            DrawLine(search.Location.Page, 0, spaceByDet, search.Location.Page.Size.Width * 112, spaceByDet, 1, Color.Gray);

                            tx.Pdf.Save(path);
                        }
                    }
                }


                // rowST and pagesCT are not required; if the chosen container is null, no text
                // blocks are collected.
                if (spaceDET != null && detailTX != null && detailCR != null && detailBR != null && spacePR != null && printTX != null && printCR != null && printBR != null)
                {
                    ElementMatcher wp = new ElementMatcher();
                    int startPage = detailTX.Location.Page.Index;
                    // EndColumn holds the page index of printTX, the print section's start marker.
                    wp.EndColumn = printTX.Location.Page.Index;

                    float onePageM = detailTX.Location.Page.Size.Height;

                    // The loop covers every page from the lower to the higher of the two marker
                    // pages, whichever section comes first.
                    int star = Math.Min(startPage, wp.EndColumn);
                    int moderateRest = Math.Max(startPage, wp.EndColumn);

                    // Compares the two spacers by document-wide vertical position, page index
                    // times page height plus Y. For example, with 11-high pages, spaceDET at Y 2
                    // on page 1 and spacePR at Y 5 on page 0 give (13 - 5) * 112 = 896, so the
                    // print markers lead.
                    float htmlRow = (spaceDET.Location.Y + startPage * onePageM - (spacePR.Location.Y + wp.EndColumn * onePageM)) * 112;

                    HtmlElement startElement, endElement, targetElement, lastElement, container;
                    // Negative means the detail spacer sits higher, so the detail markers and
                    // rowST drive the connector; zero or positive selects the print markers and
                    // pagesCT.
                    if (htmlRow < 0)
                    {
                        startElement = detailTX;
                        endElement = printTX;
                        targetElement = detailCR;
                        lastElement = detailBR;
                        container = rowST;
                    }
                    else
                    {
                        startElement = printTX;
                        endElement = detailTX;
                        targetElement = printCR;
                        lastElement = printBR;
                        container = pagesCT;
                    }
 
                    // Flattened text-bearing grandchildren sorted by page and then by descending
                    // Y, so FirstOrDefault below returns the largest-Y block among equal
                    // candidates.
                    List<HtmlElement> pages = new List<HtmlElement>();
                    if (container != null)
                    foreach (HtmlElement se in container.ChildNodes.Where(CachedCallbacks.PageSelectors.IsInDocument))
                    {
                        pages.AddRange(se.ChildNodes.Where(CachedCallbacks.PageSelectors.IsText).OrderBy(CachedCallbacks.PageSelectors.GetOrderKey).ThenByDescending(CachedCallbacks.PageSelectors.GetSortTop));
                    }


                    wp.PageIndex = star;

                    while (wp.PageIndex <= moderateRest)
                    {
                        bool whitRow = false;

                        EO.Pdf.PdfPage pu = tx.Pdf.Pages[wp.PageIndex];
                        // Only the markers' X positions are used here, so each page's connector
                        // starts and ends at the same horizontal places.
                        totalHeightFromMax = startElement.Location.X * 112;
                        whiteOnNext = targetElement.Location.X * 112;


                        // On every page but the last, the outgoing height lies below the lowest
                        // text block of this page. If no block lies on the page, Max over the
                        // empty float sequence throws InvalidOperationException.
                        if (wp.PageIndex < moderateRest)
                        {
                            BaselineMatcher baseline = new BaselineMatcher();
                            baseline.Owner = wp;
                            baseline.MaxBottom = pages.Where(wp.MatchesTopColumn).Max(CachedCallbacks.PageSelectors.GetBottom);

                            var h = pages.FirstOrDefault(baseline.FindTopAnchor);
                            float limitRowHeight = 0;
                            if (h != null)
                                limitRowHeight = h.Size.Height;

                            // For example, page height 11, MaxBottom 9 and block height 0.5 give
                            // (11 - 9 - 0.5) * 112 = 168.
                            whiteSpace = (onePageM - baseline.MaxBottom - limitRowHeight) * 112;
                        }
                        else
                        {
                            // The last page takes the outgoing height from the last marker's Y
                            // instead.
                            whiteSpace = (onePageM - lastElement.Location.Y) * 112;
                        }


                        // Pages after the first take the incoming height from the highest text
                        // block on the page; the first page uses the start marker's Y.
                        if (wp.PageIndex > star)
                        {
                            BottomScan bottom = new BottomScan();
                            bottom.Owner = wp;
                            bottom.MinTop = pages.Where(wp.MatchesBottomColumn).Min(CachedCallbacks.PageSelectors.GetTop);

                            var h = pages.FirstOrDefault(bottom.FindBottomAnchor);

                            float limitRowHeight = 0;
                            if (h != null)
                                limitRowHeight = h.Size.Height;

                            dobjST = (onePageM - bottom.MinTop - limitRowHeight) * 112;
                        }
                        else
                        {
                            dobjST = (onePageM - startElement.Location.Y) * 112;
                        }

                        // Connectors appear only when the two heights differ by more than 20. For
                        // example, 168 and 160 differ by 8, so only the last page's stubs would be
                        // drawn.
                        float whiteLeft = Math.Abs(whiteSpace.Value - dobjST.Value);

                        if (whiteLeft > 20)
                        {
                            // Three segments: a stub left of the start X, a slanted line to the
                            // target X at the incoming height, and a stub right of the target X.
                            DrawLine(pu, totalHeightFromMax.Value - 2, whiteSpace.Value - 2, totalHeightFromMax.Value - 20, whiteSpace.Value - 2, 1, Color.Black);
                            DrawLine(pu, totalHeightFromMax.Value - 20, whiteSpace.Value - 2, whiteOnNext.Value, dobjST.Value, 1, Color.Black);
                            DrawLine(pu, whiteOnNext.Value, dobjST.Value, whiteOnNext.Value + 20, dobjST.Value, 1, Color.Black);
                            whitRow = true;
                        }

                        // The last page always gets the start stub, drawn once, plus a stub at the
                        // end marker's X, both at the whiteSpace height.
                        if (wp.PageIndex == moderateRest)
                        {
                            if (!whitRow)
                            {
                                DrawLine(pu, totalHeightFromMax.Value - 2, whiteSpace.Value - 2, totalHeightFromMax.Value - 20, whiteSpace.Value - 2, 1, Color.Black);
                            }

                            float backRow = endElement.Location.X * 112;

                            DrawLine(pu, backRow - 2, whiteSpace.Value - 2, backRow - 20, whiteSpace.Value - 2, 1, Color.Black);
                        }

                        // Advancing the shared index also moves the page the matcher predicates
                        // test.
                        wp.PageIndex++;
                    }

                    // Saves only after every page is drawn.
                    tx.Pdf.Save(path);
                }
            }

        }

        /// <summary>
        /// The page being joined and the page of the end marker.
        /// </summary>
        private sealed class ElementMatcher
        {
            /// <summary>
            /// Set by the loop in PlaceHtmlElements; BaselineMatcher and BottomScan read it through
            /// Owner, so Owner must be assigned before their predicates run.
            /// </summary>
            public int PageIndex;
            public int EndColumn;

            /// <summary>
            /// Both predicates compare only with PageIndex; EndColumn is not consulted.
            /// </summary>
            internal bool MatchesTopColumn(HtmlElement element)
            {
                return element.Location.Page.Index == PageIndex;
            }

            internal bool MatchesBottomColumn(HtmlElement element)
            {
                return element.Location.Page.Index == PageIndex;
            }
        }

        /// <summary>
        /// Finds the lowest text block of the page (its bottom is MaxBottom).
        /// </summary>
        private sealed class BaselineMatcher
        {
            public ElementMatcher Owner;
            public float MaxBottom;

            internal bool FindTopAnchor(HtmlElement element)
            {
                // The exact float comparison matches because MaxBottom came from the same
                // GetBottom over the same elements.
                return Owner.MatchesTopColumn(element) && CachedCallbacks.PageSelectors.GetBottom(element) == MaxBottom;
            }
        }

        /// <summary>
        /// Finds the highest text block of the page (its top is MinTop).
        /// </summary>
        private sealed class BottomScan
        {
            public ElementMatcher Owner;
            public float MinTop;

            internal bool FindBottomAnchor(HtmlElement element)
            {
                // Same pattern as FindTopAnchor, with MinTop taken from GetTop over this page's
                // blocks.
                return Owner.MatchesBottomColumn(element) && CachedCallbacks.PageSelectors.GetTop(element) == MinTop;
            }
        }

        /// <summary>
        /// Static method groups handed to LINQ; none of them holds state.
        /// </summary>
        private static class CachedCallbacks
        {
            /// <summary>
            /// Element positions in inches from the top of their page.
            /// </summary>
            internal static class PageSelectors
            {
                internal static bool IsInDocument(HtmlElement element) => element.Location != null;

                /// <summary>
                /// A block counts as text only if it has a location and non-empty inner text.
                /// </summary>
                internal static bool IsText(HtmlElement element) => element.Location != null && !string.IsNullOrEmpty(element.InnerText);

                internal static int GetOrderKey(HtmlElement element) => element.Location.Page.Index;

                internal static float GetSortTop(HtmlElement element) => element.Location.Y;

                internal static float GetTop(HtmlElement element) => element.Location.Y;

                /// <summary>
                /// Bottom is Y plus height, so larger values lie lower on the page.
                /// </summary>
                internal static float GetBottom(HtmlElement element) => element.Location.Y + element.Size.Height;
            }
        }
    }
}
