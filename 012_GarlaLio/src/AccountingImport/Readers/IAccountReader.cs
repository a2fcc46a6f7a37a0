/*
 * Contract for turning a list of input streams into a list of accounts.
 */
using System.Collections.Generic;
using System.IO;
using GarlaLio.Models.Entities;

namespace GarlaLio.AccountingImport.Readers
{
    interface IAccountReader
    {
        List<Account> readAccountData(List<Stream> inputFiles);
    }
}
