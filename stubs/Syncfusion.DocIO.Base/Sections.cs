// Stands in for DocIO's sections (IWSection, WSection, WSectionCollection, WTextBody, HeadersFooters): views over the body of the Open XML document, a section being the paragraphs up to its section properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO.DLS
{
    public interface IWSection
    {
        WParagraphCollection Paragraphs { get; }

        WHeadersFooters HeadersFooters { get; }

        IWParagraph AddParagraph();
    }

    public class WSectionCollection : IEnumerable<WSection>
    {
        private readonly List<WSection> sections;

        internal WSectionCollection(WordDocument document)
        {
            // Every section but the last ends with a paragraph holding its properties.
            sections = document.Body.Elements<Paragraph>()
                .Select(p => p.ParagraphProperties?.SectionProperties)
                .Concat(document.Body.Elements<SectionProperties>())
                .Where(s => s != null)
                .Select(s => new WSection(document, s))
                .ToList();
        }

        public int Count => sections.Count;

        public WSection this[int index] => sections[index];

        public IEnumerator<WSection> GetEnumerator() => sections.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class WSection : IWSection
    {
        private readonly WordDocument document;
        private readonly SectionProperties properties;

        internal WSection(WordDocument document, SectionProperties properties)
        {
            this.document = document;
            this.properties = properties;
        }

        public WParagraphCollection Paragraphs => new WParagraphCollection(document, ParagraphElements, Append);

        public WTextBody Body => new WTextBody(Paragraphs);

        public WHeadersFooters HeadersFooters => new WHeadersFooters(document, properties);

        public IWParagraph AddParagraph()
        {
            var paragraph = new WParagraph(document);
            Paragraphs.Add(paragraph);
            return paragraph;
        }

        /// <summary>The body paragraphs after the previous section's end, up to this section's end.</summary>
        internal List<Paragraph> ParagraphElements()
        {
            var result = new List<Paragraph>();
            foreach (var paragraph in document.Body.Elements<Paragraph>())
            {
                var end = paragraph.ParagraphProperties?.SectionProperties;
                if (end != null && end != properties)
                {
                    result.Clear();
                    continue;
                }

                result.Add(paragraph);
                if (end == properties) break;
            }

            return result;
        }

        private void Append(Paragraph paragraph)
        {
            if (properties.Parent is Body body)
            {
                body.InsertBefore(paragraph, properties);
                return;
            }

            // A section before the last: the new paragraph becomes its end and takes over the properties.
            var carrier = (Paragraph)properties.Parent.Parent;
            carrier.InsertAfterSelf(paragraph);
            properties.Remove();
            WParagraph.Properties(paragraph).AddChild(properties);
        }
    }

    public class WTextBody
    {
        internal WTextBody(WParagraphCollection paragraphs)
        {
            Paragraphs = paragraphs;
        }

        public WParagraphCollection Paragraphs { get; private set; }
    }

    /// <summary>A live list of paragraphs; Add inserts into the document.</summary>
    public class WParagraphCollection : IEnumerable<IWParagraph>
    {
        private readonly WordDocument document;
        private readonly Func<List<Paragraph>> elements;
        private readonly Action<Paragraph> append;

        internal WParagraphCollection(WordDocument document, Func<List<Paragraph>> elements, Action<Paragraph> append)
        {
            this.document = document;
            this.elements = elements;
            this.append = append;
        }

        public int Count => elements().Count;

        public IWParagraph this[int index] => new WParagraph(document, elements()[index]);

        /// <summary>Appends the paragraph (a new one, or a clone from this or another document); returns its index.</summary>
        public int Add(IWParagraph paragraph)
        {
            var p = (WParagraph)paragraph;
            if (p.Document != document)
            {
                document.ImportRelationships(p.Element, p.Document);
                p.Document = document;
            }

            append(p.Element);
            return Count - 1;
        }

        public IEnumerator<IWParagraph> GetEnumerator() => elements().Select(e => (IWParagraph)new WParagraph(document, e)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class WHeadersFooters
    {
        internal WHeadersFooters(WordDocument document, SectionProperties properties)
        {
            // Only the default footer is given in this stub, while DocIO's WHeadersFooters also
            // has headers and first-page and even-page footers.
            Footer = new HeaderFooter(document, properties);
        }

        public HeaderFooter Footer { get; private set; }
    }

    /// <summary>The default footer of a section; its part is made when the first paragraph is added.</summary>
    public class HeaderFooter
    {
        private readonly WordDocument document;
        private readonly SectionProperties properties;

        internal HeaderFooter(WordDocument document, SectionProperties properties)
        {
            this.document = document;
            this.properties = properties;
        }

        public WParagraphCollection Paragraphs =>
            new WParagraphCollection(document, () => Part(false)?.Footer.Elements<Paragraph>().ToList() ?? new List<Paragraph>(), p => Part(true).Footer.AppendChild(p));

        private FooterPart Part(bool create)
        {
            var reference = properties.Elements<FooterReference>().FirstOrDefault(r => r.Type == null || r.Type.Value == HeaderFooterValues.Default);
            if (reference != null) return (FooterPart)document.Main.GetPartById(reference.Id);
            if (!create) return null;

            var part = document.Main.AddNewPart<FooterPart>();
            part.Footer = new Footer();
            properties.AddChild(new FooterReference { Type = HeaderFooterValues.Default, Id = document.Main.GetIdOfPart(part) });
            return part;
        }
    }
}
