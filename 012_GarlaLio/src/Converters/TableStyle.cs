/*
 * Colours the cells of a table given as a list of XML row elements, choosing a shade for each cell
 * from the table's style type and its column position. A caller gets an instance from one of the
 * create helpers and must set both delegates before calling ApplyToTable. GetColorAttribute reads
 * a cell's existing colour, and CreateColumnColorAttribute builds the attribute that gets
 * appended. ApplyToTable walks every child node of every row and passes each one, with its column
 * index and the row's cell count, to ApplyColorToRow.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Converters
{
    public class TableStyle
    {
        public const string DEFAULT = "0";
        public const string SHADE = "1";
        TableStyleTypes style;
        public delegate XmlAttribute CreateColumnColorAttributeDelegate(string color);
        public delegate string GetColorAttributeDelegate(XmlElement color);

        CreateColumnColorAttributeDelegate createColumnColorAttribute;
        GetColorAttributeDelegate getColorAttribute;
        bool forceHeader;

        /// <summary>
        /// Private, so instances come only from the create helpers. HeaderRow is the one style that
        /// turns on ForceHeader; it is not a case in ApplyColorToRow, so its cells get no colour
        /// attribute.
        /// </summary>
        private TableStyle(TableStyleTypes style)
        {
            this.style = style;
            switch (style)
            {
                case TableStyleTypes.HeaderRow:
                    ForceHeader = true;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets delegate function that creates the word attribute
        /// </summary>
        public CreateColumnColorAttributeDelegate CreateColumnColorAttribute
        {
            get { return createColumnColorAttribute; }
            set { createColumnColorAttribute = value; }
        }

        /// <summary>
        /// Gets or sets delegate function that gets the color attribute from each <![CDATA[<w:tc>]]> element
        /// </summary>
        public GetColorAttributeDelegate GetColorAttribute
        {
            get { return getColorAttribute; }
            set { getColorAttribute = value; }
        }

        /// <summary>
        /// Sets the table to have an automatic header row.
        /// </summary>
        public bool ForceHeader
        {
            get { return forceHeader; }
            private set { forceHeader = value; }
        }

        private void ApplyColorToRow(XmlElement column, int rowNo, int colNo, int count, int colsPerRow)
        {
            // A cell that already carries a colour keeps it, so nothing is appended twice.
            if (!string.IsNullOrEmpty(GetColorAttribute(column)))
            {
                //if GetColorAttribute has been set, this cell already has a color, meaning we can ignore it
                return;
            }

            var color = ColorHexes.noshade;
            switch (style)
            {
                //no shading on this table
                case TableStyleTypes.noshade:
                    column.Attributes.Append(CreateColumnColorAttribute(ColorHexes.noshade));
                    break;

                // Only the second-to-last cell is shaded; with 5 cells, index 3 gets Shade1 and
                // the rest get noshade.
                case TableStyleTypes.shadeBeforeLast:
                    color = (colNo == colsPerRow - 2) ? ColorHexes.Shade1 : ColorHexes.noshade;
                    column.Attributes.Append(CreateColumnColorAttribute(color));
                    break;
                
                // Cells from index 3 onward are shaded; with 6 cells, indexes 3, 4 and 5 get
                // Shade1.
                case TableStyleTypes.shade24:
                    color = ColorHexes.noshade;
                    if (colNo > 2)
                        color = ColorHexes.Shade1;
                    var attr = column.Attributes.Append(CreateColumnColorAttribute(color));
                    break;

                // Shades cells from index 3 up to, but not including, the fourth cell from the
                // end; with 8 cells, only indexes 3 and 4 get Shade1. With 6 or fewer cells, no
                // cell is shaded.
                case TableStyleTypes.shade36:
                    color = ColorHexes.noshade;
                    if (colNo > 2 && colNo < colsPerRow - 3)
                        color = ColorHexes.Shade1;
                    attr = column.Attributes.Append(CreateColumnColorAttribute(color));
                    break;

                // Both styles shade only the second cell (index 1).
                case TableStyleTypes.DefaultStyle:
                case TableStyleTypes.shade2:
                    color = (colNo == 1) ? ColorHexes.Shade1 : ColorHexes.noshade;

                    column.Attributes.Append(CreateColumnColorAttribute(color));
                    break;
            }
            return;
        }

        /// <summary>
        /// Throws before any cell is touched if either delegate is missing, because ApplyColorToRow
        /// calls both without checking them.
        /// </summary>
        public void ApplyToTable(List<XmlElement> rows)
        {
            if (CreateColumnColorAttribute == null || GetColorAttribute == null)
                throw new ArgumentNullException("CreateColumnColorAttribute or/and GetColorAttribute cannot be null");

            int numberOfRows = rows.Count;
            for (int rowCounter = 0; rowCounter < numberOfRows; rowCounter += 1)
            {
                XmlElement row = rows[rowCounter];
                var rowColumns = row.ChildNodes;
                // The cell count is read for each row, so rows of different lengths are measured
                // on their own when position rules such as colsPerRow - 2 are applied.
                int colsPerRow = rowColumns.Count;
                for (int colCounter = 0; colCounter < colsPerRow; colCounter += 1)
                {
                    var columns = rowColumns[colCounter];
                    ApplyColorToRow(columns as XmlElement, rowCounter, colCounter, numberOfRows, colsPerRow);
                }
            }
        }

        /// <summary>
        /// Helper function to create appropriate table style.
        /// </summary>
        public static TableStyle create(UIElement table)
        {
            {
                // The cast throws an InvalidCastException for any element that is not a
                // BetterFlowDocument. The style comes from that document's TableStyle property.
                TableStyleTypes style = ((BetterFlowDocument)table).TableStyle;
                return TableStyle.create(style);
            }
        }

        /// <summary>
        /// Helper function to create appropriate table style.
        /// </summary>
        public static TableStyle create(TableStyleTypes tableStyle)
        {
            return new TableStyle(tableStyle);
        }
    }
}
