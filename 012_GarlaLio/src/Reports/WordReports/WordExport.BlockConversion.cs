/*
 * Turns WPF flow content, meaning TextBlock inlines and FlowDocument block collections, into Open
 * XML Wordprocessing elements for the Word export, and sets paragraph styles and spacing on the
 * result. ConvertTextBlock and ConvertBlocks walk their input and hand each element to
 * ConvertElement, which picks a converter by WPF type and passes along the output list built so
 * far. Sections are flattened by recursion at a deeper level. ApplyParagraphFormatting chooses a
 * style id from the print type and the kind of page in basicPage, may clear bold on runs according
 * to appConfig.Word, and adds spacing on directory pages and on the list held in lister.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Collections;
using log4net;
using log4net.Core;
using DocumentFormat.OpenXml;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Accounting.Reports.Musterbericht;
using W = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DC = DocumentFormat.OpenXml.Drawing.Charts;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using SetS = DocumentFormat.OpenXml.Presentation.SlideSize;





namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {
        // Paragraph spacings (cm) and the current numbering list of ApplyParagraphFormatting:
        // nothing sets them, so they keep their defaults.
        private static double HeaderParagraphSpacing { get; set; }
        private static double SubHeaderParagraphSpacing { get; set; }
        private OpenXmlElement lister;
        // ApplyParagraphStyle below gets numbering id 0 (no numbering): its int arguments are numbering id and level.
        // End-of-row marker ("EOR") read by ConvertElement; nothing sets it.
        private static readonly DependencyProperty IndentStepFontProperty = DependencyProperty.RegisterAttached("IndentStepFont", typeof(string), typeof(WordExport));

        #region Set Styles For Export


        #region ApplyParagraphFormatting

        /// <summary>
        /// Set the paragraph styles
        /// </summary>
        /// <param name="pType"></param>
        /// <param name="paragraph"></param>
        /// <param name="text"></param>
        /// <param name="pageingAbove"></param>
        private void ApplyParagraphFormatting(Converters.PrintType pType, ref W.Paragraph paragraph, Boolean text, Boolean pageingAbove)
        {

            // Print types not listed here apply no style and clear no bold, but still reach the
            // list spacing after the switch.
            switch (pType)
            {
                /// Set the default paragraph styles for the document
                case Converters.PrintType.Default:

                    // Clearing happens only when headings are set to be formatted but not bold. It
                    // resets existing Bold elements and does not remove them.
                    if (this.appConfig.Word.Heading1Formatted && !this.appConfig.Word.Heading1Bold)
                    {
                        ClearRunBold(paragraph);
                    }

                    // Directory pages take the cover page style here. Every other page falls
                    // through to the body or heading-one styles in the else branch.
                    if (this.basicPage is AnlagenverzeichnisPage
                        || this.basicPage is AbkuerzungsVerzeichnisPage)
                    {
                        W.ParagraphStyleId headerStyle = WordHelper.ApplyParagraphStyle(paragraph, coverPageTag, 0);

                        // On directory pages the Heading2 settings are checked too, so either the
                        // Heading1 or the Heading2 flags can clear bold on the same paragraph.
                        if (this.appConfig.Word.Heading2Formatted && !this.appConfig.Word.Heading2Bold)
                        {
                            ClearRunBold(paragraph);
                        }
                        
                    }
                    else
                    {
                        // Only on the declaration page, and only when the paragraph is text with
                        // paging above, does it get the second heading-one style. Any other
                        // combination gets bodyStyleId2.
                        if (this.basicPage is WiedergabeBestaetigungsvermerkPage && text && pageingAbove)
                        {
                            W.ParagraphStyleId bodyStyle = WordHelper.ApplyParagraphStyle(paragraph, heading1SecondStyleId, 0);
                        }
                        else
                        {
                            W.ParagraphStyleId bodyStyle = WordHelper.ApplyParagraphStyle(paragraph, bodyStyleId2, 0);
                        }
                    }

                    // Only add spaceing between the paragraph on the directory pages
                    if (this.basicPage is AnlagenverzeichnisPage
                        || this.basicPage is AbkuerzungsVerzeichnisPage)
                    {
                        // set the spacing between the paragraphs
                        int _borderSize = Extensions.Open_XML_SDK.Helpers.NumberHelper.Centimeter2Points(
                                        HeaderParagraphSpacing);

                        // The header spacing is captured as text before _borderSize is reused for
                        // the sub-header value, so the two arguments below come from different
                        // settings.
                        string spacingStr = _borderSize.ToString();
                        _borderSize = Extensions.Open_XML_SDK.Helpers.NumberHelper.Centimeter2Points(
                                        SubHeaderParagraphSpacing);

                        // The first spacing argument comes from HeaderParagraphSpacing and the
                        // second from SubHeaderParagraphSpacing.
                        WordHelper.ApplyParagraphSpaceBetweenLines(paragraph, spacingStr, _borderSize.ToString());
                    }

                    break;

                /// Set the default paragraph styles for the document
                case Converters.PrintType.DefaultLessMargin:
                case Converters.PrintType.DefaultHalfPage:

                    if (this.appConfig.Word.Heading2Formatted && !this.appConfig.Word.Heading2Bold)
                    {
                        ClearRunBold(paragraph);
                    }

                    // Directory pages keep whatever style they already have in these print types
                    // and only get the spacing below.
                    if (!(this.basicPage is AnlagenverzeichnisPage)
                        && !(this.basicPage is AbkuerzungsVerzeichnisPage))
                    {
                        // On the findings-extension page a paragraph that is not text gets the
                        // cover page style. Every other case gets the heading-two style.
                        if (!(this.basicPage is FeststellungenErweiterungenPage)
                            || text)
                        {
                            W.ParagraphStyleId bodyStyle = WordHelper.ApplyParagraphStyle(paragraph, heading2StyleId, 0);
                        }
                        else
                        {
                            W.ParagraphStyleId bodyStyle = WordHelper.ApplyParagraphStyle(paragraph, coverPageTag, 0);
                        }
                    }

                    // Only add spaceing between the paragraph on the directory pages
                    if (this.basicPage is InhaltsverzeichnisPage
                        || this.basicPage is AnlagenverzeichnisPage
                        || this.basicPage is AbkuerzungsVerzeichnisPage)
                    {

                        // Unlike the Default case, both spacing values here come from
                        // SubHeaderParagraphSpacing. The table-of-contents page is also included.
                        int _borderSize = Extensions.Open_XML_SDK.Helpers.NumberHelper.Centimeter2Points(
                            SubHeaderParagraphSpacing);

                        WordHelper.ApplyParagraphSpaceBetweenLines(paragraph, _borderSize.ToString(), _borderSize.ToString());
                    }

                    break;

                
                case Converters.PrintType.Heading3:

                    if (this.appConfig.Word.Heading3Formatted && !this.appConfig.Word.Heading3Bold)
                    {
                        ClearRunBold(paragraph);
                    }

                    // The heading-three style is applied on every page, with no page-type
                    // condition.
                    W.ParagraphStyleId headingStyle = WordHelper.ApplyParagraphStyle(paragraph, heading3SecondStyleId, 0);

                    // Only add spaceing between the paragraph on the directory pages
                    if (this.basicPage is InhaltsverzeichnisPage
                        || this.basicPage is AnlagenverzeichnisPage
                        || this.basicPage is AbkuerzungsVerzeichnisPage)
                    {
                        int borderSize = Extensions.Open_XML_SDK.Helpers.NumberHelper.Centimeter2Points(
                             SubHeaderParagraphSpacing);

                        WordHelper.ApplyParagraphSpaceBetweenLines(paragraph, borderSize.ToString(), borderSize.ToString());
                    }
                    break;
            }


            // This runs after the switch for every print type, including types the switch does not
            // handle. Spacing goes on the whole current list held by lister, not on the
            // given paragraph, and only once the list has at least one ListItem.
            if (lister != null)
            {
                // Add different spacing between paragraphs in a numbering list.
                if (lister.Descendants<W.ListItem>().Count() >= 1)
                {
                    // Count() >= 1 walks all ListItem descendants, but it only tests whether any
                    // exist.
                    int listSpacing = Extensions.Open_XML_SDK.Helpers.NumberHelper.Centimeter2Points(
                        SubHeaderParagraphSpacing);

                    WordHelper.ApplyParagraphSpaceBetweenLines(
                        lister,
                        listSpacing.ToString(),
                        listSpacing.ToString());
                }
            }

        }


        #endregion




        #region ClearRunBold

        /// <summary>
        /// Do not apply Bold style to the header
        /// </summary>
        /// <param name="paragraph"></param>
        private static void ClearRunBold(W.Paragraph paragraph)
        {
            // Do not apply Bold style to the header
            IEnumerable<W.Run> rs = paragraph.Elements<W.Run>();
            // Elements returns only direct child runs, so runs nested deeper, such as inside
            // hyperlinks, keep their bold.
            foreach (var r in rs)
            {
                W.RunProperties rp = r.Elements<W.RunProperties>().FirstOrDefault();
                // Runs without properties, or without a Bold element, are left alone. No Bold
                // element is created, so inherited or style-level bold is not affected.
                if (rp != null)
                {
                    W.Bold b = rp.Elements<W.Bold>().FirstOrDefault();
                    if (b != null)
                        b.Val = OnOffValue.FromBoolean(false);
                }
            }
        }

        #endregion




        #region ConvertTextBlock

        /// <summary>
        /// Get a List OpenXmlElement 
        /// </summary>
        /// <param name="tblock"></param>
        /// <returns></returns>
        private List<OpenXmlElement> ConvertTextBlock(TextBlock tblock)
        {
            // A null TextBlock gives null rather than an empty list, so callers must check for
            // null.
            if (tblock == null)
                return null;

            List<OpenXmlElement> paragraphs = new List<OpenXmlElement>();

            // Each inline is converted at level 0. Null results, from unhandled types or
            // end-of-row markers, are dropped, so the list can be shorter than Inlines or empty.
            foreach (var colorBlock in tblock.Inlines)
            {
                var el = ConvertElement(paragraphs, colorBlock);
                if (el != null)
                {
                    paragraphs.Add(el);
                }
            }

            return paragraphs;
        }

        #endregion



        #region ConvertBlocks

        /// <summary>
        /// Returns a list of OpenXmlElement
        /// </summary>
        /// <param name="blocks"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private List<OpenXmlElement> ConvertBlocks(BlockCollection blocks, int level = 0)
        {
            // A null collection gives null. The Section branch below depends on this when it
            // iterates the recursive result.
            if (blocks == null)
                return null;

            List<OpenXmlElement> paragraphs = new List<OpenXmlElement>();

            foreach (var block in blocks)
            {
                // Check if we have a Section
                var section = block as Section;

                if (section != null)
                {
                    // Sections are not kept as containers. Their blocks are spliced into this list
                    // at one level deeper, so a Section inside a Section converts its blocks at
                    // level 2.
                    foreach (var p in ConvertBlocks(section.Blocks, level + 1))
                    {
                        if (p != null)
                        {
                            paragraphs.Add(p);
                        }
                    }
                    continue;
                }

                // The converter receives the list built so far, together with the current nesting
                // level.
                var blockToElement = ConvertElement(paragraphs, block, level);
                if (blockToElement != null)
                {
                    // Apply a seperated numbering list style for the declaration page
                    if (this.basicPage is WiedergabeBestaetigungsvermerkPage)
                    {
                        // Check if is ListItem
                        if (blockToElement.Descendants<W.ListItem>().Any() == true)
                        {
                            // On the declaration page, an element containing list items is
                            // replaced by its nested paragraphs, each given spacing "10" and "10".
                            var els = GetNestedParagraphs(blockToElement);
                            if (els != null && els.Count() > 0)
                            {
                                foreach (var p in els)
                                {
                                    WordHelper.ApplyParagraphSpaceBetweenLines(p, "10", "10");
                                    paragraphs.Add(p);
                                }
                                continue;
                            }

                            // If no nested paragraphs are found, the list element is added whole,
                            // once.
                            paragraphs.Add(blockToElement);
                            continue;
                        }
                    }

                    paragraphs.Add(blockToElement);
                }
            }

            return paragraphs;
        }

        #endregion













        /// <summary>
        /// Returns null for a null element, for an end-of-row marker and for any type not matched
        /// below. Examples are a plain Span, Table or Section, so callers must skip nulls.
        /// </summary>
        private OpenXmlElement ConvertElement(List<OpenXmlElement> paragraphs, TextElement tblock, int level = 0)
        {
            if (tblock == null)
                return null;

            // Check if we have the end of row
            if (tblock.ReadLocalValue(IndentStepFontProperty).ToString() == "EOR")
                return null;

            // Bold, Italic and Underline are matched by exact subclass. Run, List, LineBreak,
            // Paragraph and InlineUIContainer each go to their own converter with the same list
            // and level.
            switch (tblock)
            {
                case Bold bold:
                    return ConvertBold(paragraphs, bold, level);

                case Italic italic:
                    return ConvertItalic(paragraphs, italic, level);

                case Underline underline:
                    return ConvertUnderline(paragraphs, underline, level);

                case Run run:
                    return ConvertRun(paragraphs, run, level);

                case List list:
                    return ExportListItems(paragraphs, list, level);

                case LineBreak lineBreak:
                    return ConvertLineBreak(paragraphs, lineBreak, level);

                case Paragraph p:
                    return ConvertParagraph(paragraphs, p, level);

                case InlineUIContainer container:
                    return ExportInlineContainer(paragraphs, container, level);

                default:
                    break;
            }

            return null;
        }


        /// <summary>
        /// Does nothing when either side is null. Otherwise the child becomes the last child of
        /// parent.
        /// </summary>
        private void AppendElement(OpenXmlElement parent, OpenXmlElement child)
        {
            if (parent == null || child == null)
                return;

            parent.AppendChild(child);
        }


        #endregion


    }



}
