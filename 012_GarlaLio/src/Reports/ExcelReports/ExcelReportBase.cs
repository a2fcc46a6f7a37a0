/*
 * Builds an Excel workbook for one report with the EPPlus (OfficeOpenXml) library and saves it to
 * a given path. Export runs the same sequence on each sheet: default font, row height and margins,
 * column widths, the bold title row, the report body, optional watermark pictures, and the printed
 * page header. After the sheets are done, it sets the workbook properties and saves. Subclasses
 * supply the names and override the virtual steps. They also move CurrentRow while writing, and
 * AddWatermark reads that value to know how far down the sheet to place pictures.
 */
using static GarlaLio.JapAttachmentManager;
using log4net;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.Style;
using Cyterix.Wpf.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using GarlaLio.Reports.ReportViewModels;
using MinoTia;

namespace GarlaLio.Reports.ExcelReports
{
    /// <summary>
    /// A subclass must supply ReportFilename and ReportName and fills the sheet by overriding
    /// CreateExcelReport; the other virtual steps have defaults.
    /// </summary>
    public abstract class ExcelReportBase : IReport
    {
        private string _appendix;
        private IReportViewModel _reportViewModel;
        private JapAttachmentType _japAttachmentType;
        /// <summary>
        /// Row cursor moved by subclasses while writing; AddWatermark loops from row 1 up to this
        /// value, so if it stays at zero no watermark is placed.
        /// </summary>
        private int _currentRow;

        /// <summary>
        /// Divisors that turn summed row heights into a count in AddWatermark; the landscape one is
        /// about 28.34 and the portrait one about 28.34 as well.
        /// </summary>
        protected double PixelPerPagesLandscape = 29016.0/1024.0;
        protected double PixelPerPagesPortrait = 29024.0/1024.0;
        protected const int SpacerColumnWidth = 2;
        protected const int ValueColumnWidth = 13;

        /// <summary>
        /// Used as the default row height, as the minimum result of MeasureTextHeight, and doubled
        /// to 25.5 for the title row.
        /// </summary>
        private const double RowHeight = 12.75;

        protected ExcelReportBase()
        {

        }

        public string Appendix
        {
            get { return _appendix; }
            set { _appendix = value; }
        }

        public IReportViewModel ReportViewModel
        {
            get { return _reportViewModel; }
            set { _reportViewModel = value; }
        }

        public JapAttachmentType japAttachmentType
        {
            get { return _japAttachmentType; }
            set { _japAttachmentType = value; }
        }
        protected int CurrentRow
        {
            get { return _currentRow; }
            set { _currentRow = value; }
        }

        public abstract string ReportFilename { get; }
        public abstract string ReportName { get; }

        /// <summary>
        /// The statement the view model holds.
        /// </summary>
        protected ReportGenerator.ReportModels.Report Report => ReportViewModel.Report;

        /// <summary>
        /// Example: MandantName "A" and Location "B" give "A, B"; a null or empty Location gives
        /// just "A".
        /// </summary>
        protected virtual string MandantNameAndLocation => ReportViewModel.Report.MandantName +
                                                          (String.IsNullOrEmpty(ReportViewModel.Report.Location)
                                                               ? ""
                                                               : ", " + ReportViewModel.Report.Location);

        /// <summary>
        /// With newSheets null, a single sheet named ReportName is written. CreateExcelReport must
        /// run before AddWatermark because the body sets the CurrentRow that the watermark loop
        /// reads.
        /// </summary>
        public void Export(string filename, string[] newSheets, bool watermark = false)
        {
            // Any existing file at the path is deleted here, before the try block, so a failure in
            // this step skips the finally.
            var package = CreateExcelApp(filename);
            try
            {
                var knownSheets = new[] {ReportName};
                var sheet = newSheets ?? knownSheets;

                foreach (var sheetName in sheet)
                {
                    var worksheet = package.Workbook.Worksheets.Add(sheetName);
                    InitDefaultSettings(worksheet);
                    InitColumnWidths(worksheet);
                    AddPageHeader(worksheet);
                    CreateExcelReport(worksheet);
                    if (watermark)
                        AddWatermark(worksheet);
                    AddPrintPageHeader(worksheet);
                    AddPrintPageFooter();
                }

                AddDocumentProperties(package);

                // Creates the target folder if needed so Save can write the file; the finally
                // disposes the package even when a step throws.
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                package.Save();
            }
            finally
            {
               
                package?.Dispose();
            }
        }

