/*
 * Replaces every header and footer in a Word document with four newly built parts: a first-page
 * header and footer, and a default header and footer. The old parts are deleted, the new ones are
 * created and their relationship ids are read, and their content is built. Then each section's
 * properties are rewritten to point at them. All sections except the last in document order also
 * get a TitlePage flag and the first-page references, and every section gets the default pair.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Linq;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using Justification = GarlaLio.Extensions.Open_XML_SDK.Helpers.AppConfig.Justification;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps {
    public static partial class WordHelper {

        public static void ApplyHeaderFooter(MainDocumentPart mainPart, bool useHeaderLogo, bool watermark, Justification justificationHeader, Justification justificationHeaderFooter) {

            // Deleting the old parts before adding new ones means sections can only end up
            // referencing the four parts created here.
            mainPart.DeleteParts(mainPart.HeaderParts);
            mainPart.DeleteParts(mainPart.FooterParts);

            HeaderPart firstPageHeader = mainPart.AddNewPart<HeaderPart>();
            FooterPart firstPageFooter = mainPart.AddNewPart<FooterPart>();
            HeaderPart headerPart = mainPart.AddNewPart<HeaderPart>();
            FooterPart footerPart = mainPart.AddNewPart<FooterPart>();

            // HeaderReference and FooterReference point at their parts through these relationship
            // ids.
            string firstHeaderPartId = mainPart.GetIdOfPart(firstPageHeader);
            string firstFooterPartId = mainPart.GetIdOfPart(firstPageFooter);
            string headerPartId = mainPart.GetIdOfPart(headerPart);
            string footerPartId = mainPart.GetIdOfPart(footerPart);

            // The first-page pair is always built with Left justification; only the default pair
            // uses the caller's justification values.
            BuildHeader(mainPart, firstPageHeader, useHeaderLogo, Justification.Left);
            AddWatermarkHeader(mainPart, firstPageHeader, watermark);
            BuildFooter(mainPart, firstPageFooter, Justification.Left);
            BuildHeader(mainPart, headerPart, useHeaderLogo, justificationHeader);
            AddWatermarkHeader(mainPart, headerPart, watermark);
            BuildFooter(mainPart, footerPart, justificationHeaderFooter);

            // Get SectionProperties and Replace HeaderPart and FooterPart with new part.
            var sections = mainPart.Document.Body.Descendants<SectionProperties>();

            // If the body holds no SectionProperties, the four parts are still created but nothing
            // references them.
            foreach (var sect in sections) {
                // Clearing the old references and TitlePage first keeps a section from holding
                // duplicate or stale references to the deleted parts.
                sect.RemoveAllChildren<HeaderReference>();
                sect.RemoveAllChildren<FooterReference>();
                sect.RemoveAllChildren<TitlePage>();
                // Last() re-runs the Descendants query on each pass and compares by reference, so
                // only the final SectionProperties in document order skips this block.
                if (sections.Last() != sect) {  // all but last section get a first-page header and footer
                    SectionProperties sectWithHeader = sect;

                    HeaderReference headerReference = new HeaderReference {
                        Id = firstHeaderPartId,
                        Type = HeaderFooterValues.First
                    };
                    sectWithHeader.PrependChild<HeaderReference>(headerReference);
                    FooterReference footerReference = new FooterReference {
                        Id = firstFooterPartId,
                        Type = HeaderFooterValues.First
                    };

                    FooterReference footerReferenceInFirstPage = sectWithHeader.PrependChild<FooterReference>(footerReference);
                    // PrependChild puts each child at the front, so these end up in reverse of the
                    // order they were added: footer, header. TitlePage goes in its place among the later settings.
                    var afterTitlePage = sectWithHeader.ChildElements.FirstOrDefault(e => e is TextDirection || e is BiDi || e is GutterOnRight || e is DocGrid || e is PrinterSettingsReference || e is SectionPropertiesChange);
                    // Word shows the First-type header and footer only when TitlePage is present
                    // in the section.
                    TitlePage titlePage1 = afterTitlePage != null ? sectWithHeader.InsertBefore(new TitlePage(), afterTitlePage) : sectWithHeader.AppendChild(new TitlePage());
                }

                SectionProperties sectWithHeaderAndFooter = sect;

                HeaderReference headerReference1 = new HeaderReference {
                    Id = headerPartId,
                    Type = HeaderFooterValues.Default
                };
                sectWithHeaderAndFooter.PrependChild<HeaderReference>(headerReference1);

                FooterReference footerReference1 = new FooterReference {
                    Id = footerPartId,
                    Type = HeaderFooterValues.Default
                };
                // Because this pair is prepended after the first-page pair, the children end up
                // ordered default footer, default header, first footer, first header.
                FooterReference footerReferenceInSection = sectWithHeaderAndFooter.PrependChild<FooterReference>(footerReference1);

            }
        }
    }
}
