using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
    /// <summary>
    /// Interaction logic for SplitAccountWindow.xaml
    /// </summary>
    public partial class SplitAccountWindow : BaseEditAccountWindow, INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Erstellt eine neues Fenster zum Aufteilen von Buchungsdaten
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="sourceAccount">der auf zu teilende Eintrag</param>
        /// <param name="newAccounts">eine Liste der neuen Buchungsdaten</param>
        public SplitAccountWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocAssignmentTreeItem sourceAccount,
            IList<WpDocAssignmentTreeItem> newAccounts)
        {
            OldAccount = new AccountInfo(viewModel, sourceAccount);
            NewAccounts = new ObservableCollection<AccountInfo>();
            InitializeComponent();

            Init(AddButton, RemoveButton, viewModel, newAccounts);
            // OK stays disabled until a check of GetIsValid enables it; ShowSplitWindow does this
            // once after construction.
            AddButton.IsEnabled = false;

            // Werte zum Splitten berechnen, falls vorhandenen sind  
            InitializeFields(sourceAccount, newAccounts);
        }

        #region Validation

        // Dictionary to hold the error messages for the properties in error.
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        #region Implementation of INotifyPropertyChanged

        private PropertyChangedEventHandler _PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // The handler list is changed by compare-and-swap, repeating until no concurrent
                // add or remove has replaced the delegate in between.
                var handler = _PropertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    var value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, comparand);
                } while (handler != comparand);
            }
            remove
            {
                var handler = _PropertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    var value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, comparand);
                } while (handler != comparand);
            }
        }

        /// <summary>
        /// Notifies the that property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyThatPropertyChanged(string propertyName)
        {
            _PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private AccountInfo _OldAccount;

        public AccountInfo OldAccount
        {
            get => _OldAccount;
            set => _OldAccount = value;
        }

        #region zugehörige Konten

        private const int MinAccounts = 2;
        private const int MaxAccounts = 3;

        private ObservableCollection<AccountInfo> _NewAccounts;

        public ObservableCollection<AccountInfo> NewAccounts
        {
            get => _NewAccounts;
            private set => _NewAccounts = value;
        }

        /// <summary>
        /// Summe der neuen Buchungsdaten
        /// </summary>
        public double NewAccountsSum => NewAccounts.Sum(o => o.Value);

        /// <summary>
        /// Restbetrag des ursprünglichen Accounts
        /// </summary>
        public double OldAccountSum => OldAccount.Value;

        /// <summary>
        /// Ruft die Validierungsnachrichten
        /// </summary>
        public string Error => string.Empty;

        /// <summary>
        /// Das Event zum Aktualisieren der Berechnungen neu anstoßen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                var expression =
                    textBox.GetBindingExpression(TextBox.TextProperty);
                // Because the value binding is Explicit, leaving the box is one of the places
                // where typed text reaches the bound Value at all.
                expression?.UpdateSource();
            }
        }

        #endregion

        /// <summary>
        /// Hat genau eines der neuen Konten keinen Betrag, erhält es den Restbetrag des ursprünglichen Kontos.
        /// Die Änderung wird so also nur auf einen Wert übertragen.
        /// </summary>
        /// <param name="textBox"></param>
        private void SyncZeroResidue(TextBox textBox)
        {
            if (textBox != null)
            {
                if (NewAccounts.Count >= MinAccounts)
                {
                    var expression =
                        textBox.GetBindingExpression(TextBox.TextProperty);
                    // The value box binds with UpdateSourceTrigger=Explicit, so the typed text
                    // must be pushed into the bound AccountInfo before the sums below are
                    // computed.
                    expression?.UpdateSource();

                    // Values closer to zero than 0.01 count as empty, so a rounding leftover does
                    // not make a part look filled.
                    var possibleAccounts = NewAccounts.Where(o => Math.Abs(o.Value) < 0.01).ToList();
                    // The remainder is given out only when exactly one part is empty; with two or
                    // more empty parts nothing is assigned, because it would be unclear which one
                    // should take it.
                    if (possibleAccounts.Count() == 1)
                    {
                        var accounts = possibleAccounts.First();

                        // Example: old value 100.00, parts 60.00, 0 and 25.00 give a sum of 85.00,
                        // so the empty part receives 15.00. A difference below 0.01 counts as
                        // balanced and leaves the value untouched.
                        if (accounts != null && Math.Abs(NewAccountsSum - OldAccount.Value) >= 0.01)
                            accounts.Value = OldAccount.Value - NewAccountsSum;
                    }
                }
            }
        }

        private void textValueChanged(object sender, RoutedEventArgs e)
        {
            // The OK button is enabled again on every edit, based on the GetIsValid state of the base
            // class.
            AddButton.IsEnabled = GetIsValid();
            // Raising a change for NewAccountsSum makes WPF re-read the total label.
            NotifyThatPropertyChanged(nameof(NewAccountsSum));
        }

        #region internal functions

        /// <summary>
        /// Speichert dier aktuellen Texte als Werte ins ViewModel
        /// </summary>
        /// <param name="targetItems">die bestehenden Items</param>
        /// <param name="viewModel">das ViewModel</param>
        protected override void StoreValues(IList<WpDocAssignmentTreeItem> targetItems,
            BuchungsdatenBearbeitenViewModel viewModel)
        {
            // Parts are written back by position, so targetItems must hold at least as many
            // entries as NewAccounts, in the same order.
            for (int n = 0; n < NewAccounts.Count; n++)
            {
                targetItems[n].Account.Name = NewAccounts[n].Name;
                targetItems[n].Account.Value = NewAccounts[n].Value;
            }
        }

        /// <summary>
        /// Anzeigen des Fensters zum Splitten der Buchungsdaten
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="oldAccount"></param>
        /// <param name="newAccounts">Vorwerte</param>
        /// <returns></returns>
        public static IList<WpDocAssignmentTreeItem> ShowSplitWindow(BuchungsdatenBearbeitenViewModel viewModel,
            WpDocAssignmentTreeItem oldAccount, IList<WpDocAssignmentTreeItem> newAccounts)
        {
            var window = new SplitAccountWindow(viewModel, oldAccount, newAccounts);

            // The state is checked once before the dialog opens, so preset values that are already
            // valid can be confirmed right away.
            window.AddButton.IsEnabled = window.GetIsValid();

            var value = window.ShowDialog();

            // The dialog result is not checked; the caller receives whatever SavedItems the base
            // class provides.
            return window.SavedItems;
        }

        /// <summary>
        /// Fügt ein weiteres Konto hinzu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddAccount_OnClick(object sender, RoutedEventArgs e)
        {
            // A new part is offered only while the parts do not yet add up to the old value; once
            // they match to within 0.01, adding a part is refused with a hint.
            if (Math.Abs(NewAccountsSum - OldAccount.Value) >= 0.01)
            {
                // The new part starts with value 0 and its one-based position as text, so
                // SyncZeroResidue can hand it the open remainder.
                var newAccount = new WpDocAssignmentTreeItem(null, null,
                    new Account(0,
                        string.Format("{0}", NewAccounts.Count + 1), 0, null),
                    new AccountToWpDocumentAssignment());

                var location = OldAccount.AccountVM;
                var enumerable = new List<WpDocAssignmentTreeItem>();
                enumerable.Add(newAccount);
                InitializeFields(location, enumerable);
            }
            else
            {
                var result = SynMessageBox.Show(this, "Notification",
                    "SplitNotAllowedHint", SynMessageBoxButton.OK,
                    SynMessageBoxIcons.Information);
                return;
            }
        }

        /// <summary>
        /// Initialisiert die Textfelder
        /// </summary>
        /// <param name="sourceAccount">das ursprüngliche Konto</param>
        /// <param name="newAccounts">Liste der neuen Buchungsdaten</param>
        private void InitializeFields(WpDocAssignmentTreeItem sourceAccount, IList<WpDocAssignmentTreeItem> newAccounts)
        {
            if (sourceAccount != null)
            {
                if (newAccounts != null)
                {
                    // The limit is checked against the current count before adding, so a call that
                    // passes several items at once can go past MaxAccounts.
                    if (NewAccounts.Count < MaxAccounts)
                    {
                        foreach (var account in newAccounts)
                        {
                            // Each new part is tied to the source account by RootAccountId and takes over
                            // its rule definition set.
                            account.Account.RootAccountId = sourceAccount.Account.Id;
                            account.Assignment.RuleDefinitionsetId = sourceAccount.Assignment.RuleDefinitionsetId;

                            var newAccount = new AccountInfo(OldAccount.ViewModel, account);

                            // doppelte Einträge vermeiden
                            if (!items.Contains(account))
                                items.Add(account);

                            // Duplicates are skipped both in the items passed to the base class
                            // and in the displayed list, so calling this twice with the same items
                            // adds nothing.
                            if (!NewAccounts.Contains(newAccount))
                                NewAccounts.Add(newAccount);
                        }

                        UpdateIndexStrings();
                    }
                    else
                    {
                        var result = SynMessageBox.Show(this, "Notification",
                            "NoMoreAccountsAllowedHint",
                            SynMessageBoxButton.OK, SynMessageBoxIcons.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Entfernt ein Konto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveAccount_OnClick(object sender, RoutedEventArgs e)
        {
            // At least MinAccounts parts must remain; removal is refused with a hint once only
            // that many are left.
            if (NewAccounts.Count() <= MinAccounts)
            {
                var result = SynMessageBox.Show(this, "Notification",
                    "RequiredAccountsHint", SynMessageBoxButton.OK,
                    SynMessageBoxIcons.Information);
                return;
            }

            if (sender is Button button)
            {
                // der Tag der Schaltfläche kennzeichnet das zu entfernende Konto
                var clickedItem = button.Tag;
                if (clickedItem != null)
                {
                    if (!string.IsNullOrEmpty(clickedItem.ToString()))
                    {
                        // The button Tag is bound to IndexString, so the part to remove is looked
                        // up by that string; the first match is taken.
                        var newAccount = NewAccounts.FirstOrDefault(o => o.IndexString == clickedItem.ToString());

                        // findet den zugehörigen Account und löscht ihn aus der Liste
                        if (newAccount != null)
                        {
                            var removeNewAccount = NewAccounts.Remove(newAccount);

                            // zugehöriges TreeViewItem ebenfalls entfernen
                            var oldAccount =
                                items.FirstOrDefault(o => o.Assignment.Id == newAccount.AccountVM.Assignment.Id);

                            if (oldAccount != null)
                                items.Remove(oldAccount);
                        }

                        // Positions are numbered again after a removal so the index labels stay
                        // gapless, starting at 1.
                        UpdateIndexStrings();
                    }
                }
            }

            // Auslösen
            AddButton.IsEnabled = GetIsValid();
            NotifyThatPropertyChanged(nameof(NewAccountsSum));
        }

        /// <summary>
        /// Position aktualisieren
        /// </summary>
        private void UpdateIndexStrings()
        {
            for (int index = 0; index < NewAccounts.Count; index++)
            {
                // The one-based index is written into the account's split suffix first, and the
                // displayed IndexString is then read back from its full number.
                NewAccounts[index].AccountVM.Account.SplitSuffix = index + 1;
                NewAccounts[index].IndexString = NewAccounts[index].AccountVM.Account.FullNumber;
            }
        }

        private void Value_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Update during loading of window for following automatic update of total sum label
            SyncZeroResidue(sender as TextBox);
        }

        private void Value_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Tab moves focus away from the box, so the remainder is assigned at that moment and
            // the total is refreshed.
            if (e.Key.Equals(Key.Tab))
            {
                SyncZeroResidue(sender as TextBox);
                NotifyThatPropertyChanged(nameof(NewAccountsSum));
            }
        }

        #region Implementation of IDataErrorInfo

        /// <summary>
        /// Returns an empty string when the property has no entry in _errors.
        /// </summary>
        public string this[string columnName] =>
            _errors.ContainsKey(columnName)
                ? _errors[columnName]
                : string.Empty;

        #endregion

        #endregion

        #endregion
    }
}
