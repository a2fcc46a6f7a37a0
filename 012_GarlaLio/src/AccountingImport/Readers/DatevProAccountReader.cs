/*
 * Reads semicolon-separated account exports into Account entities, each with an opening and a
 * closing balance. A CSVReader is made for each stream and selects six named columns. The debit
 * and credit figures in each row become balances, and the account is added to one list shared
 * across all streams. That list is returned once every stream has been read. A row whose figures
 * fail to parse is skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GarlaLio.Models.Entities;
using System.Windows;

namespace GarlaLio.AccountingImport.Readers
{
    class DatevProAccountReader : IAccountReader
    {
        /// <summary>
        /// Encoding passed to every CSVReader created here.
        /// </summary>
        Encoding defaultencoding = Encoding.Default;

        public List<Account> readAccountData(List<Stream> inputFiles)
        {
            var accountlist = new List<Account>();
            if (inputFiles != null)
            {

                foreach (var file in inputFiles)
                {

                    var reader = new CSVReader(file, ";", defaultencoding);

                    // Column headers requested from each file; every field below is then looked up
                    // by one of these names rather than by a fixed position.
                    var colNames = new List<string> { "Kontonummer", "Kontenbeschriftung", "EbWertSoll", "EbWertHaben", "JvzSoll", "JvzHaben" };

                    try
                    {
                        var rows = reader.readSelected(colNames);

                        foreach (var fields in rows)
                        {
                            string soll;
                            string haben;
                            string sollB;
                            string habenB;
                            soll = fields[reader.GetIndexByName("EbWertSoll")];
                            haben = fields[reader.GetIndexByName("EbWertHaben")];
                            sollB = fields[reader.GetIndexByName("JvzSoll")];
                            habenB = fields[reader.GetIndexByName("JvzHaben")];

                            try
                            {
                                // Opening balance is debit minus credit scaled down by 100, e.g.
                                // EbWertSoll "12345" and EbWertHaben "345" give (12345 - 345) /
                                // 100 = 120; parsing follows the current culture.
                                double startbalance = (Convert.ToDouble(soll) - Convert.ToDouble(haben)) / 100;
                                // Closing balance adds the period movement, JvzSoll minus JvzHaben
                                // scaled the same way, to the opening balance.
                                double balance = startbalance + (Convert.ToDouble(sollB) - Convert.ToDouble(habenB)) / 100;

                                int id;
                                // A non-numeric account number does not reject the row; TryParse
                                // leaves id at 0.
                                Int32.TryParse(fields[reader.GetIndexByName("Kontonummer")], out id);

                                accountlist.Add(new Account(id, fields[reader.GetIndexByName("Kontenbeschriftung")], balance, startbalance));
                            }
                            catch (FormatException)
                            {
                                // Any unparsable figure drops the whole row; its four raw values
                                // go to the console and reading goes on with the next row.
                                Console.WriteLine("soll: {0} haben: {1} sollB: {2} habenB: {3}", soll, haben, sollB, habenB);
                            }

                        }
                    }
                    catch (FileFormatException)
                    {
                        throw new FileFormatException();
                    }
                }

            }
            else
            {
                // A null list is refused here, while an empty list returns an empty result.
                throw new ArgumentNullException();
            }
            return accountlist;
        }
    }
}
