/*
 * Builds balance-sheet rows that pair a current-year item with a prior-year account, and works out
 * the values each row shows. Create wraps every current item in a row and then calls
 * MergePreviousAccounts. That method attaches prior-year accounts to rows by account id and
 * appends the unmatched accounts as extra rows after the highest position. The display properties
 * pass the stored sums through GetPrintedValue, using the account type of each column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using GarlaLio.Interface;

namespace GarlaLio.Models.Entities
{
    public class WpBilanzAccount
    {
        /// <summary>
        /// The name comes from the current item, then from the previous account, then falls back to
        /// an empty name. The current sum is read only from the current item, and the previous
        /// value only from the previous account.
        /// </summary>
        public WpBilanzAccount(IWpTreeItem account, Account previousAccount, WpBilanzAccountType currentAccountType, WpBilanzAccountType previousAccountType, WpSoftDatabase db, bool isAccountingModuleActive)
        {
            this.PreviousAccountType = previousAccountType;
            this.CurrentAccountType = currentAccountType;

            PreviousAccount = previousAccount;

            this.Name = account != null ? account.Name : (previousAccount != null ? previousAccount.Name : "");

            double? randomTempVal = null;
            if (account != null)
            {
                randomTempVal = account.CurrentYearValue;
                this.CurrentBalanceItem = account;
            }
            // A missing current account gives a sum of 0, not null. The same applies to a missing
            // PreviousValue below.
            this.CurrentAccountSum = randomTempVal.GetValueOrDefault();

            randomTempVal = null;
            if (previousAccount != null)
            {
                var prevValueTemp = previousAccount.PreviousValue;
                randomTempVal = prevValueTemp.GetValueOrDefault();
            }

            this.PreviousValue = randomTempVal.GetValueOrDefault();
        }



        /// <summary>
        /// Both columns are Absolute here. A null document leaves Name and CurrentBalanceItem
        /// unset, so Position then falls back to the stored value.
        /// </summary>
        public WpBilanzAccount(WpDocument document, double currentAccountSum, double previousValue)
        {
            this.PreviousAccountType = WpBilanzAccountType.Absolute;
            this.CurrentAccountType = WpBilanzAccountType.Absolute;
            if (document != null)
            {
                this.Name = document.Name;
                this.CurrentBalanceItem = document;
            }


            this.CurrentAccountSum = currentAccountSum;
            this.PreviousValue = previousValue;
        }
        public WpBilanzAccount(string name, double currentAccountSum, double previousValue)
        {
            // Free-text rows use Original, so their values print without any change of sign.
            this.PreviousAccountType = WpBilanzAccountType.Original;
            this.CurrentAccountType = WpBilanzAccountType.Original;
            this.Name = name;



            this.CurrentAccountSum = currentAccountSum;
            this.PreviousValue = previousValue;
        }

        public static double GetPrintedValue(double? val, WpBilanzAccountType accountType)
        {
            switch (accountType)
            {
                // Absolute rows print as a magnitude: both -250 and 250 show as 250. Negated rows
                // flip the sign, so -250 shows as 250 and 250 shows as -250. Original and
                // unknown types print the raw value. A null value prints as 0 in every case.
                case WpBilanzAccountType.Absolute:
                    return Math.Abs(val.GetValueOrDefault());
                case WpBilanzAccountType.Negated:
                    return -val.GetValueOrDefault();

                case WpBilanzAccountType.Original:
                default:

                    return val.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Every row starts with no previous account and a previous value of 0. The merge fills
        /// these in afterwards. ToList hands the merge its own list, so the removals it makes do
        /// not touch the caller's sequence.
        /// </summary>
        public static List<WpBilanzAccount> Create(IEnumerable<IWpTreeItem> accounts, IEnumerable<Account> previousAccounts, WpBilanzAccountType currentAccountType, WpBilanzAccountType previousAccountType, WpSoftDatabase db, bool isAccountingModuleActive)
        {
            var result = new List<WpBilanzAccount>();
            foreach (var account in accounts)
            {
                result.Add(new WpBilanzAccount(account, null, currentAccountType, previousAccountType, db, isAccountingModuleActive));
            }


            MergePreviousAccounts(result, previousAccounts.ToList(), currentAccountType, previousAccountType, db, isAccountingModuleActive);

            return result;
        }


        public static void MergePreviousAccounts(List<WpBilanzAccount> bilanzAccounts, List<Account> previousAccounts, WpBilanzAccountType currentAccountType, WpBilanzAccountType previousAccountType, WpSoftDatabase db, bool isAccountingModuleActive)
        {
            // Nothing happens when either list is null or empty. With no current rows, the
            // previous accounts are not appended either.
            if (bilanzAccounts != null && bilanzAccounts.Any() && previousAccounts != null && previousAccounts.Any())
            {
                foreach (var bilanzAccount in bilanzAccounts)
                {
                    // Only rows whose current item is an AccountToWpDocumentAssignment with an
                    // account can be matched. All other rows keep the previous value they were
                    // built with.
                    var assignment = bilanzAccount.CurrentBalanceItem as AccountToWpDocumentAssignment;
                    if (assignment != null)
                    {
                        if (assignment.Account != null)
                        {
                            // The first previous account with the same Id wins. Because it is
                            // removed below, a later row with the same account id gets the next
                            // duplicate or none.
                            var pAccount = previousAccounts.FirstOrDefault(ce => ce.Id == assignment.Account.Id);
                            if (pAccount != null)
                            {
                                bilanzAccount.PreviousAccount = pAccount;
                                bilanzAccount.PreviousValue = pAccount.PreviousValue.GetValueOrDefault();
                                // The removal leaves only unmatched accounts in the list, and the
                                // loop below turns each of them into an appended row.
                                var pp = previousAccounts.Remove(pAccount);

                            }
                        }
                    }
                }

                // The gap of 10 is added here and again before each row is assigned. For example,
                // with a maximum position of 40, lastPosition becomes 50 and the appended rows get
                // 60, 70 and so on.
                int lastPosition = bilanzAccounts.Select(ca => ca.Position).DefaultIfEmpty<int>(0).Max() + 10;
                foreach (var prevAccount in previousAccounts)
                {
                    // Appended rows have no current item, so their current sum is 0. Their name
                    // comes from the previous account, and Position returns the value set just
                    // below.
                    var newitem = new WpBilanzAccount(null, prevAccount, currentAccountType, previousAccountType, db, isAccountingModuleActive);
                    lastPosition += 10;
                    newitem.Position = lastPosition;
                    bilanzAccounts.Add(newitem);
                }

            }
        }

        public Account PreviousAccount { get; private set; }

        public string Name { get; private set; }

        public double CurrentAccountSum { get; set; }
        /// <summary>
        /// The current sum is shaped by the current column's type, so a Negated row holding 120
        /// displays -120.
        /// </summary>
        public double DisplayCurrentAccountSum
        {
            get
            {
                return (double)GetPrintedValue(this.CurrentAccountSum, this.CurrentAccountType);
            }
        }

        public IWpTreeItem CurrentBalanceItem { get; set; }

        private int? _Position = null;

        /// <summary>
        /// While CurrentBalanceItem is set, the item's own position wins and the stored value is
        /// ignored. Without an item, an unset stored value reads as 0.
        /// </summary>
        public int Position
        {
            get
            {
                if (CurrentBalanceItem != null)
                {
                    return CurrentBalanceItem.Position;
                }
                else
                {
                    return _Position != null ? _Position.Value : 0;
                }
            }
            set
            {
                _Position = value;
            }
        }


        public double PreviousValue { get; set; }

        /// <summary>
        /// The previous column uses its own type, which can differ from the current column, so one
        /// row may show the two years with different sign rules.
        /// </summary>
        public double DisplayPreviousValue
        {
            get
            {
                return (double)GetPrintedValue(this.PreviousValue, this.PreviousAccountType);
            }
        }

        public WpBilanzAccountType CurrentAccountType { get; set; }

        public WpBilanzAccountType PreviousAccountType { get; set; }


    }
}
