using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingHuntTests
    {
        private static object Create(string typeName)
        {
            return Activator.CreateInstance(typeof(Account).Assembly.GetType(typeName, true), true);
        }

        // The Saldenliste export writes each account's FullNumber; the Excel import reads "1200_2" as
        // part 2 of the split account 1200, so a split account comes back as itself.
        [Fact]
        public void SplitAccountExportedToTheSaldenlisteImportsBackAsTheSameSplitAccount()
        {
            var path = Path.Combine(Path.GetTempPath(), "Saldenliste-" + Guid.NewGuid() + ".xlsx");
            var account = new Account(1200, "Bank", 10, null)
            {
                SplitSuffix = 2,
                AccountingRecords = new List<AccountingRecord>(),
                AccountingRecordTargets = new ObservableCollection<AccountingRecordTarget>()
            };
            try
            {
                var writer = Create("GarlaLio.Accounting.Writers.WpXlsxWriter");
                writer.GetType().GetMethod("writeAccountData").Invoke(writer, new object[] { new List<string> { path }, new List<Account> { account } });

                List<Account> accounts;
                using (var stream = File.OpenRead(path))
                {
                    var reader = Create("GarlaLio.Accounting.Readers.GenericXlsxAccountReader");
                    accounts = (List<Account>)reader.GetType().GetMethod("readAccountData").Invoke(reader, new object[] { new List<Stream> { stream } });
                }

                var read = Assert.Single(accounts);
                Assert.Equal(1200, read.Number);
                Assert.Equal(2, read.SplitSuffix);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
