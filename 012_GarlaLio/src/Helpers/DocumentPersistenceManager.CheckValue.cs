using System;
using System.Linq;
using WpSoftDatabase = GarlaLio.Models.WpSoftDatabase;

namespace GarlaLio
{
    public static partial class DocumentPersistenceManager
    {
        /// <summary>
        /// The tick (IsChecked) of the year-end closing's stored document of the standard document; null when
        /// the closing holds none. Nothing is created here, so <paramref name="updateMasterData"/> (as in
        /// GetWpDocument) writes nothing.
        /// </summary>
        public static bool? GetDocumentCheckValue(Guid defaultDocumentId, Guid jahresabschlussId, bool updateMasterData)
        {
            using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            return db.WpDocuments.FirstOrDefault(d => d.JahresabschlussId == jahresabschlussId && d.WpDefaultDocumentId == defaultDocumentId)?.IsChecked;
        }
    }
}
