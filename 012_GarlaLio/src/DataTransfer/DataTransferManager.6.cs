using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Holders;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Extensions;
using GarlaLio.Helpers.Query;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        /// <summary>
        /// Copies the document rows for one legacy id. Needs a source id, a query builder and
        /// transfer info. If any is missing, or the id is not above the stored threshold, only the
        /// debug line at the end runs and nothing is read or written.
        /// </summary>
        private void MigrateDocuments(int idLegacy, Guid? sourceId, Guid targetId, QueryBuilder queryBuilder, DbTransferInfo transferInfo)
        {
            Guid? documentTypeId = null;
            string parentTypeName = null;

            if (idLegacy > EmbeddedData.ReadInt32(84888))
            {
                if (sourceId.HasValue && queryBuilder != null && transferInfo != null)
                {
                    IValue statusValue = Holder025.QueryValue;

                    if (StaticHolder0043.Invoke(this)
                        && SharedHolder0694.Call(transferInfo, (WpSoftDbType)EmbeddedData.ReadInt32(84892)))
                    {
                        statusValue = SingletonHolder1327.Invoke(StringPool.ReadPackedString(23252));
                    }
                    else
                    {
                        statusValue = StaticHolder152.Invoke(EmbeddedData.ReadInt32(84896) != 0);
                    }

                    // This check always runs and overwrites the status chosen just above, so only
                    // its result reaches the inserted rows.
                    if (SharedHolder0694.Call(transferInfo, (WpSoftDbType)EmbeddedData.ReadInt32(84900)))
                    {
                        statusValue = SingletonHolder1327.Invoke(StringPool.ReadPackedString(23252));
                    }
                    else
                    {
                        statusValue = StaticHolder152.Invoke(EmbeddedData.ReadInt32(84904) != 0);
                    }

                    string[] columnNames = new string[EmbeddedData.ReadInt32(84908)];

                    columnNames[EmbeddedData.ReadInt32(84912)] = StringPool.ReadPackedString(393371);
                    columnNames[EmbeddedData.ReadInt32(84916)] = StringPool.ReadPackedString(393384);
                    columnNames[EmbeddedData.ReadInt32(84920)] = StringPool.ReadPackedString(393419);

                    string tableClause = SingletonHolder0254.Invoke(StringPool.ReadPackedString(393452), InstanceHolder923.Call(transferInfo));
                    string filterClause = StaticHolder1058.Invoke(StringPool.ReadPackedString(393626), SingletonHolder0242.GetRequiredGuid(SingletonHolder28.Call(transferInfo)), idLegacy);

                    Dictionary<Guid, Guid> linkedIDDictionary = new Dictionary<Guid, Guid>();

                    SqlCommand cmd = InstanceHolder163.Call(queryBuilder);
                    cmd.CommandText = InternalHolder140.Invoke(StringPool.ReadPackedString(208907), SharedVessel.Invoke(StringPool.ReadPackedString(68664), columnNames), tableClause, filterClause);

                    using (SqlDataReader idReader = cmd.ExecuteReader())
                    {
                        while (idReader.Read())
                        {
                            Guid id = idReader.Parse<Guid>(StringPool.ReadPackedString(53407));
                            Guid newId = idReader.Parse<Guid>(StringPool.ReadPackedString(157097));

                            // Dictionary.Add throws on a duplicate key, so the source query must
                            // return each id only once.
                            linkedIDDictionary.Add(id, newId);
                        }
                    }

                    // With no matched pairs there is nothing to insert. Returning before the
                    // legacy-id query also leaves the rows for those legacy ids untouched.
                    if (!linkedIDDictionary.Any())
                    {
                        return;
                    }

                    string legacyFilterClause = StaticHolder1058.Invoke(StringPool.ReadPackedString(393626), SingletonHolder0242.GetRequiredGuid(SingletonHolder021.Call(transferInfo)), idLegacy);

                    List<Guid> legacyIDs = new List<Guid>();

                    cmd.CommandText = SingletonHolder0254.Invoke(StringPool.ReadPackedString(393729), legacyFilterClause);

                    using (SqlDataReader idReader2 = cmd.ExecuteReader())
                    {
                        while (idReader2.Read())
                        {
                            Guid legacyID = idReader2.Parse<Guid>(StringPool.ReadPackedString(53407));

                            legacyIDs.Add(legacyID);
                        }
                    }

                    // Removes the existing rows for every legacy id before the inserts below, so a
                    // repeated run does not add duplicates. It runs only when at least one pair
                    // was matched.
                    foreach (Guid legacyID in legacyIDs)
                    {
                        InstanceHolder11012.Call(queryBuilder, StringPool.ReadPackedString(393929), SingletonHolder0254.Invoke(StringPool.ReadPackedString(393954), legacyID));
                        InstanceHolder11012.Call(queryBuilder, StringPool.ReadPackedString(122144), SingletonHolder0254.Invoke(StringPool.ReadPackedString(393997), legacyID));
                    }

                    foreach (KeyValuePair<Guid, Guid> linkedID in linkedIDDictionary)
                    {
                        DocumentKeyHolder keyHolder = new DocumentKeyHolder();
                        keyHolder.GuidPair = linkedID;

                        DocumentLookup lookup = new DocumentLookup();
                        // Generated up front so the document row and the link row below share the
                        // same new id.
                        Guid newDocumentId = Guid.NewGuid();

                        lookup.Legacy = InstanceHolder1185.Call(transferInfo).FirstOrDefault(keyHolder.MatchesPairKey);
                        // Reset for every pair so a type resolved for an earlier document never
                        // carries over to one whose type lookup fails.
                        documentTypeId = null;

                        if (lookup.Legacy != null)
                        {
                            // Overwritten by TryGetValue, and set to null when the id is not
                            // found. That case skips the whole branch.
                            string typeName = StringHolder82.Label;

                            if (namesById.TryGetValue(InstanceHolder0228.Call(lookup.Legacy), out typeName))
                            {
                                try
                                {
                                    documentTypeId = idsByName[typeName];
                                }
                                catch (KeyNotFoundException ex)
                                {
                                    // A missing type name is expected here. It starts the path
                                    // that transfers the document together with its missing
                                    // parents, and is logged only at debug level.
                                    log.Debug(ex);

                                    LegacyDocumentInfo currentDocument = ProgressTracker.Call(transferInfo);

                                    try
                                    {
                                        List<LegacyDocumentInfo> pendingDocuments = new List<LegacyDocumentInfo>();
                                        pendingDocuments.Add(lookup.Legacy);

                                        // Walks up the parent chain. Each ancestor whose type name
                                        // resolves, passes the InstanceHolder1267 check and is not
                                        // yet in idsByName is inserted into pendingDocuments at
                                        // the stored index. The walk ends when there is no parent
                                        // reference, the reference yields no id, or the parent is
                                        // not found in the transfer list.
                                        while (lookup.Legacy != null && SharedHolder0872.Call(lookup.Legacy) != null)
                                        {
                                            Guid? parentId = SingletonHolder83.Call(SharedHolder0872.Call(lookup.Legacy));

                                            if (!parentId.HasValue)
                                                break;

                                            lookup.Legacy = InstanceHolder1185.Call(transferInfo).FirstOrDefault(lookup.MatchesLegacyDocument);
                                            Guid parentTypeId = Guid.Empty;

                                            if (lookup.Legacy != null
                                                && namesById.TryGetValue(InstanceHolder0228.Call(lookup.Legacy), out parentTypeName)
                                                && !InstanceHolder1267.Invoke(parentTypeName)
                                                && !idsByName.TryGetValue(parentTypeName, out parentTypeId))
                                            {
                                                pendingDocuments.Insert(EmbeddedData.ReadInt32(84924), lookup.Legacy);
                                            }
                                        }

                                        // Transfers the collected documents in list order, so
                                        // ancestors placed ahead of the original document go first
                                        // and their types exist by the time the document itself is
                                        // handled. The two branches pass different flags, so the
                                        // element at Count minus the stored offset is treated
                                        // differently from the rest.
                                        for (int index = EmbeddedData.ReadInt32(84928); index < pendingDocuments.Count; index += EmbeddedData.ReadInt32(84944))
                                        {
                                            LegacyDocumentInfo pendingDocument = pendingDocuments[index];
                                            ProtectedHolder10.Call(transferInfo, pendingDocument);

                                            if (index == pendingDocuments.Count - EmbeddedData.ReadInt32(84932))
                                            {
                                                TransferCurrentDocument(transferInfo, EmbeddedData.ReadInt32(84936) != 0);
                                            }
                                            else
                                            {
                                                TransferCurrentDocument(transferInfo, EmbeddedData.ReadInt32(84940) != 0);
                                            }
                                        }

                                        // Looks the type up again after the transfers. If it is
                                        // still missing, this throws, the outer catch logs it, and
                                        // documentTypeId stays null, so the document is only
                                        // reported in the debug log.
                                        documentTypeId = idsByName[typeName];
                                    }
                                    catch (Exception innerException)
                                    {
                                        InstanceHolder634.Call(log, innerException);
                                    }
                                    finally
                                    {
                                        // Restores the document that was current before the parent
                                        // transfers, whether they succeeded or failed, so later
                                        // steps see the same transfer state as before.
                                        ProtectedHolder10.Call(transferInfo, currentDocument);
                                    }
                                }
                            }
                        }

                        if (documentTypeId.HasValue)
                        {
                            Dictionary<string, IValue> documentValues = new Dictionary<string, IValue>();
                            documentValues.Add(StringPool.ReadPackedString(53407), StaticHolder152.Invoke(newDocumentId));
                            documentValues.Add(StringPool.ReadPackedString(25415), SingletonHolder1327.Invoke(StringPool.ReadPackedString(25415)));
                            documentValues.Add(StringPool.ReadPackedString(157097), StaticHolder152.Invoke(documentTypeId));
                            documentValues.Add(StringPool.ReadPackedString(23252), statusValue);

                            ColumnValues documentColumnValues = SharedHolder0752.Invoke(documentValues);

                            // For the tested database type, the listed column is dropped from the
                            // insert values.
                            if (SharedHolder0694.Call(transferInfo, (WpSoftDbType)EmbeddedData.ReadInt32(84948)))
                            {
                                string[] removedColumns = new string[EmbeddedData.ReadInt32(84952)];
                                removedColumns[EmbeddedData.ReadInt32(84956)] = StringPool.ReadPackedString(122169);
                                InstanceHolder1275.Call(documentColumnValues, removedColumns);
                            }

                            ColumnValues documentSourceValues = new ColumnValues();
                            // The insert reads its data from the source row whose key equals the
                            // value InstanceHolder0934 takes from the matched pair.
                            documentSourceValues.Add(StringPool.ReadPackedString(53407), StaticHolder152.Invoke(InstanceHolder0934.Invoke(ref keyHolder.GuidPair)));

                            SingletonHolder1334.Call(queryBuilder, StringPool.ReadPackedString(122144), documentColumnValues,
                                InstanceHolder11615.Invoke(InstanceHolder923.Call(transferInfo), StringPool.ReadPackedString(394018)), documentSourceValues);

                            Dictionary<string, IValue> linkValues = new Dictionary<string, IValue>();
                            linkValues.Add(StringPool.ReadPackedString(53407), SingletonHolder1327.Invoke(StringPool.ReadPackedString(208729)));
                            linkValues.Add(StringPool.ReadPackedString(160523), SingletonHolder1327.Invoke(StringPool.ReadPackedString(160523)));
                            linkValues.Add(StringPool.ReadPackedString(162861), StaticHolder152.Invoke(newDocumentId));
                            linkValues.Add(StringPool.ReadPackedString(162888), SingletonHolder1327.Invoke(StringPool.ReadPackedString(162888)));
                            linkValues.Add(StringPool.ReadPackedString(162905), SingletonHolder1327.Invoke(StringPool.ReadPackedString(162905)));
                            linkValues.Add(StringPool.ReadPackedString(162928), SingletonHolder1327.Invoke(StringPool.ReadPackedString(162928)));

                            ColumnValues linkColumnValues = SharedHolder0752.Invoke(linkValues);

                            ColumnValues linkSourceValues = new ColumnValues();
                            // The link row is filled the same way, matched on the link column and
                            // using the same key from the pair as the document insert.
                            linkSourceValues.Add(StringPool.ReadPackedString(162861), StaticHolder152.Invoke(InstanceHolder0934.Invoke(ref keyHolder.GuidPair)));

                            SingletonHolder1334.Call(queryBuilder, StringPool.ReadPackedString(393929), linkColumnValues,
                                InstanceHolder11615.Invoke(InstanceHolder923.Call(transferInfo), StringPool.ReadPackedString(394053)), linkSourceValues);
                        }
                        else if (log.IsDebugEnabled)
                        {
                            log.Debug(string.Format(StringPool.ReadPackedString(394088), Array.Empty<object>()));
                        }
                    }

                    return;
                }
            }

            // Reached only when the guard at the top fails, since a completed run returns earlier.
            if (log.IsDebugEnabled)
                log.Debug(StaticHolder1058.Invoke(StringPool.ReadPackedString(394147), idLegacy, sourceId));
        }
    }
}
