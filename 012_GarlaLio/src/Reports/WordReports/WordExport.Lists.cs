/*
 * Converts WPF flow-document lists and inline UI containers into Open XML Word paragraphs for the
 * WordExport class. ExportListItems walks each list item's blocks, converts them through
 * ConvertElement and appends the results to the caller's paragraphs list. Decimal lists share a
 * numbering instance held in headingNumbering and tracked against currentList, while every other
 * marker style reuses one bulletNumbering instance. ApplyListStyle chooses between these two
 * instances by marker style. ExportInlineContainer turns a visible TextBlock child into a run and
 * adds bold or italic from the container.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using TextBlock = System.Windows.Controls.TextBlock;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;

namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {
        #region Table

        DocumentFormat.OpenXml.OpenXmlElement ExportListItems(List<OpenXmlElement> paragraphs, List list, int depth = 0)
        {
            // A null or empty list adds nothing to paragraphs.
            if (list == null || list.ListItems.Count() == 0)
            {
                return null;
            }
            // A nested List block raises this by 360 over its current value, and any other block
            // resets it to depth. For example, at depth 0 a paragraph gets 0 and a nested list
            // after it gets 360, while a list as the first block gets 720.
            var bodyIndent = 360;

            if (list.MarkerStyle == System.Windows.TextMarkerStyle.Decimal)
            {
                if (headingNumbering == null)
                {
                    // The first decimal list creates numbering that starts at its own StartIndex.
                    headingNumbering = wordApp.AddNumberingList(wordApp.MainDocumentPart.NumberingDefinitionsPart.Numbering, list.StartIndex);
                }
                else if (depth == 0 && (currentList == null || currentList != list))
                {
                    // A different top-level decimal list gets fresh numbering only when it starts
                    // at 1. Otherwise it keeps counting on the existing instance.
                    if (list.StartIndex == 1)
                        headingNumbering = wordApp.AddNumberingList(wordApp.MainDocumentPart.NumberingDefinitionsPart.Numbering, list.StartIndex);
                }
                else
                {
                    // For nested or repeated lists, the previous instance's NumberID is passed
                    // where the other calls pass a start index.
                    headingNumbering = wordApp.AddNumberingList(wordApp.MainDocumentPart.NumberingDefinitionsPart.Numbering, Convert.ToInt32(headingNumbering.NumberID.Value));
                }
                // Remembered so a later call can tell a new top-level list from the same one.
                currentList = list;
            }
            else
            {
                if (bulletNumbering == null)
                {
                    // Created once and reused by all non-decimal lists.
                    bulletNumbering = wordApp.AddNumberingBullet(wordApp.MainDocumentPart.NumberingDefinitionsPart.Numbering);
                }
            }

            foreach (var listItem in list.ListItems)
            {
                foreach (var block in listItem.Blocks)
                {
                    TextElement textElement = block as TextElement;
                    OpenXmlElement converted = null;
                    if (textElement is List)
                    {
                        bodyIndent += 360;
                    }
                    else
                    {
                        bodyIndent = depth;
                    }
                    converted = ConvertElement(paragraphs, textElement, bodyIndent);
                    if (converted != null)
                    {
                        List<Paragraph> paragraphsList = new List<Paragraph>();
                        // These are the paragraphs directly under the first Run of the converted
                        // element.
                        paragraphsList = GetNestedParagraphs(converted);
                        // With more than two nested paragraphs, each one is deep-cloned into the
                        // output in place of the converted element, and the loop moves to the next
                        // block.
                        if (paragraphsList != null && paragraphsList.Count > 2)
                        {
                            foreach (var item in paragraphsList)
                            {
                                ApplyListStyle(list, bodyIndent, converted);
                                paragraphs.Add(item.CloneNode(true));
                            }
                            continue;
                        }
                        // Empty paragraphs are added without list style, so they carry no
                        // numbering.
                        if (WordHelper.IsParagraphEmpty(converted))
                        {
                            paragraphs.Add(converted);
                        }
                        else
                        {
                            ApplyListStyle(list, bodyIndent, converted);
                            paragraphs.Add(converted);
                        }
                    }
                }
            }
            if (list.ListItems.Count() > 0 && paragraphs.Count > 0)
            {
                // The last appended paragraph, if it is not empty, gets its spacing set with the
                // values 0 and 240.
                if (paragraphs.LastOrDefault() is Paragraph lastpara && lastpara != null && !WordHelper.IsParagraphEmpty(lastpara))
                {
                    WordHelper.ApplyParagraphSpaceBetweenLines(lastpara, Convert.ToInt32(0d).ToString(), Convert.ToInt32(240d).ToString());
                }
            }
            // Always null; the output exists only as elements added to paragraphs.
            return null;
        }

        /// <summary>
        /// Requires the numbering field matching the marker style to be non-null, which
        /// ExportListItems sets up before calling. The depth argument is passed on as the indent
        /// value.
        /// </summary>
        private void ApplyListStyle(System.Windows.Documents.List list, int depth, OpenXmlElement element)
        {
            if (list.MarkerStyle == System.Windows.TextMarkerStyle.Decimal)
            {
                WordHelper.ApplyParagraphStyle(element, bodyStyleId, Convert.ToInt32(headingNumbering.NumberID.Value), depth);
                return;
            }
            WordHelper.ApplyParagraphStyle(element, bodyStyleId, Convert.ToInt32(bulletNumbering.NumberID.Value), depth);
        }

        /// <summary>
        /// Returns an empty list if the first run has no paragraphs, and null if there is no run.
        /// </summary>
        private List<DocumentFormat.OpenXml.Wordprocessing.Paragraph> GetNestedParagraphs(OpenXmlElement element)
        {
            Run rn = element.Elements<Run>().FirstOrDefault();
            if (rn != null)
                return rn.Elements<Paragraph>().ToList();
            return null;
        }

        DocumentFormat.OpenXml.OpenXmlElement ExportInlineContainer(List<OpenXmlElement> paragraphs, InlineUIContainer container, int depth = 0)
        {
            var child = container.Child;
            var tag = container.Tag as string;
            if (child is TextBlock)
            {
                if (((TextBlock)child).Visibility == System.Windows.Visibility.Visible)
                {
                    var textBlock = (TextBlock)child;
                    var run = ConvertTextBlock(paragraphs, textBlock, depth);
                    if (run != null)
                    {
                        // The && binds tighter than ||, so a null or empty tag skips the "_BLD"
                        // check.
                        if (container.FontWeight == FontWeights.Bold || !string.IsNullOrEmpty(tag) && tag.StartsWith("_BLD"))
                        {
                            WordHelper.ApplyParagraphPropertiesBold(run, true);
                        }
                        if (container.FontStyle == FontStyles.Italic)
                        {
                            WordHelper.ApplyParagraphPropertiesItalic(run, true);
                        }
                        return run;
                    }
                }
            }
            // Returned for hidden or non-TextBlock children, or when the conversion yields
            // nothing.
            return null;
        }
        #endregion
    }
}
