/*
 * Sets up the styles and page sections of a Word report and provides the Export entry points.
 * InitializeStyles looks up style ids in the main document part by name, stores them in instance
 * fields, applies font settings to them and saves the style definitions. WriteSection ends a
 * section either through the word app's section break or by appending a section-properties
 * paragraph to the body. It takes margins from the basic page's print options when they exist and
 * from embedded values otherwise. Export(AppConfig) extracts the template to the output file first
 * and generates the document only if that succeeds.
 */
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Holders;
using GarlaLio.Documents;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;

namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {
        /// <summary>
        /// Needs wordApp's main document part to be loaded. Every style-id field is assigned before
        /// any ChangeStyleFont call reads it, so the lookups must stay ahead of the font changes.
        /// </summary>
        private void InitializeStyles(AppConfig config)
        {
            if (!string.IsNullOrEmpty(config.Word.LineHeight))
            {
                // The configured value is divided by one embedded double and multiplied by another
                // embedded value. That second value is rounded to an int by Convert.ToInt32 first.
                // The cast then truncates the product toward zero, so any fraction of a unit is
                // dropped.
                int lineSpacing = (int)(System.Convert.ToDouble(config.Word.LineHeight) / EmbeddedData.ReadDouble(20996) * System.Convert.ToInt32(EmbeddedData.ReadDouble(21004)));
                WordHelper.ChangeDefaultStyleParagraphLine(this.wordApp.MainDocumentPart, lineSpacing.ToString());
            }
            this.heading3StyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95125));
            this.normalStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95136));
            this.normalOpenStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95147));
            this.normalFormattedStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95158));
            this.bodyStyleId2 = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95171));
            this.heading2StyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95190));
            this.heading3PrimaryStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95209));
            this.reportSummary = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95228));
            this.heading3SecondStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95247));
            this.coverPageTag = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95266));
            this.heading1SecondStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95285));
            this.bodyStyleId = WordHelper.GetStyleId(this.wordApp.MainDocumentPart, StringPool.ReadPackedString(95304));
            // This style's size and flags come from embedded data rather than from the
            // configuration. Each flag is true when its embedded int is nonzero.
            WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.reportSummary, StringPool.ReadPackedString(95333), EmbeddedData.ReadInt32(21012) != 0, EmbeddedData.ReadInt32(21016) != 0, EmbeddedData.ReadInt32(21020) != 0);
            WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.heading3StyleId, config.Word.Heading3Fontsize, config.Word.Heading3Bold, config.Word.Heading3Italic, config.Word.Heading3Underline);
            // The normal and normal-open styles always get the Normal settings. The formatted
            // variant gets them only when NormalFormatted is set.
            WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.normalStyleId, config.Word.NormalFontsize, config.Word.NormalBold, config.Word.NormalItalic, config.Word.NormalUnderline);
            WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.normalOpenStyleId, config.Word.NormalFontsize, config.Word.NormalBold, config.Word.NormalItalic, config.Word.NormalUnderline);
            if (config.Word.NormalFormatted)
            {
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.normalFormattedStyleId, config.Word.NormalFontsize, config.Word.NormalBold, config.Word.NormalItalic, config.Word.NormalUnderline);
            }
            if (config.Word.Heading1Formatted)
            {
                // When Heading1Formatted is set, two separate styles receive the same Heading1
                // settings. The Heading2 and Heading3 blocks below follow the same pattern.
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.bodyStyleId2, config.Word.Heading1Fontsize, config.Word.Heading1Bold, config.Word.Heading1Italic, config.Word.Heading1Underline);
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.heading1SecondStyleId, config.Word.Heading1Fontsize, config.Word.Heading1Bold, config.Word.Heading1Italic, config.Word.Heading1Underline);
            }
            if (config.Word.Heading2Formatted)
            {
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.heading2StyleId, config.Word.Heading2Fontsize, config.Word.Heading2Bold, config.Word.Heading2Italic, config.Word.Heading2Underline);
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.coverPageTag, config.Word.Heading2Fontsize, config.Word.Heading2Bold, config.Word.Heading2Italic, config.Word.Heading2Underline);
            }
            if (config.Word.Heading3Formatted)
            {
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.heading3PrimaryStyleId, config.Word.Heading3Fontsize, config.Word.Heading3Bold, config.Word.Heading3Italic, config.Word.Heading3Underline);
                WordHelper.ChangeStyleFont(this.wordApp.MainDocumentPart, this.heading3SecondStyleId, config.Word.Heading3Fontsize, config.Word.Heading3Bold, config.Word.Heading3Italic, config.Word.Heading3Underline);
            }
            // Writes the changed style definitions back into their part.
            this.wordApp.MainDocumentPart.StyleDefinitionsPart.Styles.Save();
        }
        /// <summary>
        /// With addPage the break goes through wordApp.AddSectionBreak. Without it, a section
        /// paragraph is appended straight to the body. sectionIndex is passed through unchanged to
        /// both paths.
        /// </summary>
        private void WriteSection(AppConfig config, bool addPage = true, int sectionIndex = -1)
        {
            // Margins come from the basic page only when basicPage, its PrintOptions and its
            // Margin are all non-null. If any of them is null, control drops to the embedded
            // default margins below.
            if (this.basicPage != null)
            {
                if (this.basicPage.PrintOptions != null)
                {
                    if (this.basicPage.PrintOptions.Margin != null)
                    {
                        if (addPage)
                        {
                            this.wordApp.AddSectionBreak(this.basicPage.PrintOptions.Margin.Top, this.basicPage.PrintOptions.Margin.Right, this.basicPage.PrintOptions.Margin.Bottom, this.basicPage.PrintOptions.Margin.Left, config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
                            // Returning here keeps the default-margin branch from adding a second
                            // section.
                            return;
                        }
                        else
                        {
                            Body body = this.wordApp.Body;
                            // The array length and the slot that receives the section paragraph
                            // are both read from embedded data. The whole array is then handed to
                            // the appender.
                            OpenXmlElement[] blocks = OpenXmlElementArrayHelper.CreateArray(EmbeddedData.ReadInt32(21024));
                            blocks[EmbeddedData.ReadInt32(21028)] = WordHelper.CreateParagraphSection(this.basicPage.PrintOptions.Margin.Top, this.basicPage.PrintOptions.Margin.Right, this.basicPage.PrintOptions.Margin.Bottom, this.basicPage.PrintOptions.Margin.Left, config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
                            OpenXmlChildAppender.Append(body, blocks);
                            return;
                        }
                    }
                }
            }
            if (addPage)
            {
                // The fallback margins are passed in the same top, right, bottom, left order as
                // the print-option margins above. Page size and header and footer margins still
                // come from the configuration.
                this.wordApp.AddSectionBreak(EmbeddedData.ReadDouble(21032), EmbeddedData.ReadDouble(21040), EmbeddedData.ReadDouble(21048), EmbeddedData.ReadDouble(21056), config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
            }
            else
            {
                Body body = this.wordApp.Body;
                OpenXmlElement[] blocks = OpenXmlElementArrayHelper.CreateArray(EmbeddedData.ReadInt32(21064));
                // These margins are read from different embedded offsets than the ones in the
                // addPage branch.
                blocks[EmbeddedData.ReadInt32(21068)] = WordHelper.CreateParagraphSection(EmbeddedData.ReadDouble(21072), EmbeddedData.ReadDouble(21080), EmbeddedData.ReadDouble(21088), EmbeddedData.ReadDouble(21096), config.Word.PageSizeWidth, config.Word.PageSizeHeight, config.Word.PageMarginHeader, config.Word.PageMarginFooter, sectionIndex);
                OpenXmlChildAppender.Append(body, blocks);
            }
        }
        public bool Export(AppConfig config)
        {
            bool result = EmbeddedData.ReadInt32(21112) != 0;
            // The template must be extracted to the output file before generation. A failed
            // extraction returns false and skips GenerateDocument.
            result = ExtractTemplate(config.OutputFileName);
            if (!result)
            {
                return result;
            }
            // The overall result is whatever GenerateDocument reports.
            return GenerateDocument(config);
        }
        public override bool Export(string outputFileName)
        {
            // Forwards to the two-argument overload. The boolean argument is true when the
            // embedded int is nonzero.
            return Export(outputFileName, EmbeddedData.ReadInt32(21116) != 0);
        }
    }
}
