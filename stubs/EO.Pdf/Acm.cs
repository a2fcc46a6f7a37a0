// Stands in for EO.Pdf.Acm (AcmRender, AcmContent, AcmBlock, AcmImage): the layout model that places an image block on a page, drawn with PDFsharp; units are points.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;

namespace EO.Pdf.Acm
{
    public class AcmContent
    {
        public AcmContent()
        {
        }

        public AcmContent(params AcmContent[] children)
        {
            Children.AddRange(children);
        }

        public List<AcmContent> Children { get; } = new List<AcmContent>();

        public AcmStyle Style { get; } = new AcmStyle();

        /// <summary>Draws the content with its top left corner at (left, top); returns the height used.</summary>
        internal virtual double Draw(XGraphics graphics, double left, double top)
        {
            double y = top + Style.Top;
            foreach (var child in Children)
            {
                y += child.Draw(graphics, left + Style.Left, y);
            }

            double used = y - top;
            return Style.Height > 0 ? Style.Height + Style.Top : used;
        }
    }

    public class AcmStyle
    {
        public float Top { get; set; }

        public float Left { get; set; }

        public float Height { get; set; }
    }

    public class AcmBlock : AcmContent
    {
    }

    public class AcmImage : AcmContent
    {
        private readonly Image image;

        public AcmImage(Image image)
        {
            this.image = image;
            Width = image.Width * 72f / image.HorizontalResolution;
            Height = image.Height * 72f / image.VerticalResolution;
        }

        public float Width { get; set; }

        public float Height { get; set; }

        internal override double Draw(XGraphics graphics, double left, double top)
        {
            var stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            using (var xImage = XImage.FromStream(stream))
            {
                graphics.DrawImage(xImage, left + Style.Left, top + Style.Top, Width, Height);
            }

            return Style.Top + Height;
        }
    }

    /// <summary>Renders contents onto a page, starting y points below its top.</summary>
    public class AcmRender
    {
        private readonly PdfPage page;
        private readonly float top;

        public AcmRender(PdfPage page, float top)
        {
            this.page = page;
            this.top = top;
        }

        public void Render(params AcmContent[] contents)
        {
            using (var graphics = XGraphics.FromPdfPage(page.Page, XGraphicsPdfPageOptions.Append))
            {
                double y = top;
                foreach (var content in contents)
                {
                    y += content.Draw(graphics, 0, y);
                }
            }
        }
    }
}
