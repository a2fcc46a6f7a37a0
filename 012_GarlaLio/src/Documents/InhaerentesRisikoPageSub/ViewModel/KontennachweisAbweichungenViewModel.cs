/*
 * Wraps each account of the given list that is not user-defined in a
 * KontennachweisAbweichungenAccount and exposes them as an observable collection; a null list
 * leaves the collection empty.
 */
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarlaLio.Documents.InhaerentesRisikoPageSub.ViewModel
{
    internal class KontennachweisAbweichungenViewModel
    {
        public ObservableCollection<KontennachweisAbweichungenAccount> Accounts { get; set; }

        public KontennachweisAbweichungenViewModel(List<Account> accounts)
        {
            Accounts = new ObservableCollection<KontennachweisAbweichungenAccount>();

            accounts?.Where(a => !a.IsUserdefined).ToList().ForEach(a => this.Accounts.Add(new KontennachweisAbweichungenAccount(a)));
        }
    }
}
