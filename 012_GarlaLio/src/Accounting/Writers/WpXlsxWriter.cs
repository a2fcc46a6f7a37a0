/*
 * Exports accounts to an .xlsx workbook with one sheet named Saldenliste, whose header matches the
 * columns GenericXlsxAccountReader reads back. Each account becomes a row of full number, name,
 * current sum and previous value.
 */
using BrimeZo.Writer;
using System;
using System.Collections.Generic;
using System.IO;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Writers
{
    internal class WpXlsxWriter : IAccountWriter
    {
        private List<string> _header;

        public List<String> Header
        {
            get
            {
                // Built on first access and then reused by every later call.
                if (_header == null)
                {
                    _header = new List<string>
                    {
                        "Kontonummer",
                        "Kontenbeschriftung",
                        "Wert (lfd. Jahr)",
                        "Wert (Vorjahr) optional"
                    };
                }

                return _header;
            }
        }

        public void writeAccountData(List<String> outputFiles, List<Account> outputData)
        {
            if (outputFiles != null && outputData != null)
            {
                // Only the first path in the list is written.
                string curFile = outputFiles[0];
                using (GenericXlsxWriter _writer = new GenericXlsxWriter())
                {
                       var Contents = new List<List<string>>();
                    foreach (var item in outputData)
                    {
                        Contents.Add(new List<string> {
                            item.FullNumber, item.Name, item.CurrentAccountSum == null ? "" :  item.CurrentAccountSum.Value.ToString() , item.PreviousValue == null ? "" :  item.PreviousValue.Value.ToString()  
                        });
                    }
                    
                       
                    _writer.CreateSheet("Saldenliste", Header, Contents);
                    _writer.SaveAs(curFile);
                }
            }
            else
            {
                // Raised when either list is null.
                throw new InvalidDataException("outputData is NULL");
            }
        }
    }

    /// <summary>
    /// A target for the account export: the header row it writes and the accounts it writes to the
    /// given files.
    /// </summary>
    internal interface IAccountWriter
    {
        List<string> Header { get; }
        void writeAccountData(List<string> outputFiles, List<Account> outputData);
    }
}
