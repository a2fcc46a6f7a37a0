/*
 * Builds an Excel workbook in memory with EPPlus from lists of strings and saves it as a read-only
 * file. CreateSheet writes an optional header row and then the content rows, passing every cell
 * through InterpretString, which uses three regex patterns to choose between storing a decimal
 * (sometimes with a two-decimal format) and storing text. All calls share the one package created
 * by the constructor. SaveAs disposes that package, so any CreateSheet calls must come before it,
 * and it can only be called once.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BrimeZo.Writer
{
    /// <summary>
    /// Writes data to an Excel file
    /// </summary>
    public class GenericXlsxWriter : IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenericXlsxWriter()
        {
            xlPackage = new ExcelPackage();
        }

        public void CreateSheet(string _sheetName, List<string> _header, List<List<string>> _content)
        {
            //Create a new sheet
            ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets.Add(_sheetName);
            //Store the sheet
            ExcelWorksheet sheet = xlPackage.Workbook.Worksheets[1];

            if (sheet != null)
            {
                // Write Header first because otherwise the numbers get messed up f.e. if _code=555_02 then the Excel
                // tries to interpret the _code as a date time because of the underscore
                // Write Header
                if (_header != null)
                {
                    // Header cells go in row 1, and columns are shifted to Excel's 1-based
                    // numbering.
                    for (int col = 0; col < _header.Count; col++)
                    {
                        InterpretString(sheet, _header.ElementAt(col), 1, col + 1);
                    }
                }

                // Write Content
                if (_content != null)
                {
                    // Content row 0 lands in Excel row 2, below the header. A null or empty row is
                    // skipped, but the row counter still advances, so it leaves a blank line in
                    // the sheet.
                    for (int row = 0; row < _content.Count; row++)  // zeilenzahl
                    {
                        var _rowContent = _content.ElementAt(row);
                        if (_rowContent != null)
                        {
                            if (_rowContent.Count > 0)
                            {
                                for (int col = 0; col < _rowContent.Count; col++)   //spalten
                                {
                                    InterpretString(sheet, _rowContent.ElementAt(col), row + 2, col + 1);
                                }
                            }
                        }
                    }
                }

                // Fit the column widths
                sheet.Cells.AutoFitColumns(0);
            }
        }

        /// <summary>
        /// A null or empty cell is left blank. The checks run in a fixed order: number with
        /// separators, then underscore code, then any digit, then plain text.
        /// </summary>
        private void InterpretString(ExcelWorksheet _worksheet, string _cellContent, int _row, int _col)
        {
            if (_cellContent != null && _cellContent.Length > 0)
            {
                // The first column is never given the currency format. For example, "1234" in
                // column 1 becomes a plain decimal, while in column 2 it is shown as 1,234.00.
                if (_col > 1)
                {
                    if (CommaSeperatedNumberRegex.IsMatch(_cellContent))
                    {
                        // The parse uses the current culture. If a string matched the pattern but
                        // fails to parse, it is kept as text with no format.
                        if (decimal.TryParse(_cellContent, out var _numberValue))
                        {
                            _worksheet.Cells[_row, _col].Value = _numberValue;
                            _worksheet.Cells[_row, _col].Style.Numberformat.Format = NumberFormat.Currency;
                            return;
                        }
                        _worksheet.Cells[_row, _col].Value = _cellContent;
                        return;
                    }
                }

                //string with underscore eg.: Din-Art-Nr 9999_02
                if (StringWithUnderscoreRegex.IsMatch(_cellContent))
                {
                    _worksheet.Cells[_row, _col].Value = _cellContent;
                    _worksheet.Cells[_row, _col].Style.HorizontalAlignment = ExcelHorizontalAlignment.CenterContinuous;
                    return;
                }

                // This matches any string containing a digit. For example, "A1" fails the parse
                // and falls back to text.
                if (DigitRegex.IsMatch(_cellContent))
                {
                    if (decimal.TryParse(_cellContent, out var _decimalValue))
                    {
                        _worksheet.Cells[_row, _col].Value = _decimalValue;
                        return;
                    }
                    _worksheet.Cells[_row, _col].Value = _cellContent;
                    return;
                }

                _worksheet.Cells[_row, _col].Value = _cellContent;
            }
        }

        /// <summary>
        /// Writes internal data to a new file
        /// </summary>
        /// <param name="filePath">Path to save the file</param>
        public void SaveAs(string filePath)
        {
            var _newFile = new FileInfo(filePath);
            if (_newFile.Exists)
            {
                // Clears the read-only flag set by an earlier SaveAs to this path, so the save can
                // overwrite the file.
                var _attributes1011 = _newFile.Attributes & ~FileAttributes.ReadOnly;
                File.SetAttributes(_newFile.FullName, _attributes1011);
            }
            xlPackage.SaveAs(_newFile);
            // After this call, the writer can no longer add sheets or save.
            xlPackage.Dispose();
            // Marks the written file read-only.
            var _attributes = _newFile.Attributes | FileAttributes.ReadOnly;
            File.SetAttributes(_newFile.FullName, _attributes);
        }

        /// <summary>
        /// Releases the package
        /// </summary>
        public void Dispose()
        {
            if (xlPackage != null)
                xlPackage.Dispose();
        }

        /// <summary>
        /// Number formats for cells
        /// </summary>
        public static class NumberFormat
        {
            /// <summary>
            /// Formats a number as a decimal
            /// </summary>
            public const string Currency = "#,##0.00";
        }

        // MEMBERS
        private const string commaSeperatedNumber = "^\\-?([0-9]{1,3}.([0-9]{3}.)*[0-9]{3}|[0-9]+)(,[0-9][0-9])?$";
        /// <summary>
        /// Matches digits, an underscore, then one or two digits, for example "9999_02".
        /// </summary>
        private const string StringWithUnderscore = "^[0-9]{1,}_[0-9]{1,2}$";
        private const string ContainsDigit = "\\d";

        /// <summary>
        /// Each pattern is built once and shared by all instances.
        /// </summary>
        private static readonly Regex CommaSeperatedNumberRegex = new Regex(commaSeperatedNumber);
        private static readonly Regex StringWithUnderscoreRegex = new Regex(StringWithUnderscore);
        private static readonly Regex DigitRegex = new Regex(ContainsDigit);

        private ExcelPackage xlPackage;
    }
}
