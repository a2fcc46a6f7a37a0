/*
 * Wraps an AccountingRecord as a record view model holding ApDeckblattRowVM rows, with all setup
 * done by BaseRecord.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public class ApDeckblattRecordVM : BaseRecord<ApDeckblattRowVM>
    {
        public ApDeckblattRecordVM(AccountingRecord accountingRecord) 
            : base(accountingRecord)
        {
        }
    }
}
