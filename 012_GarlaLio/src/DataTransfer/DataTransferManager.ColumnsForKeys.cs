using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using GarlaLio.DataAccess;
using GarlaLio.Helpers.Query;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using System.Windows.Documents;
using LinqToDB;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        /// <summary>
        /// Replaces the document data entries for the given keys on the target document with copies
        /// of the source document's entries. It does nothing unless a dossier import is active.
        /// </summary>
        private void AddColumnsForKeys(DbTransferInfo dbTransferInfo, GarlaLio.Models.WpSoftDatabase queryBuilder, params string[] columns)
        {
            if (dbTransferInfo.IsDbInUse(GarlaLioDbType.Xml_Importe_Dossier) == false) return;
            // All old target entries are deleted first, in a separate pass before the inserts, so
            // keys listed twice do not wipe rows inserted earlier in the same call.
            foreach (string column in columns)
            {
                using (GarlaLio.Models.WpSoftDatabase queryBuilderRep = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    queryBuilderRep.WpDocumentValues.Delete(v => v.PersistenceId == column && v.WpDocumentId == dbTransferInfo.CurrentWpDocument.Id);
            }
            foreach (string column in columns)
            {
                // Each copy gets a new id and the target document; key, value, context and detail
                // link come from the source entry.
                // The key and source document filter picks which source rows are copied; a key
                // with no source row leaves the target without that entry after the delete.
                using (GarlaLio.Models.WpSoftDatabase target = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    foreach (GarlaLio.Models.Entities.WpDocumentValue value in queryBuilder.WpDocumentValues.Where(v => v.PersistenceId == column && v.WpDocumentId == dbTransferInfo.CurrentTarget.Id).ToList())
                        target.Insert(new GarlaLio.Models.Entities.WpDocumentValue(value) { WpDocumentId = dbTransferInfo.CurrentWpDocument.Id });
            }
        }
    }
}
