// Stands in for EO.Pdf's HTML conversion (HtmlToPdf, HtmlToPdfOptions, HtmlToPdfResult, HtmlDocument, HtmlElement): the HTML's text is laid out on PDF pages with PDFsharp, in one plain font and without styling; the element tree carries the page locations.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Snippets.Font;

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

    /// <summary>HTML to PDF conversion: the text of the HTML, without its styling.</summary>
    public static class HtmlToPdf
    {
        public static HtmlToPdfOptions Options { get; } = new HtmlToPdfOptions();

        static HtmlToPdf()
        {
            // A font the platform lacks (every font off Windows) comes from PDFsharp's own set.
            if (GlobalFontSettings.FallbackFontResolver == null)
            {
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            }
        }

        /// <summary>Lays the text of the HTML file out on new pages of the document, in the page size and output area of Options.</summary>
        public static HtmlToPdfResult ConvertUrl(string url, PdfDocument doc)
        {
            var html = new HtmlAgilityPack.HtmlDocument();
            html.Load(url);
            using (var layout = new TextLayout(doc, Options))
            {
                return new HtmlToPdfResult(doc, new HtmlDocument(layout.Add(html.DocumentNode)));
            }
        }
    }

    /// <summary>
    /// Writes words left to right in the output area, wrapping at its right edge and going on to a new page at its
    /// bottom; block elements start and end a line. Positions are in points from the page's top left.
    /// </summary>
    internal sealed class TextLayout : IDisposable
    {
        private static readonly HashSet<string> Blocks = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "address", "article", "aside", "blockquote", "body", "br", "dd", "div", "dl", "dt", "figure", "footer", "form",
            "h1", "h2", "h3", "h4", "h5", "h6", "header", "hr", "html", "li", "main", "nav", "ol", "p", "pre", "section",
            "table", "tbody", "tfoot", "thead", "tr", "ul"
        };

        private static readonly HashSet<string> Unprinted = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "head", "script", "style", "title" };

        private readonly PdfDocument doc;
        private readonly SizeF pageSize;
        private readonly RectangleF area;
        private readonly XFont font = new XFont("Times New Roman", 12);
        private PdfPage page;
        private XGraphics graphics;
        private double x;
        private double y;

        internal TextLayout(PdfDocument doc, HtmlToPdfOptions options)
        {
            this.doc = doc;
            pageSize = new SizeF(options.PageSize.Width * 72, options.PageSize.Height * 72);
            area = new RectangleF(options.OutputArea.X * 72, options.OutputArea.Y * 72, options.OutputArea.Width * 72, options.OutputArea.Height * 72);
            NewPage();
        }

        private double LineHeight => font.GetHeight();

        /// <summary>Lays out the node and its content; gives its element (null for text and comments).</summary>
        internal HtmlElement Add(HtmlNode node)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                foreach (var word in HtmlEntity.DeEntitize(node.InnerText).Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    Write(word);
                }
                return null;
            }
            if (node.NodeType == HtmlNodeType.Comment)
            {
                return null;
            }

            var block = Blocks.Contains(node.Name);
            if (block)
            {
                NewLine();
                KeepLineOnPage();
            }
            var startPage = page.Index;
            var startX = x;
            var startY = y;
            var element = new HtmlElement(node.Name, HtmlEntity.DeEntitize(node.InnerText), new PdfPageLocation(page, (float)(x / 72), (float)(y / 72)));
            if (!Unprinted.Contains(node.Name))
            {
                foreach (var child in node.ChildNodes)
                {
                    var childElement = Add(child);
                    if (childElement != null)
                    {
                        element.ChildNodes.Add(childElement);
                    }
                }
            }
            var bottom = x > area.Left ? y + LineHeight : y;
            var width = block || bottom > startY + LineHeight || page.Index != startPage ? area.Width : x - startX;
            element.Size = new SizeF((float)(width / 72), (float)(((page.Index - startPage) * pageSize.Height + bottom - startY) / 72));
            if (block)
            {
                NewLine();
            }
            return element;
        }

        private void Write(string word)
        {
            var width = graphics.MeasureString(word, font).Width;
            if (x > area.Left && x + width > area.Right)
            {
                NewLine();
            }
            KeepLineOnPage();
            graphics.DrawString(word, font, XBrushes.Black, x, y, XStringFormats.TopLeft);
            x += width + graphics.MeasureString(" ", font).Width;
        }

        private void NewLine()
        {
            if (x > area.Left)
            {
                x = area.Left;
                y += LineHeight;
            }
        }

        /// <summary>A line that would end below the output area goes on to a new page (unless it is the page's first).</summary>
        private void KeepLineOnPage()
        {
            if (y > area.Top && y + LineHeight > area.Bottom)
            {
                NewPage();
            }
        }

        private void NewPage()
        {
            graphics?.Dispose();
            var sharpPage = doc.Document.AddPage();
            sharpPage.Width = XUnit.FromPoint(pageSize.Width);
            sharpPage.Height = XUnit.FromPoint(pageSize.Height);
            page = new PdfPage(sharpPage, doc.Document.PageCount - 1);
            graphics = XGraphics.FromPdfPage(sharpPage);
            x = area.Left;
            y = area.Top;
        }

        public void Dispose()
        {
            graphics.Dispose();
        }
    }
}
