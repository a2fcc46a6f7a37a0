using System;
using System.Linq;
using System.Windows;
using GarlaLio.Accounting.Documents;
using GarlaLio.Models;
using GarlaLio.Documents.Helpers;
using MinoTia;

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
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                RefreshResult(true);
                // The document ID is remembered only after its data loads; an exception while
                // loading skips this.
                AppSettings.Instance.RememberDocument(WpDocument.Id);
            }
        }

        /// <summary>
        /// Called by the constructor with false; no code of this build shows what it does, so it
        /// does nothing.
        /// </summary>
        private void PoolF26nalMaterialAndSC(bool value)
        {
        }

        /// <summary>
        /// Where LoadPage remembers the document it loaded; nothing reads the remembered id.
        /// </summary>
        private sealed class AppSettings
        {
            public static readonly AppSettings Instance = new AppSettings();

            public Guid? RememberedDocumentId { get; private set; }

            public void RememberDocument(Guid documentId)
            {
                RememberedDocumentId = documentId;
            }
        }
    }
}
