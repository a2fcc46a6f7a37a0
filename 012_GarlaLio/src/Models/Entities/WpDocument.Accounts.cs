/*
 * Collects the accounts that feed a WpDocument by reading assignment rows and child documents from
 * a database opened for the call and disposed at the end. GetAccounts first takes the document's
 * own assigned accounts in Position order. It then visits the document itself and, in flat mode
 * for certain default documents, its eligible children as parents, appending the accounts of the
 * matching sub-documents under each. The two private properties decide whether the whole lookup is
 * skipped, and the list keeps every row in the order it was visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Interface;

namespace GarlaLio.Models.Entities
{
    using Constants = GarlaLio.Interface.Constants;
    public partial class WpDocument : DataAccess.DataModels.Utils.Entity, IWpTreeItem
    {
        /// <summary>
        /// isFlat widens the search: children with the same Mapping are taken without a balance
        /// check, and in the listed cases grandchildren are included too. Otherwise only children
        /// that hide their accounts, and change documents on the right side of zero, contribute.
        /// Documents matching IsGezeichnetesKapital or IsJahresergebnis get an empty list.
        /// </summary>
        public List<Account> GetAccounts(bool isFlat)
        {
            List<Account> amounts = new List<Account>();

            // Both guards must pass before a database connection is opened, so skipped documents
            // run no query at all.
            if (!IsGezeichnetesKapital)
                if (!IsJahresergebnis)
                {
                    var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                    try
                    {
                        // Direct assignments come first, ordered by the assignment's Position and
                        // not by any account field.
                        amounts.AddRange(db.AccountToWpDocumentAssignments
                            .Where((accountToWpDocumentAssignment) => 
                                accountToWpDocumentAssignment
                                    .WpDocumentId == Id)
                                    .OrderBy((accountToWpDocumentAssignment) => accountToWpDocumentAssignment.Position )
                                    .Select((accountToWpDocumentAssignment) => accountToWpDocumentAssignment.Account));

                        // The loop below walks these ids as parents, so starting with Id alone
                        // means the non-flat path looks only at direct children.
                        List<Guid> documentIds = new List<Guid>();
                        documentIds.Add(Id);                       

                        if (isFlat)
                        {
                            // && binds tighter than ||: this holds when there is no default GUID,
                            // for subscribed capital under KGaA (KmoAG) or AG, or for revenue reserves
                            // under GmbH or AG. A legal-form flag without a value counts as
                            // false.
                            if (WpDefaultDocumentId.GetValueOrDefault() == Guid.Empty
                                || Constants.WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile.Equals(WpDefaultDocumentId)
                                && (Jahresabschluss.Mandant.RechtsformKmoAg.HasValue && Jahresabschluss.Mandant.RechtsformKmoAg.Value
                                    || Jahresabschluss.Mandant.RechtsformAg.HasValue && Jahresabschluss.Mandant.RechtsformAg.Value)
                                || Constants.WpDefaultDocumentGuid.Gewinnruecklage.Equals(WpDefaultDocumentId)
                                && (Jahresabschluss.Mandant.RechtsformGmbH.HasValue && Jahresabschluss.Mandant.RechtsformGmbH.Value
                                    || Jahresabschluss.Mandant.RechtsformAg.HasValue && Jahresabschluss.Mandant.RechtsformAg.Value))
                            {
                                // Only visible, non-change children are added here, so their own
                                // children get visited in the loop. These children contribute
                                // their own accounts only through the Mapping match in the next
                                // query.
                                documentIds.AddRange(db.WpDocuments
                                .Where((wpDocument) => wpDocument.ParentWpDocumentId == Id && !wpDocument.HideAccounts && !wpDocument.IsChangeDocument)
                                                        .OrderBy((wpDocument) => wpDocument.Position)
                                                        .Select((wpDocument) => wpDocument.Id));
                            }
                        }

                        foreach (var documentId in documentIds)
                        {
                            // A child qualifies if it hides its accounts, is a change document,
                            // or, in flat mode only, shares this document's Mapping.
                            var wpDocument = db.WpDocuments
                                             .Where((x) => x.ParentWpDocumentId == documentId && (x.HideAccounts || x.IsChangeDocument || isFlat && x.Mapping == Mapping))
                                             .OrderBy((x) => x.Position)
                                             .ToList();

                            foreach (var w in wpDocument)
                            {
                                // Example: a change document mapped BilanzAktiv with DocumentSum
                                // 150 passes the sign test below. The same sum under any other
                                // mapping is skipped, and a sum of −150 qualifies there instead.
                                var balance = w.DocumentSum;

                                // In the normal view, unless the sub-item hides its accounts (they
                                // are shown here), it counts only if it is a change document
                                // (balance-dependent) and its sign fits its side. Asset side needs a balance above 0, the other side below
                                // 0, so a zero balance never qualifies.
                                if (!isFlat && !w.HideAccounts)
                                {
                                    if (!w.IsChangeDocument)
                                        continue;

                                    if (!(w.Mapping == MappingSchema.BilanzAktiv && balance > 0 || w.Mapping != MappingSchema.BilanzAktiv && balance < 0))
                                        continue;
                                }

                                // Each qualifying child's accounts follow those added before it,
                                // again in assignment Position order.
                                amounts.AddRange(db.AccountToWpDocumentAssignments
                                .Where((accountToWpDocumentAssignment) => 
                                    accountToWpDocumentAssignment.WpDocumentId == w.Id)
                                        .OrderBy((accountToWpDocumentAssignment) => accountToWpDocumentAssignment.Position)
                                        .Select((accountToWpDocumentAssignment) => accountToWpDocumentAssignment.Account));

                            }
                        }
                    }
                    finally
                    {
                        // The finally block disposes the connection even when one of the queries
                        // throws.
                        if (db != null)
                        {
                            (db as IDisposable).Dispose();
                        }
                    }
                }

            return amounts;
        }

        /// <summary>
        /// True for either of two default-document GUIDs; a null WpDefaultDocumentId matches
        /// neither, so the document is not skipped.
        /// </summary>
        private bool IsGezeichnetesKapital => Constants.WpDefaultDocumentGuid.GezeichnetesKapitalGrundkapital.Equals(WpDefaultDocumentId)
            || Constants.WpDefaultDocumentGuid.GezeichnetesKapitalKommandit.Equals(WpDefaultDocumentId);

        /// <summary>
        /// Same pattern for the two annual-result GUIDs; either match makes GetAccounts return an
        /// empty list.
        /// </summary>
        private bool IsJahresergebnis => Constants.WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv.Equals(WpDefaultDocumentId)
            || Constants.WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv.Equals(WpDefaultDocumentId);
    }
}
