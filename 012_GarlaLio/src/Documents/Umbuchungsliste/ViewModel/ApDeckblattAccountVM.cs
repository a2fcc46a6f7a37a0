/*
 * Wraps an Account as a record view model whose rows are ApDeckblattRowVM, leaving all setup to
 * BaseRecord.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public class ApDeckblattAccountVM : BaseRecord<ApDeckblattRowVM> 
    {
        public ApDeckblattAccountVM(Account account)
            : base(account)
        {
            
        }
    }
}
