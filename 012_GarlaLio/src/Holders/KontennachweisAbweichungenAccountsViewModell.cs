/*
 * Holds the view model behind the account-differences control. AccountCollection wraps each
 * account that is not user-defined in a KontennachweisAbweichungenAccount inside an observable
 * collection. The wrapper forwards number, name, values and differences from the underlying
 * Account. It also adds an IsSelected flag, which PrintRow exposes and which the control uses to
 * decide which accounts are persisted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio;
using GarlaLio.Documents;
using GarlaLio.Documents.InhaerentesRisikoPageSub;
using GarlaLio.Documents.InhaerentesRisikoPageSub.ViewModel;
using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// Wraps only accounts that are not user-defined; a null list yields an empty collection.
    /// </summary>
    internal class AccountCollection
    {
        public AccountCollection(List<Account> accounts)
        {
            Accounts = new ObservableCollection<KontennachweisAbweichungenAccount>();

            // User-defined accounts are dropped here, so they can never be selected or persisted
            // through this collection.
            if (accounts != null)
                accounts.Where(a => !a.IsUserdefined).ToList().ForEach(a => this.Accounts.Add(new KontennachweisAbweichungenAccount(a)));
        }

        public ObservableCollection<KontennachweisAbweichungenAccount> Accounts { get; set; }
    }
}

namespace GarlaLio.Documents.InhaerentesRisikoPageSub.ViewModel
{
    public class KontennachweisAbweichungenAccount : Interface.Printing.IRowVm
    {
        private readonly Account _account;

        public KontennachweisAbweichungenAccount(Account account)
        {
            _account = account;
        }

        /// <summary>
        /// Selection lives only on the wrapper, so rebuilding the collection starts with every
        /// account unselected.
        /// </summary>
        public bool IsSelected { get; set; }
        public Guid Id => _account.Id;
        public string FullNumber => _account.FullNumber;
        public string Name => _account.Name;
        public double DisplayValue => _account.DisplayValue;
        public double DisplayPreviousValue => _account.DisplayPreviousValue;

        public bool PrintRow => IsSelected == true;

        public double ValueDifference => _account.ValueDifference;

        public object ValueDifferencePercent => _account.ValueDifferencePercent;
    }
}
