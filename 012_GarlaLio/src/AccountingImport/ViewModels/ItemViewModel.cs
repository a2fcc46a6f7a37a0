/*
 * Wraps one Account record as a tree and list entry for the accounting import, passing its fields
 * through to the record and raising change notifications. Each command is built lazily on first
 * read and then reused; commands that add, delete, split or merge act through the shared
 * Repository and its MainViewModel list, often on items other than this one. Edits to Number and
 * Name first store the record's prior value, so CancelChanges can write it back and SaveChanges
 * can accept the edit once validation passes. Validation is exposed through IDataErrorInfo and
 * checks a number against every other account in the repository.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using MinoTia;
using GarlaLio.Commands;
using GarlaLio.AccountingImport.Services;
using GarlaLio.AccountingImport.View;
using GarlaLio.Models;
using Mindscape.LightSpeed;

namespace GarlaLio.AccountingImport.ViewModels
{
    public class ItemViewModel : TreeViewItemViewModel, IDataErrorInfo
    {
        #region Class Members

        /// <summary>
        /// Defines properties that are validated for this view-model.
        /// </summary>
        private static readonly string[] ValidatedProperties = new[]
            {
                "Number",
                "Name"
            };

        /// <summary>
        /// Keeps track of the object's original state for the purposes of cancelling changes.
        /// </summary>
        private readonly IDictionary<string, object> _propertiesModified = new Dictionary<string, object>();

        /// <summary>
        /// The wrapped record; every property below reads and writes it directly, and equality and
        /// hashing depend on its Id.
        /// </summary>
        public readonly Account Account;

        /// <summary>
        /// Shared with every view-model created from this one, so new, split and merged items see
        /// the same account collection and main list.
        /// </summary>
        private Repository _repo;
        private DelegateCommand _deleteAccountCommand;
        private DelegateCommand _newAccountCommand;
        private DelegateCommand _editCommand;
        private DelegateCommand _editSelectedCommand;
        private DelegateCommand _removeCommand;
        private DelegateCommand _setCanEditSelectedCommand;
        private DelegateCommand _splitAccountCommand;
        private DelegateCommand _mergeAccountCommand;

        #endregion // Class Members

        #region Constructor

        public ItemViewModel(Account item, Repository repo, TreeViewItemViewModel parent)
            : base(parent, false)
        {
            Account = item;
            _repo = repo;
        }

        #endregion // Constructor

        #region Commands

        /// <summary>
        /// Command for removing the current item from the import-list.
        /// </summary>
        public DelegateCommand RemoveCommand
        {
            get
            {
                // Created once and cached in the field, so bindings always get the same command
                // instance.
                if (_removeCommand == null)
                {
                    _removeCommand =
                        new DelegateCommand(() =>
                        {
                            // Raises the event only when a handler is attached; this view-model is
                            // both the sender and the ViewModel in the event arguments.
                            if (EventServices.DeleteEntityFromTree != null)
                            {
                                EventServices.DeleteEntityFromTree.Invoke(this,
                                    new TreeViewItemViewModelEventsArgs {ViewModel = this});
                            }
                        });
                }
                return _removeCommand;
            }
        }

        public DelegateCommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                {
                    _editCommand =
                        new DelegateCommand(() =>
                        {
                            EditItemWindow.ShowEditWindow(this);
                        });
                }
                return _editCommand;
            }
        }
        public DelegateCommand NewAccountCommand
        {
            get
            {
                if (_newAccountCommand == null)
                {
                    _newAccountCommand =
                        new DelegateCommand(() =>
                        {
                            // The new record starts with a placeholder number and name; it reaches
                            // the repository only after the create dialog confirms.
                            var acc = new Account(0, "Neues Konto", 0);
                            acc.Jahresabschluss = WpSingleton.Instance.CurrentJahresabschluss;
                            // Receives this item's Parent, so the new account becomes a sibling of
                            // this item rather than a child.
                            var accVm = new ItemViewModel(acc, _repo, Parent);

                            bool ok = EditItemWindow.ShowCreateWindow(accVm);
                            if (ok)
                            {
                                _repo.Accounts.Add(acc);
                                // Without a parent the item is top-level, so it goes into the main
                                // list and is selected there.
                                if (Parent != null)
                                {
                                    Parent.Children.Add(accVm);
                                }
                                else
                                {
                                    _repo.MainViewModel.ListItems.Add(accVm);
                                    _repo.MainViewModel.ListSelectedItem = accVm;
                                }
                            }
                        });
                }
                return _newAccountCommand;
            }
        }
        /// <summary>
        /// Command for deleting the Account under the selected item.
        /// </summary>
        public DelegateCommand DeleteAccountCommand
        {
            get
            {
                if (_deleteAccountCommand == null)
                {
                    _deleteAccountCommand =
                        new DelegateCommand(() =>
                        {
                            // Only Yes proceeds; No and Cancel both leave every account untouched.
                            var result =
                                SynMessageBox.Show("Möchten Sie dieses Konto/diese Konten wirklich löschen?", "Konto löschen",
                                    SynMessageBoxButtons.YesNoCancel, SynMessageBoxIcons.Warning);
                            if (result == SynMessageBoxResult.Yes)
                            {
                                // Acts on every selected list item, not only this one, and copies
                                // the selection into a list first so removal cannot change the
                                // sequence being looped over.
                                var selection = _repo.MainViewModel.GetSelectedItemsFromList().ToList();
                                foreach (var item in selection)
                                {
                                    _repo.RemoveAccount(item);
                                }
                            }
                        },
                        () => CanRemoveCommand);
                }
                return _deleteAccountCommand;
            }
        }

        public DelegateCommand SetCanEditSelectedCommand
        {
            get
            {
                if (_setCanEditSelectedCommand == null)
                {
                    _setCanEditSelectedCommand =
                        new DelegateCommand(() =>
                        {
                            // Copies the current selection state into CanEdit, which
                            // EditSelectedCommand's second argument reads.
                            CanEdit = IsSelected;
                        });
                }
                return _setCanEditSelectedCommand;
            }
        }

        public DelegateCommand EditSelectedCommand
        {
            get
            {
                if (_editSelectedCommand == null)
                {
                    _editSelectedCommand =
                        new DelegateCommand(() =>
                        {
                            EditItemWindow.ShowEditWindow(this);
                        },
                        () => CanEdit);
                }
                return _editSelectedCommand;
            }
        }

        public DelegateCommand SplitAccountCommand
        {
            get
            {
                if (_splitAccountCommand == null)
                {
                    _splitAccountCommand =
                        new DelegateCommand(() =>
                        {
                            var splitVms = SplitAccountWindow.ShowSplitWindow(this);
                            // A null or empty result means the split dialog produced nothing, so
                            // the repository is left unchanged.
                            if (splitVms != null && splitVms.Count > 0)
                            {
                                _repo.SplitAccount(this, splitVms);
                            }
                        },
                        () => CanSplit);
                }
                return _splitAccountCommand;
            }
        }
        public DelegateCommand MergeAccountCommand
        {
            get
            {
                if (_mergeAccountCommand == null)
                {
                    _mergeAccountCommand =
                        new DelegateCommand(() =>
                        {
                            // Checked again here because the list may have changed since the
                            // command state was last evaluated.
                            if (!CanMerge) return;

                            // Gathers every list item sharing this account's number; these are the
                            // split parts that the merge dialog shows and that MergeAccount
                            // receives.
                            var splitAccounts = _repo.MainViewModel.ListItems.Where(a => a.Account.Number == Account.Number).ToList();
                            ItemViewModel newAccount = MergeAccountWindow.ShowMergeWindow(this, splitAccounts);
                            if (newAccount != null)
                            {
                                // Eigentlicher Merge-Vorgang
                                _repo.MergeAccount(newAccount, splitAccounts);
                            }

                        }, () => CanMerge);
                }
                return _mergeAccountCommand;
            }
        }

        public DelegateCommand MoveToListCommand
        {
            get { return _repo.MainViewModel.MoveToListCommand; }
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// A plain auto-property that raises no change notification; SetCanEditSelectedCommand sets
        /// it.
        /// </summary>
        public bool CanEdit { get; set; }
        public bool CanSplit
        {
            // An account is splittable only while it has no SplitSuffix, so split parts cannot be
            // split again.
            get { return !Account.SplitSuffix.HasValue; }
        }
        public bool CanMerge
        {
            // True only for a split part that has at least one other list item with the same
            // number, e.g. suffixes 1 and 2 under one number.
            get { return Account.SplitSuffix.HasValue && _repo.MainViewModel.ListItems.Where(a => a.Account.Number == Account.Number).Count() > 1; }
        }
        public bool CanRemoveCommand
        {
            get { return CanSplit; }
        }

        /// <summary>
        /// Gets a value that indicates whether this ViewModel's view
        /// should display the drop cue when an item is pasted.
        /// </summary>
        public bool IsPasteTarget
        {
            get
            {
                // True only when the parent is a TargetViewModel that is itself marked as the
                // paste target; any other parent, or none, gives false.
                return this.Parent is TargetViewModel &&
                    ((TargetViewModel)this.Parent).IsPasteTarget;
            }
        }

        /// <summary>
        /// Gets / sets the value associated with the Number property.
        /// </summary>
        public int Number
        {
            get { return Account.Number; }
            set
            {
                if (value != Account.Number)
                {
                    // Snapshot is taken before the record changes, so the stored value is the one
                    // in effect before this edit.
                    SaveProperty("Number");
                    Account.Number = value;
                    OnPropertyChanged("Number");
                    // FullNumber is read from the record and may depend on Number, so it is
                    // announced as well.
                    OnPropertyChanged("FullNumber");
                }
            }
        }
        public string FullNumber
        {
            get { return Account.FullNumber; }
        }

        public string Name
        {
            get { return Account.Name; }
            set
            {
                if (value != Account.Name)
                {
                    SaveProperty("Name");
                    Account.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public double? PreviousValue
        {
            get { return Account.PreviousValue; }
            set
            {
                // PreviousValue, Value and ID do not call SaveProperty, so CancelChanges does not
                // restore them and IsUnsaved ignores their changes.
                if (value != Account.PreviousValue)
                {
                    Account.PreviousValue = value;
                    OnPropertyChanged("PreviousValue");
                }
            }
        }

        public double Value
        {
            get { return Account.Value; }
            set
            {
                if (value != Account.Value)
                {
                    Account.Value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public Guid ID
        {
            get { return Account.Id;}
            set
            {
                if (value != Account.Id)
                {
                    Account.Id = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// True once Number or Name has been edited since the last successful save or cancel.
        /// </summary>
        public bool IsUnsaved { get { return _propertiesModified.Count > 0; } }

        public ItemViewModel CreateMergeAccount(String name, IList<ItemViewModel> oldAccounts)
        {
            // New account holds the sum of all accounts
            ItemViewModel first = oldAccounts.First();
            // Reuses an existing repository account with the same number and SplitSuffix 0 when
            // there is one; otherwise a fresh record with only that number is created.
            var newAccount = _repo.Accounts.FirstOrDefault(a => a.Number == first.Number && a.SplitSuffix == 0) ?? new Account {Number = first.Number};
            newAccount.Name = name;
            // The merged value is the sum of the parts, e.g. parts of 120.5 and -20.5 give 100.0.
            newAccount.Value = oldAccounts.Sum(a => a.Account.Value);
            // Clearing the suffix makes the result an unsplit account again, so CanSplit becomes
            // true for it.
            newAccount.SplitSuffix = null;

            return new ItemViewModel(newAccount, _repo, null);
        }

        public ItemViewModel CreateSplitAccount(int index)
        {
            // Index n picks name n-1 from the array below, so index 1 gives the first name and
            // index 2 the second.
            if (index == 0) throw new ArgumentException("Index 0 is reserved for the parent of the split account");

            string[] refNames =
            {
                "Bspl: Forderungen (Soll-Saldo)", "Bspl: Forderungen (Haben-Saldo)"
            };
            // The part keeps this account's number and is told apart from it only by its suffix.
            var updatedAccount = new Account
            {
                Name = refNames[index - 1],
                Number = Account.Number,
                SplitSuffix = index
            };

            var accVm = new ItemViewModel(updatedAccount, _repo, null);
            return accVm;
        }
        #endregion // Public Interface

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Returning null means no object-level error is reported; errors appear only per
            // property through the indexer.
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return this.GetValidationError(propertyName); }
        }

        #endregion // IDataErrorInfo Members

        #region Validation

        /// <summary>
        /// Returns true if this object has no validation errors.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Stops at the first property with an error; only Number and Name are checked.
                foreach (string property in ValidatedProperties)
                {
                    if (GetValidationError(property) != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private string GetValidationError(string propertyName)
        {
            // Properties outside ValidatedProperties, such as Value, always count as valid.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string error = null;

            switch (propertyName)
            {
                case "Number":
                    error = this.ValidateAccountNumber();
                    break;
                case "Name":
                    error = this.ValidateDescription();
                    break;
            }

            return error;
        }

        private string ValidateAccountNumber()
        {
            // Excludes this view-model's own record by reference, so an account is never counted
            // as a duplicate of itself, and checks the Number already written to it.
            var existingNumbers = _repo.Accounts.Where(importItem => importItem != Account && importItem.Number == Account.Number).ToList();
            // Another account with the same number counts as a duplicate only when one is split
            // and the other is not, when neither is split, or when both are split with the same suffix. Split parts of
            // one number with different suffixes may coexist, e.g. suffixes 1 and 2 under the same
            // number pass.
            if (existingNumbers.Any(i => (i.SplitSuffix.HasValue != Account.SplitSuffix.HasValue) || (!i.SplitSuffix.HasValue && !Account.SplitSuffix.HasValue) || (i.SplitSuffix.HasValue && Account.SplitSuffix.HasValue && i.SplitSuffix.Value == Account.SplitSuffix.Value))) return "Kontonummer existiert bereits!";

            return null;
        }

        private string ValidateDescription()
        {
            if (IsStringMissing(Name)) return "Kontobezeichner darf nicht leer sein!";

            return null;
        }

        private static bool IsStringMissing(string value)
        {
            // Whitespace-only text such as three spaces counts as missing, just like null or an
            // empty string.
            return string.IsNullOrEmpty(value) || value.Trim() == string.Empty;
        }

        #endregion // Validation

        #region Controls & Cencel Intercace

        public bool SaveChanges()
        {
            // An invalid state keeps the snapshot, so the user can still cancel back to the
            // original values.
            if (IsValid)
            {
                _propertiesModified.Clear();
                return true;
            }
            return false;
        }

        public void CancelChanges()
        {
            // Reverts before clearing, because RevertChanges reads the snapshot that the next line
            // empties.
            RevertChanges();
            _propertiesModified.Clear();
            // RevertChanges writes to the record by reflection and bypasses the setters, so this
            // raises the notifications they would have raised.
            this.RaiseAllPropertyChanged();
        }

        private void SaveProperty(string propertyName)
        {
            if (Account != null)
                if (!_propertiesModified.ContainsKey(propertyName))
                {
                    // Looks the property up on the record by the same name as the view-model
                    // property, so each name passed in must also be a property of Account.
                    var original = Account.GetType().GetProperty(propertyName).GetValue(Account, null);
                    _propertiesModified.Add(propertyName, original);
                }
        }

        private void RevertChanges()
        {
            // revert all properties to original state, if they were modified
            if (Account != null)
            {
                foreach (var prop in _propertiesModified)
                {
                    Account.GetType().GetProperty(prop.Key).SetValue(Account, prop.Value, null);
                }
            }
        }

        public void RaiseAllPropertyChanged()
        {
            // Notifies every public property of this view-model, including commands and computed
            // flags such as CanMerge.
            foreach (PropertyInfo info in this.GetType().GetProperties())
            {
                this.OnPropertyChanged(info.Name);
            }
        }

        #endregion // Controls & Cencel Intercace

        #region Equals & Hashing

        public override bool Equals(object obj)
        {
            if (obj is ItemViewModel)
            {
                var other = obj as ItemViewModel;
                // Two items are equal when their record Ids match and their current FullNumber and
                // Name also match; changing either changes equality.
                return other.Account.Id == Account.Id && other.FullNumber == FullNumber && other.Name == Name;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Combines the same three values Equals compares, so equal items get equal hashes; the
            // result changes whenever FullNumber or Name is edited.
            return 7* Account.Id.GetHashCode() + 5 * FullNumber.GetHashCode() + Name.GetHashCode();
        }

        #endregion
    }
}
