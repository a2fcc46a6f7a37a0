/*
 * Builds WordprocessingML pieces for page layout and styling: paragraph styles, section properties
 * holding page size, margins and optional page numbering, and section types. The
 * `CreateSectionProperties` overload with measurements combines a `PageSize` with a `PageMargin`
 * from `CreatePageMargin`, and `CreateParagraphSection` wraps that result in a paragraph so the
 * section ends at that paragraph. `ApplySectionType` instead appends a section element directly to
 * the document body.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using D = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
    public static partial class WordHelper
    {
        /// <summary>
        /// Returns a paragraph style flagged as default, based on "Normal" and followed by
        /// "Normal", that takes the caller's run properties as its character formatting.
        /// </summary>
        public static Style CreateStyle(string styleid, string stylename, StyleRunProperties styleRunProperties)
        {
            Style style = new Style()
            {
                Type = StyleValues.Paragraph,
                StyleId = styleid,
                Default = true,
                StyleName = new StyleName() { Val = stylename },
                BasedOn = new BasedOn() { Val = "Normal" },
                NextParagraphStyle = new NextParagraphStyle() { Val = "Normal" },
                UIPriority = new UIPriority() { Val = 1 },
                StyleRunProperties = styleRunProperties
            };
            return style;
        }

        public static SectionProperties CreateSectionProperties()
        {
            var sectionProperties = new SectionProperties();
            return sectionProperties;
        }

        /// <summary>
        /// Word ends a section at a paragraph whose properties carry section properties, so the
        /// returned empty paragraph acts as a section break when inserted into the body.
        /// </summary>
        public static Paragraph CreateParagraphSection(double marginTop, double marginRight, double marginBottom, double marginLeft,
            double pageWidth, double pageHeight, double header, double footer, int pageNumber = -1)
        {
            var sp = CreateSectionProperties(marginTop, marginRight, marginBottom, marginLeft, pageWidth, pageHeight, header, footer, pageNumber);
            var pp = new ParagraphProperties();
            pp.SectionProperties = sp;

            Paragraph paragraph1 = new Paragraph(pp);
            return paragraph1;
        }

        /// <summary>
        /// Measurements are converted with Convert.ToInt32, which rounds halves to even, so 1440.5
        /// becomes 1440 and 1441.5 becomes 1442.
        /// </summary>
        public static SectionProperties CreateSectionProperties(double top, double right, double bottom, double left,
                double pageWidth, double pageHeight, double header, double footer, int pageNumber = -1)
        {
            var sp = new SectionProperties();

            var pm = CreatePageMargin(top, right, bottom, left, header, footer);
            var pz = new PageSize() { Width = (uint)Convert.ToInt32(pageWidth), Height = (uint)Convert.ToInt32(pageHeight) };

            // Page size is appended before the margin, and page numbering after both, following
            // the child order the sectPr schema expects.
            sp.Append(pz);
            sp.Append(pm);
            // A positive pageNumber adds numbering that starts at 1; zero or the default -1 adds
            // none.
            if (pageNumber > 0)
            {
                PageNumberType pageNoSettings = new PageNumberType() { Start = 1 };
                sp.Append(pageNoSettings);
            }
            return sp;
        }

        public static void ApplySectionType(MainDocumentPart mainPart, SectionMarkValues sectionType)
        {
            var sp = new SectionProperties();
            var st = CreateSectionType(sectionType);

            sp.Append(st);

            // Requires mainPart.Document.Body to exist; the section element goes after all current
            // body content.
            mainPart.Document.Body.Append(sp);
        }

        public static SectionType CreateSectionType(SectionMarkValues value)
        {
            SectionType st = new SectionType();
            st.Val = value;
            return st;
        }

        public static PageMargin CreatePageMargin()
        {
            var pm = new PageMargin();
            return pm;
        }

        public static PageMargin CreatePageMargin(double top, double right, double bottom, double left, double header = 0, double footer = 0)
        {
            var pm = new PageMargin();
            // Top and Bottom take signed values while Right, Left, Header and Footer take unsigned
            // ones, hence the casts only on the latter.
            pm.Top = Convert.ToInt32(top);
            pm.Right = (uint)Convert.ToInt32(right);
            pm.Bottom = Convert.ToInt32(bottom);
            pm.Left = (uint)Convert.ToInt32(left);
            pm.Footer = (uint)Convert.ToInt32(footer);
            pm.Header = (uint)Convert.ToInt32(header);
            pm.Gutter = 0;
            return pm;
        }
    }
}
