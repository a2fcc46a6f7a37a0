/*
 * Reads .xlsx workbooks through EPPlus into rows of strings. Row 1 of the first worksheet serves
 * as a header that maps column names to zero-based positions. readAll or readSelected builds that
 * map and the list of columns to return. readContent then walks every worksheet with those
 * columns, skips each sheet's first row and drops rows in which no selected cell has a value.
 * GetIndexByName turns a column name into an index into the returned arrays, and Dispose releases
 * the package.
 */
using OfficeOpenXml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarlaLio.Accounting.Readers
{
    internal class XlsxReader : IDisposable
    {
        private Stream inputStream = null;
        private ExcelPackage package = null;
        private ExcelWorkbook workBook = null;

        private bool limitReturnValue = false;

        private ExcelWorksheet FirstSheet
        {
            get
            {
                return (workBook != null) ? workBook.Worksheets.FirstOrDefault() : null;
            }
        }

        /// <summary>
        /// Bottom-right cell of the first sheet's used range. Its Column is 1-based, so it also
        /// counts the columns from A up to the last used one.
        /// </summary>
        private OfficeOpenXml.ExcelCellAddress EndIndex
        {
            get
            {
                return (FirstSheet != null) ? FirstSheet.Dimension.End : null;
            }
        }

        private List<int> limitedColumns = new List<int>();

        /// <summary>
        /// Maps header names to zero-based sheet columns. Blank names are skipped, and only the
        /// first of any repeated name is kept.
        /// </summary>
        private Hashtable headLine2Columns = new Hashtable();

        /// <summary>
        /// Maps each selected name to its position in the selection list, which is the index into
        /// each returned array.
        /// </summary>
        private Hashtable result2Columns = new Hashtable();

        /// <summary>
        /// The ExcelPackage loads the workbook from the stream here. A null stream leaves the
        /// workbook null, and every read then returns an empty list.
        /// </summary>
        public XlsxReader(Stream _inputStream)
        {
            inputStream = _inputStream;
            if (inputStream != null)
            {
                package = new ExcelPackage(inputStream);
                if (package != null)
                {
                    workBook = package.Workbook;
                }
            }
        }

        /// <summary>
        /// Set to 1 once a header has been read, so readContent starts at sheet row 2. Without a
        /// header it stays 0 and row 1 is returned as data.
        /// </summary>
        private int startReadingAt = 0;
        private void fillHeadLine2Column()
        {
            if (workBook != null && FirstSheet != null && EndIndex != null && EndIndex.Column >= 0 && EndIndex.Row >= 0)
            {
                // Cells are addressed 1-based, hence col + 1, while header keys are stored
                // 0-based.
                for (int col = 0; col < EndIndex.Column; col++)
                {
                    string curColumn = Convert.ToString(FirstSheet.Cells[1, col + 1].Value);
                    if (!string.IsNullOrEmpty(curColumn) && !headLine2Columns.ContainsKey(curColumn))
                    {
                        headLine2Columns.Add(curColumn, col);
                    }
                }
                startReadingAt = 1;
            }
        }

        /// <summary>
        /// Example: with Kontonummer in column C and Wert in column A, the selection
        /// ["Kontonummer","Wert"] gives limitedColumns [2,0] and returned indices 0 and 1. An
        /// unknown name raises FileFormatException; a null name raises ArgumentNullException.
        /// </summary>
        private void fillResult2Column(List<string> _limitation)
        {
            for (int i = 0; i < _limitation.Count; ++i)
            {
                string curLimit = _limitation.ElementAt(i);
                if (curLimit != null)
                {
                    if (headLine2Columns.ContainsKey(curLimit))
                    {
                        limitedColumns.Add((int)(headLine2Columns[curLimit]));
                        result2Columns.Add(curLimit, i);
                    }
                    else
                    {
                        throw new FileFormatException();
                    }
                }
                else
                {
                    throw new ArgumentNullException();
                }
            }
        }

        /// <summary>
        /// After readSelected it returns the position in the selection. After readAll it returns
        /// the sheet column, which matches because readAll selects every column in order.
        /// </summary>
        public int GetIndexByName(string _columnName)
        {
            if (_columnName != null)
            {
                if (limitReturnValue)
                {
                    if (result2Columns.ContainsKey(_columnName))
                    {
                        return (int)result2Columns[_columnName];
                    }
                    else
                    {
                        throw new ArgumentException();
                    }
                }
                else
                {
                    if (headLine2Columns.ContainsKey(_columnName))
                    {
                        return (int)headLine2Columns[_columnName];
                    }
                    else
                    {
                        throw new ArgumentException();
                    }
                }
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        private List<string[]> readContent()
        {
            List<string[]> resultList = new List<string[]>();
            if (workBook != null)
            {
                int lcCount = limitedColumns.Count;
                if (workBook.Worksheets != null && workBook.Worksheets.Count > 0) {
                    // Every worksheet is read with the first sheet's header positions, and the
                    // first row of each sheet is skipped in the same way.
                    for (int wboIdx = 0; wboIdx < workBook.Worksheets.Count; wboIdx++)
                    {
                        var curWorkSheet = workBook.Worksheets.ElementAtOrDefault(wboIdx);
                        if (curWorkSheet != null && curWorkSheet.Dimension != null && curWorkSheet.Dimension.End != null)
                        {
                            int rowCount = curWorkSheet.Dimension.End.Row;
                            int colCount = curWorkSheet.Dimension.End.Column;
                            
                            // With no selected columns nothing is returned.
                            if (lcCount > 0 && rowCount > 0 && colCount > 0) {
                                // row is 0-based. With startReadingAt 1 and rowCount 10, it reads
                                // sheet rows 2 to 10.
                                for (int row = startReadingAt; row < rowCount; row++)
                                {
                                    string[] resultValues = new string[lcCount];
                                    bool hasOneValue = false;
                                    for (int col = 0; col < lcCount; col++)
                                    {
                                        int curLimit = limitedColumns.ElementAt(col);
                                        // A selected column beyond this sheet's used width leaves
                                        // null in the array rather than an empty string.
                                        if (curLimit < colCount)
                                        {
                                            object curValue = curWorkSheet.Cells[row + 1, curLimit + 1].Value;
                                            if (curValue != null)
                                            {
                                                resultValues[col] = Convert.ToString(curValue);
                                                hasOneValue = true;
                                            }
                                            else
                                            {
                                                resultValues[col] = "";
                                            }
                                        }
                                    }
                                    // Rows in which every selected cell is empty are not returned.
                                    if (hasOneValue)
                                    {
                                        resultList.Add(resultValues);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return resultList;
        }

        public List<string[]> readAll()
        {
            fillHeadLine2Column();
            // Selects column 0 up to the last used column of the first sheet. limitReturnValue
            // stays false.
            limitedColumns.Clear();
            if (EndIndex != null)
            {
                for (int col = 0; col < EndIndex.Column; col++)
                {
                    limitedColumns.Add(col);
                }
            }
            return readContent();
        }

        public List<string[]> readSelected(List<string> _limitation)
        {
            limitReturnValue = true;
            if (inputStream != null)
            {
                fillHeadLine2Column();
                fillResult2Column(_limitation);
            }
            return readContent();
        }

        /// <summary>
        /// Releases only the package; the input stream is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (package != null)
            {
                package.Dispose();
                package = null;
            }
        }
    }
}
