// Stands in for EO.Pdf (PdfDocument, PdfPage, PdfPageSizes, Runtime): PDF files are loaded, merged, drawn on and saved by handing on to PDFsharp.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using EO.Pdf.Contents;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using SharpDocument = PdfSharp.Pdf.PdfDocument;
using SharpPage = PdfSharp.Pdf.PdfPage;

namespace EO.Pdf
{
    public class PdfDocument
    {
        internal SharpDocument Document;

        public PdfDocument()
        {
            Document = new SharpDocument();
            Pages = new PdfPageCollection(this);
        }

        /// <summary>Loads the PDF file; its pages can be drawn on and merged.</summary>
        public PdfDocument(string fileName)
        {
            Document = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify);
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; private set; }

        /// <summary>A new document with the pages of all documents, in order.</summary>
        public static PdfDocument Merge(params PdfDocument[] docs)
        {
            var result = new PdfDocument();
            foreach (var doc in docs)
            {
                // PDFsharp copies pages only out of a document opened for import.
                var source = PdfReader.Open(doc.Written(), PdfDocumentOpenMode.Import);
                foreach (SharpPage page in source.Pages)
                {
                    result.Document.AddPage(page);
                }
            }

            return result;
        }

        public void Save(string fileName)
        {
            File.WriteAllBytes(fileName, Written().ToArray());
        }

        /// <summary>
        /// The document as PDF bytes. PDFsharp writes a document once and then refuses any change or
        /// read; an EO.Pdf document stays usable after a save or merge, so the bytes are read back in.
        /// </summary>
        private MemoryStream Written()
        {
            var stream = new MemoryStream();
            Document.Save(stream, false);
            Document = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Modify);
            stream.Position = 0;
            return stream;
        }
    }

    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        private readonly PdfDocument owner;

        internal PdfPageCollection(PdfDocument owner)
        {
            this.owner = owner;
        }

        public int Count => owner.Document.PageCount;

        public PdfPage this[int index] => new PdfPage(owner.Document.Pages[index], index);

        public IEnumerator<PdfPage> GetEnumerator()
        {
            return Enumerable.Range(0, Count).Select(i => this[i]).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A page; sizes are in inches as in EO.Pdf, drawing coordinates in points from the bottom left.</summary>
    public class PdfPage
    {
        internal readonly SharpPage Page;

        internal PdfPage(SharpPage page, int index)
        {
            Page = page;
            Index = index;
            Contents = new PdfContentCollection(this);
        }

        public int Index { get; private set; }

        public float Width => (float)(Page.Width.Point / 72);

        public float Height => (float)(Page.Height.Point / 72);

        public SizeF Size => new SizeF(Width, Height);

        /// <summary>Adding a content draws it onto the page.</summary>
        public PdfContentCollection Contents { get; private set; }
    }

    public class PdfContentCollection
    {
        private readonly PdfPage page;

        internal PdfContentCollection(PdfPage page)
        {
            this.page = page;
        }

        public void Add(PdfPathContent content)
        {
            using (var graphics = XGraphics.FromPdfPage(page.Page, XGraphicsPdfPageOptions.Append))
            {
                content.Draw(graphics, page.Page.Height.Point);
            }
        }
    }

    /// <summary>Page sizes in inches.</summary>
    public static class PdfPageSizes
    {
        public static SizeF A4 => new SizeF(8.27f, 11.69f);

        public static SizeF A3 => new SizeF(11.69f, 16.54f);
    }

    /// <summary>Licence keys: this build has no licensed features, and no key is taken.</summary>
    public static class Runtime
    {
        public static void AddLicense(string license)
        {
        }
    }
}
