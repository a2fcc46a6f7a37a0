/*
 * Partial WpDocument code that follows change-history links between documents, looks up calculated
 * values and reports assignments. Each database lookup opens its own short-lived context from the
 * singleton's connection string and disposes it before returning. The partner lookup takes two
 * steps: this document's change-history value supplies a ContextId, then a value on another
 * document with that ContextId names the partner.
 */
using System;
using System.Data.SqlClient;
using MinoTia;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using LinqToDB.Data;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
	public partial class WpDocument : GarlaLio.DataAccess.DataModels.Utils.Entity , IWpTreeItem
	{
        #region Value Structure

        /// <summary>
        /// Resolves the document linked to this one through a shared change-history ContextId; null
        /// when no database is open, there is no change-history entry or no partner entry.
        /// </summary>
        public WpDocument CorrespondingChangeDocument
        {
            get
            {
                WpDocument corrDocument = null;

                if (WpSingleton.Instance.DbContext != null)
                {
                    using (WpSoftDatabase context = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        // Only a non-empty ContextId can link documents, so values with a null or
                        // empty one are skipped.
                        WpDocumentValue containingDocumentValue = context.WpDocumentValues.FirstOrDefault(v => v.WpDocumentId == this.Id && v.PersistenceId == WpSoftConstants.PERSISTENCE_ID_CHANGEHISTORY && !String.IsNullOrEmpty(v.ContextId));

                        if (containingDocumentValue != null)
                        {
                            // PersistenceId is not filtered here, so any value type sharing the
                            // ContextId counts. For example, if this document (Id 5) holds
                            // ContextId "A" and document 9 has a value with "A", document 9 is
                            // returned; with several matches the first wins.
                            WpDocumentValue pointingDocumentValue = context.WpDocumentValues.FirstOrDefault(v => v.ContextId == containingDocumentValue.ContextId && v.WpDocumentId != this.Id);

                            if (pointingDocumentValue != null)
                            {
                                corrDocument = context.WpDocuments.FirstOrDefault(d => d.Id == pointingDocumentValue.WpDocumentId);
                            }
                        }

                    }
                }

                return corrDocument;
            }
        }

        private CalculatedValue FindCalculatedValue(int valueType)
        {
            CalculatedValue calculatedValue = null;

            // Returns the first value for this document's JahresabschlussId with the given type,
            // or null when none matches.
            using (WpSoftDatabase context = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                calculatedValue = context.CalculatedValues.FirstOrDefault(v => v.JahresabschlussId.Equals(this.JahresabschlussId) && v.ValueType.Equals(valueType));
            }

            return calculatedValue;
        }

        #endregion
        #region DocumentAssignment

        public bool HasAssignments
        {
            get
            {

                // The hierarchy check runs once per instance, and later reads reuse the cached
                // result.
                if (!assignmentsCache.HasValue)
                {
                    assignmentsCache = HasAssignmentInHierarchy();

                }
                return assignmentsCache.Value;
            }
        }
        #endregion

        private static class WpSoftConstants
        {
            /// <summary>
            /// PersistenceId of the document value that holds a document's change history.
            /// </summary>
            public const string PERSISTENCE_ID_CHANGEHISTORY = "ChangeHistory";
        }
    }
}
