using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GarlaLio.Documents.Umbuchungsliste.ViewModel;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingRulesTests
    {
        // A reclassification list opened empty shows one input line; once that line holds a
        // source, an amount and a target, the list has changes to save.
        [Fact]
        public void AFilledInFirstReclassificationLineMakesTheListDirty()
        {
            var source = new Account(1200, "Bank", 0, null) { Id = Guid.NewGuid() };
            var target = new Account(1400, "Forderungen", 0, null) { Id = Guid.NewGuid() };
            var list = new UmbuchungslisteViewModel(null, null, new List<AccountingRecord>(), new List<Account> { source, target }, null);

            var line = Assert.Single(list.AccountingRecordItems);
            line.SourceAccount = source;
            line.BookingValue = 100;
            line.TargetAccounts[0].Target = target;
            line.TargetAccounts[0].FromBookingValue = 100;

            Assert.True(list.IsDirty);
        }

        // An account's balance with its bookings: a credit record counts with its sign, a debit
        // target against it; negative amounts turn the direction (100 - 20 + 30 = 110).
        [Fact]
        public void NegativeBookingsTurnTheDirectionOfTheAccountBalance()
        {
            var account = new Account(1200, "Bank", 100, null)
            {
                AccountingRecords = new List<AccountingRecord> { new AccountingRecord { IsDebit = false, BookingValue = -20 } },
                AccountingRecordTargets = new ObservableCollection<AccountingRecordTarget> { new AccountingRecordTarget { IsDebit = true, BookingValue = -30 } }
            };

            Assert.Equal(110d, account.CurrentAccountSum);
        }

        // A reclassification line is in balance only when its debit equals its credit, also while
        // its source account is still missing (100 debit against 50 credit is not).
        [Fact]
        public void AnUnbalancedLineWithoutSourceIsNotInBalance()
        {
            var target = new Account(1400, "Forderungen", 0, null) { Id = Guid.NewGuid() };
            var list = new UmbuchungslisteViewModel(null, null, new List<AccountingRecord>(), new List<Account> { target }, null);

            var line = Assert.Single(list.AccountingRecordItems);
            line.BookingValue = 100;
            line.TargetAccounts[0].Target = target;
            line.TargetAccounts[0].FromBookingValue = 50;

            Assert.False(line.HasTargetAccountsEqual);
            line.TargetAccounts[0].FromBookingValue = 100;
            Assert.True(line.HasTargetAccountsEqual);
        }

        // Turning the amount negative swaps which side is editable, so the view is told that
        // both the source and the target side changed their enabled state.
        [Fact]
        public void ANegativeAmountRefreshesBothSidesEnabledState()
        {
            var list = new UmbuchungslisteViewModel(null, null, new List<AccountingRecord>(), new List<Account>(), null);
            var line = Assert.Single(list.AccountingRecordItems);
            var changed = new List<string>();
            line.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            line.BookingValue = -100;

            Assert.Contains("IsFromEnabled", changed);
            Assert.Contains("IsToEnabled", changed);
        }
    }
}
