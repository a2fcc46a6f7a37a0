/*
 * Reads separator-delimited text from a stream into rows of string arrays. The first line is
 * treated as a header that maps each name to its column index. `readAll` returns every later line
 * split as it is. `readSelected` returns only the named columns, in the order they were requested.
 * The constructors build the reader over the stream, and reading disposes both the stream and the
 * reader. `GetIndexByName` gives a column's position within the returned rows, which depends on
 * whether `readSelected` was used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

namespace GarlaLio.AccountingImport.Readers {
    class CSVReader {
        /// <summary>
        /// Used by the one-argument constructor. `Split` gets this as a char array, so each single
        /// character of a longer separator splits on its own.
        /// </summary>
        private const string DEFAULTSEPARATOR = ";";
        private Stream inputStream;
        private StreamReader reader; 
        private string separator;
        /// <summary>
        /// Left null by the first two constructors, which makes `initReader` detect the encoding
        /// from a byte order mark.
        /// </summary>
        private Encoding encoding;

        /// <summary>
        /// Set by `readSelected`; it switches `GetIndexByName` from header positions to positions
        /// in the reduced rows.
        /// </summary>
        private Boolean limitReturnValue = false;
        /// <summary>
        /// Header indexes of the requested columns, in request order; `readContent` copies `parts`
        /// at exactly these positions.
        /// </summary>
        private List<int> limitedColumns = new List<int>();
        //key := column name, value := colum number
        private Hashtable headLine2Columns = new Hashtable();
        //key := column name (only for the columns of result), value := column number in result2Columns list (not the same as the value in the headLine2Columns!)
        private Hashtable result2Columns = new Hashtable();

        public CSVReader(Stream _inputStream){
            this.inputStream = _inputStream;
            this.separator = DEFAULTSEPARATOR;
            initReader();
        }

        public CSVReader(Stream _inputStream, String _separator){
            this.inputStream = _inputStream;
            this.separator = _separator;
            initReader();
        }


        public CSVReader(Stream _inputStream, String _separator, Encoding _encoding){
            this.inputStream = _inputStream;
            this.separator = _separator;
            this.encoding = _encoding;
            initReader();
        }

        /// <summary>
        /// Consumes the first line, so it must run before `readContent` or the header would come
        /// back as a data row. A repeated header name makes `Hashtable.Add` throw, and an empty
        /// stream makes `ReadLine` return null before `Split`.
        /// </summary>
        private void fillHeadLine2Column(){            
            string[] parts = reader.ReadLine().Split(this.separator.ToCharArray());
            for (int i = 0; i < parts.Length; i++){
                string part = parts[i];
                this.headLine2Columns.Add(part, i);
            }
        }
        /// <summary>
        /// Example: header `Date;Amount;Text` and limitation [`Text`, `Date`] give `limitedColumns`
        /// [2, 0] and `result2Columns` `Text`→0, `Date`→1. A name missing from the header throws
        /// `FileFormatException`, and a null name throws `ArgumentNullException`. A name listed
        /// twice fails on the second `Add`.
        /// </summary>
        private void fillResult2Column(List<String> _limitation) {
            for (int i = 0; i < _limitation.Count; i++){
                string part = _limitation.ElementAt(i);
                if (part != null){
                    if(this.headLine2Columns.ContainsKey(part)){
                        this.limitedColumns.Add((int)this.headLine2Columns[part]);
                        this.result2Columns.Add(part, i);
                    } else {
                        throw new FileFormatException();
                    }
                } else {
                    throw new ArgumentNullException();
                }
            }

        }

        private void initReader()
        {
            if(this.encoding == null) {
                this.reader = new StreamReader(this.inputStream, true);
            } else {                
                this.reader = new StreamReader(this.inputStream, this.encoding);
            }
            
        }


        /// <summary>
        /// With the example above, `Date` gives 1 after `readSelected` but 0 after `readAll`.
        /// Before any read the maps are empty, so every name throws `ArgumentException`.
        /// </summary>
        public int GetIndexByName(String _columnName) {
            if (_columnName != null) {
                if (this.limitReturnValue){
                    if (this.result2Columns.ContainsKey(_columnName)) {
                        return (int)this.result2Columns[_columnName];
                    }  else {
                        throw new ArgumentException();
                    }
                } else {
                    if (this.headLine2Columns.ContainsKey(_columnName)){
                        return (int)this.headLine2Columns[_columnName];
                    } else {
                        throw new ArgumentException();
                    }
                }
            } else {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Reads to the end of the stream, one row per line. With selected columns, a line with too
        /// few fields gets `""` for each missing one: `x;y` read for index 2 gives `""`.
        /// </summary>
        private List<String[]> readContent() {

            List<String[]> entries = new List<string[]>();

            if (this.inputStream != null && this.reader != null) {
                // Disposing here closes the stream after the single pass, so the data cannot be
                // read again through this instance.
                using (inputStream)
                using (reader){               
                    int numberOfLimitedColumns = this.limitedColumns.Count;
                    while (reader.Peek() >= 0) {
                        string line = reader.ReadLine();
                        string[] parts = line.Split(this.separator.ToCharArray());
                        // With no selection, whole split lines are returned, so rows may differ in
                        // length.
                        if (numberOfLimitedColumns > 0) {
                            String[] entry = new String[numberOfLimitedColumns];
                            for (int count = 0; count < numberOfLimitedColumns; count++) {                               
                                    int index = this.limitedColumns.ElementAt(count);
                                    if (index < parts.Length && parts[index] != null) {
                                        entry[count] = parts[index];
                                    } else {
                                        entry[count] = "";
                                    }                               
                            }
                            entries.Add(entry);
                        } else {
                            entries.Add(parts);
                        }
                    }
                }
            } 
            return entries;
        }

        public List<String[]> readAll() {            
            fillHeadLine2Column();
            return readContent();
        }

        /// <summary>
        /// The flag is set before the null check. With no stream or reader the header is skipped
        /// and the result is an empty list. An empty limitation leaves `limitedColumns` empty, so
        /// full rows come back.
        /// </summary>
        public List<String[]> readSelected(List<String> _limitation) {
            this.limitReturnValue = true;
            if (this.inputStream != null && this.reader != null) {
                fillHeadLine2Column();
                fillResult2Column(_limitation);
            }
            return readContent();
        }
    }
}
