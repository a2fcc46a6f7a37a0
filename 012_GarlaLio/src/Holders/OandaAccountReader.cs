/*
 * Turns delimited text streams into account records. DelimitedTextReader reads a header line into
 * a name-to-position table, then reads every remaining line, optionally narrowing each row to
 * requested columns in the requested order; GetColumnIndex then answers positions in whichever
 * layout the last read produced. CsvAccountReader walks a list of streams, asks a row reader for
 * the Id, Instrument, Amount and Financing columns, and parses each row into an Account numbered
 * by the part of Id before the first hyphen, marking a main record when a sub-account of it
 * appears. Id keys are shared across all streams, so a repeated key anywhere ends the whole read
 * with an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GarlaLio.Accounting.Readers;
using GarlaLio.Models.Entities;

namespace Holders
{

    /// <summary>
    /// Each instance supports one read: a read method consumes the header and then disposes both
    /// the stream and the StreamReader.
    /// </summary>
    class DelimitedTextReader
    {
        private const string delimiter = ";";

        private Stream _stream;
        private StreamReader _reader;

        private string _csvDelimiter;

        private Encoding _csvReaderEncoding;
        private bool _headerIncluded;
        /// <summary>
        /// Source column indices of the selected columns, in request order; when empty, every
        /// column of each line is kept.
        /// </summary>
        private List<int> _report = new List<int>();

        /// <summary>
        /// Requested field name mapped to its position in the narrowed output row; GetColumnIndex
        /// consults it only after ReadSelectedRows.
        /// </summary>
        private System.Collections.Hashtable _reportFields = new System.Collections.Hashtable();
        /// <summary>
        /// Header name mapped to its column index in the file; Hashtable.Add makes a repeated
        /// header name throw ArgumentException.
        /// </summary>
        private System.Collections.Hashtable _headerFields = new System.Collections.Hashtable();
        
        public DelimitedTextReader(Stream newInputStream)
        {

            _stream = newInputStream;
            _csvDelimiter = ";";
            prepareReport();
        }

        public DelimitedTextReader(Stream newInputStream, string newDelimiter)
        {

            _stream = newInputStream;
            _csvDelimiter = newDelimiter;
            prepareReport();
        }

        public DelimitedTextReader(Stream newInputStream, string newDelimiter, Encoding newEncoding)
        {
            _stream = newInputStream;
            _csvDelimiter = newDelimiter;
            _csvReaderEncoding = newEncoding;

            prepareReport();
        }

        /// <summary>
        /// The StreamReader is created at construction; without an explicit encoding it reads as
        /// UTF-8 and does not switch encoding on a byte order mark.
        /// </summary>
        private void prepareReport()
        {
            if (_csvReaderEncoding != null)
                _reader = new StreamReader(_stream, _csvReaderEncoding);
            else
                _reader = new StreamReader(_stream, false);
        }

        /// <summary>
        /// The header line is read unconditionally, so the stream must hold at least one line, and
        /// readCsvReport then starts on data.
        /// </summary>
        private void getCsvHeaderAsList()
        {
            // Split receives the delimiter as a char array, so each character is its own
            // separator; a delimiter of ";," splits on either.
            string[] fields = _reader.ReadLine().Split(_csvDelimiter.ToCharArray());

            int index = 0;
            while (index < fields.Length)
            {
                string field = fields[index];
                _headerFields.Add(field, index);
                index++;
            }
        }

        /// <summary>
        /// Example: header "Id;Amount;Name" with request ["Name","Id"] gives _report [2,0] and
        /// _reportFields {Name:0, Id:1}. A null name throws ArgumentNullException and an unknown
        /// name throws MissingFieldException, possibly after earlier names were already recorded.
        /// </summary>
        private void ByHeaderFields(List<string> fieldNames)
        {
            int index = 0;
            while (index < fieldNames.Count())
            {
                string field = fieldNames.ElementAt(index);
                if (field != null)
                {

                    if (_headerFields.ContainsKey(field))
                    {
                        _report.Add((int) _headerFields[field]);
                        _reportFields.Add(field, index);
                    }
                    else
                    {
                        throw new MissingFieldException();
                    }
                }
                else
                {
                    throw new ArgumentNullException();
                }
                index++;

            }
        }


        /// <summary>
        /// Answers in output-row coordinates: after ReadSelectedRows it gives the position in the
        /// narrowed row (Name gives 0 in the example above), otherwise the raw header position.
        /// </summary>
        public int GetColumnIndex(string fieldName)
        {
            if (fieldName != null)
            {
                if (_headerIncluded)
                {
                    if (_reportFields.ContainsKey(fieldName))
                        return (int)_reportFields[fieldName];
                    throw new MissingFieldException();
                }
                if (_headerFields.ContainsKey(fieldName))
                    return (int) _headerFields[fieldName];
                throw new MissingFieldException();
            }
            throw new ArgumentNullException();
        }

        /// <summary>
        /// The using blocks dispose the stream and reader when reading ends, which is why only one
        /// read per instance is possible.
        /// </summary>
        private List<string[]> readCsvReport()
        {
            var records = new List<string[]>();

            if (_stream != null)
                if (_reader != null)
                {
                    using (var inputStream = _stream)
                    using (var reader = _reader)
                    {
                        int numfields = _report.Count;
                        while (reader.Peek() >= 0)
                        {
                            string line = reader.ReadLine();
                            var lineItems = line.Split(_csvDelimiter.ToCharArray());

                            // With a selection every output row has exactly the selected width; a
                            // short line "5" against _report [2,0] yields ["", "5"].
                            if (numfields > 0)
                            {
                                var selectedLine = new string[numfields];
                                for (var column = 0; column < numfields; column++)
                                {
                                    int indexValue = _report.ElementAt(column);
                                    if ((indexValue < lineItems.Length) && (lineItems[indexValue] != null))
                                    {
                                        selectedLine[column] = lineItems[indexValue];
                                    }
                                    else
                                    {
                                        selectedLine[column] = "";
                                    }
                                }
                                records.Add(selectedLine);
                            }
                            else
                            {
                                // Without a selection the raw split is kept, so rows may differ in
                                // length.
                                records.Add(lineItems);
                            }

                        }

                    }

                }
            return records;
        }

        /// <summary>
        /// Returns every data line unfiltered; GetColumnIndex then reports header positions.
        /// </summary>
        public List<string[]> ReadAll()
        {
            getCsvHeaderAsList();
            return readCsvReport();
        }

        /// <summary>
        /// The flag is set before reading so GetColumnIndex uses selected positions; if the null
        /// checks fail, the result is an empty list.
        /// </summary>
        public List<string[]> ReadSelectedRows(List<string> columnNames)
        {
            _headerIncluded = true;
            if (_stream != null)
                if (_reader != null)
                {
                    getCsvHeaderAsList();
                    ByHeaderFields(columnNames);
                }
            return readCsvReport();


        }
    }

    /// <summary>
    /// Builds Account records from CSV transaction exports, one record per row with a positive
    /// account number.
    /// </summary>
    internal class CsvAccountReader : IAccountReader
    {
        private readonly System.Text.Encoding _oandaCsvEncoding = System.Text.Encoding.UTF8;

        #region IAccountReader Members

        /// <summary>
        /// Exposed only through the interface as an explicit implementation, paired with the
        /// "*.csv" pattern from FilterExtension.
        /// </summary>
        string IAccountReader.FilterDescription
        {
            get { return "Transações OANDA CFD (*.csv)"; }
        }

        string IAccountReader.FilterExtension
        {
            get { return "*.csv"; }
        }

        /// <summary>
        /// A null list throws ArgumentNullException; an empty list returns an empty result.
        /// </summary>
        public List<Account> readAccountData(List<Stream> inputFiles)
        {
            List<Account> accountRecords = new List<Account>();
            if (inputFiles != null)
            {
                // Keys from all streams share this list, so an Id repeated in a later file is
                // detected too.
                List<string> accountKeys = new List<string>();
                foreach (Stream inputStream in inputFiles)
                {
                    using (ExcelRowReader oReader = new ExcelRowReader(inputStream))
                    {
                        var lookfor = new List<string> {"Id", "Instrument", "Amount", "Financing"};
                        try
                        {
                            // A FileFormatException while reading a stream is rethrown below as
                            // MissingFieldException.
                            var reports = oReader.ReadColumns(lookfor);

                            // Fields are located through GetColumnIndex on each row rather than
                            // fixed positions.
                            foreach (var transCF in reports)
                            {
                                string amountField = transCF[oReader.GetColumnIndex("Amount")];
                                string financingField = transCF[oReader.GetColumnIndex("Financing")];
                                try
                                {
                                    var accountFilter = new AccountNumberFilter();
                                    // A non-numeric Amount throws FormatException, caught at the
                                    // end of the row, which logs a warning and skips the row,
                                    // including its Id check.
                                    double amount = Double.Parse(amountField);
                                    double? financing = null;

                                    // An empty Financing stays null; an unparseable one logs a
                                    // warning and also stays null, but the row is still kept.
                                    if (!String.IsNullOrEmpty(financingField))
                                    {
                                        try
                                        {
                                            financing = Double.Parse(financingField);
                                        }
                                        catch (FormatException)
                                        {
                                            Log.Warning("Oanda Reader: Value Financing is not a double. Value inserted for documentDate ", amountField, financingField);
                                        }
                                    }

                                    accountFilter.AccountNumber = 0;
                                    int subAccountNumber = 0;
                                    string accountKey = string.Empty;
                                    string idField = transCF[oReader.GetColumnIndex("Id")];
                                    if (!String.IsNullOrEmpty(idField))
                                    {
                                        // Example: Id "123-45" gives key "12345", account 123 and
                                        // sub-account 45; Id "123" gives account 123 and
                                        // sub-account 0. Text after the first hyphen is parsed
                                        // whole, so "1-2-3" gives sub-account 0 because "2-3"
                                        // fails TryParse, which writes 0 on failure.
                                        accountKey = idField.Replace("-", "");
                                        int midPoint = idField.IndexOf("-");
                                        if (midPoint >= 0)
                                        {
                                            string accountPart = idField.Substring(0, midPoint);
                                            string subAccountPart = idField.Substring(midPoint + 1,
                                                idField.Length - midPoint - 1);
                                            int.TryParse(accountPart, out accountFilter.AccountNumber);
                                            if (!string.IsNullOrEmpty(subAccountPart))
                                            {
                                                int.TryParse(subAccountPart, out subAccountNumber);
                                            }
                                        }
                                        else
                                            int.TryParse(idField, out accountFilter.AccountNumber);
                                    }

                                    // Rows whose account part is missing, zero, negative or not a
                                    // number are not recorded, though their Id still goes through
                                    // the key check below.
                                    if (accountFilter.AccountNumber >= 1)
                                    {
                                        Account account = new Account(accountFilter.AccountNumber,
                                            transCF[oReader.GetColumnIndex("Instrument")], amount, financing);
                                        // The first earlier record of the same account with no
                                        // sub-account set is marked as main by giving it
                                        // sub-account 0; Matches then rejects it, so it is marked
                                        // only once.
                                        if (subAccountNumber > 0)
                                        {
                                            account.SubAccountNumber = subAccountNumber;
                                            Account mainAccount = accountRecords.FirstOrDefault(accountFilter.Matches);
                                            if (mainAccount != null)
                                            {
                                                mainAccount.SubAccountNumber = 0;
                                            }
                                        }
                                        accountRecords.Add(account);
                                    }

                                    // Keys drop the hyphens, so "12-3" and "1-23" collide. An
                                    // empty or repeated key throws ArgumentException, which
                                    // neither catch handles, so readAccountData ends without
                                    // returning any records.
                                    if (!string.IsNullOrEmpty(accountKey) && !accountKeys.Contains(accountKey))
                                    {
                                        accountKeys.Add(accountKey);
                                    }
                                    else
                                    {
                                        throw new ArgumentException();
                                    }
                                }
                                catch (FormatException)
                                {
                                    Log.Warning("Oanda Reader: Value Financing is not a double. Value inserted for documentDate ", amountField, financingField);
                                }
                            }
                        }
                        catch (FileFormatException)
                        {
                            throw new MissingFieldException();
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentNullException();
            }

            return accountRecords;
        }

        #endregion

        /// <summary>
        /// AccountNumber is filled from the current Id before Matches is passed to FirstOrDefault.
        /// </summary>
        private sealed class AccountNumberFilter
        {
            public int AccountNumber;

            /// <summary>
            /// True only for records whose SubAccountNumber is still unset and whose account number
            /// equals AccountNumber; a record given any sub-account, including 0, no longer
            /// matches.
            /// </summary>
            internal bool Matches(Account account)
            {
                int? subAccountNumber = account.SubAccountNumber;
                if (!subAccountNumber.HasValue)
                {
                    return account.AccountNumber == AccountNumber;
                }
                return false;
            }
        }
    }
}
