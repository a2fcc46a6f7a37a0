/*
 * Serialises the contents of a WPF rich text box into the export XML. A single method appends
 * child elements to a supplied rows element, building them with the class's CreateElement,
 * CreateTypeAttribute and MakeAttribute helpers and creating text nodes from the shared document
 * field. When the box reports format zero, each document block becomes a list of rows holding
 * TextBlock texts. Otherwise blocks are walked in document order and turned into Data, List, Table
 * or Paragraph elements, depending on their structured tag and their block type.
 */
namespace GarlaLio.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Xml;

    using Cyterix.Wpf.Controls;

    using GarlaLio.Reports;

    public partial class SynXmlDocument : BaseExport
    {
        #region Private methods

        /// <summary>
        /// rows must belong to this.document, because nodes created from that document are appended
        /// to it. element may be any UIElement, but only a RichTextBox produces child content.
        /// </summary>
        private void ExportRichTextBlocks(UIElement element, XmlElement rows)
        {
            // This runs before the type check, so rows gets the Font style attribute even when
            // element is not a RichTextBox and the method returns with no children.
            rows.Attributes.Append(
                                   this.CreateTypeAttribute(
                                                            AtributeType.Style,
                                                            FormatType.Font));
            var body = element as RichTextBox;
            if (body == null)
            {
                return;
            }

            // The check is made on the original element. A SynRichTextBox gets a Height attribute
            // with an empty value, added after the style attribute.
            if (element is SynRichTextBox)
            {
                rows.Attributes.Append(this.MakeAttribute(AtributeType.Height, ""));
            }

            // A zero format takes a flat path. One Section element holds a Rows element per block,
            // each with Row/Cell pairs for that block's TextBlocks, and the method returns without
            // reaching the tag-based handling below.
            if (body.GetFormat() == 0)
            {
                var temp = rows.AppendChild(this.CreateElement(PrintType.Section));
                // AppendChild returns XmlNode, whose Attributes is null for non-element nodes. In
                // that case the style and every child under the section are skipped.
                if (temp.Attributes != null)
                {
                    temp.Attributes.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.Section));
                    var sections = body.Document.Blocks;
                    foreach (var section in sections)
                    {
                        var rowsTemp = temp.AppendChild(this.CreateElement(PrintType.Rows));
                        // Only the text of TextBlock instances yielded by the helper is written. A
                        // block with none still leaves an empty Rows element.
                        var textblocks = UIHelper.FindLogicalChildren<TextBlock>(section);
                        foreach (var textblock in textblocks)
                        {
                            var key = textblock.Text;
                            var nil = rowsTemp
                                .AppendChild(this.CreateElement(PrintType.Row))
                                .AppendChild(this.CreateElement(PrintType.Cell));
                            nil.Attributes?.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.Font));
                            nil.AppendChild(this.document.CreateTextNode(key));
                        }
                    }
                }

                return;
            }

            var keyWordBuffer = "";
            foreach (var block in body.Document.Blocks)
            {
                // Tags is evaluated for every block, but its text is written only for blocks not
                // tagged structured, each as its own Data element directly under rows.
                var text = block.Tags();
                if (!block.Is(TagType.Structured))
                {
                    var xmlElement = this.CreateElement(PrintType.Data);
                    xmlElement.Attributes.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.Font));
                    rows.AppendChild(xmlElement).AppendChild(this.document.CreateTextNode(text));
                }
                else
                {
                    // Before a structured block, non-blank buffered text is emitted as a Data
                    // element so it comes ahead of the structured element in output order. The
                    // buffer is then cleared.
                    if (String.IsNullOrWhiteSpace(keyWordBuffer) == false)
                    {
                        var xmlElement2 = this.CreateElement(PrintType.Data);
                        xmlElement2.Attributes.Append(
                                                      this.CreateTypeAttribute(
                                                                               AtributeType.Style,
                                                                               FormatType.Font));
                        rows.AppendChild(xmlElement2).AppendChild(this.document.CreateTextNode(keyWordBuffer));
                    }

                    keyWordBuffer = "";
                    // Structured blocks are dispatched by runtime type. A structured block that is
                    // not a List, Table or Paragraph adds nothing.
                    if (block is List)
                    {
                        var blockList = block as List;
                        var xmlElement = rows.AppendChild(this.CreateElement(PrintType.List));
                        if (xmlElement.Attributes != null)
                        {
                            xmlElement.Attributes.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.List));
                            var currentItems = blockList.ListItems;
                            foreach (var item in currentItems)
                            {
                                var xmlElement1 = xmlElement.AppendChild(this.CreateElement(PrintType.ListItem));
                                // Each TextBlock in a list item becomes a Row wrapping a
                                // ListItemPart, so an item with two TextBlocks yields two Row
                                // children under one ListItem.
                                var findLogicalChilds = UIHelper.FindLogicalChildren<TextBlock>(item);
                                foreach (var part in findLogicalChilds)
                                {
                                    var key = part.Text;
                                    var xmlNode = xmlElement1
                                        .AppendChild(this.CreateElement(PrintType.Row))
                                        .AppendChild(this.CreateElement(PrintType.ListItemPart));
                                    xmlNode.Attributes?.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.ListItemPart));
                                    xmlNode.AppendChild(this.document.CreateTextNode(key));
                                }
                            }
                        }
                    }
                    else if (block is Table)
                    {
                        var currentTable = block as Table;
                        var node = rows.AppendChild(this.CreateElement(PrintType.Table));
                        if (node.Attributes != null)
                        {
                            node.Attributes.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.Table));
                            // Only the first row group is exported, so rows in later groups are
                            // dropped. First throws InvalidOperationException when the table has
                            // no row groups.
                            var currentRows = currentTable.RowGroups.First().Rows;
                            foreach (var row in currentRows)
                            {
                                var xmlElement = node.AppendChild(this.CreateElement(PrintType.TableRow));
                                foreach (var cell in row.Cells)
                                {
                                    // Cell text is the Tags output of each block in the cell,
                                    // joined with no separator: blocks giving "a" and "b" produce
                                    // "ab". An empty cell gives an empty text node.
                                    var cells = string.Empty;
                                    foreach (var part in cell.Blocks)
                                    {
                                        cells = string.Concat(cells, part.Tags());
                                    }

                                    // Each cell becomes a TableData wrapping a Cell. A table whose
                                    // first group has 2 rows of 3 cells yields one Table with two
                                    // TableRow elements, each holding three TableData/Cell pairs.
                                    var node1 = xmlElement
                                        .AppendChild(this.CreateElement(PrintType.TableData))
                                        .AppendChild(this.CreateElement(PrintType.Cell));
                                    node1.Attributes?.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.TableRow));
                                    node1.AppendChild(this.document.CreateTextNode(cells));
                                }
                            }
                        }
                    }
                    else if (block is Paragraph)
                    {
                        var paragraphBlock = block as Paragraph;
                        // Paragraphs nest their runs one level deeper than list items: Paragraph,
                        // then Rows, then a Row/ParagraphRun per TextBlock, styled Inline rather
                        // than Font.
                        var xmlElement = rows.AppendChild(this.CreateElement(PrintType.Paragraph));
                        xmlElement.Attributes?.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.Paragraph));
                        var runs = xmlElement.AppendChild(this.CreateElement(PrintType.Rows));
                        var textblocks = UIHelper.FindLogicalChildren<TextBlock>(paragraphBlock);
                        foreach (var item in textblocks)
                        {
                            var key = item.Text;
                            var xmlNode = runs
                                .AppendChild(this.CreateElement(PrintType.Row))
                                .AppendChild(this.CreateElement(PrintType.ParagraphRun));
                            xmlNode.Attributes?.Append(this.CreateTypeAttribute(AtributeType.Style, FormatType.Inline));
                            xmlNode.AppendChild(this.document.CreateTextNode(key));
                        }
                    }
                }
            }

            // After the loop, any non-blank buffered text left over is written as a trailing Data
            // element, the same flush that is done before each structured block.
            if (String.IsNullOrWhiteSpace(keyWordBuffer) == false)
            {
                var xmlElement2 = this.CreateElement(PrintType.Data);
                xmlElement2.Attributes.Append(
                                              this.CreateTypeAttribute(
                                                                       AtributeType.Style,
                                                                       FormatType.Font));
                var xmlNode2 = rows.AppendChild(xmlElement2).AppendChild(this.document.CreateTextNode(keyWordBuffer));
            }
        }
        #endregion
    }
}
