using System.Linq;
using System.Windows;
using GarlaLio.Accounting.Documents;
using GarlaLio.Models;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Accounting.Documents
{
    public class GrundsatzfragenAllgemeingueltigPage : GrundsatzfragenPage
    {
        public GrundsatzfragenAllgemeingueltigPage()
        {
            PoolF26nalMaterialAndSC(false);

            // The signature and every preset button in the logical tree are shown on this page.
            DocumentSignature.Visibility = Visibility.Visible;
            UIHelper.FindLogicalChildren<PresetButton>(this).ToList()
                .ForEach(x => x.Visibility = Visibility.Visible);
        }

        /// <inheritdoc />
        /// <summary>
        /// Load content from the database.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            // The connection lives only for this load and is disposed when the block ends.
            using (var db = new WpSoftDatabase(DatabaseInfo.Instance.ConnectionString))
            {
                DataSetter.LoadData(db, Document);
                // The document ID is remembered only after its data loads; an exception in
                // LoadData skips this.
                AppSettings.Instance.RememberDocument(Document.ID);
            }
        }
    }
}
