// Stands in for EO.Pdf's HTML conversion (HtmlToPdf, HtmlToPdfOptions, HtmlToPdfResult, HtmlDocument, HtmlElement): the element tree with page locations; the HTML renderer itself is not part of this build.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace EO.Pdf
{
    public class HtmlToPdfResult
    {
        public HtmlToPdfResult(PdfDocument pdf, HtmlDocument htmlDocument)
        {
            Pdf = pdf;
            HtmlDocument = htmlDocument;
        }

        public PdfDocument Pdf { get; private set; }

        public HtmlDocument HtmlDocument { get; private set; }

        public HtmlElement RootElement => HtmlDocument.Root;
    }

    public class HtmlDocument
    {
        public HtmlDocument(HtmlElement root)
        {
            Root = root;
        }

        public HtmlElement Root { get; private set; }

        /// <summary>Every element, in document order, whose tag name the pattern matches.</summary>
        public HtmlElement[] GetElementsByTagName(Regex tagName)
        {
            return Root.Descendants().Where(e => tagName.IsMatch(e.TagName)).ToArray();
        }
    }

    /// <summary>Where an element was laid out: its page and its position there in inches.</summary>
    public class PdfPageLocation
    {
        public PdfPageLocation(PdfPage page, float x, float y)
        {
            Page = page;
            X = x;
            Y = y;
        }

        public PdfPage Page { get; private set; }

        public float X { get; private set; }

        public float Y { get; private set; }
    }

    public class HtmlElement
    {
        public HtmlElement(string tagName, string innerText, PdfPageLocation location)
        {
            TagName = tagName;
            InnerText = innerText;
            Location = location;
        }

        public string TagName { get; private set; }

        public string InnerText { get; private set; }

        public PdfPageLocation Location { get; private set; }

        /// <summary>The laid-out size in inches.</summary>
        public SizeF Size { get; set; }

        public List<HtmlElement> ChildNodes { get; } = new List<HtmlElement>();

        /// <summary>The first descendant with this tag name, or null.</summary>
        public HtmlElement GetElementByTagName(string tagName)
        {
            return Descendants().FirstOrDefault(e => string.Equals(e.TagName, tagName, StringComparison.OrdinalIgnoreCase));
        }

        internal IEnumerable<HtmlElement> Descendants()
        {
            foreach (var child in ChildNodes)
            {
                yield return child;
                foreach (var descendant in child.Descendants())
                {
                    yield return descendant;
                }
            }
        }
    }

    /// <summary>Page layout of the HTML conversion: sizes in inches, wait time in milliseconds.</summary>
    public class HtmlToPdfOptions
    {
        public SizeF PageSize { get; set; } = PdfPageSizes.A4;

        public RectangleF OutputArea { get; set; }

        public int MaxLoadWaitTime { get; set; }
    }

    /// <summary>HTML to PDF conversion: the renderer is not part of this build, so a conversion fails.</summary>
    public static class HtmlToPdf
    {
        public static HtmlToPdfOptions Options { get; } = new HtmlToPdfOptions();

        public static HtmlToPdfResult ConvertUrl(string url, PdfDocument doc)
        {
            throw new NotSupportedException("The HTML renderer is not part of this build: " + url + " cannot be converted to PDF.");
        }
    }
}
