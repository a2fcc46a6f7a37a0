using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EO.Pdf;

namespace GarlaLio.Reports {

    /// <summary>
    /// Informationsklasse für Pdf-Elemente
    /// </summary>
    public class WpPdfElementInfo {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="htmlTag">Html-Tag</param>
        /// <param name="page">Seite</param>
        /// <param name="text">Text</param>
        public WpPdfElementInfo(string htmlTag, int page, string text) {
            HtmlTag = htmlTag;
            Page = page;
            Text = text;
        }

        #region Properties

        /// <summary>
        /// Erhält das Html-Tag
        /// </summary>
        public string HtmlTag { get; private set; }

        /// <summary>
        /// Erhält die Seitenzahl
        /// </summary>
        public int Page { get; private set; }

        /// <summary>
        /// Erhält den Text
        /// </summary>
        public string Text { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Holt alle Elemente als H1 und H2 formatiert
        /// </summary>
        /// <param name="htmlToPdfResult">Das HtmlToPdfResult, aus dessen Document die Elmente abgeholt werden</param>
        /// <param name="startPageNumber">Die Seitenzahl, bei der gestartet werden soll</param>
        /// <returns>Sammlung von H1 und H2 formatierten Elementen</returns>
        public static List<WpPdfElementInfo> GetH1andH2Elements(HtmlToPdfResult htmlToPdfResult, int? startPageNumber) {
            // The pattern is an alternation without anchors, compiled anew on each call.
            const string patternH1H2Elements = "h1|h2";
            var regexPattern1 = new Regex(patternH1H2Elements, RegexOptions.Compiled);
            return GetElementsByTag(regexPattern1, htmlToPdfResult, startPageNumber);
        }

        /// <summary>
        /// Holt die gewünschten Elemente als Liste über ein Regex-Suchmuster ab
        /// </summary>
        /// <param name="tag">Tag-Name, nach dem gesucht werden soll</param>
        /// <param name="htmlToPdfResult">Das HtmlToPdfResult, aus dessen Document die Elmente abgeholt werden</param>
        /// <param name="startPageNumber">Die Seitenzahl, bei der gestartet werden soll</param>
        /// <returns>Sammlung von Elementen, die dem angegebenen Regex-Muster entsprechen</returns>
        public static List<WpPdfElementInfo> GetElementsByTag(Regex tag, HtmlToPdfResult htmlToPdfResult, int? startPageNumber) {

            var result = new List<WpPdfElementInfo>();
            if (tag != null) {
                if (htmlToPdfResult != null) {
                    // The regex is passed as the tag filter, so "h1|h2" matches each of those tag
                    // names.
                    HtmlElement[] elements = htmlToPdfResult.HtmlDocument.GetElementsByTagName(tag);
                    for (int i = 0; i < elements.Length; i += 1) {
                        HtmlElement htmlElement = elements[i];

                        // Images take their page from startPageNumber instead of their layout
                        // position; with a start page of 4 an image is reported on page 5.
                        if (String.Equals("img", htmlElement.TagName, StringComparison.OrdinalIgnoreCase) && startPageNumber.HasValue) {
                            result.Add(new WpPdfElementInfo(htmlElement.TagName, startPageNumber.Value + 1, RemoveHyphens(htmlElement.InnerText)));
                        } else {
                            // Page.Index is zero-based; adding one gives printed page numbers, so
                            // index 0 becomes page 1.
                            result.Add(new WpPdfElementInfo(htmlElement.TagName, htmlElement.Location.Page.Index + 1, RemoveHyphens(htmlElement.InnerText)));
                        }
                    }
                }
            }
            // Returns an empty list when either the regex or the conversion result is null.
            return result;
        }

        /// <summary>
        /// Entfernt Sonderzeichen im übergebenen Html
        /// </summary>
        /// <param name="html">Html-Text</param>
        /// <returns>Html-Text ohne Sonderzeichen</returns>
        public static string RemoveHyphens(string html) {

            // Null and empty input are returned unchanged.
            var result = html;
            if (!String.IsNullOrEmpty(result)) {
                // Only these two entities are removed, and they are replaced with nothing rather
                // than a space or character, so "a&nbsp;b" becomes "ab".
                result = result.Replace("&nbsp;", String.Empty);
                result = result.Replace("&auml;", String.Empty);
                // Trimming runs after the replacements so whitespace left at the ends by removed
                // entities is also cut.
                result = result.Trim();
            }
            return result;
        }
        #endregion
    }
}
