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
        /// Copies contract rows from the source database into the contracts table, stamping each
        /// copy with a new key and the given category. When a freistelle number is given, it is
        /// written to every copied row.
        /// </summary>
        private void FillTransferColumns(DbTransferInfo dbTransferInfo, QueryBuilder queryBuilder, Guid vertragTypeGuid, Guid kategorieGuid, string whereClause, Guid? freistelle, string kundeFirma)
        {
            // The freistelle flag is copied from the source column only when IsDbInUse() is true;
            // otherwise every copied row gets false.
            IValue iValueVertragIstFreistelle = QueryConstants.SqlNULL;
            if (IsDbInUse())
            {
                iValueVertragIstFreistelle = Constant.Column(vertraege.COL_IstFreistelle);
            }
            else
            {
                iValueVertragIstFreistelle = Constant.Value(false);
            }

            // A non-blank customer firm name replaces the source contract name on every copied
            // row; a null, empty or whitespace value keeps the source name.
            IValue iValueVertragName = QueryConstants.SqlNULL;
            if (string.IsNullOrWhiteSpace(kundeFirma) == false)
            {
                iValueVertragName = Constant.Value(kundeFirma);
            }
            else
            {
                iValueVertragName = Constant.Column(vertraege.COL_Name);
            }

            ColumnValues columnValuesVertrag = new ColumnValues();
            if (freistelle.HasValue)
            {
                ColumnValues columnValuesVertrag1 = new ColumnValues();
                columnValuesVertrag1.Add(vertraege.FLD_GUID, Constant.Column(QueryConstants.SqlNewGuid));
                columnValuesVertrag1.Add(vertraege.FLD_VERTRAGSTYP_GUID, Constant.Column(vertraege.FLD_VERTRAGSTYP_GUID));
                columnValuesVertrag1.Add(vertraege.FLD_VERMITTLER_GUID, Constant.Column(vertraege.FLD_VERMITTLER_GUID));
                columnValuesVertrag1.Add(vertraege.FLD_ABGABE_BETROFFEN, Constant.Column(vertraege.FLD_ABGABE_BETROFFEN));
                columnValuesVertrag1.Add(vertraege.COL_Name, iValueVertragName);
                columnValuesVertrag1.Add(base_UserField.FLD_BEARBEITER, Constant.Column(base_UserField.FLD_BEARBEITER));
                columnValuesVertrag1.Add(vertraege.FLD_KATEGORIE, Constant.Value(kategorieGuid));
                columnValuesVertrag1.Add(vertraege.COL_IstFreistelle, iValueVertragIstFreistelle);
                columnValuesVertrag1.Add(vertraege.COL_FreistellerNr, Constant.Value(freistelle));
                columnValuesVertrag = columnValuesVertrag1;
            }
            else
            {
                ColumnValues columnValuesVertrag2 = new ColumnValues();
                // Each copy gets a newly generated key, so running the import twice produces
                // duplicate contracts instead of overwriting earlier ones.
                columnValuesVertrag2.Add(vertraege.FLD_GUID, Constant.Column(QueryConstants.SqlNewGuid));
                columnValuesVertrag2.Add(vertraege.FLD_VERTRAGSTYP_GUID, Constant.Column(vertraege.FLD_VERTRAGSTYP_GUID));
                columnValuesVertrag2.Add(vertraege.FLD_VERMITTLER_GUID, Constant.Column(vertraege.FLD_VERMITTLER_GUID));
                columnValuesVertrag2.Add(vertraege.FLD_ABGABE_BETROFFEN, Constant.Column(vertraege.FLD_ABGABE_BETROFFEN));
                columnValuesVertrag2.Add(vertraege.COL_Name, iValueVertragName);
                columnValuesVertrag2.Add(base_UserField.FLD_BEARBEITER, Constant.Column(base_UserField.FLD_BEARBEITER));
                columnValuesVertrag2.Add(vertraege.FLD_KATEGORIE, Constant.Value(kategorieGuid));
                columnValuesVertrag2.Add(vertraege.COL_IstFreistelle, iValueVertragIstFreistelle);
                columnValuesVertrag = columnValuesVertrag2;
                // Without a freistelle number, the freistelle column is set to NULL explicitly
                // only for this import type; for other types it is left out of the column list.
                if (dbTransferInfo.IsDbInUse(GarlaLioDbType.Xml_Importe_IWP))
                {
                    columnValuesVertrag.AddNull(new string[] { vertraege.COL_FreistellerNr });
                }
            }
            // The source table name is the import source prefix joined directly to the mapped
            // table name, so Quelle must already end with any separator the name needs.
            queryBuilder.InsertInto(vertraege.Table, columnValuesVertrag, dbTransferInfo.Quelle + GarlaLioDbMaps.vertraege, whereClause);
            if (dbTransferInfo.DefaultDocument != null)
            {
                // This cleanup runs only for the related-persons default document in a
                // performance-account import, and only after the insert, so the freshly copied
                // rows are cleared too.
                if (dbTransferInfo.DefaultDocument.KonzernGuid == WpDefaultDocumentKonzernGuid.BeziehungenNahestendePersonen && dbTransferInfo.IsDbInUseDbType(GarlaLioDbType.Xml_Importe_Performancekonto))
                {
                    // Both updates apply to every contract row in the category, not just rows
                    // inserted by this call, because the filter is the category key alone.
                    int updatedVertraege = queryBuilder.ExecuteNonQuery(string.Concat("UPDATE " + vertraege.Table + " SET " + vertraege.COL_IstFreistelle + " = 0",
                        string.Format(" WHERE " + vertraege.FLD_KATEGORIE + " = '{0}'", kategorieGuid)));
                    int updatedVertragkunden = queryBuilder.ExecuteNonQuery(string.Concat("UPDATE " + vertragkunden.Table + " SET " + vertragkunden.FLD_KUNDEN_GUID + " = NULL",
                        string.Format(" WHERE " + vertragkunden.FLD_KATEGORIE + " = '{0}'", kategorieGuid)));
                }
            }
        }

        /// <summary>
        /// Writes the link record for a contract community import. It is skipped in test mode, and
        /// any failure is logged and swallowed so the import keeps going.
        /// </summary>
        private void SaveTransferRecord(DbTransferInfo dbTransferInfo, QueryBuilder queryBuilder, Guid contractGuid, Guid personGuid)
        {
            if (dbTransferInfo.IsDbInUse(GarlaLioDbType.Xml_Importe_Vertragsgemeinschaft))
            {
                if (!dbTransferInfo.IsTestMode())
                {
                    try
                    {
                        // Single quotes are doubled because the source name is embedded as a SQL
                        // string literal; a null source stays null and is concatenated as empty
                        // text.
                        string quelle = dbTransferInfo.Quelle?.Replace("'", "''");
                        string connect = string.Concat(new string[]
                        {
                            "SELECT DISTINCT " + vertragkunden.FLD_GUID + ",CAST('",
                            quelle,
                            "' as nvarchar(50)) víscia2koop,CAST('",
                            quelle,
                            "' as nvarchar(255)) app_source_file,CAST('",
                            quelle,
                            "' as nvarchar(50)) app_import_ts,",
                            string.Format("{0},", personGuid),
                            string.Format("{0}", contractGuid),
                            " AS Zusammen " + " FROM " + vertragkunden.Table + " WHERE " + vertragkunden.FLD_KUNDEN_GUID + " = "
                        });
                        // The affected-row count is not used.
                        int x = queryBuilder.ExecuteNonQuery(connect);
                    }
                    catch (Exception ex)
                    {
                        if (log.IsErrorEnabled)
                            log.Error(ex);
                    }
                }
            }
        }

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