        /// <summary>
        ///     adds wartermark to the given sheet
        /// </summary>
        protected void AddWatermark(ExcelWorksheet sheet)
        {
            var text = "AVA_Verschluss";
            var width = 0.0;
            var lastRow = 1;
            // Samples every 64th row (1, 65, 129, ...) and sums only those rows' heights. A
            // picture is added whenever the floored quotient changes. Example in landscape with
            // 12.75-high rows: row 1 gives floor(0.45)=0, which differs from the initial 1, so a
            // picture goes there; row 65 gives floor(0.9)=0, so no picture; row 129 gives
            // floor(1.35)=1, so a picture is added.
            for (var rowIndex = 1; rowIndex <= CurrentRow; rowIndex += 64)
            {
                var row = sheet.Row(rowIndex);
                width += row.Height;

                var rowSpan = 1;
                var fontSize = 40;
                var blockHeight = 600;
                var blockWidth = 150;

                // If the orientation is neither landscape nor portrait, rowSpan stays 1 and equals
                // the initial lastRow, so no picture is ever added.
                if (sheet.PrinterSettings.Orientation == eOrientation.Landscape)
                {
                    rowSpan = (int) Math.Floor(width/this.PixelPerPagesLandscape);
                    fontSize = 52;
                    blockHeight = 110;
                    blockWidth = 150;
                }
                else if (sheet.PrinterSettings.Orientation == eOrientation.Portrait)
                {
                    rowSpan = (int) Math.Floor(width/this.PixelPerPagesPortrait);
                    fontSize = 38;
                    blockHeight = 110;
                    blockWidth = 150;
                }

                if (rowSpan != lastRow)
                {
                    var font = new Font("Arial", fontSize);
                    var watermarkImage = DrawText(text, font, Color.Red, Color.Empty, blockHeight, blockWidth, sheet.PrinterSettings.Orientation);
                    // Appending the row index keeps each picture name distinct within the sheet;
                    // SetPosition takes zero-based row and column, so the image starts at this row
                    // in the second column with no pixel offset.
                    var picture = sheet.Drawings.AddPicture(text + rowIndex.ToString(), watermarkImage);
                    picture.SetPosition(rowIndex - 1, 0, 1, 0);
                    lastRow = rowSpan;
                }
            }
        }

        protected System.Drawing.Image DrawText(string text, Font font, Color textColor, Color backColor, double height,
                                                double width, eOrientation orientation)
        {
            // The width and height are truncated to whole pixels; AddWatermark passes 150 wide by
            // 110 high.
            var img = new Bitmap((int) width, (int) height);
            var drawing = Graphics.FromImage(img);
            var textSize = drawing.MeasureString(text, font);

            // Translate, rotate and translate back rotates the drawing by -30 degrees about the
            // point offset by half the free space, rather than about the top-left corner.
            drawing.TranslateTransform(((int) width - textSize.Width)/2, ((int) height - textSize.Height)/2);
            drawing.RotateTransform(-30);
            drawing.TranslateTransform(-((int) width - textSize.Width)/2, -((int) height - textSize.Height)/2);

            // Clearing with Color.Empty, as AddWatermark passes, leaves the background fully
            // transparent.
            drawing.Clear(backColor);
            // An alpha of 50 out of 255 makes the text translucent.
            Color textColorTmp = System.Drawing.Color.FromArgb(50, textColor);
            Brush textBrush = new SolidBrush(textColorTmp);

            // Landscape puts the text horizontally centred at the bottom of the block; portrait
            // puts it a quarter of the free width in and a sixth of the free height down.
            if (orientation == eOrientation.Landscape)
                drawing.DrawString(text, font, textBrush, ((int) width - textSize.Width)/2, (int) height - (int) textSize.Height);
            else if (orientation == eOrientation.Portrait)
                drawing.DrawString(text, font, textBrush, ((int) width - textSize.Width)/4, ((int) height - (int) textSize.Height)/6f);

            GraphicsState state = drawing.Save();

            return img;
        }

