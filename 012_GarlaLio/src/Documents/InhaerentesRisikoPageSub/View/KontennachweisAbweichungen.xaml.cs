/*
 * Saves and restores which accounts are marked for printing as one semicolon-separated string.
 * GetPersistenceValue builds that string from the selected rows of the AccountCollection in
 * DataContext. SetPersistenceValue stores a string as the baseline and marks the matching accounts
 * as selected. _originalViewModelIds is the shared baseline: IsDirty compares against it, and
 * ClearDirty resets it. When the DataContext later changes, the stored string is applied again, so
 * SetPersistenceValue may run before the data context is set.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Holders;
using GarlaLio.Models.Entities;
using GarlaLio.Documents.InhaerentesRisikoPageSub.ViewModel;

namespace GarlaLio.Documents.InhaerentesRisikoPageSub.View
{
    /// <summary>
    /// Interaction logic for KontennachweisAbweichungen.xaml
    /// </summary>
    public partial class KontennachweisAbweichungen : UserControl
    {        
        /// <summary>
        /// Last persisted or restored selection string. It stays null until SetPersistenceValue or
        /// ClearDirty runs.
        /// </summary>
        private string _originalViewModelIds = null;

        public KontennachweisAbweichungen()
        {
            InitializeComponent();
            DataContextChanged += KontennachweisAbweichungen_DataContextChanged;
        }

        public bool IsDirty => GetPersistenceValue() != _originalViewModelIds;

        public void ClearDirty()
        {
            this._originalViewModelIds = GetPersistenceValue();
        }

        private void KontennachweisAbweichungen_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = DataContext as AccountCollection;

            // Nothing is reapplied when there is no AccountCollection or no stored selection.
            if (vm == null || string.IsNullOrEmpty(_originalViewModelIds))
                return;

            this.SetPersistenceValue(_originalViewModelIds);
        }

        public string GetPersistenceValue()
        {
            var vm = DataContext as AccountCollection;

            if (vm == null)
                return String.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (var account in vm.Accounts)
            {
                if (account.PrintRow)
                {
                    if (sb.Length > 0)
                        sb.Append(';');
                    // An empty Id falls back to the account number. For example, selected accounts
                    // with Id g1 and with an empty Id and number 4711 give "g1;4711".
                    if (!Guid.Empty.Equals(account.Id))
                        sb.Append(account.Id);
                    else
                        sb.Append(account.FullNumber);
                }
            }
            return sb.ToString();
        }

        public void SetPersistenceValue(string value)
        {
            _originalViewModelIds = value;
            var vm = DataContext as AccountCollection;

            if (vm == null)
                return;

            // Selections are only ever set to true here; accounts that are already selected but
            // not in the string stay selected.
            var items = value.Split(';');
            foreach(var item in items)
            {
                // An entry is matched first by account number, ignoring case, and only then parsed
                // as a Guid and matched by Id.
                var account = vm.Accounts.FirstOrDefault(a => a.FullNumber.Equals(item, StringComparison.OrdinalIgnoreCase));
                if (account == null && Guid.TryParse(item, out var guidItem))
                    account = vm.Accounts.FirstOrDefault(a => a.Id == guidItem);
                if (account != null)
                {
                    account.IsSelected = true;
                }
            }

        }
    }
}
