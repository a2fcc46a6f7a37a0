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

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        /// <summary>
        /// Replaces the document data entries for the given keys on the target document with copies
        /// of the source document's entries. It does nothing unless a dossier import is active.
        /// </summary>
        private void AddColumnsForKeys(DbTransferInfo dbTransferInfo, QueryBuilder queryBuilder, params string[] columns)
        {
            if (dbTransferInfo.IsDbInUse(GarlaLioDbType.Xml_Importe_Dossier) == false) return;
            // All old target entries are deleted first, in a separate pass before the inserts, so
            // keys listed twice do not wipe rows inserted earlier in the same call.
            foreach (string column in columns)
            {
                QueryBuilder queryBuilderRep = queryBuilder;
                string table = VATDocumentData.Table;
                string[] where = new string[]
                {
                    VATDocumentData.FLD_KEY + " = '",
                    column?.Replace("'", "''"),
                    "' AND " + VATDocumentData.FLD_DOCUMENT_GUID + " = '",
                    dbTransferInfo.TargetDocument.Guid.ToString(),
                    "'"
                };
                queryBuilderRep.Delete(table, string.Concat(where));
            }
            foreach (string column in columns)
            {
                Dictionary<string, IValue> values = new Dictionary<string, IValue>();
                values.Add(VATDocumentData.FLD_GUID, Constant.Column(QueryConstants.SqlNewGuid));
                values.Add(VATDocumentData.FLD_KEY, Constant.Column(VATDocumentData.FLD_KEY));
                values.Add(VATDocumentData.FLD_VALUE, Constant.Column(VATDocumentData.FLD_VALUE));
                values.Add(VATDocumentData.FLD_TYPE, Constant.Column(VATDocumentData.FLD_TYPE));
                values.Add(VATDocumentData.FLD_SORT, Constant.Column(VATDocumentData.FLD_SORT));
                values.Add(VATDocumentData.FLD_DOCUMENT_GUID, Constant.Value(dbTransferInfo.TargetDocument.Guid));
                // The creator and editor are set to the current database user, not copied from the
                // source rows.
                values.Add(base_UserField.FLD_ERSTELLER, Constant.Column(QueryConstants.SqlCurrentUser));
                values.Add(base_UserField.FLD_BEARBEITER, Constant.Column(QueryConstants.SqlCurrentUser));
                ColumnValues columnValues = new ColumnValues(values);
                ColumnValues whereValues = new ColumnValues();
                // The key and source document filter picks which source rows are copied; a key
                // with no source row leaves the target without that entry after the delete.
                whereValues.Add(VATDocumentData.FLD_KEY, Constant.Value(column));
                whereValues.Add(VATDocumentData.FLD_DOCUMENT_GUID, Constant.Value(dbTransferInfo.SourceDocument.Guid));
                queryBuilder.InsertInto(VATDocumentData.Table, columnValues, dbTransferInfo.Quelle + docsm.Table, whereValues);
            }
        }
    }
}
