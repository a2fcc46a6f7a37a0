/*
 * Builds the XML rows of a printed export from view models. Menu categories become one column row
 * holding the name, followed by the rows of their items and, recursively, of their sub-categories.
 * Each item row fills consecutive column indices starting at 4. "Auswirkungen" rows read their
 * cell values by reflection, using the property names listed in the item's Columns. A row index is
 * threaded through the recursion so that each nested block advances it by the number of rows it
 * produced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;

namespace GarlaLio.Converters
{
    public partial class SynXmlDocument : Reports.BaseExport
    {
        /// <summary>
        /// Row for items
        /// </summary>
        /// <param name="item"></param>
        /// <param name="rowIdx"></param>
        /// <returns></returns>
        protected XmlElement _mvvmTab2ItemRow(MenuVItemViewModel item, int rowIdx)
        {
            // Running column index, advanced by one per appended cell, so columns shift when
            // optional cells are skipped.
            int lastCell = 4;
            XmlElement row = this.CreateElement(PrintType.Inner);
            XmlElement cell;

            cell = this.addTextCell(lastCell++, rowIdx, 2, 1, item.Bezeichnung, TextAlignment.Left);
            row.AppendChild(cell);

            // A non-last item gets only two cells, at indices 4 and 5, and this one passes 6
            // instead of 1 as its third argument.
            cell = this.addInternFormData(lastCell++, rowIdx, item.IsLastItem ? 1 : 6, 1);
            // addFormCell returns a list of elements, and each one is appended into the same
            // form-data cell.
            this.addFormCell(item.IsLastItem, item.ItemErledigt, Orientation.Horizontal).ForEach(element => cell.AppendChild(element));
            row.AppendChild(cell);

            // The remaining cells exist only for the last item. Their indices run 6, 7, 8, then an
            // optional 9 and 10, so the OK and date cells land at 9 and 10 when neither option
            // applies, or at 11 and 12 when both do.
            if (item.IsLastItem)
            {
                cell = this.addInternFormData(lastCell++, rowIdx, 1, 1);
                this.addFormCell(item.ManuellJa, item.ManuellNein, Orientation.Horizontal).ForEach(element => cell.AppendChild(element));
                XmlNode man = row.AppendChild(cell);

                cell = this.addInternFormData(lastCell++, rowIdx, 1, 1);
                this.addFormCell(item.NachweisJa, item.NachweisNein, Orientation.Horizontal).ForEach(element => cell.AppendChild(element));
                XmlNode nr = row.AppendChild(cell);

                cell = this.addObjectCell(lastCell++, rowIdx, 1, 1, item.Bemerkung);
                XmlNode bem = row.AppendChild(cell);

                if (item.HasAttachments)
                {
                    cell = this.addInternFormData(lastCell++, rowIdx, 1, 1);
                    this.addFormCell(item.Pruefung.IksJa, item.Pruefung.IksNein, Orientation.Horizontal).ForEach(element => cell.AppendChild(element));
                    XmlNode anhang = row.AppendChild(cell);
                }

                if (item.HasSchaltevents)
                {
                    // This column is plain text chosen from ManuellJa, not a form control like the
                    // neighbouring cells.
                    cell = this.addTextCell(lastCell++, rowIdx, 1, 1, item.ManuellJa ? PrintTexts.TrueText : PrintTexts.FalseText, TextAlignment.Center);
                    XmlNode esCl = row.AppendChild(cell);
                }

                cell = this.addInternFormData(lastCell++, rowIdx, 1, 1);
                this.addFormCell(item.Pruefung.OkJa, item.Pruefung.OkNein, Orientation.Horizontal).ForEach(element => cell.AppendChild(element));
                XmlNode dt = row.AppendChild(cell);

                cell = this.addObjectCell(lastCell++, rowIdx, 1, 1, item.Datum);
                XmlNode datum = row.AppendChild(cell);
            }
            return row;
        }

        /// <summary>
        /// Row for categories
        /// </summary>
        /// <param name="category"></param>
        /// <param name="rowIdx"></param>
        /// <returns></returns>
        protected List<XmlElement> _mvvmTab2CatRow(MenuVCategoryViewModel category, int rowIdx)
        {
            XmlElement row = this.CreateElement(PrintType.Columns);

            // The category name sits alone in this row at column 4, with 6 as its third argument.
            XmlElement name = this.addTextCell(4, rowIdx, 6, 1, category.Bezeichnung, TextAlignment.Center);
            XmlNode added = row.AppendChild(name);

            List<XmlElement> columnRows = new List<XmlElement>();
            columnRows.Add(row);

            // Entries of CategoryItems that are neither a sub-category nor an item are silently
            // skipped.
            foreach (object item in category.CategoryItems)
            {
                if (item is MenuVCategoryViewModel subCategory)
                {
                    // The sub-category's block starts at the current index, and the index then
                    // advances by the block's length. For example, a sub-category with two items
                    // returns three rows and moves rowIdx forward by 3.
                    List<XmlElement> categoryBlock = this._mvvmTab2CatRow(subCategory, rowIdx);
                    rowIdx += categoryBlock.Count;
                    columnRows.AddRange(categoryBlock);
                    continue;
                }

                if (item is MenuVItemViewModel itemModel)
                {
                    // Each item row consumes one index, taken before the increment.
                    columnRows.Add(this._mvvmTab2ItemRow(itemModel, rowIdx++));
                    continue;
                }
            }

            return columnRows;
        }

        /// <summary>
        /// ROW FOR AUSWIRKUNGEN
        /// </summary>
        /// <param name="item"></param>
        /// <param name="rowIdx"></param>
        /// <param name="columnCount"></param>
        /// <returns></returns>
        protected XmlElement _mvvmAuswirkungenRow(AuswirkungenItemViewModel item, int rowIdx, int columnCount)
        {
            XmlElement row = null;

            PrintType format = PrintType.Inner;
            if (item.IsHeader)
            {
                format = PrintType.Header;
            }

            PropertyInfo[] displayedProperties = item.GetType().GetProperties().ToArray();
            // Ordinary rows pass 6 as the third argument of addCellElement, while both header
            // kinds pass the full columnCount.
            int maxColumns = 6;
            if (item.IsHeader || item.IsHeaderTwo)
            {
                maxColumns = columnCount;
            }

            // Only every sixth entry of Columns is read. With columnCount 14, i takes the values
            // 0, 6 and 12, so the row has at most three cells. If columnCount is 0 or less, the
            // loop never runs and null is returned.
            for (int i = 0; i < columnCount; i = i + 6)
            {
                FontWeight weight = FontWeights.Normal;
                // Bold weight and centred alignment apply only to the first cell (i == 0).
                if (item.IsBold && i == 0)
                    weight = FontWeights.Bold;
                TextAlignment alignment = TextAlignment.Left;
                if (i == 0)
                    alignment = TextAlignment.Center;
                string currentColumn = item.Columns.ElementAtOrDefault(i);
                bool createRow = true;

                if (createRow)
                {
                    // The row element is created lazily on the first pass and reused for every
                    // later column.
                    row = row ?? this.CreateElement(format);
                }

                // Columns holds property names. A name that does not match a public property, or a
                // missing entry, yields no property and therefore no cell.
                PropertyInfo current = currentColumn != null ? item.GetType().GetProperty(currentColumn) : null;
                XmlElement cell = null;

                var currentRaw = current?.GetValue(item);

                if (currentRaw != null)
                {
                    // A bool value becomes a form-data cell, except on IsHeaderTwo rows, where the
                    // column is left without a cell.
                    if (current.PropertyType == typeof(bool))
                    {
                        if (!item.IsHeaderTwo)
                        {
                            cell = this.addInternFormData(i, rowIdx, 1, 1);
                            this.addFormCell((bool)currentRaw, Orientation.Horizontal).ForEach(element => cell.AppendChild(element));
                        }
                    }
                    else
                    {
                        string currentValue = string.Empty;
                        if (currentRaw != null)
                        {
                            currentValue = currentRaw.ToString();
                        }
                        cell = this.addCellElement(i, rowIdx, maxColumns, 1, currentValue, alignment, weight);
                    }
                }

                // An empty form-data placeholder is added only when no cell was built and the
                // width value is 0.
                if (cell == null && maxColumns == 0)
                {
                    cell = this.addInternFormData(i, rowIdx, 1, 1);
                }
                if (cell != null)
                {
                    XmlNode fertig = row.AppendChild(cell);
                }
            }
            return row;
        }

        #region UIELEMENT EXTENSIONS
        /// <summary>
        /// Delegates to isPrintable to decide whether a view takes part in the export.
        /// </summary>
        private bool IsElementIncluded(UIElement view) => this.isPrintable(view);

        /// <summary>
        /// True only when getTabTwoStatus reports the view as an inner row.
        /// </summary>
        private bool IsElementOfPrintType(UIElement view) => this.getTabTwoStatus(view).Equals(PrintType.Inner);

        private XmlAttribute CreateTextAttribute(string atttibute) => this.MakeAttribute(AtributeType.Style, atttibute);

        private XmlElement CreateTextElement(object viewModelItemPropertyValue, FontWeight fontWeight)
        {
            TextBlock textBlockCell = new TextBlock();
            // The displayed text comes from the "Liste.Abc.Text" translation, with the property
            // value passed as its argument, and is always left-aligned.
            textBlockCell.SetValue(TextBlock.TextProperty, TextTranslator.GetText("Liste.Abc.Text", viewModelItemPropertyValue));
            textBlockCell.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Left);
            textBlockCell.SetValue(TextBlock.FontWeightProperty, fontWeight);
            return this.completedCell(textBlockCell);
        }

        private XmlElement CreateObjectTextElement(object stringValue)
        {
            TextBlock textBlockCell = new TextBlock();
            // Null and empty values both end up as string.Empty, so the TextBlock never receives
            // null text.
            string textVal = stringValue != null ? stringValue.ToString() : null;
            if (!(!string.IsNullOrEmpty(textVal)))
            {
                textVal = string.Empty;
            }
            textBlockCell.SetValue(TextBlock.TextProperty, textVal);
            return this.completedCell(textBlockCell);
        }

        #endregion
    }
}
