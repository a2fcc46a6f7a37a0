/*
 * Imports accounts from DATEV pro exports, which are read as semicolon-separated text in the
 * platform's default encoding. For each stream it selects six columns through CSVReader, derives
 * an opening and a current balance per row, and builds an Account. Account numbers must be unique
 * across all given streams. Rows whose amounts fail to convert are written to the console and
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Readers
{
    internal class DatevProAccountReader : IAccountReader
    {
        #region IAccountReader Member

        string IAccountReader.FilterDescription
        {
            get { return "DATEV pro (*.*)"; }
        }
        string IAccountReader.FilterExtension
        {
            get { return "*.*"; }
        }
        /// <summary>
        /// Throws ArgumentNullException for a null list. A selected column missing from a file's
        /// header surfaces as FileFormatException.
        /// </summary>
        public List<Account> readAccountData(List<Stream> inputFiles)
        {
            List<Account> resultValues = new List<Account>();

            if (inputFiles != null)
            {
                List<int> addedAccounts = new List<int>();
                foreach (Stream curFile in inputFiles)
                {
                    CSVReader r = new CSVReader(curFile, ";", defaultencoding);

                    List<string> limitation = new List<string>
                    {
                        "Kontonummer",
                        "Kontenbeschriftung",
                        "EbWertSoll",
                        "EbWertHaben",
                        "JvzSoll",
                        "JvzHaben"
                    };


                    try
                    {
                        List<string[]> csvContents = r.readSelected(limitation);
                        foreach (string[] curValue in csvContents)
                        {
                            // Indexes come from the order of the selection list, so they run from
                            // 0 to 5 wherever the columns sit in the file.
                            string EbWertSoll = curValue[r.GetIndexByName("EbWertSoll")];
                            string EbWertHaben = curValue[r.GetIndexByName("EbWertHaben")];
                            string JvzWertSoll = curValue[r.GetIndexByName("JvzSoll")];
                            string JvzWertHaben = curValue[r.GetIndexByName("JvzHaben")];

                            try
                            {
                                // Example: EbWertSoll "15000" and EbWertHaben "5000" give a
                                // previous value of (15000 - 5000) / 100 = 100. JvzSoll "2000" and
                                // JvzHaben "500" then add 15, so the current value is 115. Parsing
                                // follows the current culture, and an empty amount throws
                                // FormatException, which skips the row.
                                double previousValue = ((Convert.ToDouble(EbWertSoll) - Convert.ToDouble(EbWertHaben)) / 100);
                                double currentValue = previousValue + ((Convert.ToDouble(JvzWertSoll) - Convert.ToDouble(JvzWertHaben)) / 100);


                                int kontoNummer;
                                // An account number that cannot be parsed becomes 0.
                                int.TryParse(curValue[r.GetIndexByName("Kontonummer")], out kontoNummer);
                                resultValues.Add(new Account(kontoNummer,
                                                            curValue[r.GetIndexByName("Kontenbeschriftung")],
                                                             currentValue,
                                                             previousValue));
                                // The duplicate check runs after the account has been added. The
                                // InvalidDataException is not caught in this method, so it ends
                                // the whole import.
                                if (!addedAccounts.Contains(kontoNummer))
                                {
                                    addedAccounts.Add(kontoNummer);
                                }
                                else
                                {
                                    throw new InvalidDataException();
                                }

                            }
                            catch (System.FormatException)
                            {
                                Console.WriteLine("soll: {0} haben: {1} sollB: {2} habenB: {3}", EbWertSoll, EbWertHaben, JvzWertSoll, JvzWertHaben);
                            }
                        }
                    }
                    catch (FileFormatException ex)
                    {
                        throw new FileFormatException();
                    }
                }

            }
            else
            {
                throw new ArgumentNullException();
            }

            return resultValues;
        }

        #endregion


        private readonly Encoding defaultencoding = Encoding.Default;
    }

    /// <summary>
    /// A source of accounts for the import: the file-dialog filter it offers and the accounts it
    /// reads from the chosen files.
    /// </summary>
    internal interface IAccountReader
    {
        string FilterDescription { get; }
        string FilterExtension { get; }
        /// <summary>
        /// Both implementations shown throw ArgumentNullException when the list is null.
        /// </summary>
        List<Account> readAccountData(List<Stream> inputFiles);
    }
}
