using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.MVVM.ViewModel;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingTablesTests
    {
        /// <summary>
        /// The fourth argument is the previous-year value; null means none.
        /// </summary>
        private static Account Account(int number, string name, double value)
        {
            return new Account(number, name, value, null)
            {
                AccountingRecords = new List<AccountingRecord>(),
                AccountingRecordTargets = new ObservableCollection<AccountingRecordTarget>()
            };
        }

        // The balance sheet and P&L rows (WpBilanzAccount) take the previous year's sum from the
        // account with the same number; previous-year accounts left over follow as extra rows.
        [Fact]
        public void BalanceRowsTakeThePreviousYearByAccountNumber()
        {
            var bank = new AccountToWpDocumentAssignment { Account = Account(1200, "Bank", 500), Position = 10 };

            // Original for both years keeps the signs, so the sums show as the accounts hold them.
            var rows = WpBilanzAccount.Create(new IWpTreeItem[] { bank },
                                              new[] { Account(1000, "Kasse", 50), Account(1200, "Bank", 400) },
                                              WpBilanzAccountType.Original, WpBilanzAccountType.Original);

            Assert.Equal(new[] { "Bank", "Kasse" }, rows.Select(r => r.Name));
            // Kasse has no current-year account, so its current sum is 0 and only its previous
            // value of 50 shows.
            Assert.Equal(new[] { 500d, 0d }, rows.Select(r => r.CurrentAccountSum));
            Assert.Equal(new[] { 400d, 50d }, rows.Select(r => r.PreviousValue));
            // The leftover Kasse row gets position 30, after Bank at 10.
            Assert.Equal(30, rows[1].Position);
        }

        [Fact]
        public void BalanceRowsPrintAbsoluteAsMagnitudeAndNegatedWithTheSignTurned()
        {
            // Absolute prints the magnitude, Negated turns the sign, Original keeps it; a missing
            // value prints as 0.
            Assert.Equal(250d, WpBilanzAccount.GetPrintedValue(-250, WpBilanzAccountType.Absolute));
            Assert.Equal(-250d, WpBilanzAccount.GetPrintedValue(250, WpBilanzAccountType.Negated));
            Assert.Equal(-250d, WpBilanzAccount.GetPrintedValue(-250, WpBilanzAccountType.Original));
            Assert.Equal(0d, WpBilanzAccount.GetPrintedValue(null, WpBilanzAccountType.Negated));
        }

        private class PageViewModel : WpViewModel
        {
            public PageViewModel(WpDocument document, WpFormalfeld formalfeld) : base(document, formalfeld)
            {
            }

            /// <summary>
            /// Fixed, as the test looks only at finished and approved.
            /// </summary>
            public override bool IsDirty => false;
        }

        // A page view model (WpViewModel, base of the reclassification list's) is finished and
        // approved as its document's form field says; without a document it is neither.
        [Fact]
        public void PageIsFinishedAndApprovedAsItsFormFieldSays()
        {
            var field = new WpFormalfeld { IsFinished = true };

            var page = new PageViewModel(new WpDocument(), field);

            Assert.True(page.IsFinished());
            Assert.False(page.IsApproved());
            field.IsApproved = true;
            Assert.True(page.IsApproved());
            // Without a document the page is not finished, even though the field says it is.
            Assert.False(new PageViewModel(null, field).IsFinished());
        }
    }
}
