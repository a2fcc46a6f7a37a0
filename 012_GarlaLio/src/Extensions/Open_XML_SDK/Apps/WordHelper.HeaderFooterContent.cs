/*
 * Builds the paragraph placed in a Word header or footer part. BuildHeader and BuildFooter assign
 * a new Header or Footer, using a bare properties-only paragraph for Justification.Null and
 * CreateJustifiedParagraph otherwise. That method maps Left, Center and Right to OpenXML alignment
 * and appends a PAGE field, while Pagenumbering goes through CreateParagraph with right alignment.
 */
#region

using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using Level = DocumentFormat.OpenXml.Wordprocessing.Level;

#endregion

namespace GarlaLio.Extensions.Open_XML_SDK.Apps {
    /// <summary>
    ///     Helper methods to work with OpenXML
    /// </summary>
    public static partial class WordHelper {
        #region Initialization
        /// <summary>
        ///     This method wraps given text into OpenXML paragraph
        /// </summary>
        /// <param name="text">Text to wrap</param>
        /// <param name="justification">Paragraph justification settings</param>
        /// <returns>OpenXML paragraph</returns>
        private static Paragraph CreateJustifiedParagraph(string text, AppConfig.Justification justification) {

            // Pagenumbering is split off first; every other value goes through the switch and ends
            // with a PAGE field.
            if (justification != AppConfig.Justification.Pagenumbering) {
                JustificationValues headerPageAlignment;
                switch (justification) {
                    case AppConfig.Justification.Left:
                        headerPageAlignment = JustificationValues.Left;
                        break;
                    case AppConfig.Justification.Center:
                        headerPageAlignment = JustificationValues.Center;
                        break;
                    case AppConfig.Justification.Right:
                        headerPageAlignment = JustificationValues.Right;
                        break;
                    // Values without a case, such as Null, fall back to left alignment;
                    // BuildHeader and BuildFooter never pass Null here.
                    default:
                        headerPageAlignment = JustificationValues.Left;
                        break;
                }
                var paragraph = new Paragraph(
                    CreateParagraphProperties(text, headerPageAlignment));
                // A SimpleField with instruction PAGE is the Word field that shows the current
                // page number; it follows an empty Text element in the same run.
                paragraph.Append(new Run(new Text(string.Empty), new SimpleField { Instruction = "PAGE" }));
                return paragraph;
            }
            else {
                string strText = string.Empty;
                // An empty string goes to CreateParagraph, so the text argument reaches only the
                // paragraph properties and no PAGE field is appended.
                var pp = CreateParagraphProperties(text, JustificationValues.Right);
                Paragraph p = CreateParagraph(strText, pp);
                return p;
            }
        }

        /// <summary>
        ///     Fills a header part: the page number at the given position, none for Null.
        /// </summary>
        private static void BuildHeader(MainDocumentPart mainPart, HeaderPart headerPart, bool useHeaderLogo, AppConfig.Justification justification) {
            // Assigning a new Header replaces whatever content the part held; Center, for example,
            // yields a centred paragraph ending in the page number field.
            headerPart.Header = new Header(justification == AppConfig.Justification.Null
                                               ? new Paragraph(CreateParagraphProperties("Header"))
                                               : CreateJustifiedParagraph("Header", justification));
        }

        /// <summary>
        ///     Fills a footer part: the page number at the given position, none for Null.
        /// </summary>
        private static void BuildFooter(MainDocumentPart mainPart, FooterPart footerPart, AppConfig.Justification justification) {
            // Same choice as BuildHeader with "Footer" as the text; Right, for instance, gives a
            // right-aligned paragraph holding the page number.
            footerPart.Footer = new Footer(justification == AppConfig.Justification.Null
                                               ? new Paragraph(CreateParagraphProperties("Footer"))
                                               : CreateJustifiedParagraph("Footer", justification));
        }
        #endregion
    }
}
