/*
 * Exports accounts to an xlsx workbook: writeAccountData turns each Account into a row of four
 * strings and passes them, with the Header row, to a generic writer that saves one sheet named
 * "Konten" to the first output path.
 */
using System;
using System.Collections.Generic;
using GarlaLio.Accounting.Writers;
using GarlaLio.Models.Entities;


namespace Holders
{
    class XlsxAccountWriter : IAccountWriter
    {
        private List<string> headerContent;
        public List<string> Header
        {
            get
            {
                // Built on first access and cached, so later calls return the same list instance.
                if (headerContent == null)
                {
                    var tmp = new List<string>();
                    tmp.Add("Kontonummer");
                    tmp.Add("Kontobezeichnung");
                    tmp.Add("Kontoart");
                    tmp.Add("MwStSchlüssel");
                    headerContent = tmp;
                }
                return headerContent;
            }
        }

        public void writeAccountData(List<string> outputFiles, List<Account> outputData)
        {
            if (outputFiles != null)
            {
                if (outputData != null)
                {
                    // Only the first path is used, and an empty list makes this indexer throw
                    // ArgumentOutOfRangeException.
                    string _file = outputFiles[0];
                    var wbSheet = new BrimeZo.Writer.GenericXlsxWriter();

                    try
                    {
                        var dataToExport = new List<List<string>>();

                        foreach (var e in outputData)
                        {
                            var dataRow = new List<string>();
                            dataRow.Add(e.Accountnumber);
                            dataRow.Add(e.Accountname);
                            // A null key becomes an empty cell, so every row keeps four cells
                            // under the four headers; an account with no sales tax key and margin
                            // scheme 3 gives number, name, "", "3".
                            dataRow.Add(e.Sales_tax_key == null ? "" : e.Sales_tax_key.Value.ToString());
                            dataRow.Add(e.Margin_scheme == null ? "" : e.Margin_scheme.Value.ToString());
                            dataToExport.Add(dataRow);
                        }

                        wbSheet.PutData("Konten", this.Header, dataToExport);
                        wbSheet.ToFile(_file);
                    }
                    finally
                    {
                        // Runs even when PutData or ToFile throws.
                        if (wbSheet != null)
                            wbSheet.Dispose();
                    }
                    return;
                }
            }
            // Reached when either list is null.
            throw new NullReferenceException("Es gibt keine zu exportierende Datei.");
        }
    }
}
