// Stands in for EO.Pdf.Contents and EO.Pdf.Drawing (path contents, points, colours): a stroked path is drawn with PDFsharp.
using System.Collections.Generic;
using System.Drawing;
using EO.Pdf.Drawing;
using PdfSharp.Drawing;

namespace EO.Pdf.Drawing
{
    public struct PdfPoint
    {
        public PdfPoint(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }

        public float Y { get; }
    }

    public class PdfColor
    {
        public PdfColor(Color color)
        {
            Color = color;
        }

        internal Color Color { get; }
    }
}

namespace EO.Pdf.Contents
{
    public enum PdfPathPaintAction
    {
        Stroke
    }

    public abstract class PdfPathSegment
    {
    }

    public class PdfPathLineSegment : PdfPathSegment
    {
        public PdfPathLineSegment(PdfPoint end)
        {
            End = end;
        }

        public PdfPoint End { get; }
    }

    public class PdfSubPath
    {
        public PdfPoint StartPoint { get; set; }

        public List<PdfPathSegment> Segments { get; } = new List<PdfPathSegment>();
    }

    public class PdfPath
    {
        public List<PdfSubPath> SubPaths { get; } = new List<PdfSubPath>();
    }

    public class PdfPathContent
    {
        public PdfPath Path { get; } = new PdfPath();

        public float LineWidth { get; set; } = 1;

        public PdfColor StrokeColor { get; set; } = new PdfColor(Color.Black);

        public PdfPathPaintAction Action { get; set; }

        /// <summary>PDF coordinates start at the bottom left, PDFsharp's at the top left.</summary>
        internal void Draw(XGraphics graphics, double pageHeight)
        {
            var pen = new XPen(XColor.FromArgb(StrokeColor.Color.ToArgb()), LineWidth);
            foreach (var subPath in Path.SubPaths)
            {
                var from = subPath.StartPoint;
                foreach (PdfPathLineSegment segment in subPath.Segments)
                {
                    graphics.DrawLine(pen, from.X, pageHeight - from.Y, segment.End.X, pageHeight - segment.End.Y);
                    from = segment.End;
                }
            }
        }
    }
}
