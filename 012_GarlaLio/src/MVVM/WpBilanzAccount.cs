/*
 * Builds balance-sheet or profit-and-loss rows that pair a current-year tree item with a
 * previous-year account. Each row holds raw sums for both years and gives display values whose
 * sign follows a per-year WpBilanzAccountType. Create makes one row per current item, then
 * MergePreviousAccounts matches previous accounts by full account number. Previous accounts that
 * find no match are appended as rows that carry only a previous-year value, positioned after the
 * current rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM
{
    /// <summary>
    ///     Hauptklasse zur Verarbeitung von Bilanz- oder Gewinn- und Verlust-KTOs
    /// </summary>
    public class WpBilanzAccount
    {
        /// <summary>
        /// Either side may be null, so a row can stand for a current item only, a previous account
        /// only, or both.
        /// </summary>
        public WpBilanzAccount(IWpTreeItem account, Account previousAccount, WpBilanzAccountType currentAccountType,
                               WpBilanzAccountType previousAccountType)
        {
            PreviousAccountType = previousAccountType;
            CurrentAccountType = currentAccountType;
            PreviousAccount = previousAccount;
            // The name comes from the current item when there is one and otherwise from the
            // previous account, so it stays empty only when both are null.
            var name = "";
            if (account != null) {
                name = account.Name;
            }
            else if (previousAccount != null) {
                name = previousAccount.Name;
            }
            Name = name;
            double? sum = null;
            if (account != null) {
                sum = account.CurrentYearValue;
                CurrentBalanceItem = account;
            }
            // With no current item the current sum is 0 and CurrentBalanceItem stays null, which
            // makes Position fall back to IntPosition.
            CurrentAccountSum = sum.GetValueOrDefault();
            sum = null;
            // A previous account whose CurrentAccountSum is null also gives a PreviousValue of 0.
            if (previousAccount != null && previousAccount.CurrentAccountSum != null) {
                sum = previousAccount.CurrentAccountSum.Value;
            }
            PreviousValue = sum.GetValueOrDefault();
        }

        /// <summary>
        /// Document rows always use the Negated sign for both years.
        /// </summary>
        public WpBilanzAccount(WpDocument document, double currentAccountSum, double previousValue)
        {
            CurrentAccountType = WpBilanzAccountType.Negated;
            PreviousAccountType = WpBilanzAccountType.Negated;
            if (document != null) {
                Name = document.Name;
                CurrentBalanceItem = document;
            }
            CurrentAccountSum = currentAccountSum;
            PreviousValue = previousValue;
        }

        /// <summary>
        /// Rows built from a bare name always use the Absolute sign and have no balance item, so
        /// their position comes from the setter or defaults to 100.
        /// </summary>
        public WpBilanzAccount(string name, double currentAccountSum, double previousValue)
        {
            CurrentAccountType = WpBilanzAccountType.Absolute;
            PreviousAccountType = WpBilanzAccountType.Absolute;
            Name = name;
            CurrentAccountSum = currentAccountSum;
            PreviousValue = previousValue;
        }

        /// <summary>
        /// Only read by Position when there is no CurrentBalanceItem, so setting Position on a row
        /// with a balance item has no visible effect.
        /// </summary>
        private int? IntPosition { get; set; }

        public Account PreviousAccount { get; private set; }
        public string Name { get; private set; }
        public double CurrentAccountSum { get; set; }
        public double DisplayCurrentAccountSum { get { return GetPrintedValue(CurrentAccountSum, CurrentAccountType); } }
        public IWpTreeItem CurrentBalanceItem { get; set; }
        /// <summary>
        /// The balance item's position wins over any set value; 100 is used only when neither
        /// exists.
        /// </summary>
        public int Position
        {
            get
            {
                if (CurrentBalanceItem != null) {
                    return CurrentBalanceItem.Position;
                }
                if (IntPosition.HasValue) {
                    return IntPosition.Value;
                }
                return 100;
            }
            set { IntPosition = value; }
        }
        public double PreviousValue { get; set; }
        public double DisplayPreviousValue { get { return GetPrintedValue(PreviousValue, PreviousAccountType); } }
        public WpBilanzAccountType CurrentAccountType { get; set; }
        public WpBilanzAccountType PreviousAccountType { get; set; }

        /// <summary>
        /// Absolute shows the magnitude and Negated flips the sign, so -250 prints as 250 for both
        /// types, while 250 prints as 250 for Absolute and -250 for Negated. Other types pass through
        /// unchanged. A null value prints as 0.
        /// </summary>
        public static double GetPrintedValue(double? val, WpBilanzAccountType accountType)
        {
            switch (accountType) {
                case WpBilanzAccountType.Absolute:
                    return Math.Abs(val.GetValueOrDefault());
                case WpBilanzAccountType.Negated:
                    return -val.GetValueOrDefault();
                default:
                    return val.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Current items become rows first, in input order, and the merge step then fills in or
        /// appends previous-year data.
        /// </summary>
        public static List<WpBilanzAccount> Create(IEnumerable<IWpTreeItem> accounts,
                                                   IEnumerable<Account> previousAccounts,
                                                   WpBilanzAccountType currentAccountType,
                                                   WpBilanzAccountType previousAccountType)
        {
            var ret = new List<WpBilanzAccount>();

            //current accounts
            foreach (var item in accounts) {
                ret.Add(new WpBilanzAccount(item, null, currentAccountType, previousAccountType));
            }
            // The merge removes matched accounts from the list it receives, so passing a copy
            // leaves the caller's sequence untouched.
            MergePreviousAccounts(ret, previousAccounts.ToList(), currentAccountType, previousAccountType);

            return ret;
        }

        public static void MergePreviousAccounts(List<WpBilanzAccount> bilanzAccounts, List<Account> previousAccounts,
                                                 WpBilanzAccountType currentAccountType,
                                                 WpBilanzAccountType previousAccountType)
        {
            if ((bilanzAccounts != null && bilanzAccounts.Any())
                || (previousAccounts != null && previousAccounts.Any())) {
                //check for mergable
                foreach (var item in bilanzAccounts) {
                    //mergable only on account items
                    if (item.CurrentBalanceItem != null) {
                        // Only assignment items that point to an account can be matched, so
                        // document rows and plain items keep a PreviousValue of 0.
                        var wpAssign = item.CurrentBalanceItem as AccountToWpDocumentAssignment;
                        if (wpAssign != null) {
                            //pointing to a account object
                            if (wpAssign.Account != null) {
                                //check for same account number in old list
                                var prevAccount = previousAccounts.FirstOrDefault(
                                                    previous =>
                                                    string.Equals(
                                                        previous.FullNumber, wpAssign.Account.FullNumber));
                                if (prevAccount != null) {
                                    //merge accounts
                                    item.PreviousAccount = prevAccount;
                                    item.PreviousValue = prevAccount.CurrentAccountSum.GetValueOrDefault();
                                    // Removing the match stops it from being paired twice and
                                    // leaves only unmatched accounts for the append loop below.
                                    previousAccounts.Remove(prevAccount);
                                }
                            }
                        }
                    }
                }

                //the left accounts in the prevous accounts
                var maxPositionOnCurrentItems = (from x in bilanzAccounts select x.Position).DefaultIfEmpty(0).Max() + 10;
                foreach (var item in previousAccounts) {
                    // A null current item gives the row a current sum of 0 and takes its name and
                    // previous value from the leftover account.
                    var bilItem = new WpBilanzAccount(null, item, currentAccountType, previousAccountType);
                    maxPositionOnCurrentItems += 10;
                    // The set value holds because these rows have no CurrentBalanceItem to
                    // override it.
                    bilItem.Position = maxPositionOnCurrentItems;
                    bilanzAccounts.Add(bilItem);
                }
            }
        }
    }
}
