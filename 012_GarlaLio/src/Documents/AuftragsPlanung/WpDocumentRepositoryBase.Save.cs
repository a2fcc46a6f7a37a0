using GarlaLio.Models;

namespace GarlaLio.MVVM
{
    public partial class WpDocumentRepositoryBase
    {
        /// <summary>
        /// Writes the documents the repository holds on the given connection; the base holds none.
        /// </summary>
        public virtual void Save(WpSoftDatabase db)
        {
        }
    }
}
