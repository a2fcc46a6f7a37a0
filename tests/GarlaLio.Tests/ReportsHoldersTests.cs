using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class ReportsHoldersTests
    {
        // The deviation proof of the inherent-risk page (KontennachweisAbweichungen view) lists the
        // position's accounts through Holders.AccountCollection (internal, so taken by type name):
        // user-defined accounts are left out, a missing account list gives an empty list.
        [Fact]
        public void DeviationProofListsOnlyAccountsThatAreNotUserDefined()
        {
            var type = typeof(Account).Assembly.GetType("Holders.AccountCollection", true);
            var accounts = new List<Account>
            {
                new Account(4400, "Erlöse", 100, 80),
                new Account(4401, "Erlöse eigene", 10, null) { IsUserdefined = true },
            };

            var listed = ((IEnumerable)type.GetProperty("Accounts").GetValue(Activator.CreateInstance(type, accounts))).Cast<object>().ToList();
            var none = (IEnumerable)type.GetProperty("Accounts").GetValue(Activator.CreateInstance(type, new object[] { null }));

            Assert.Equal(new object[] { "4400" }, listed.Select(a => a.GetType().GetProperty("FullNumber").GetValue(a)).ToArray());
            Assert.Empty(none);
        }
    }
}
