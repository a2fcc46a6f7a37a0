// Stands in for DocIO's styles (IStyleCollection, IWParagraphStyle): views over the style definitions part.
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO.DLS
{
    public interface IStyleCollection
    {
        int Count { get; }
    }

    internal class WStyleCollection : IStyleCollection
    {
        private readonly WordDocument document;

        internal WStyleCollection(WordDocument document)
        {
            this.document = document;
        }

        public int Count => document.StyleDefinitions().Elements<Style>().Count();
    }

    public interface IWParagraphStyle
    {
        WCharacterFormat CharacterFormat { get; }
    }

    internal class WParagraphStyle : IWParagraphStyle
    {
        private readonly Style style;

        internal WParagraphStyle(Style style)
        {
            this.style = style;
        }

        public WCharacterFormat CharacterFormat => new WCharacterFormat(() => new OpenXmlCompositeElement[] { style.StyleRunProperties });
    }
}