        /// <summary>
        /// Returns the height needed to show text wrapped within a column of the given width, never
        /// less than RowHeight. An empty or null string returns RowHeight directly.
        /// </summary>
        protected double MeasureTextHeight(string text, ExcelFont font, int width)
        {
            if (string.IsNullOrEmpty(text))
                return RowHeight;

            var bitmap = new Bitmap(1, 1);
            var graphics = Graphics.FromImage(bitmap);

            // Converts column width to pixels for wrapping. Example: width 13 gives 97.5, which
            // Convert.ToInt32 rounds to the even value 98.
            var sizedWidth = Convert.ToInt32(width*7.5);
            var f = new Font(font.Name, (float) font.Size);
            var textSize = graphics.MeasureString(text, f, sizedWidth);

            graphics.Flush();
            bitmap.Dispose();

            return  Math.Max(Convert.ToDouble(textSize.Height)*72/72, RowHeight);
        }

        #region documents page properties

        /// <summary>
        /// Sets the title from ReportName, the author fields from the assembly name, and a custom
        /// property holding the program version.
        /// </summary>
        protected virtual void AddDocumentProperties(ExcelPackage package)
        {
            package.Workbook.Properties.Title = ReportName;
            package.Workbook.Properties.Author = WpSingleton.AssemblyName;
            package.Workbook.Properties.Company = "Example Software GmbH";
            package.Workbook.Properties.LastModifiedBy = WpSingleton.AssemblyName;
            package.Workbook.Properties.SetCustomPropertyValue("Program Version", WpSingleton.AssemblyVersion);
        }
        #endregion

        #region page header/footers

        /// <summary>
        /// Merges A1:E1 for the client name and location. The height, alignment and bold 16-point
        /// font are set on the whole first row, not only on the merged cell.
        /// </summary>
        protected virtual void AddPageHeader(ExcelWorksheet worksheet)
        {
            worksheet.Cells[1, 1, 1, 5].Merge = true;
            worksheet.Cells[1, 1].Value = MandantNameAndLocation;

            worksheet.Row(1).Height = RowHeight*2;
            worksheet.Row(1).Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            worksheet.Row(1).Style.VerticalAlignment = ExcelVerticalAlignment.Center;

            worksheet.Row(1).Style.Font.Bold = true;
            worksheet.Row(1).Style.Font.Size = 16;
        }

        protected virtual void AddPrintPageFooter()
        {
            // default - dont add footer
        }

        protected virtual void AddPrintPageHeader(ExcelWorksheet worksheet)
        {
            // Appears centred at the top of odd printed pages, prefixed with "Bericht: ".
            worksheet.HeaderFooter.OddHeader.CenteredText = "Bericht: " + ReportName;
        }

        #endregion

        #region implemented by subclasses

        protected virtual void CreateExcelReport(ExcelWorksheet worksheet)
        {
            // nothing to do here, implement in subclass!
        }

        #endregion

        #region helpers

        /// <summary>
        /// Borders columns 1 through lastColumnIndex of one row: medium on top, or thin at the
        /// bottom.
        /// </summary>
        protected void DrawHorizantalLine(ExcelWorksheet worksheet, int rowIndex, int lastColumnIndex, bool isTop = true)
        {
            ExcelRange range = worksheet.Cells[rowIndex, 1, rowIndex, lastColumnIndex];
            if (isTop)
            {
                range.Style.Border.Top.Style = ExcelBorderStyle.Medium;
            }
            else
            {
                range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            }
        }

        /// <summary>
        /// Borders rows start through end of one column, medium on the left or the right side.
        /// </summary>
        protected void DrawVerticalLine(ExcelWorksheet worksheet, int columnIndex, int start, int end, bool isLeft = true)
        {
            var range = worksheet.Cells[start, columnIndex, end, columnIndex];
            if (isLeft)
            {
                range.Style.Border.Left.Style = ExcelBorderStyle.Medium;
            }
            else
            {
                range.Style.Border.Right.Style = ExcelBorderStyle.Medium;
            }
        }


