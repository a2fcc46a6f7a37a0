/*
 * Turns a WPF view into spreadsheet-style XML elements built through the shared `document`.
 * BuildDisplayElements reads the view's first TextBlock and first InformationDisplay and emits
 * header and description cells. ApplyTableStyle flattens the table's rows, has the TableStyle add
 * column colour, colour and width attributes, then pads each row's last cell span so every row
 * spans the widest row's total. It then completes each row's attributes and builds the page
 * section. WrapElements packs the inner text of a list of elements into one new row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using GarlaLio.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Reports;

namespace GarlaLio.Converters{
    public partial class SynXmlDocument : BaseExport{

        #region Private Methods

        //Find any child in a dependencyObject
        private T FindChild<T>(DependencyObject obj) where T : DependencyObject{
            // Searches the visual tree depth first, testing each child before descending into it,
            // so the first match in that order is returned.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++){
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null){
                    if (child is T result){
                        return result;
                    }
                }
                // Recursion is what finds matches nested below direct children; a null from it
                // means that branch had no match and the loop moves on.
                T childOfChild = FindChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        /// <summary>
        /// Extract header texts from a UIControl(UserControl, Usercontrol, etc.) and convert to xmlElement
        /// </summary>
        /// <param name="viewControl"></param>
        /// <returns></returns>
        private List<XmlElement> BuildDisplayElements(UIElement viewControl){
            var result = new List<XmlElement>();

            // Both a TextBlock and an InformationDisplay must be found; otherwise the list comes
            // back empty.
            var firstTextBlock = UIHelper.FindLogicalChildren<TextBlock>(viewControl).FirstOrDefault();
            var firstInformation = UIHelper.FindLogicalChildren<InformationDisplay>(viewControl).FirstOrDefault();
            if (firstTextBlock != null && firstInformation != null){
                var header = firstTextBlock.Text;
                var descriptions = firstInformation.Information.ListInformationDescription();

                var headerCell = CreateElement(PrintType.Cell);

                var headerCellAttribute = headerCell.Attributes.Append(CreateTypeAttribute(AtributeType.StyleID, FormatType.String));

                // An empty header adds no header cell, so the result can begin with the
                // description cells instead.
                if (!StringExt.IsNullOrEmpty(header)){
                    var cDateHeader = document.CreateCDataSection(header);
                    var headerData = headerCell.AppendChild(cDateHeader);
                    result.Add(headerCell);
                }

                var descriptionCell = CreateElement(PrintType.Cell);
                var descriptionCellAttribta = descriptionCell.Attributes.Append(CreateTypeAttribute(AtributeType.StyleID, FormatType.String));

                // When descriptions exist, two cells are added in order: one holding the fixed
                // resource text, then one holding the descriptions. The result therefore holds
                // zero to three cells.
                if (!StringExt.IsNullOrEmpty(descriptions)){
                    var descrptionCell = CreateElement(PrintType.Cell);
                    descrptionCell.Attributes.Append(CreateTypeAttribute(AtributeType.StyleID, FormatType.String));

                    var descriptionCDate = document.CreateCDataSection(SysMsgRes.XmlConvertHeaderLengthDescription);
                    var descriptionData = descrptionCell.AppendChild(descriptionCDate);

                    result.Add(descrptionCell);

                    var descriptionInformationCDate = document.CreateCDataSection(descriptions);
                    var descriptionInformationData = descriptionCell.AppendChild(descriptionInformationCDate);

                    result.Add(descriptionCell);
                }
            }

            return result;
        }

        /// <summary>
        /// Table content style configuration
        /// </summary>
        /// <param name="tableElement"></param>
        /// <param name="tableStyle"></param>
        /// <returns></returns>
        private int ApplyTableStyle(XmlElement tableElement, TableStyle tableStyle, UIElement viewControl){
            // maxColumns is the largest sum of ss_Span values in any row, and maxContentNumber is
            // the largest number of cells in any row.
            var maxColumns = 0; //Max column length
            var maxContentNumber = 0; //Max column count
            var rows = new List<XmlElement>();

            var rowList = tableElement.ChildNodes;
            //Check Column in xmlElement 
            foreach (XmlElement rowNode in rowList){
                var name = rowNode.Name;
                var type = PrintType.Row.ToString();

                // Children of a Row element are lifted into the flat list one by one. Any other
                // child is added as it is.
                if (name == type){ //If there is any Row exist                  
                    var columns = rowNode.ChildNodes;
                    
                    foreach (XmlElement column in columns){
                        rows.Add(column);                        
                    }
                }
                else{
                    rows.Add(rowNode);                    
                }
            }

            // The colour and width attributes are applied before the spans are measured below.
            tableStyle.CreateColumnColorAttribute(CreateTextAttribute);

            tableStyle.SetColorAttribute(GetColor);

            tableStyle.SetColumnWidthAttribute(rows);

            //Max columns counts
            foreach (var row in rows){
                var columns = row.ChildNodes;

                // Both counters are reset for each row, so only the single widest row sets the
                // maxima.
                int maxColumnsNumber = 0;
                int maxContentLengthNumber = 0;

                foreach (XmlElement column in columns){
                    var contentWidth = 0;
                    // A span that fails to parse counts as 0, though the cell still adds one to
                    // the cell count.
                    int.TryParse(column.Attributes[AtributeType.ss_Span.ToString()].Value, out contentWidth);
                    maxColumnsNumber += contentWidth;
                    maxContentLengthNumber += 1;
                }

                if (maxColumnsNumber > maxColumns)
                    maxColumns = maxColumnsNumber;

                if (maxContentLengthNumber > maxContentNumber)
                    maxContentNumber = maxContentLengthNumber;
            }

            for (int i = 0; i < rows.Count; i++){
                XmlElement row = rows[i];
                var columns = row.ChildNodes;
                
                // The first row with no children stops the loop, so later rows are neither padded
                // nor completed.
                if (columns.Count < 1)
                    break;

                var rowColumns = 0;
                var contentLength = 0;

                for (int j = 0; j < row.ChildNodes.Count; j++){
                    var column = row.ChildNodes[j] as XmlElement;
                    // After this loop, contentLength holds the span of the last child, or 0 if
                    // that child is not an element.
                    contentLength = 0;
                    if (column != null){
                        var attribute = column.Attributes[AtributeType.ss_Span.ToString()];

                        int.TryParse(attribute.Value, out contentLength);
                    }
                    rowColumns += contentLength;
                }

                // Only the last cell grows. For example, with maxColumns 6 and spans 2 and 1,
                // rowColumns is 3 and the last span becomes 1 + 3 = 4, so the row totals 6.
                if (rowColumns < maxColumns){
                    //Fill the rest
                    contentLength += maxColumns - rowColumns;
                    var attribute = row.ChildNodes[row.ChildNodes.Count - 1].Attributes[AtributeType.ss_Span.ToString()];

                    attribute.Value = contentLength.ToString();
                }

                // The row's index is passed along with the row, so the attributes added can depend
                // on the row's position.
                AddMissingAttributes(row, i, viewControl);
            }

            // This runs after every row has been padded, so the page section sees the final spans.
            BuildPageSection(tableElement, rows, viewControl);

            // The method returns the largest cell count per row, not the padded column width.
            return maxContentNumber;
        }

        /// <summary>
        /// Wrap the elements into a row
        /// </summary>
        /// <param name="viewElements"></param>
        /// <returns></returns>
        private List<XmlElement> WrapElements(List<XmlElement> viewElements){
            // Empty input yields an empty list rather than an empty Row element.
            if (viewElements.Count == 0){
                return new List<XmlElement>();
            }
            var row = CreateElement(PrintType.Row);

            viewElements.ForEach(delegate (XmlElement xmlElement)
            {
                // Only each element's text is carried over as CDATA. Its own attributes and child
                // structure are not copied into the row.
                var cDataSection = document.CreateCDataSection(xmlElement.InnerText);
                var node = row.AppendChild(cDataSection);
                
                var xmlAttribute = row.Attributes.Append(CreateTypeAttribute(AtributeType.StyleID, FormatType.String));
            });
                        
            return new List<XmlElement>{ row };
        }

        #endregion Private Methods
    }
}
