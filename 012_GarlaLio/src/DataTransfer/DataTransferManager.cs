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
            GarlaLio.Models.WpSoftDatabase query = WpSingleton.CreateDbContext(cbType.ToString());
            try
            {
                // The key-to-id map and the id-to-key map are filled in the same loop, so for
                // every document in the preset both directions stay the inverse of each other.
                List<WpDocument> wpDocuments = query.WpDocuments.Where(d => d.JahresabschlussId == wpPresetGuid).ToList();
                foreach (WpDocument wpDocument in wpDocuments)
                {
                    // Add throws ArgumentException on a duplicate document key or id, so each map
                    // must start empty for a preset; a second call with the same dictionaries
                    // fails on the first repeated entry.
                    transferObjectKeyToProgrammId.Add(wpDocument.Name, wpDocument.Id);
                    transferObjectProgrammIdToKey.Add(wpDocument.Id, wpDocument.Name);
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
            if (!string.IsNullOrEmpty(transfer.SourceDbName))
            {
                log.Info($"Logo: Transfer...");

                // Daten DocumentLogo auslesen.
                GarlaLio.Models.WpSoftDatabase query = WpSingleton.CreateDbContext(transfer.SourceDbName);
                try
                {
                    // Only the source print logo (the resource with the fixed logo id) is read.
                    RessourceItem sourceLogo = RessourceItem.GetPrintLogo(query);

                    // The id is the fixed logo id rather than a new one, so the target logo record
                    // always gets the same id regardless of the source. A target that has the record
                    // already keeps its data (the update wrote only a modified date, which this table
                    // does not hold).
                    // Speichere Logo
                    using (GarlaLio.Models.WpSoftDatabase target = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                        if (sourceLogo != null && !target.RessourceItems.Any(r => r.Id == sourceLogo.Id))
                            target.Insert(new RessourceItem { Id = sourceLogo.Id, Name = sourceLogo.Name, Content = sourceLogo.Content, RessourceType = sourceLogo.RessourceType });
                }
                finally
                {
                    if (query != null) { query.Dispose(); query = null; }
                }

                log.Info($"Logo: ...Transfer OK");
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
            if (!string.IsNullOrEmpty(transfer.SourceDbName))
            {
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, "Grundsatzfragen Allg: Transfer...", TransferStatus.Information, null));

                // Daten Grundsatzfragen auslesen.
                GarlaLio.Models.WpSoftDatabase query = WpSingleton.CreateDbContext(transfer.SourceDbName);
                try
                {
                    WpDocument source = query.WpDocuments.FirstOrDefault(d => d.Id == GarlaLio.Interface.Constants.WpPresetGuid.WpDocument.Grundsatzfragen);

                    // Unlike the logo transfer, the record keeps the preset guid of the source row,
                    // with the source's settings, year-end, parent and position. A target that has
                    // the record already keeps it (the update wrote only a system id column, which
                    // this table does not hold).
                    // Speichere Grundsatzfragen Allg
                    using (GarlaLio.Models.WpSoftDatabase target = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                        if (source != null && !target.WpDocuments.Any(d => d.Id == source.Id))
                            target.Insert(new WpDocument(source, false) { JahresabschlussId = source.JahresabschlussId, ParentWpDocumentId = source.ParentWpDocumentId, Position = source.Position });

                    // Runs with the same query after the insert/update and with an empty key list.
                    AddColumnsForKeys(transfer, query, Array.Empty<string>());
                }
                finally
                {
                    if (query != null) { query.Dispose(); query = null; }
                }

                // The end status is reported only after the query is disposed; if the transfer
                // throws, no end status is sent.
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, "Grundsatzfragen Allg: ...Transfer OK", TransferStatus.Success, null));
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
                            // A loaded year-end is untracked; it is saved as an update.
                            japEntity.EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.Modified;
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
