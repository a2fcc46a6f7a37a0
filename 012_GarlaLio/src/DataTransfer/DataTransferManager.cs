using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LinqToDB;
using Cyterix.Wpf.Controls;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Verwaltungsklasse der Datenübertragung.
    /// </summary>
    public partial class DataTransferManager : DataTransferBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static, so the list is shared by every instance of this class.
        /// </summary>
        private static readonly List<Guid> copiedDocumentIds = new List<Guid>();

        /// <summary>
        /// Objekt zur Zwischenspeicherung der DocumentJapId <-> ProgrammId Beziehung des zu importierenden Mandanten.
        /// </summary>
        private Dictionary<string, Guid> documentIdsByName = new Dictionary<string, Guid>();
        /// <summary>
        /// Objekt zur Zwischenspeicherung der ProgrammId <-> DocumentJapId Beziehung des zu importierenden Mandanten.
        /// </summary>
        private Dictionary<Guid, string> namesById = new Dictionary<Guid, string>();

        /// <summary>
        /// Objekt zur Zwischenspeicherung der DocumentNfsId <-> ProgrammId Beziehung des zu importierenden Mandanten.
        /// </summary>
        private Dictionary<string, Guid> idsByName = new Dictionary<string, Guid>();
        /// <summary>
        /// Objekt zur Zwischenspeicherung der ProgrammId <-> DocumentNfsId Beziehung des zu importierenden Mandanten.
        /// </summary>
        private Dictionary<Guid, string> pageNamesById = new Dictionary<Guid, string>();

        /// <summary>
        /// Flag, ob es zu einer Datenübertrgung im vollständigem Modus kommt (IMPORT / MERGE).
        /// </summary>
        private bool isCompleteTransferMode;

        /// <summary>
        /// Flag, ob es zu einer Datenübertrgung im vollständigem Modus kommt (IMPORT / MERGE).
        /// Die folgenden DS-DATA Informationen werden auch übertragen.
        /// (False = nur INIT)
        /// </summary>
        public bool IsCompleteTransferMode
        {
            get
            {
                return isCompleteTransferMode;
            }
            protected set
            {
                isCompleteTransferMode = value;
            }
        }

        private List<Guid> ProcessedIds = new List<Guid>();

        private Func<object, object> valueSelector;

        /// <summary>
        /// Defaults to INIT only, without the complete transfer.
        /// </summary>
        public DataTransferManager() : this(false) { }

        /// <summary>
        /// Erstellt die Verwaltung der Datenübertragung.
        /// </summary>
        /// <param name="isCompleteTransferMode">Flag, ob im vollständigen Modus übertragen wird.</param>
        public DataTransferManager(bool isCompleteTransferMode)
        {
            // Set once per instance; both constructors end up here.
            valueSelector = PredicateCache.Instance.NormalizeDocumentId;
            IsCompleteTransferMode = isCompleteTransferMode;
        }

        /// <summary>
        /// Füllt die Zuordnungen zwischen Dokumentschlüssel und Id für die beteiligten Dokumente eines WP Presets.
        /// </summary>
        /// <param name="cbType">Zielverbund für die Ids.</param>
        /// <param name="wpPresetGuid">Id des WorkProject_Presets.</param>
        private void FillDocumentMaps(WpSoftDbType cbType, Guid wpPresetGuid, Dictionary<string, Guid> transferObjectKeyToProgrammId, Dictionary<Guid, string> transferObjectProgrammIdToKey)
        {
            QueryBuilder query = new QueryBuilder();
            try
            {
                // The key-to-id map and the id-to-key map are filled in the same loop, so for
                // every document in the preset both directions stay the inverse of each other.
                List<WpDocument> wpDocuments = GarlaLio.Helpers.Workflow.GetParticipatingDocuments(query, cbType, wpPresetGuid);
                foreach (WpDocument wpDocument in wpDocuments)
                {
                    // Add throws ArgumentException on a duplicate document key or id, so each map
                    // must start empty for a preset; a second call with the same dictionaries
                    // fails on the first repeated entry.
                    transferObjectKeyToProgrammId.Add(wpDocument.documentKeyG, wpDocument.id_segs_id);
                    transferObjectProgrammIdToKey.Add(wpDocument.id_segs_id, wpDocument.documentKeyG);
                }
            }
            finally
            {
                // The query is disposed even when loading or adding to the maps throws.
                if (query != null) { query.Dispose(); query = null; }
            }
        }

        #region TRANSFER: Logo

        /// <summary>
        /// Übertragung von Wp_Document vom Logo.
        /// </summary>
        /// <param name="transfer">TransferInfo</param>
        public void TransferLogo(DbTransferInfo transfer)
        {
            // With no source database the method does nothing and logs nothing.
            if (!IsWpSoftDbSourceNull(transfer.WpSoftDbSource))
            {
                Log(LogSeverity.Information, $"Logo: Transfer...");

                // Daten DocumentLogo auslesen.
                QueryBuilder query = new QueryBuilder();
                try
                {
                    query.SetFrom(GarlaLio.Interface.Constants.Tables.WP_DOCUMENT);
                    // Only the source record whose ID_CDS_ID equals the logo preset guid is read.
                    query.AddWhereClause(GarlaLio.Interface.Constants.CommonDbColumns.ID_CDS_ID, GarlaLio.Interface.Constants.WpPresetGuid.WpDocument.Logo);

                    Dictionary<string, IValue> columns = new Dictionary<string, IValue>();
                    // The id is the fixed logo preset guid rather than a column from the source
                    // row, so the target logo record always gets the same id regardless of the
                    // source id.
                    columns.Add(GarlaLio.Interface.Constants.CommonDbColumns.ID, new DirectValue<Guid>(GarlaLio.Interface.Constants.WpPresetGuid.WpDocument.Logo));
                    columns.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.DOCUMENT_DATA, new ColumnReference(GarlaLio.Interface.Constants.WpDocumentDbColumns.DOCUMENT_DATA));
                    columns.Add(GarlaLio.Interface.Constants.CommonDbColumns.LOG_DATE_ADDED, new ColumnReference(GarlaLio.Interface.Constants.CommonDbColumns.LOG_DATE_ADDED));
                    columns.Add(GarlaLio.Interface.Constants.CommonDbColumns.LOG_DATE_MODIFIED, new ColumnReference(GarlaLio.Interface.Constants.CommonDbColumns.LOG_DATE_MODIFIED));

                    ColumnValues insert = new ColumnValues(columns);
                    ColumnValues update = new ColumnValues();
                    // The string is passed as a direct value, so whether it becomes the SQL
                    // function or a literal text depends on how InsertUpdateDataQuery renders
                    // DirectValue<string>.
                    update.Add(GarlaLio.Interface.Constants.CommonDbColumns.LOG_DATE_MODIFIED, new DirectValue<string>("CURRENT_TIMESTAMP"));

                    // Speichere Logo
                    InsertUpdateDataQuery(query, GarlaLio.Interface.Constants.Tables.WP_DOCUMENT, insert, new UpdatedDatabaseValueExtractor(transfer.WpSoftDbSource, "Logo"), update);
                }
                finally
                {
                    if (query != null) { query.Dispose(); query = null; }
                }

                Log(LogSeverity.Information, $"Logo: ...Transfer OK");
            }
        }
        #endregion
        #region TRANSFER: Grundsatzfragen Allg

        /// <summary>
        /// Übertragung von Wp_Document vom Grundsatzfragen GUID.
        /// </summary>
        /// <param name="transfer">TransferInfo</param>
        public void TransferGrundsatzfragenAllg(DbTransferInfo transfer)
        {
            // With no source database neither the start nor the end status is sent.
            if (!IsWpSoftDbSourceNull(transfer.WpSoftDbSource))
            {
                UpdateTransferStatus(new TransferStatusInfo(null, GarlaLio.Interface.Constants.WpText.START_TRANSFER_GRUNDSATZFRAGEN_ALLG, TransferStatus.CommonImportTransfers));

                // Daten Grundsatzfragen auslesen.
                QueryBuilder query = new QueryBuilder();
                try
                {
                    query.SetFrom(GarlaLio.Interface.Constants.Tables.WP_DOCUMENT);
                    query.AddWhereClause(GarlaLio.Interface.Constants.CommonDbColumns.ID_CDS_ID, GarlaLio.Interface.Constants.WpPresetGuid.WpDocument.Grundsatzfragen);

                    Dictionary<string, IValue> columns = new Dictionary<string, IValue>();
                    // Unlike the logo transfer, the target id is taken from the source ID_CDS_ID
                    // column, so the inserted record keeps the preset guid of the source row.
                    columns.Add(GarlaLio.Interface.Constants.CommonDbColumns.ID, new ColumnReference(GarlaLio.Interface.Constants.CommonDbColumns.ID_CDS_ID));
                    columns.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPCARDTYPE_ID, new ColumnReference(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPCARDTYPE_ID));
                    columns.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.APP_SORT, new ColumnReference(GarlaLio.Interface.Constants.WpDocumentDbColumns.APP_SORT));
                    columns.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.APP_TEMPLATE, new ColumnReference(GarlaLio.Interface.Constants.WpDocumentDbColumns.APP_TEMPLATE));
                    // APPFORMCSID is filled from the APPCODETEMPLATE column, so the source and
                    // target column names differ here.
                    columns.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPFORMCSID, new ColumnReference(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPCODETEMPLATE));
                    columns.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPSYSTEMID, new ColumnReference(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPSYSTEMID));

                    ColumnValues insert = new ColumnValues(columns);
                    ColumnValues update = new ColumnValues();
                    // On update only APPSYSTEMID is overwritten, with APPSYSTEMID_FORMAT applied
                    // to the Grundsatzfragen preset guid; the other mapped columns stay as they
                    // are in the target.
                    update.Add(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPSYSTEMID, new DirectValue<string>(string.Format(GarlaLio.Interface.Constants.WpDocumentDbColumns.APPSYSTEMID_FORMAT, GarlaLio.Interface.Constants.WpPresetGuid.WpDocument.Grundsatzfragen)));

                    // Speichere Grundsatzfragen Allg
                    InsertUpdateDataQuery(query, GarlaLio.Interface.Constants.Tables.WP_DOCUMENT, insert, new UpdatedDatabaseValueExtractor(transfer.WpSoftDbSource, "Grundsatzfragen Allg"), update);

                    // Runs with the same query after the insert/update and with an empty key list.
                    AddColumnsForKeys(transfer, query, Array.Empty<string>());
                }
                finally
                {
                    if (query != null) { query.Dispose(); query = null; }
                }

                // The end status is reported only after the query is disposed; if the transfer
                // throws, no end status is sent.
                UpdateTransferStatus(new TransferStatusInfo(null, GarlaLio.Interface.Constants.WpText.END_TRANSFER_GRUNDSATZFRAGEN_ALLG, TransferStatus.CommonImportTransfersFinished5));
            }
        }
        #endregion
        #region TRANSFER: Mandant-Objekt

        /// <summary>
        /// Verknüpft das Current JAP mit JAP - 1
        /// </summary>
        public void LinkPreviousToCurrentJap(Guid currentJahresabschlussId, Guid previousJahresabschlussId)
        {
            Guid japIdG = currentJahresabschlussId;

            // An empty current or previous id leaves the database untouched; no connection is
            // opened.
            if (japIdG != Guid.Empty)
            {
                if (previousJahresabschlussId != Guid.Empty)
                {
                    using (GarlaLio.Models.WpSoftDatabase wpSoftDbLocal = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    {
                        GarlaLio.Models.Entities.Jahresabschluss japEntity = wpSoftDbLocal.Jahresabschlusses
                            .FirstOrDefault(m => m.Id == japIdG);

                        // If no closing matches the current id, nothing is changed, yet Save is
                        // still called.
                        if (japEntity != null)
                        {
                            japEntity.PreviousJahresabschlussId = previousJahresabschlussId;
                            wpSoftDbLocal.Attach(japEntity);
                        }

                        // Saving happens inside the using block, before the local database is
                        // disposed.
                        wpSoftDbLocal.SaveChanges();
                    }
                }
            }
        }
        #endregion
    }
}
