using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using IO = System.IO;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
    /// <summary>
    ///     Provides helper functions for dealing with the <see cref="Table" />, <see cref="TableProperties" />,
    ///     <see cref="TableGrid" />, <see cref="TableCellProperties" />, <see cref="TableCell" /> classes, amongst others.
    /// </summary>
    public static partial class WordHelper
    {
        #region ---- Logger ----

        /// <summary>
        /// The logger is named after the declaring type, so its entries can be filtered by this
        /// class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        #endregion

        #region Table & table building

        /// <summary>
        ///     Word's default table look: header row and first column on, no banding flags.
        /// </summary>
        private const int Look = 0x04A0;

        /// <summary>
        ///     Word's default left and right cell margins, in twips.
        /// </summary>
        private const short ColumnLeftMargin = 108;
        private const short ColumnRightMargin = 108;

        /// <summary>
        ///     Creates an empty <see cref="Table" />.  Use <see cref="TableProperties" />, <see cref="TableGrid" />,
        ///     <see cref="TableRow" />, <see cref="TableCell" />, <see cref="TableCellProperties" />, etc. to add additional
        ///     elements to the table.
        /// </summary>
        /// <returns>Returns an empty <see cref="Table" />.</returns>
        public static Table CreateTable() => new Table();

        /// <summary>
        ///     Creates a <see cref="Table" />, sets the width and style, and defines the number of columns listed.
        /// </summary>
        /// <param name="widthInHalfPoints">The total width of the table in 1/50ths of a percent of page width.</param>
        /// <param name="columns">The number of columns to create in the table.</param>
        /// <returns>Returns the populated <see cref="Table" />.</returns>
        public static Table CreateTable(int widthInHalfPoints, int columns)
        {
            var returnThis = new Table();
            // The "TableGrid" style id only has an effect if the document's styles part defines a
            // style with that id.
            var tableProperties = CreateTableProperties(widthInHalfPoints, "TableGrid");

            // Table properties are appended before the grid, so they come first in the table.
            returnThis.AppendChild(tableProperties);

            var tableGrid = CreateTableGrid(columns, widthInHalfPoints);
            returnThis.AppendChild(tableGrid);

            return returnThis;
        }

        /// <summary>
        ///     Creates an empty <see cref="TableProperties" />.  Use <see cref="TableStyle" />,
        ///     <see cref="TableLook" />,
        ///     <see cref="TableWidth" />, <see cref="TableIndentation" />, and
        ///     <see cref="TableCellMarginDefault" /> to add
        ///     additional elements to the table properties.  These are all of the allowed elements allowed in the
        ///     <see cref="TableProperties" /> element according to the OOXML documentation.
        /// </summary>
        /// <returns>Returns an empty <see cref="TableProperties" />.</returns>
        public static TableProperties CreateTableProperties() => new TableProperties();

        /// <summary>
        ///     Creates <see cref="TableProperties" />, sets the style, the width and the default cell margins.
        /// </summary>
        /// <param name="widthInHalfPoints">The total width of the table in 1/50ths of a percent of page width.</param>
        /// <param name="style">The style to apply to the table; uses Word's styles such as "BasicTable1", "LightShading-Accent6", etc.</param>
        /// <returns>Returns the populated <see cref="TableProperties" /> object.</returns>
        public static TableProperties CreateTableProperties(int widthInHalfPoints, string style = "TableGrid")
        {
            var returnThis = new TableProperties();
            var tableStyle = new TableStyle { Val = new StringValue(style) };

            // Each flag is read from one bit of Look. With Look = 0x04A0, FirstRow, FirstColumn and
            // NoVerticalBand are on and NoHorizontalBand is off.
            var tableLook = new TableLook
                            {
                                FirstColumn = new OnOffValue((Look & 0x0080) != 0),
                                FirstRow = new OnOffValue((Look & 0x0020) != 0),
                                LastColumn = new OnOffValue((Look & 0x0100) != 0),
                                LastRow = new OnOffValue((Look & 0x0040) != 0),
                                NoHorizontalBand = new OnOffValue((Look & 0x0200) != 0),
                                NoVerticalBand = new OnOffValue((Look & 0x0400) != 0)
                            };

            // In the Pct unit Word reads the width as fiftieths of a percent, so 5000 is the full
            // width and 2500 is half.
            var tableWidth = new TableWidth { Width = new StringValue(widthInHalfPoints.ToString()), Type = new EnumValue<TableWidthUnitValues>(TableWidthUnitValues.Pct) };

            // Every table built here gets the same default left and right cell margins, taken from
            // ColumnLeftMargin and ColumnRightMargin.
            var cellMargin = CreateTableCellMarginDefault(ColumnLeftMargin, ColumnRightMargin);

            // The children are appended in the order style, look, width, cell margins.
            returnThis.Append(tableStyle, tableLook, tableWidth, cellMargin);

            return returnThis;
        }

        /// <summary>
        ///     Creates an empty <see cref="TableRow" />.  Use <see cref="TableCell" />, <see cref="TableCellProperties" />, etc.
        ///     to add additional elements to the <see cref="TableRow" />.
        /// </summary>
        /// <returns>Returns an empty <see cref="TableRow" />.</returns>
        public static TableRow CreateTableRow() => new TableRow();

        /// <summary>
        ///     Creates an empty <see cref="TableGrid" />.  Use <see cref="GridColumn" />, and
        ///     <see cref="TableCellProperties" />, etc. to add additional elements to the <see cref="TableRow" />.
        /// </summary>
        /// <returns>Returns an empty <see cref="TableGrid" />.</returns>
        public static TableGrid CreateTableGrid() => new TableGrid();

        /// <summary>
        ///     Creates a <see cref="TableGrid" />, and establishes the widths for each cell.  This will overwrite all
        ///     prior established <see cref="TableGrid" /> information.
        /// </summary>
        /// <param name="columns">The number of columns in the new table.</param>
        /// <param name="widthInHalfPoints">
        ///     The total width of the table in 1/50ths of a percent of page width, to be spread across
        ///     all columns.
        /// </param>
        /// <returns>Returns a <see cref="TableGrid" />.</returns>
        public static TableGrid CreateTableGrid(int columns, int widthInHalfPoints)
        {
            var returnThis = new TableGrid();

            for (var i = 0; i < columns; i++)
            {
                // Every column gets the same width value passed in, not a share of it. Zero or
                // negative columns leave the grid empty.
                var gridColumn = new GridColumn { Width = new StringValue(widthInHalfPoints.ToString()) };

                returnThis.Append(gridColumn);
            }

            return returnThis;
        }

        /// <summary>
        ///     Creates a <see cref="GridColumn" />.
        /// </summary>
        /// <returns>An empty <see cref="GridColumn" /></returns>
        public static GridColumn CreateTableGridColumn() => new GridColumn();

        /// <summary>
        ///     Creates an empty <see cref="TableCellProperties" />.  Use <see cref="TableCellWidth" />, <see cref="Shading" />, etc.
        ///     to add additional elements to the cell properties.
        /// </summary>
        /// <returns>Returns an empty <see cref="TableCellProperties" />.</returns>
        public static TableCellProperties TableCellProperties() => new TableCellProperties();

        /// <summary>
        ///     Creates an empty <see cref="TableCell" />.  Use <see cref="TableCellProperties" />, <see cref="Paragraph" />, etc.
        ///     to add additional elements to the table cell.
        /// </summary>
        /// <returns>Returns an empty <see cref="TableCell" />.</returns>
        public static TableCell CreateTableCell() => new TableCell();

        /// <summary>
        ///     Provides a default set of cell margins.  All values come from the Office OpenXML definition
        ///     of their defaults as listed at http://www.schemacentral.com/sc/ooxml/e-word_tcMar-1.html
        /// </summary>
        /// <param name="left">Default spacing/padding to the left (outside) of the cell contents, extending to the left.</param>
        /// <param name="right">Default spacing/padding to the right (outside) of the cell contents, extending to the right.</param>
        /// <returns>Complete margin definition with left and right margins.</returns>
        public static TableCellMarginDefault CreateTableCellMarginDefault(short left, short right)
        {
            var returnThis = new TableCellMarginDefault();

            var leftMargin = new TableCellLeftMargin
                             {
                                 Width = new Int16Value { InnerText = left.ToString() },
                                 Type = new EnumValue<TableWidthValues>(TableWidthValues.Dxa)
                             };

            var rightMargin = new TableCellRightMargin
                              {
                                  Width = new Int16Value { InnerText = right.ToString() },
                                  Type = new EnumValue<TableWidthValues>(TableWidthValues.Dxa)
                              };

            returnThis.Append(leftMargin, rightMargin);

            return returnThis;
        }

        #endregion

        #region Additional OOXML elements (not tables).

        /// <summary>
        ///     Adds an empty <see cref="Styles" /> element and associated <seealso cref="StyleDefinitionsPart" />.
        /// </summary>
        /// <param name="doc">The document to which the Styles element will be added.</param>
        /// <returns>Returns the new <see cref="StyleDefinitionsPart" />.</returns>
        public static StyleDefinitionsPart AddStylesPartToPackage(WordprocessingDocument doc)
        {
            // MainDocumentPart must already exist, or this throws.
            var part = doc.MainDocumentPart.AddNewPart<StyleDefinitionsPart>();
            var root = new Styles();
            // Saving an empty Styles root gives the new part valid content straight away, so
            // styles can be added to it later.
            root.Save(part);
            return part;
        }

        /// <summary>
        ///     Applies a space between lines of a paragraph.
        /// </summary>
        /// <param name="para">The input <see cref="OpenXmlElement" /> representing a Paragraph.</param>
        /// <param name="before">The space value applied to the before of the line</param>
        /// <param name="after">The value value applied to the after of the line</param>
        /// <returns>Returns an <see cref="SpacingBetweenLines" /> object.</returns>
        public static SpacingBetweenLines ApplyParagraphSpaceBetweenLines(OpenXmlElement para, string before, string after)
        {
            var paraProps = para.Elements<ParagraphProperties>().FirstOrDefault();
            if (paraProps is null)
            {
                paraProps = new ParagraphProperties();
                // ParagraphProperties is prepended because it must be the first child of a
                // paragraph, before any runs.
                para.PrependChild(paraProps);
            }

            var space = paraProps.Elements<SpacingBetweenLines>().FirstOrDefault();

            if (space is null)
            {
                space = new SpacingBetweenLines();
                // Only the first SpacingBetweenLines is reused; it is created and appended only
                // when none exists.
                paraProps.AppendChild(space);
            }

            // Before and after are written as given, without checking. Word reads them as
            // twentieths of a point, so "240" is 12 pt of space.
            space.Before = new StringValue(before);
            space.After = new StringValue(after);

            return space;
        }

        /// <summary>
        ///     Applies a justification - Left, Right, Center, Distributed, Both, etc.
        /// </summary>
        /// <param name="para">The input <see cref="OpenXmlElement" /> representing a Paragraph.</param>
        /// <param name="justification">The <see cref="JustificationValues" /> to apply - Left, Right, Center, Distributed, Both, etc.</param>
        /// <returns>Returns the populated <see cref="Justification" /> object.</returns>
        public static Justification ApplyParagraphJustification(OpenXmlElement para, JustificationValues justification)
        {
            var paraProps = para.Elements<ParagraphProperties>().FirstOrDefault();
            if (paraProps is null)
            {
                paraProps = new ParagraphProperties();
                // Prepended for the same reason: paragraph properties must come before the runs.
                para.PrependChild(paraProps);
            }

            var returnThis = paraProps.Elements<Justification>().FirstOrDefault();

            if (returnThis is null)
            {
                returnThis = new Justification();
                paraProps.AppendChild(returnThis);
            }

            returnThis.Val = new EnumValue<JustificationValues>(justification);

            return returnThis;
        }

        /// <summary>
        ///     Applies/removes the "Vanish" setting - used in place of the "Hidden" character style.
        ///     Hidden text won't be shown on the page.
        /// </summary>
        /// <param name="run">The input <see cref="OpenXmlElement" /> representing a Run.</param>
        /// <param name="enable">
        ///     Whether to hide the text - true to hide, false to show.
        /// </param>
        /// <returns>Returns the populated <see cref="Vanish" /> object.</returns>
        public static Vanish ApplyRunPropertiesVanish(OpenXmlElement run, bool enable)
        {
            RunProperties runProperties = run.Elements<RunProperties>().FirstOrDefault();

            if (runProperties is null)
            {
                runProperties = new RunProperties();
                // RunProperties must be the first child of a run, before its Text, so it is
                // prepended rather than appended.
                run.PrependChild(runProperties);
            }

            var returnThis = runProperties.Elements<Vanish>().FirstOrDefault();

            if (returnThis is null)
            {
                returnThis = new Vanish();
                runProperties.AppendChild(returnThis);
            }

            // The Vanish element is kept when enable is false and only its value is switched off,
            // so repeated calls never stack duplicate elements.
            returnThis.Val = new OnOffValue(enable);

            return returnThis;
        }

        /// <summary>
        ///     Returns a value indicating whether the paragraph element has any visible text in it. Paragraph elements that only
        ///     contain spaces or empty <see cref="Run" /> elements will return <c>true</c>. Any other text or character data will
        ///     return <c>false</c>.
        /// </summary>
        /// <param name="para">The input <see cref="OpenXmlElement" /> representing a Paragraph.</param>
        public static bool IsParagraphEmpty(OpenXmlElement para)
        {
            var returnThis = true;

            // Descendants never returns null, so this pattern always matches. The check only
            // decides whether the loop runs.
            if (para.Descendants<Text>() is { } textElements)
            {
                foreach (var text in textElements)
                {
                    // Text that is null, empty or whitespace only counts as empty. The first Text
                    // with any other character ends the search.
                    if (!string.IsNullOrWhiteSpace(text.Text))
                    {
                        returnThis = false;

                        break;
                    }
                }
            }

            // A paragraph with no Text descendants at all counts as empty.
            return returnThis;
        }

        /// <summary>
        ///     Converts a byte array to a <see cref="BitmapImage" />.
        /// </summary>
        public static BitmapImage ToImage(byte[] array)
        {
            using (var ms = new IO.MemoryStream(array))
            {
                var bi = new BitmapImage();
                // StreamSource and CacheOption only take effect when set between BeginInit and
                // EndInit.
                bi.BeginInit();
                // OnLoad makes EndInit read the whole image into memory, so the bitmap still works
                // after the using block disposes the stream on return.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.StreamSource = ms;
                bi.EndInit();
                return bi;
            }
        }

        /// <summary>
        /// Adds a paragraph style to a paragraph, and also adds numbering to the paragraph.   If the paragraph
        /// doesn't have ParagraphProperties elements, then it will add the ParagraphProperties element
        /// and add the NumberingProperties element to that.
        /// </summary>
        /// <param name="para">The input <see cref="OpenXmlElement" /> representing a Paragraph.</param>
        /// <param name="format">The paragraph style id to apply.</param>
        /// <param name="numberingId">The numbering definition id.</param>
        /// <param name="level">The list level.</param>
        /// <returns>Returns the populated <see cref="ParagraphStyleId" /> object.</returns>
        public static ParagraphStyleId ApplyParagraphStyle(OpenXmlElement para, string format, int numberingId, int level = 0)
        {
            var paraProps = para.Elements<ParagraphProperties>().FirstOrDefault();

            if (paraProps is null)
            {
                paraProps = new ParagraphProperties();
                para.PrependChild(paraProps);
            }

            var parastyleId = paraProps.Elements<ParagraphStyleId>().FirstOrDefault();

            if (parastyleId is null)
            {
                // Only the first ParagraphStyleId is reused. A new one is appended after whatever
                // properties are already there.
                parastyleId = new ParagraphStyleId { Val = new StringValue(format) };
                paraProps.AppendChild(parastyleId);
            }
            else
            {
                parastyleId.Val = new StringValue(format);
            }

            var numbering = paraProps.Elements<NumberingProperties>().FirstOrDefault();

            if (numbering is null)
            {
                numbering = new NumberingProperties(new NumberingId { Val = new Int32Value(numberingId) }, new NumberingLevelReference { Val = new Int32Value(level) });
                // A new NumberingProperties is prepended, so it becomes the first child of the
                // paragraph properties, ahead of the style id added above. An existing one is
                // updated where it stands.
                paraProps.PrependChild(numbering);
            }
            else
            {
                // Any existing NumberingProperties must already hold both a NumberingId and a
                // NumberingLevelReference child; if either is absent, its Val cannot be set and
                // this throws.
                numbering.NumberingId.Val = new Int32Value(numberingId);
                numbering.NumberingLevelReference.Val = new Int32Value(level);
            }

            return parastyleId;
        }


        #endregion

        #region Paragraph & Run

        /// <summary>
        ///     Creates an empty <see cref="Paragraph" />.  Use <see cref="ParagraphProperties" />, and
        ///     <see cref="Run" /> to add additional elements to the <see cref="Paragraph" />.
        /// </summary>
        /// <returns>Returns an empty <see cref="Paragraph" />.</returns>
        public static Paragraph CreateParagraph() => new Paragraph();

        /// <summary>
        ///     Creates a simple paragraph containing the given text in <paramref name="text" />, placed as
        ///     <see cref="Text" /> in a simple newly created <see cref="Run" />.
        /// </summary>
        /// <param name="text">If provided, will be added to the <see cref="Paragraph" />.</param>
        /// <returns>Returns the populated <see cref="Paragraph" />.</returns>
        public static Paragraph CreateParagraph(string text) => CreateParagraph(new Run(new Text(text)));

        /// <summary>
        ///     Creates a paragraph containing the given text in <paramref name="text" />.  The run will be in the
        ///     format specified in the <paramref name="paragraphProperties" />.
        /// </summary>
        /// <param name="text">If provided, will be added to the <see cref="Paragraph" />.</param>
        /// <param name="paragraphProperties">Specifies exactly how the resulting paragraph object should look.</param>
        /// <returns>Returns the populated <see cref="Paragraph" />.</returns>
        public static Paragraph CreateParagraph(string text, ParagraphProperties paragraphProperties)
        {
            // The given properties become the first child and the run follows them, which is the
            // order a paragraph needs.
            var returnThis = new Paragraph(paragraphProperties);
            returnThis.AppendChild(new Run(new Text(text)));

            return returnThis;
        }

        /// <summary>
        ///     Creates an empty <see cref="Paragraph" />.
        /// </summary>
        /// <param name="paragraphProperties">Specifies exactly how the resulting paragraph object should look.</param>
        /// <returns>Returns the populated <see cref="Paragraph" />.</returns>
        public static Paragraph CreateParagraph(ParagraphProperties paragraphProperties)
        {
            var returnThis = new Paragraph();
            // AppendChild returns the element it added; that value is not needed here.
            _ = returnThis.AppendChild(paragraphProperties);
            return returnThis;
        }

        /// <summary>
        ///     Creates a simple paragraph containing the given text in <paramref name="run" />.
        /// </summary>
        /// <param name="run">A configured <see cref="Run" /> to add to the paragraph.</param>
        /// <returns>Returns the populated <see cref="Paragraph" />.</returns>
        public static Paragraph CreateParagraph(Run run)
        {
            // The run becomes the paragraph's only child, so the paragraph has no properties of
            // its own.
            var returnThis = new Paragraph(run);
            return returnThis;
        }

        #endregion
    }
}
