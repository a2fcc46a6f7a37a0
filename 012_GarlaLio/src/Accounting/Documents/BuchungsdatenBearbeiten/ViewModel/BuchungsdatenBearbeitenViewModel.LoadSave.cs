using System.Linq;
using GarlaLio.Models;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, IPersistentViewModel
    {
        /// <summary>
        /// Loads the documents, accounts and account assignments of the year the dialog edits
        /// (JahresabschlussForAccounting) into a new Repository, which the import adds to and the
        /// save writes back; right after loading nothing counts as modified.
        /// </summary>
        private void InitializeViewModel()
        {
            Repository = new WpTreeRepository();
            var jahresabschlussId = WpSingleton.Instance.JahresabschlussForAccounting.Id;
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                Repository.Documents = db.WpDocuments.Where(document => document.JahresabschlussId == jahresabschlussId).ToList();
                Repository.AllAccounts = db.Accounts.Where(account => account.JahresabschlussId == jahresabschlussId).OrderBy(account => account.Number).ToList();
                var accountIds = Repository.AllAccounts.Select(account => account.Id).ToList();
                Repository.Assignments = db.AccountToWpDocumentAssignments.Where(assignment => accountIds.Contains(assignment.AccountId)).ToList();
            }
            Repository.ClearEntityState(true);
        }

        /// <summary>
        /// Writes the repository's changes (imported and edited accounts, assignments, documents)
        /// to the database.
        /// </summary>
        public void SaveModifiedBuchungsdaten()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                Repository.Save(db);
            }
        }
    }
}
