/*
 * Reads a delimited text stream into rows of strings and treats its first line as a header that
 * maps column names to positions. A constructor wraps the stream in a StreamReader, and then
 * readAll or readSelected reads the header and the remaining lines. Reading closes both the stream
 * and the reader, so an instance serves a single read. readSelected narrows each row to the
 * requested columns in the requested order. GetIndexByName then turns a column name into an index
 * into the returned arrays, and its result depends on which read method ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GarlaLio.Accounting.Readers
{
    internal class CSVReader
    {
        /// <summary>
        /// Used when no separator is given. Rows are split on the separator's character array, so
        /// each character of a longer separator acts as its own delimiter.
        /// </summary>
        private const string DEFAULTSEPARATOR = ";";
        private Stream inputStream = null;
        private StreamReader reader = null;

        private string separator = null;

        private Encoding encoding = null;

        /// <summary>
        /// Set by readSelected; it makes GetIndexByName return positions in the selection instead
        /// of header positions.
        /// </summary>
        private bool limitReturnValue = false;
        /// <summary>
        /// Header positions of the selected columns, in selection order. When this is empty,
        /// readContent returns rows whole.
        /// </summary>
        private List<int> limitedColumns = new List<int>();
        /// <summary>
        /// Maps each header name to its zero-based column position, taken from the first line.
        /// </summary>
        private Hashtable headLine2Columns = new Hashtable();
        /// <summary>
        /// Maps each selected name to its position in the caller's selection list, which is also
        /// its index in each returned row.
        /// </summary>
        private Hashtable result2Columns = new Hashtable();

        public CSVReader(Stream _inputStream)
        {
            inputStream = _inputStream;
            separator = DEFAULTSEPARATOR;

            initReader();
        }
        public CSVReader(Stream _inputStream, string _separator)
        {
            inputStream = _inputStream;
            separator = _separator;

            initReader();
        }

        public CSVReader(Stream _inputStream, string _separator, Encoding _encoding)
        {
            inputStream = _inputStream;
            separator = _separator;
            encoding = _encoding;

            initReader();
        }

        /// <summary>
        /// Consumes the first line, so content reading starts at the second line. A repeated header
        /// name makes Hashtable.Add throw ArgumentException.
        /// </summary>
        private void fillHeadLine2Column()
        {
            string inputRow = reader.ReadLine();
            string[] columnsRow = inputRow.Split(separator.ToCharArray());
            int curIndex = 0;
            foreach (string curColumn in columnsRow)
            {
                headLine2Columns.Add(curColumn, curIndex);
                curIndex++;
            }
        }
        /// <summary>
        /// Example: header "A;B;C" with selection ["C","A"] gives limitedColumns [2,0] and maps C
        /// to 0 and A to 1. A name missing from the header raises FileFormatException; a null name
        /// raises ArgumentNullException.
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
        /// With no explicit encoding, the reader detects the encoding from a byte order mark.
        /// </summary>
        private void initReader()
        {
            if (encoding == null)
            {
                reader = new StreamReader(inputStream, true);
            }
            else
            {
                reader = new StreamReader(inputStream, encoding);
            }
        }

        /// <summary>
        /// Throws ArgumentException for a name that is not mapped and ArgumentNullException for
        /// null.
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
            if (inputStream != null && reader != null)
            {
                // The using blocks dispose the reader and the caller's stream once reading ends,
                // so the same instance cannot be read again.
                using (inputStream)
                {
                    using (reader)
                    {
                        int lcCount = limitedColumns.Count;
                        while (reader.Peek() >= 0)
                        {
                            String inputRow = reader.ReadLine();
                            string[] columnsRow = inputRow.Split(separator.ToCharArray());

                            if (lcCount > 0)
                            {
                                string[] resultValues = new string[lcCount];
                                for (int i = 0; i < lcCount; ++i)
                                {
                                    int curLimit = limitedColumns.ElementAt(i);
                                    // Continuing the example, the row "1;2" yields ["", "1"].
                                    // Column 2 lies past the end of the row and becomes an empty
                                    // string.
                                    if (curLimit < columnsRow.Length && columnsRow[curLimit] != null)
                                    {
                                        resultValues[i] = columnsRow[curLimit];
                                    }
                                    else
                                    {
                                        resultValues[i] = "";
                                    }
                                }
                                resultList.Add(resultValues);
                            }
                            else
                            {
                                // Without a selection the split row is kept as it is, so rows may
                                // differ in length.
                                resultList.Add(columnsRow);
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
            return readContent();
        }

        public List<string[]> readSelected(List<string> _limitation)
        {
            limitReturnValue = true;
            if (inputStream != null && reader != null)
            {
                fillHeadLine2Column();
                fillResult2Column(_limitation);
            }
            return readContent();
        }
    }
}
