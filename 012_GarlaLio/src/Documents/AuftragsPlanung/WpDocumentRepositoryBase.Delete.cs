using System.Collections.Generic;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM
{
    public partial class WpDocumentRepositoryBase
    {
        /// <summary>
        /// Deletes the given documents with their dependents on the given connection
        /// (NichtNachvollzogeneBuchungenPage.SavePage: the documents of deleted reclassification records).
        /// </summary>
        public virtual void Delete(WpSoftDatabase db, List<WpDocument> documents)
        {
            foreach (var document in documents)
            {
                db.CascadingDelete(document, true);
            }
        }
    }
}