        /// <summary>
        /// Example: cells B3 and B7 give the formula "Sum(B3,B7)". With a null or empty list no
        /// formula is set, but the sum style is still applied.
        /// </summary>
        protected void GenerateSumCell(ExcelRange sumCell, List<ExcelRange> cellsToSummarize)
        {
            if (cellsToSummarize != null)
            {
                if (cellsToSummarize.Any())
                {
                    string addresses = string.Join(",", cellsToSummarize.Select(d => d.Address).ToArray());
                    sumCell.Formula = string.Format("Sum({0})", addresses);
                }
            }

            SetSumStyle(sumCell);
        }

        /// <summary>
        /// Collects the cell at cellColumn in each listed row and passes them on. A null row list
        /// throws in the foreach.
        /// </summary>
        protected void GenerateSumCell(ExcelWorksheet worksheet, ExcelRange sumCell, List<int> cellRowsToSummarize, int cellColumn)
        {
            var cellsToSummarize = new List<ExcelRange>();
            foreach (var rowIndex in cellRowsToSummarize)
                cellsToSummarize.Add(worksheet.Cells[rowIndex, cellColumn]);

            GenerateSumCell(sumCell, cellsToSummarize);
        }

        #endregion

        protected virtual void InitColumnWidths(ExcelWorksheet worksheet)
        {
            // do nothing...
        }

        /// <summary>
        /// Sets Arial 10 for all cells and RowHeight as the default height; MeasureTextHeight
        /// assumes the same row height.
        /// </summary>
        protected virtual void InitDefaultSettings(ExcelWorksheet worksheet)
        {
            worksheet.Cells.Style.Font.Name = "Arial";
            worksheet.Cells.Style.Font.Size = 10;
            worksheet.DefaultRowHeight = RowHeight;

            // margin abstände
            worksheet.PrinterSettings.TopMargin = 1m;
            worksheet.PrinterSettings.BottomMargin = 1m;
        }

        /// <summary>
        /// Returns one tab per level, for example three tabs for level 3; zero or a negative level
        /// gives an empty string.
        /// </summary>
        protected string LevelToTab(int level)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < level; i++)
            {
                sb.Append("\t");
            }
            return sb.ToString();
        }

        #region styling

        /// <summary>
        /// Wrapping and top alignment let long comment text grow downward within its cell.
        /// </summary>
        protected virtual void SetCommentStyle(ExcelRange excelRange)
        {
            excelRange.Style.WrapText = true;
            excelRange.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
        }

        protected virtual void SetSumStyle(ExcelRange excelRange)
        {
            excelRange.Style.Border.Left.Style = ExcelBorderStyle.None;
            excelRange.Style.Border.Right.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Border.Top.Style = ExcelBorderStyle.Thin;
            excelRange.Style.Font.Bold = true;
            excelRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            excelRange.Style.VerticalAlignment = ExcelVerticalAlignment.Bottom;
        }

        /// <summary>
        /// Bold heading cell.
        /// </summary>
        protected virtual void FormatHeaderCell(ExcelRange excelRange)
        {
            excelRange.Style.Font.Bold = true;
        }

        #endregion

        #region privates, packaging

        /// <summary>
        /// Runs before any sheet is written. The file is deleted first so the package always starts
        /// as an empty workbook; if another process holds the file, FileInfo.Delete throws an
        /// IOException.
        /// </summary>
        private ExcelPackage CreateExcelApp(string filename)
        {
            var processes = Process.GetProcessesByName("EXCEL");
            if (processes != null)
            {
                // The warning is shown whenever an EXCEL process is running, and export goes on
                // whatever the user answers.
                if (processes.Count() > 0)
                {
                    var fileName = Path.GetFileName(filename);
                    SynMessageBox.Show("Datei " + fileName + " ist momentan leider belegt. Bitte schließen Sie Excel und versuchen Sie es erneut.", "Dateizugriff Excel", SynMessageBoxButtons.OK, MinoTia.SynMessageBoxIcons.Question);
                }
            }
            var fi = new FileInfo(filename);
            if (fi.Exists)
            {
                fi.Delete();
                // A new FileInfo is created so the object passed to ExcelPackage no longer reports
                // the deleted file.
                fi = new FileInfo(filename);
            }
            return new ExcelPackage(fi);
        }
        #endregion
    }
}
