/*
 * Turns a BrimeZoGrid into an XML table for export, with one ROW element per row view model and
 * one COLUMN element per exported cell. Each COLUMN element carries alignment, span and position
 * attributes. A cell's text is the row's value for that column, passed through the column
 * binding's converter and string format. It then goes through ValueCreator.FillCell and
 * BuildElements, so cell content is built like other exported elements. A trailing action column,
 * a collapsed column just before it, FOLDER columns and hidden cells are left out.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Reports;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : BaseExport
    {
        /// <summary>
        /// Builds one table element from a BrimeZoGrid; any other element yields an empty list, so
        /// callers must handle zero results.
        /// </summary>
        private List<XmlElement> ExportGridRows(UIElement element)
        {
            // The list is returned even when the element is not a grid, and it holds at most one
            // table.
            List<XmlElement> xmlelements = new List<XmlElement>();
            BrimeZoGrid grid = element as BrimeZoGrid;
            if (grid != null)
            {
                XmlElement table = CreateElement(PrintType.Table);
                // Only a non-default print type attached to the grid is written as the TYPE
                // attribute.
                PrintType tablePrintType = WpProperties.GetPrintType(element);
                if (tablePrintType != default(PrintType))
                {
                    table.Attributes.Append(MakeAttribute(AtributeType.TYPE, tablePrintType));
                }

                // bolg stays true unless the view model is a BaseExcelTable, whose ToGrid then
                // decides whether the first two rows are grouped at the end of the row loop.
                var table1 = grid.ViewModel as BaseExcelTable;
                bool bolg = true;
                if (table1 != null)
                {
                    bolg = table1.ToGrid;
                }
                var itemSource = grid.Columns;
                // The trailing-column checks run only when the first item is a row view model;
                // with no such item both indexes stay 0 and every column is looped over.
                var s = grid.Items.Count > 0 ? grid.Items[0] as BrimeZoRowViewModel : null;
                var topIndex = 0;
                var bottomIndex = 0;
                if(s != null)
                {
                    // A trailing action column is not exported, because topIndex = 1 lowers the
                    // column loop's upper bound.
                    var lastColumn = itemSource[itemSource.Count - 1];
                    var actionColumn = lastColumn as BrimeZoGridColumn;
                    if (actionColumn != null && actionColumn.IsActionColumn)
                    {
                        topIndex = 1;
                    }
                    // The column before the action column, or the last column if there is none, is
                    // also dropped when collapsed. For example, with 5 columns where the last is
                    // an action column and the fourth is collapsed, topIndex and bottomIndex are
                    // both 1, so j runs 0 to 2.
                    if (itemSource.Count > 1 + topIndex)
                    {
                        lastColumn = itemSource[itemSource.Count - 1 - topIndex];
                        if (lastColumn.Visibility == Visibility.Collapsed)
                        {
                            bottomIndex = 1;
                        }
                    }
                }
                // totalRow gathers rows 0 and 1 into one ROW element when grouping applies.
                XmlElement totalRow = CreateElement(PrintType.ROW);
                // i is the item index and is also written as the ROW attribute, so items that are
                // not row view models leave gaps in the numbering.
                for (int i = 0; i < grid.Items?.Count; i++)
                {
                    var row = grid.Items[i] as BrimeZoRowViewModel;
                    if (row != null)
                    {
                        XmlElement tableRow = CreateElement(PrintType.ROW);
                        // FOLDER and hidden cells are skipped with continue, so the COLUMN
                        // attribute keeps the grid index j rather than a running count.
                        for (int j = 0; j < itemSource.Count - topIndex - bottomIndex; j++) 
                        {
                            int colSpan = 1;
                            var dataColumn = itemSource[j];
                            var pt = dataColumn.GetValue(WpProperties.PrintTypeProperty);
                            if (pt is PrintType columnPrintType && columnPrintType == PrintType.FOLDER)
                            {
                                continue;
                            }
                            object value = row[dataColumn];
                            FrameworkElement elt = null;

                            var column = dataColumn as BrimeZoGridColumn;

                            if (column != null)
                            {
                                // The format is read before conversion and is applied to the
                                // converted value.
                                string format = column.Binding?.StringFormat;
                                // Conversion runs only for a non-null value, and value.GetType()
                                // is passed as the target type.
                                if (column.Binding != null && value != null)
                                {
                                    IValueConverter neturnVAlue = null;
                                    IMultiValueConverter nextMulti = null;
                                    var nextBinding = column.Binding as Binding;
                                    if (nextBinding !=null)
                                    {
                                        neturnVAlue = nextBinding.Converter;
                                    }
                                    else
                                    {
                                        var newMulti = column.Binding as MultiBinding;
                                        if (newMulti != null)
                                        {
                                            nextMulti = newMulti.Converter;
                                        }
                                    }
                                    if (neturnVAlue != null)
                                    {
                                        value = neturnVAlue.Convert(value, value.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);
                                    }else if (nextMulti != null)
                                    {
                                        // A MultiBinding converter receives the cell value and the
                                        // view model's ShowZero flag instead of the binding's own
                                        // sources.
                                        value = nextMulti.Convert(new object[] { value, grid.ViewModel?.ShowZero }, value.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);
                                    }
                                }
                                if (!string.IsNullOrWhiteSpace(format))
                                {
                                    var tb = new TextBlock();
                                    // The format is used as a composite format string with the
                                    // value as argument 0.
                                    tb.Text = string.Format(format, value);
                                    elt = tb;
                                }
                                else
                                {
                                    var tb = new TextBlock();
                                    tb.Text = value?.ToString() ?? "";
                                    elt = tb;
                                }
                                DataGridCell dgc = new DataGridCell();
                                // FillCell can replace elt through ref and sets the visibility of
                                // dgc. A Hidden cell produces no COLUMN element and no span
                                // advance.
                                ValueCreator.FillCell(row, ref elt, dgc, grid, column, true);
                                if (dgc.Visibility == Visibility.Hidden)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Cells in columns that are not BrimeZoGridColumn are exported as
                                // an empty text block.
                                elt = new TextBlock();
                            }
                            // BuildElements turns the cell's visual element into the XML children
                            // of the cell.
                            List<XmlElement> tables = BuildElements(elt);
                            XmlElement tableCell = CreateElement(PrintType.COLUMN);
                            var att = new List<XmlAttribute>();
                            // Without a style, colSpan stays 1 and no alignment attribute is
                            // written.
                            var cellStyle = row.GetStyle(dataColumn);
                            if (cellStyle != null)
                            {
                                // Alignment 0 is not written as an attribute.
                                if ((int)cellStyle.Alignment != 0)
                                {
                                    att.Add(MakeAttribute(AtributeType.ALIGNMENT, (int)cellStyle.Alignment));
                                }

                                var margin = cellStyle.Margin;
                                if (margin.HasValue)

                                {
                                    // Indentation is imitated with leading spaces only when the
                                    // cell produced exactly one element.
                                    if (tables.Count == 1)
                                    {
                                        var left = margin.Value.Left;
                                        // A left margin within Levels of IndentSize counts as a
                                        // single indent of 2 spaces, and one near DoubleIndentSize
                                        // counts as 4 spaces. For example, a margin equal to
                                        // DoubleIndentSize turns "Total" into "    Total".
                                        bool indented = Math.Abs(left - BrimeZoCellStyles.IndentSize) < Levels;
                                        bool doubleIndented = Math.Abs(left - BrimeZoCellStyles.DoubleIndentSize) < Levels;
                                        if (indented || doubleIndented)
                                        {
                                            int offset = 2;
                                            if (doubleIndented)
                                            {
                                                offset = 4;
                                            }
                                            if (elt is TextBlock tbp )
                                            {
                                                // The spaces go into the TextBlock that is the
                                                // visual parent of elt, and the elements are rebuilt
                                                // from that parent. If elt has no TextBlock parent,
                                                // the cell is unchanged.
                                                if(VisualTreeHelper.GetParent(tbp) is TextBlock tbe)
                                                {
                                                    tbe.Text = new string(' ', offset) + tbe.Text;

                                                    tables = BuildElements(tbe);
                                                }
                                            }
                                        }
                                    }
                                }
                                // A ColSpan of 0 or less taken from the style drops the cell from
                                // the row.
                                colSpan = cellStyle.ColSpan;
                            }

                            if (colSpan > 0)
                            {
                                att.Add(MakeAttribute(AtributeType.COLSPAN, colSpan));
                                // INDEX is always 0 here.
                                att.Add(MakeAttribute(AtributeType.INDEX, 0));
                                att.Add(MakeAttribute(AtributeType.COLUMN, j));
                                att.Add(MakeAttribute(AtributeType.ROW, i));
                                att.ForEach(x => tableCell.Attributes.Append(x));
                                tables.ForEach(x => tableCell.AppendChild(x));
                                tableRow.AppendChild(tableCell);

                                // Skips the columns covered by the span; for example, colSpan 3 at
                                // j = 1 sets j to 3, and the loop increment moves on to 4.
                                j += colSpan - 1; //-1 Spaltenspan beginnt bei 1 
                            }

                        }
                        // With grouping on and more than two items, rows 0 and 1 are nested inside
                        // totalRow, which is added to the table only after row 1. Otherwise each
                        // row goes directly into the table.
                        if (i == 0 && grid.Items != null && grid.Items.Count > 2 && bolg)
                        {
                            totalRow.AppendChild(tableRow);

                        }else if (i == 1 && grid.Items != null && grid.Items.Count > 2 && bolg)
                        {
                            totalRow.AppendChild(tableRow);
                            table.AppendChild(totalRow);
                        }
                        else
                        {
                            table.AppendChild(tableRow);
                        }

                    }
                }
                xmlelements.Add(table);
            }
            return xmlelements;
        }

        /// <summary>
        /// The element name is the PrintType member's name, and the element is created on the
        /// class's document, so it can be appended only within that document.
        /// </summary>
        private XmlElement CreateElement(PrintType type)
        {
            return document.CreateElement(type.ToString());

        }
    }
}
