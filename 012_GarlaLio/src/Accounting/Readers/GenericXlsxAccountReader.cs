/*
 * Imports accounts from an .xlsx sheet whose first row names the columns Kontonummer,
 * Kontenbeschriftung, Wert (lfd. Jahr) and Wert (Vorjahr) optional, the same header WpXlsxWriter
 * writes. Each stream is read by its own XlsxReader, which is disposed after the file. Each row
 * becomes an Account whose number may carry an underscore suffix that marks a split account. The
 * current-year value is required and the previous-year value is optional. The account text must be
 * unique across all streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Readers
{
    internal class GenericXlsxAccountReader : IAccountReader
    {
        #region IAccountReader Member

        string IAccountReader.FilterDescription
        {
            get { return "Excel wp-soft (*.xlsx)"; }
        }
        string IAccountReader.FilterExtension
        {
            get { return "*.xlsx"; }
        }
        public List<Account> readAccountData(List<Stream> inputFiles)
        {
            List<Account> resultValues = new List<Account>();

            if (inputFiles != null)
            {
                List<string> addedAccounts = new List<string>();
                foreach (Stream curFile in inputFiles)
                {
                    using (XlsxReader r = new XlsxReader(curFile))
                    {
                        List<string> limitation = new List<string>
                        {
                            "Kontonummer",
                            "Kontenbeschriftung",
                            "Wert (lfd. Jahr)",
                            "Wert (Vorjahr) optional"
                        };


                        try
                        {
                            // XlsxReader has already dropped rows whose selected cells are all
                            // empty.
                            List<string[]> csvContents = r.readSelected(limitation);
                            foreach (string[] curValue in csvContents)
                            {
                                string curYear = curValue[r.GetIndexByName("Wert (lfd. Jahr)")];
                                string lastYear = curValue[r.GetIndexByName("Wert (Vorjahr) optional")];

                                try
                                {
                                    // Parsing follows the current culture. An empty current-year
                                    // cell throws FormatException, so the row is logged and
                                    // skipped.
                                    double currentValue = Convert.ToDouble(curYear);
                                    double? previousValue = null;

                                    // An empty previous-year cell leaves null. An unreadable one
                                    // is logged and also leaves null, but the row is still
                                    // imported.
                                    if (!string.IsNullOrEmpty(lastYear))
                                    {
                                        try
                                        {
                                            previousValue = Convert.ToDouble(lastYear);
                                        }
                                        catch (System.FormatException)
                                        {
                                            Console.WriteLine("Wert (lfd. Jahr): {0} Wert (Vorjahr): {1}", curYear, lastYear);
                                        }
                                    }

                                    // -1 marks both "no number" and "no suffix". int.TryParse
                                    // overwrites the value with 0 when the text is not a number,
                                    // so only an empty cell or a negative number keeps the row out
                                    // of the list.
                                    int accountNumber = -1;
                                    int splitSuffix = -1;
                                    string fullNumberForDuplicationCheck = null;

                                    var accountString = curValue[r.GetIndexByName("Kontonummer")];
                                    if (!string.IsNullOrEmpty(accountString))
                                    {
                                        accountString = accountString.Replace(" ", "");
                                        fullNumberForDuplicationCheck = accountString;

                                        // Example: " 4400_2 " becomes "4400_2", giving number 4400
                                        // and suffix 2. "4400_" keeps suffix -1, and "4400" has no
                                        // suffix at all.
                                        var splitIndex = accountString.IndexOf("_");
                                        if (splitIndex >= 0)
                                        {
                                            var fullString = accountString.Substring(0, splitIndex);
                                            var suffixString = accountString.Substring(splitIndex + 1, accountString.Length - splitIndex - 1);

                                            int.TryParse(fullString, out accountNumber);
                                            if (!string.IsNullOrWhiteSpace(suffixString))
                                            {
                                                int.TryParse(suffixString, out splitSuffix);
                                            }
                                        }
                                        else
                                        {
                                            int.TryParse(accountString, out accountNumber);
                                        }
                                    }

                                    if (accountNumber >= 0)
                                    {
                                        var account = new Account(accountNumber,
                                                                curValue[r.GetIndexByName("Kontenbeschriftung")],
                                                                currentValue,
                                                                previousValue);
                                        // When a suffixed account appears, an already collected
                                        // account with the same number and no suffix gets suffix
                                        // 0, so both are treated as parts of a split.
                                        if (splitSuffix > 0)
                                        {
                                            account.SplitSuffix = splitSuffix;
                                            // are there any other accounts with the same accoutn number
                                            // and no suffix?
                                            var otherAccount = resultValues.FirstOrDefault(acc => !acc.SplitSuffix.HasValue && acc.Number == accountNumber);
                                            if (otherAccount != null)
                                            {
                                                otherAccount.SplitSuffix = 0;
                                            }
                                        }
                                        resultValues.Add(account);
                                    }

                                    // The check uses the space-free text, so 4400_1 and 4400_2
                                    // count as distinct. A blank number or a repeat throws
                                    // InvalidDataException, which escapes both catch blocks and
                                    // ends the import, possibly after this row's account was
                                    // added.
                                    if (!string.IsNullOrWhiteSpace(fullNumberForDuplicationCheck) &&
                                        !addedAccounts.Contains(fullNumberForDuplicationCheck))
                                    {
                                        addedAccounts.Add(fullNumberForDuplicationCheck);
                                    }
                                    else
                                    {
                                        throw new InvalidDataException();
                                    }

                                }
                                catch (System.FormatException)
                                {
                                    Console.WriteLine("Wert (lfd. Jahr): {0} Wert (Vorjahr): {1}", curYear, lastYear);
                                }
                            }
                        }
                        catch (FileFormatException ex)
                        {
                            throw new FileFormatException();
                        }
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
}
