/*
 * Converts on-screen WPF rich text boxes into Open XML Word content and appends it to the document
 * body held in wordApp. AppendRowCells walks a list of UI elements and turns each visible
 * SynRichTextBoxResetable into a cell of a row the caller owns, searching other elements for such
 * boxes. AppendTable builds one two-column table from the MusterberichtJaNeinQT children of a
 * parent, one row per question with a question cell and an answer cell. AppendRichText appends one
 * box's paragraphs straight to the body and adjusts spacing on paragraphs next to them. All three
 * rely on ConvertBlocks to turn WPF blocks into Open XML elements.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Extensions;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Helpers;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Grid = System.Windows.Controls.Grid;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Point = System.Windows.Point;
using RichTextBox = System.Windows.Controls.RichTextBox;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using TableCell = DocumentFormat.OpenXml.Wordprocessing.TableCell;
using TableRow = DocumentFormat.OpenXml.Wordprocessing.TableRow;
using Underline = System.Windows.Documents.Underline;

// ReSharper disable Reorder
namespace GarlaLio.Reports.WordReports
{
    public partial class WordExport : BaseExport
    {
        // Layout numbers of the export; these names exist nowhere else. Values from the callers'
        // comments, MusterberichtJaNeinQT.xaml (question box = child 0, answer box in child 2) and
        // the Open XML units the helpers use (table width in fiftieths of a percent, spacing in
        // twentieths of a point).
        private static class WordLayout
        {
            /// <summary>
            /// IndexTaJa and IndexTbNein index the Children of the question control's panel, so the
            /// panel layout must keep the question box at 0 and the answer container at 2.
            /// </summary>
            internal const int RowHeight = 0, IndexFirstCell = 0, ColumnCount = 2, IndexTaJa = 0, IndexTbNein = 2;
            /// <summary>
            /// The cell widths act as counters: each non-empty cell adds 1, and a row is kept only
            /// when the total rises above the minimum of 0.
            /// </summary>
            internal const int FirstCellWidthMinimum = 0, SecondCellWidth = 1, ThirdCellWidth = 1;
            internal const int ParagraphCount = 0, IndexLastElement = 1, NumberPropertyCount = 1;
        }
        private static class WordIndentHelper
        {
            /// <summary>
            /// With the units above, 5000 fiftieths of a percent is the full text width, 120
            /// twentieths is 6 points and 360 is 18 points.
            /// </summary>
            internal const double TableWidth = 5000, Indent6 = 120, Indent18 = 360;
        }

        #region Methods
        #region Print - Recursiv

        /// <summary>
        /// Adds one cell per visible SynRichTextBoxResetable to row, in the order the elements are
        /// listed, and leaves adding the row to a table to the caller.
        /// </summary>
        private void AppendRowCells(List<UIElement> elements, ref TableRow row)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                var element = elements[i];
                var type = WpProperties.GetPrintType(element);
                // Any other element is not exported itself; the else branch searches its logical
                // tree for rich text boxes instead.
                if (element as SynRichTextBoxResetable != null)
                {
                    // Hidden boxes add no cell, so the row can have fewer cells than there are
                    // boxes.
                    if (element.Visibility == Visibility.Visible)
                    {
                        TableCell cell = new TableCell();
                        // A visible box whose print type is not Tb still gets a cell at the append
                        // below, but that cell holds no paragraph.
                        if ((int)type == (int)PrintType.Tb)
                        {
                            if (element as SynRichTextBoxResetable != null)
                            {
                                var rTb = element as SynRichTextBoxResetable;
                                var paragraphList = ConvertBlocks(
                                    rTb.Document.Blocks,
                                    WordLayout.RowHeight);
                                foreach (var paragraph in paragraphList)
                                {
                                    cell.AppendChild(paragraph);
                                }
                                // A Word table cell must contain at least one paragraph, so a box
                                // with no blocks gets one empty paragraph.
                                if (paragraphList.Count == 0)
                                {
                                    var p1 = cell.AppendChild(new Paragraph(string.Empty));
                                }
                            }
                        }

                        var cell1 = row.AppendChild(cell);
                    }
                }
                else
                {
                    // The found children are all SynRichTextBoxResetable, so the recursive call
                    // takes the first branch for each and goes only one level deeper.
                    var lstChildrens = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(element).ToList<UIElement>();
                    AppendRowCells(lstChildrens, ref row);
                }
            }
        }
        #endregion
        #region Print - Recursiv for MusterberichtJanein

        private void AppendTable(DependencyObject parent, int depth)
        {
            // A null result or an empty list skips the table entirely.
            var lstChh = FindPrintableChildren(parent);
            if (lstChh != null)
            {
                if (lstChh.Count > WordLayout.IndexFirstCell)
                {
                    Table t1 = WordHelper.CreateTable(
                        Convert.ToInt32(WordIndentHelper.TableWidth),
                        WordLayout.ColumnCount);
                    for (int index = 0; index < lstChh.Count; index++)
                    {
                        UIElement item = lstChh[index];
                        var type = WpProperties.GetPrintType(item);
                        // Children that are not MusterberichtJaNeinQT are skipped and add no row.
                        if (item as MusterberichtJaNeinQT != null)
                        {
                            // neue zeile
                            TableRow row = new TableRow();

                            // Neue spalte
                            var mbJN = item as MusterberichtJaNeinQT;
                            // The control's Content must be a Panel; the question box is read
                            // directly from it, while the answer box is searched for inside the
                            // child at IndexTbNein.
                            var gwCtrl = mbJN.Content as System.Windows.Controls.Panel;
                            // Example: question text present and answer empty gives 0 + 1 = 1, so
                            // the row is kept; both boxes empty gives 0, so the row is dropped.
                            int cellWidth = WordLayout.FirstCellWidthMinimum;
                            
                            // JA Cell
                            var tbJa = gwCtrl.Children[WordLayout.IndexTaJa] as SynRichTextBox;
                            TableCell cellJa = new TableCell();
                            var paragraphListJa = ConvertBlocks(
                                tbJa.Document.Blocks,
                                WordLayout.RowHeight);
                            foreach (var paragraph in paragraphListJa)
                            {
                                var p11 = cellJa.AppendChild(paragraph);
                            }
                            if (paragraphListJa.Count == 0)
                            {
                                var p = cellJa.AppendChild(new Paragraph(string.Empty));
                            }
                            else
                            {
                                cellWidth += WordLayout.SecondCellWidth;
                            }

                            // NEIN Cell
                            var tbNein = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(
                                gwCtrl.Children[WordLayout.IndexTbNein]).FirstOrDefault();

                            // Reset is called on the answer box before its blocks are read, so the
                            // exported cell shows the box as it is after Reset.
                            if (tbNein != null)
                            {
                                tbNein.Reset();
                            }
                            TableCell cellNein = new TableCell();
                            // When no answer box was found, ConvertBlocks is passed null rather
                            // than a block collection.
                            var paragraphListJa1 = ConvertBlocks(
                                tbNein?.Document.Blocks,
                                WordLayout.RowHeight);
                            if (paragraphListJa1.Count == 0)
                            {
                                var p2 = cellNein.AppendChild(new Paragraph(string.Empty));
                            }
                            else
                            {
                                foreach (var paragraph in paragraphListJa1)
                                {
                                    var p1 = cellNein.AppendChild(paragraph);
                                }
                                cellWidth += WordLayout.ThirdCellWidth;
                            }

                            // Row append

                            if (cellWidth > WordLayout.FirstCellWidthMinimum)
                            {
                                var c1 = row.AppendChild(cellJa);
                                var c2 = row.AppendChild(cellNein);

                                // Only rows with content are added; the table itself is appended
                                // once after the loop, whether or not any row was added.
                                var t2 = t1.AppendChild(row);
                            }
                        }
                    }
                    var t3 = wordApp.Body.AppendChild(t1);
                }
            }
        }
        #endregion
        #region Print - Recursiv for MusterberichtEntry

        /// <summary>
        /// Appends the paragraphs converted from tbItem directly to the body and sets spacing on
        /// the body's last paragraph before and after them and on numbered paragraphs inside them.
        /// </summary>
        private void AppendRichText(RichTextBox tbItem, PrintType printType, int depth)
        {
            var paragraphList = ConvertBlocks(
                tbItem.Document.Blocks,
                WordLayout.RowHeight);
            if (paragraphList != null)
            {
                if (paragraphList.Count > WordLayout.ParagraphCount)
                {
                    if ((basicPage as InhaltsverzeichnisPage) == null
                        || (basicPage as AbkuerzungsVerzeichnisPage) == null
                        || (basicPage as AnlagenverzeichnisPage) == null
                        || (basicPage as DeckblattPage) == null)
                    {
                        // With more than one element, a trailing Paragraph is dropped; for example
                        // three elements ending in a paragraph leave two, while a single paragraph
                        // is always kept.
                        if (paragraphList.Count > WordLayout.IndexLastElement)
                        {
                            var lastParagraph = paragraphList.Last();
                            if (lastParagraph is Paragraph)
                            {
                                paragraphList.Remove(lastParagraph);
                            }
                        }

                    }

                    // For a box tagged SimpleLine, the paragraph already last in the body gets 120
                    // as both spacing arguments before the new content follows it.
                    if (wordApp.LastParagraph != null)
                    {
                        if (PrintFormat.SimpleLine.Equals(tbItem.Tag))
                        {
                            var paragraph = wordApp.LastParagraph;
                            var innen = Convert.ToInt32(WordIndentHelper.Indent6);
                            var before = innen.ToString();
                            innen = Convert.ToInt32(WordIndentHelper.Indent6);
                            var spacingLines = WordHelper.ApplyParagraphSpaceBetweenLines(paragraph, before, innen.ToString());
                        }
                    }

                    // Tracks the previously appended element only when it was a Paragraph, so an
                    // element that is not a Paragraph resets the spacing check below.
                    Paragraph lastTbParagraph = null;
                    foreach (var paragraph1 in paragraphList)
                    {
                        if (paragraph1 is Paragraph && lastTbParagraph != null)
                        {
                            // A numbered paragraph followed by another paragraph gets 360 as both
                            // spacing arguments, which separates a list item from the text after
                            // it.
                            if (lastTbParagraph.Descendants<NumberingProperties>().Count() >= WordLayout.NumberPropertyCount)
                            {
                                var lastParagraph = lastTbParagraph;
                                var innenabstand = Convert.ToInt32(WordIndentHelper.Indent18);
                                var before = innenabstand.ToString();
                                innenabstand = Convert.ToInt32(WordIndentHelper.Indent18);
                                var spacingLines = WordHelper.ApplyParagraphSpaceBetweenLines(lastParagraph, before, innenabstand.ToString());
                            }
                        }

                        var p2 = wordApp.Body.AppendChild(paragraph1);
                        lastTbParagraph = paragraph1 as Paragraph;
                    }
                    // After the loop, boxes not tagged SimpleLine get 10 as both spacing arguments
                    // on the paragraph wordApp reports as last, which is the one just appended
                    // when the list ended in a paragraph.
                    if (wordApp.LastParagraph != null)
                    {
                        if (!PrintFormat.SimpleLine.Equals(tbItem.Tag))
                        {
                            var paragraph = wordApp.LastParagraph;
                            var innen = 10;
                            var before = innen.ToString();
                            innen = 10;
                            WordHelper.ApplyParagraphSpaceBetweenLines(paragraph, before, innen.ToString());
                        }

                    }
                }
            }
        }
        #endregion
        #endregion
    }

}
