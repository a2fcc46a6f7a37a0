// Members of DataTransferManager that nothing calls (no window, page or other member names them). They are written
// for another data model and need names that exist nowhere in this build (QueryBuilder statement builders,
// CloneHelpers, SqlHelper/Queries/Columns, WpKonstanten, legacy WpSoft tables ...); moved verbatim from the pieces named below.
using CommonServiceLocator;
using DocumentFormat.OpenXml.Wordprocessing;
using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.DataAccess;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Extensions;
using GarlaLio.Helpers.Query;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using GarlaLio.Services.Attachments.Transfering;
using GarlaLio.Services;
using Holders;
using LinqToDB.Data;
using LinqToDB.Linq;
using LinqToDB;
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Xml.Serialization;
using System;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
        // ---- from DataTransferManager.CopyDocumentValue.cs ----
        private void TransferAttachment(QueryBuilder sourceQuery, AttachmentTransferInfo targetInfo)
        {
            var attachmentTransferingService = ServiceLocator.Current.GetInstance<IAttachmentTransferingService>();
            attachmentTransferingService.AddAttachmentTransferInfo(sourceQuery, targetInfo);
        }

        private void InsertTransferRow(SqlCommand insertCommand, QueryBuilder sourceQuery, System.Guid targetSubmit, System.Guid targetWpAttachmentId, DbTransferInfo targetInfo)
        {
            sourceQuery.AddWhereStatement("WpAttachmentDbs", new SqlParameter("@TargetSubmitId", (object)targetSubmit));
            var insertResult = insertCommand.ExecuteNonQuery();
            var insertValues = new Dictionary<string, IValue>();
            insertValues.Add("ModifyDateTime", new ColumnValue(CommandExtensions.SqlGetDate));
            insertValues.Add("SubmitId", new ParameterValue(targetSubmit));
            insertValues.Add("WpAttachmentId", new ColumnValue("WpAttachmentId"));
            insertValues.Add("IsCopy", new ColumnValue("IsCopy"));
            insertValues.Add("IsManual", new ColumnValue("IsManual"));
            var columnValuesReadIdentity = new ColumnValues(insertValues);
            var columnValuesReadIdentityGetter = new ColumnValues();
            columnValuesReadIdentityGetter.Add("SubmitId", new ParameterValue(targetWpAttachmentId));
            sourceQuery.AddInsertSelectStatement("WpAttachmentDbs", columnValuesReadIdentity, targetInfo.VersionNr + "ModifyDateTime,SubmitId,WpAttachmentId,VersionNr,IsCopy,IsManual,IsDeleted", columnValuesReadIdentityGetter);
        }

        // ---- from a piece of DataTransferManager that held only these (dropped once empty) ----
        /// <summary>
        /// Both lookups share the command taken from queryBuilder, so each CommandText assignment
        /// replaces the previous query before it runs.
        /// </summary>
        private void SyncTransferRecord(QueryBuilder queryBuilder, DbTransferInfo fromDatabaseInfo)
        {
            // DbServerId and CompanyId are read through .Value, so a null id throws
            // InvalidOperationException before any query runs.
            string SourceTable = string.Concat(fromDatabaseInfo.DatabaseName, StringPool.ReadPackedString(391093));
            string Condition = string.Format(StringPool.ReadPackedString(391124), StringPool.ReadPackedString(391191), fromDatabaseInfo.DbServerId.Value);

            SqlCommand SqlCommand = queryBuilder.Command;

            SqlCommand.CommandText = string.Concat(StringPool.ReadPackedString(391240), SourceTable, StringPool.ReadPackedString(80629), Condition);

            Guid? SageDbServerId = null;
            Guid? SageCompanyId = null;

            using (SqlDataReader ObjectReader = SqlCommand.ExecuteReader())
            {
                // If the query returns several rows, the last row's value wins; with no rows the
                // id stays null and nothing below runs.
                while (ObjectReader.Read())
                    SageDbServerId = ObjectReader.Parse<Guid>(StringPool.ReadPackedString(53407));
            }

            Condition = string.Format(StringPool.ReadPackedString(391124), StringPool.ReadPackedString(391191), fromDatabaseInfo.CompanyId.Value);

            SqlCommand.CommandText = string.Concat(StringPool.ReadPackedString(391271), Condition);

            using (SqlDataReader ObjectReader = SqlCommand.ExecuteReader())
            {
                while (ObjectReader.Read())
                    SageCompanyId = ObjectReader.Parse<Guid>(StringPool.ReadPackedString(53407));
            }

            // Without a server id from the source, no company row is deleted or inserted, so the
            // target is left unchanged.
            if (SageDbServerId.HasValue)
            {
                // An existing company id is reused after its row is deleted, so records that point
                // at that id stay valid; otherwise a new id is generated.
                if (SageCompanyId.HasValue)
                    queryBuilder.Delete(StringPool.ReadPackedString(391336), string.Format(StringPool.ReadPackedString(391357), Condition, SageCompanyId));
                else
                    SageCompanyId = Guid.NewGuid();

                ColumnValues InsertValues = new ColumnValues(new Dictionary<string, IValue>
                {
                    { StringPool.ReadPackedString(53407), new ParameterValue(SageCompanyId) },
                    { StringPool.ReadPackedString(106212), new SqlValue(StringPool.ReadPackedString(106212)) },
                    { StringPool.ReadPackedString(106221), new SqlValue(StringPool.ReadPackedString(106221)) },
                    { StringPool.ReadPackedString(163225), new SqlValue(StringPool.ReadPackedString(163225)) },
                    { StringPool.ReadPackedString(163246), new ParameterValue(fromDatabaseInfo.CompanyId.Value) },
                    { StringPool.ReadPackedString(156643), new SqlValue(StringPool.ReadPackedString(391412)) },
                    { StringPool.ReadPackedString(156662), new SqlValue(StringPool.ReadPackedString(391412)) }
                });
                ColumnValues Filter = new ColumnValues
                {
                    { StringPool.ReadPackedString(53407), new ParameterValue(SageDbServerId.Value) }
                };
                // The first insert copies the server row selected by its id and stores it under
                // SageCompanyId, with the source company id in the second id column.
                queryBuilder.InsertSelect(StringPool.ReadPackedString(391336), InsertValues, string.Concat(fromDatabaseInfo.DatabaseName, StringPool.ReadPackedString(391093)), Filter);

                InsertValues = new ColumnValues(new Dictionary<string, IValue>
                {
                    { StringPool.ReadPackedString(53407), new SqlValue(StringPool.ReadPackedString(208729)) },
                    { StringPool.ReadPackedString(106212), new SqlValue(StringPool.ReadPackedString(106212)) },
                    { StringPool.ReadPackedString(106221), new SqlValue(StringPool.ReadPackedString(106221)) },
                    { StringPool.ReadPackedString(163225), new SqlValue(StringPool.ReadPackedString(163225)) },
                    { StringPool.ReadPackedString(163246), new ParameterValue(SageCompanyId) },
                    { StringPool.ReadPackedString(156643), new SqlValue(StringPool.ReadPackedString(391412)) },
                    { StringPool.ReadPackedString(156662), new SqlValue(StringPool.ReadPackedString(391412)) }
                });
                // This filter matches the server id against the second id column, not the key
                // column used by the first filter.
                Filter = new ColumnValues
                {
                    { StringPool.ReadPackedString(163246), new ParameterValue(SageDbServerId.Value) }
                };
                // The second insert copies the rows linked to the server and points them at
                // SageCompanyId, so it must run after the first insert.
                queryBuilder.InsertSelect(StringPool.ReadPackedString(391336), InsertValues, string.Concat(fromDatabaseInfo.DatabaseName, StringPool.ReadPackedString(391093)), Filter);
            }
        }

        private void InsertTransferLog(QueryBuilder queryBuilder, DbTransferInfo fromDatabaseInfo)
        {
            // Existing log rows for this company are deleted first, so running the transfer again
            // leaves only one entry.
            string DeleteCommand = string.Format(StringPool.ReadPackedString(391431), EmbeddedData.ReadInt32(84840), fromDatabaseInfo.CompanyId.Value);
            queryBuilder.ExecuteNonQuery(DeleteCommand);

            string InsertCommand = string.Concat(
                StringPool.ReadPackedString(391785),
                fromDatabaseInfo.DatabaseName,
                StringPool.ReadPackedString(392177),
                fromDatabaseInfo.DatabaseName,
                StringPool.ReadPackedString(392238),
                fromDatabaseInfo.DatabaseName,
                StringPool.ReadPackedString(392684),
                string.Format(StringPool.ReadPackedString(393102), EmbeddedData.ReadInt32(84880), fromDatabaseInfo.DbServerId.Value, fromDatabaseInfo.CompanyId.Value),
                StringPool.ReadPackedString(393312));
            // The row count is stored but nothing reads it.
            int AffectedRows = queryBuilder.ExecuteNonQuery(InsertCommand);
        }

        // ---- from a piece of DataTransferManager that held only these (dropped once empty) ----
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
                    IValue statusValue = NoQueryValue.QueryValue;

                    if (StaticHolder0043.Invoke(this)
                        && SharedHolder0694.Call(transferInfo, (WpSoftDbType)EmbeddedData.ReadInt32(84892)))
                    {
                        statusValue = DbValueFactory.Create(StringPool.ReadPackedString(23252));
                    }
                    else
                    {
                        statusValue = VarValueFactory.Create(EmbeddedData.ReadInt32(84896) != 0);
                    }

                    // This check always runs and overwrites the status chosen just above, so only
                    // its result reaches the inserted rows.
                    if (SharedHolder0694.Call(transferInfo, (WpSoftDbType)EmbeddedData.ReadInt32(84900)))
                    {
                        statusValue = DbValueFactory.Create(StringPool.ReadPackedString(23252));
                    }
                    else
                    {
                        statusValue = VarValueFactory.Create(EmbeddedData.ReadInt32(84904) != 0);
                    }

                    string[] columnNames = new string[EmbeddedData.ReadInt32(84908)];

                    columnNames[EmbeddedData.ReadInt32(84912)] = StringPool.ReadPackedString(393371);
                    columnNames[EmbeddedData.ReadInt32(84916)] = StringPool.ReadPackedString(393384);
                    columnNames[EmbeddedData.ReadInt32(84920)] = StringPool.ReadPackedString(393419);

                    string tableClause = OneValueFormat.Format(StringPool.ReadPackedString(393452), InstanceHolder923.Call(transferInfo));
                    string filterClause = TwoValueFormat.Format(StringPool.ReadPackedString(393626), EntityIdReader.GetRequiredGuid(SingletonHolder28.Call(transferInfo)), idLegacy);

                    Dictionary<Guid, Guid> linkedIDDictionary = new Dictionary<Guid, Guid>();

                    SqlCommand cmd = InstanceHolder163.Call(queryBuilder);
                    cmd.CommandText = ThreeValueFormat.Format(StringPool.ReadPackedString(208907), StringJoin.Join(StringPool.ReadPackedString(68664), columnNames), tableClause, filterClause);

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

                    string legacyFilterClause = TwoValueFormat.Format(StringPool.ReadPackedString(393626), EntityIdReader.GetRequiredGuid(SingletonHolder021.Call(transferInfo)), idLegacy);

                    List<Guid> legacyIDs = new List<Guid>();

                    cmd.CommandText = OneValueFormat.Format(StringPool.ReadPackedString(393729), legacyFilterClause);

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
                        InstanceHolder11012.Call(queryBuilder, StringPool.ReadPackedString(393929), OneValueFormat.Format(StringPool.ReadPackedString(393954), legacyID));
                        InstanceHolder11012.Call(queryBuilder, StringPool.ReadPackedString(122144), OneValueFormat.Format(StringPool.ReadPackedString(393997), legacyID));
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
                            string typeName = NoText.Value;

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
                                        // resolves, is neither null nor empty and is not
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
                                                && !string.IsNullOrEmpty(parentTypeName)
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
                                        WarningLogWriter.Write(log, innerException);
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
                            documentValues.Add(StringPool.ReadPackedString(53407), VarValueFactory.Create(newDocumentId));
                            documentValues.Add(StringPool.ReadPackedString(25415), DbValueFactory.Create(StringPool.ReadPackedString(25415)));
                            documentValues.Add(StringPool.ReadPackedString(157097), VarValueFactory.Create(documentTypeId));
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
                            documentSourceValues.Add(StringPool.ReadPackedString(53407), VarValueFactory.Create(InstanceHolder0934.Invoke(ref keyHolder.GuidPair)));

                            SingletonHolder1334.Call(queryBuilder, StringPool.ReadPackedString(122144), documentColumnValues,
                                TwoStringConcat.Concat(InstanceHolder923.Call(transferInfo), StringPool.ReadPackedString(394018)), documentSourceValues);

                            Dictionary<string, IValue> linkValues = new Dictionary<string, IValue>();
                            linkValues.Add(StringPool.ReadPackedString(53407), DbValueFactory.Create(StringPool.ReadPackedString(208729)));
                            linkValues.Add(StringPool.ReadPackedString(160523), DbValueFactory.Create(StringPool.ReadPackedString(160523)));
                            linkValues.Add(StringPool.ReadPackedString(162861), VarValueFactory.Create(newDocumentId));
                            linkValues.Add(StringPool.ReadPackedString(162888), DbValueFactory.Create(StringPool.ReadPackedString(162888)));
                            linkValues.Add(StringPool.ReadPackedString(162905), DbValueFactory.Create(StringPool.ReadPackedString(162905)));
                            linkValues.Add(StringPool.ReadPackedString(162928), DbValueFactory.Create(StringPool.ReadPackedString(162928)));

                            ColumnValues linkColumnValues = SharedHolder0752.Invoke(linkValues);

                            ColumnValues linkSourceValues = new ColumnValues();
                            // The link row is filled the same way, matched on the link column and
                            // using the same key from the pair as the document insert.
                            linkSourceValues.Add(StringPool.ReadPackedString(162861), VarValueFactory.Create(InstanceHolder0934.Invoke(ref keyHolder.GuidPair)));

                            SingletonHolder1334.Call(queryBuilder, StringPool.ReadPackedString(393929), linkColumnValues,
                                TwoStringConcat.Concat(InstanceHolder923.Call(transferInfo), StringPool.ReadPackedString(394053)), linkSourceValues);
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
                log.Debug(TwoValueFormat.Format(StringPool.ReadPackedString(394147), idLegacy, sourceId));
        }

        // ---- from a piece of DataTransferManager that held only these (dropped once empty) ----
        /// <summary>
        /// Replaces the target engagement's settings and attachment for its main numbers document
        /// with copies from the source engagement. The deletes happen on tempModel right away,
        /// while the inserts are only queued on queryBuilder and run whenever that builder is
        /// executed.
        /// </summary>
        private void TransferDocument(WpSoftDatabase tempModel, QueryBuilder queryBuilder, System.Guid targetJahresabschlussId, DbTransferInfo dataTransferInfo, System.Guid sourceJapId, System.Guid targetJapId)
        {
            // When the target has no main numbers document, nothing is deleted or queued, because
            // the attachment copy needs that document's id.
            var dynamicWpDocument = tempModel.WpDocuments.FirstOrDefault(x => x.JahresabschlussId == dataTransferInfo.TargetJAP.Id && x.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulHauptteil);
            if (dynamicWpDocument != null)
            {
                var documentDomainType = EmbeddedData.ReadInt32(84980);
                // The old setting is looked up by sourceJapId, not by the target id, so this
                // removes the setting row keyed to the source's id inside tempModel.
                var oldSetting = tempModel.WpSettings.FirstOrDefault(x => x.DomainId == sourceJapId && x.DomainType == documentDomainType);
                if (oldSetting != null)
                {
                    var attachmentDomainType = EmbeddedData.ReadInt32(84996);
                    // The attachment setting hangs off the document setting: its DomainId is the
                    // document setting's Id, not an engagement id.
                    var oldAttachmentSetting = tempModel.WpSettings.FirstOrDefault(x => x.DomainId == oldSetting.Id && x.DomainType == attachmentDomainType);
                    if (oldAttachmentSetting != null)
                    {
                        // An empty Value means no attachment is referenced, so that setting row is
                        // then kept. Otherwise the Guid constructor would throw on a value that is
                        // not a Guid.
                        if (!string.IsNullOrEmpty(oldAttachmentSetting.Value))
                        {
                            var oldAttachment = tempModel.Attachments.FirstOrDefault(x => x.Id == new System.Guid(oldAttachmentSetting.Value));
                            if (oldAttachment != null)
                            {
                                // The attachment is removed before the setting that points to it,
                                // so no setting is left referencing a deleted attachment.
                                tempModel.Delete(oldAttachment);
                            }
                            tempModel.Delete(oldAttachmentSetting);
                        }
                    }
                    // The document setting is deleted last, after its dependent attachment
                    // setting.
                    tempModel.Delete(oldSetting);
                }
            }
            else
            {
                return;
            }

            // This new id is generated once, used as the document setting's key, and reused below
            // as the parent DomainId of the attachment setting. Both inserts must share it.
            var documentSettingId = System.Guid.NewGuid();
            var documentSettingColumns = new Dictionary<string, IValue>();
            documentSettingColumns.Add(StringPool.ReadPackedString(53407), VarValueFactory.Create(documentSettingId));
            documentSettingColumns.Add(StringPool.ReadPackedString(106212), DbValueFactory.Create(StringPool.ReadPackedString(394297)));
            documentSettingColumns.Add(StringPool.ReadPackedString(160586), DbValueFactory.Create(StringPool.ReadPackedString(394312)));
            documentSettingColumns.Add(StringPool.ReadPackedString(106221), DbValueFactory.Create(StringPool.ReadPackedString(394327)));
            documentSettingColumns.Add(StringPool.ReadPackedString(163225), DbValueFactory.Create(StringPool.ReadPackedString(394344)));
            documentSettingColumns.Add(StringPool.ReadPackedString(163246), VarValueFactory.Create(sourceJapId));
            documentSettingColumns.Add(StringPool.ReadPackedString(394371), DbValueFactory.Create(StringPool.ReadPackedString(391412)));
            documentSettingColumns.Add(StringPool.ReadPackedString(394396), DbValueFactory.Create(StringPool.ReadPackedString(391412)));
            var valuesInsert = new ColumnValues(documentSettingColumns);
            var documentSettingFilter = new ColumnValues();
            documentSettingFilter.Add(StringPool.ReadPackedString(394421), VarValueFactory.Create(targetJahresabschlussId));
            documentSettingFilter.Add(StringPool.ReadPackedString(394344), VarValueFactory.Create(EmbeddedData.ReadInt32(85028)));
            // Insert-select, so the row is only created if the filtered source query returns a
            // match. With no match, nothing is inserted, and the attachment setting below then
            // refers to a missing parent.
            SingletonHolder1334.AddInsertSelect(queryBuilder, StringPool.ReadPackedString(391336), valuesInsert, string.Concat(new[]
            {
                InstanceHolder923.GetDatabasePrefix(dataTransferInfo),
                StringPool.ReadPackedString(392177),
                InstanceHolder923.GetDatabasePrefix(dataTransferInfo),
                StringPool.ReadPackedString(394444),
                InstanceHolder923.GetDatabasePrefix(dataTransferInfo),
                StringPool.ReadPackedString(394654)
            }), documentSettingFilter);

            // This id is given to the copied attachment and also stored in the attachment setting,
            // which links the two.
            var id = System.Guid.NewGuid();
            var attachmentSourceQuery = string.Format(StringPool.ReadPackedString(394978), InstanceHolder923.GetDatabasePrefix(dataTransferInfo), EmbeddedData.ReadInt32(85060), EmbeddedData.ReadInt32(85064));
            var attachmentTargetQuery = string.Format(StringPool.ReadPackedString(395366), targetJahresabschlussId);
            // The attachment copy is queued before its setting so the referenced attachment id
            // exists when the setting row is inserted.
            TransferAttachment(queryBuilder, new AttachmentTransferInfo(EntityIdReader.GetRequiredGuid(dynamicWpDocument), dataTransferInfo, targetJapId, id, attachmentSourceQuery, attachmentTargetQuery));

            var attachmentSettingId = System.Guid.NewGuid();
            var attachmentSettingColumns = new Dictionary<string, IValue>();
            attachmentSettingColumns.Add(StringPool.ReadPackedString(53407), VarValueFactory.Create(attachmentSettingId));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(106212), DbValueFactory.Create(StringPool.ReadPackedString(395417)));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(160586), DbValueFactory.Create(StringPool.ReadPackedString(395434)));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(106221), VarValueFactory.Create(id));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(163225), DbValueFactory.Create(StringPool.ReadPackedString(395451)));
            // Links the attachment setting to the document setting inserted above.
            attachmentSettingColumns.Add(StringPool.ReadPackedString(163246), VarValueFactory.Create(documentSettingId));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(395480), DbValueFactory.Create(StringPool.ReadPackedString(391412)));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(395507), DbValueFactory.Create(StringPool.ReadPackedString(391412)));
            var valuesInsert2 = new ColumnValues(attachmentSettingColumns);
            var attachmentSettingFilter = new ColumnValues();
            attachmentSettingFilter.Add(StringPool.ReadPackedString(395534), VarValueFactory.Create(targetJahresabschlussId));
            attachmentSettingFilter.Add(StringPool.ReadPackedString(395451), VarValueFactory.Create(EmbeddedData.ReadInt32(85068)));
            attachmentSettingFilter.Add(StringPool.ReadPackedString(395559), VarValueFactory.Create(EmbeddedData.ReadInt32(85072)));
            SingletonHolder1334.AddInsertSelect(queryBuilder, StringPool.ReadPackedString(391336), valuesInsert2, string.Format(StringPool.ReadPackedString(395588), InstanceHolder923.GetDatabasePrefix(dataTransferInfo)), attachmentSettingFilter);
        }

        // ---- from DataTransferManager.ReSharperNotes.cs ----
        private PruefungsTeamMitglied ResolveTeamMember(
            WpSoftDatabase db,
            PruefungsTeamMitglied teamMember,
            Jahresabschluss jahresabschluss)
        {
            // Returns the matching member of the target statement, a newly created one, or null
            // when the member cannot be carried over; null is also returned when db or the
            // statement is null.
            TeamAssignmentContext context = new TeamAssignmentContext();
            context.AnnualReport = jahresabschluss;
            context.OtherTeamMember = teamMember;

            PruefungsTeamMitglied result = null;

            if (db != null && context.AnnualReport != null)
            {
                Holders.InstanceHolder1266.Invoke(db, context.AnnualReport);

                ITable<PruefungsTeamMitglied> teamMemberTable = Holders.StateHolder24.Invoke(db);
                List<PruefungsTeamMitglied> members = teamMemberTable
                    .Where(x => x.JahresabschlussId == context.AnnualReport.Id)
                    .ToList();
                // Only members of the target statement are searched, loaded into memory first so
                // MatchesTeamMember can run as a plain delegate.
                PruefungsTeamMitglied existing = members.FirstOrDefault(context.MatchesTeamMember);

                // A member already handled in this run is reused without logging again, so
                // repeated calls for the same source member stay silent.
                if (ProcessedIds.Contains(Holders.FocusManager.Invoke(context.OtherTeamMember)) && existing != null)
                {
                    result = existing;
                }
                else if (existing != null)
                {
                    // A match that was not created in this run is still returned, but the
                    // duplicate is logged.
                    result = existing;
                    Holders.InstanceHolder1276.Invoke(
                        this,
                        Holders.StringPool.ReadPackedString(395868)
                        + Holders.InstanceHolder11210.Invoke(existing)
                        + Holders.StringPool.ReadPackedString(395921));
                }
                else if (Holders.SpruceMarker.Invoke(Holders.SingletonHolder1064.Invoke(context.AnnualReport)) < Holders.EmbeddedData.ReadInt32(85088)
                         || Holders.SharedHolder0934.Invoke(context.OtherTeamMember)
                         || Holders.SingletonHolder912.Invoke(context.OtherTeamMember))
                {
                    result = Holders.StaticHolder0904.Invoke(context.OtherTeamMember);
                    Holders.InstanceHolder1126.Invoke(result, Holders.EntityIdReader.GetRequiredGuid(context.AnnualReport));

                    // Only these two kinds of member replace existing holders; the deletions run
                    // before the new member is saved, so the old and new holder never coexist in
                    // the target statement.
                    if (Holders.SharedHolder0934.Invoke(context.OtherTeamMember)
                        || Holders.SingletonHolder912.Invoke(context.OtherTeamMember))
                    {
                        IEnumerable<PruefungsTeamMitglied> replacedMembers = null;
                        // The role is read from the new member, not the source, to pick which
                        // existing holders are removed.
                        if (Holders.SharedHolder0934.Invoke(result))
                        {
                            replacedMembers = Holders.Holder0514.Invoke(context.AnnualReport)
                                .Where(PredicateCache.Instance.IsCurrentTeamMember);
                        }
                        else if (Holders.SingletonHolder912.Invoke(result))
                        {
                            replacedMembers = Holders.Holder0514.Invoke(context.AnnualReport)
                                .Where(PredicateCache.Instance.IsEligibleTeamMember);
                        }

                        // replacedMembers stays null when neither role check on the result passes,
                        // and nothing is deleted then.
                        if (replacedMembers != null)
                        {
                            foreach (PruefungsTeamMitglied replacedMember in replacedMembers)
                            {
                                db.Delete(replacedMember);
                            }
                        }
                    }

                    Holders.InstanceHolder1266.Invoke(db, result);

                    // A second copy of the source member is saved for the same statement, with the
                    // flag set from embedded data.
                    PruefungsTeamMitglied copy = Holders.StaticHolder0904.Invoke(context.OtherTeamMember);
                    Holders.InstanceHolder1126.Invoke(copy, Holders.EntityIdReader.GetRequiredGuid(context.AnnualReport));
                    Holders.Hearth2.Invoke(copy, Holders.EmbeddedData.ReadInt32(85092) != 0);
                    Holders.InstanceHolder1266.Invoke(db, copy);
                    // ProcessedIds is updated only after both inserts, so a failure before this
                    // point lets a later call retry the member.
                    Holders.SelfHolder073.Invoke(db);
                    ProcessedIds.Add(Holders.FocusManager.Invoke(context.OtherTeamMember));
                }
                else
                {
                    // The member is skipped and the limit read from embedded data is included in
                    // the log text.
                    int limit = Holders.EmbeddedData.ReadInt32(85116);
                    Holders.InstanceHolder1276.Invoke(
                        this,
                        Holders.StringPool.ReadPackedString(395868)
                        + Holders.InstanceHolder1394.Invoke(context.OtherTeamMember)
                        + Holders.StringPool.ReadPackedString(396053)
                        + limit.ToString()
                        + Holders.StringPool.ReadPackedString(182640));
                    // Null tells the caller the member was not transferred.
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Copies each column named in args from the single matching source record to the single
        /// matching target record, both looked up by legacyId and the statement ids taken from
        /// dbTransferInfo.
        /// </summary>
        private void BuildTransferQueries(
            DbTransferInfo dbTransferInfo,
            QueryBuilder query,
            Guid legacyId,
            string kind = null,
            params string[] args)
        {
            string sourceTable = Holders.InstanceHolder923.Invoke(dbTransferInfo)
                                 + Holders.StringPool.ReadPackedString(384459);
            ColumnValues sourceColumns = Holders.StaticHolder137.Invoke(
                new[] { Holders.StringPool.ReadPackedString(53407) });
            List<Dictionary<string, object>> sourceRows = Holders.StaticHolder962.Invoke(
                query,
                sourceTable,
                sourceColumns,
                Holders.StringPool.ReadPackedString(396174)
                + legacyId.ToString()
                + Holders.StringPool.ReadPackedString(367365)
                + Holders.EntityIdReader.GetRequiredGuid(Holders.SingletonHolder28.Invoke(dbTransferInfo)).ToString()
                + Holders.StringPool.ReadPackedString(19577));

            string targetTable = Holders.StringPool.ReadPackedString(135569);
            ColumnValues targetColumns = Holders.StaticHolder137.Invoke(
                new[] { Holders.StringPool.ReadPackedString(53407) });
            List<Dictionary<string, object>> targetRows = Holders.StaticHolder962.Invoke(
                query,
                targetTable,
                targetColumns,
                Holders.StringPool.ReadPackedString(396174)
                + legacyId.ToString()
                + Holders.StringPool.ReadPackedString(367365)
                + Holders.EntityIdReader.GetRequiredGuid(Holders.SingletonHolder021.Invoke(dbTransferInfo)).ToString()
                + Holders.StringPool.ReadPackedString(19577));

            // Nothing is copied unless exactly one row matches on each side; zero or several
            // matches skip the whole transfer silently.
            if (sourceRows.Count == 1 && targetRows.Count == 1)
            {
                Guid sourceId = (Guid)sourceRows[0][Holders.StringPool.ReadPackedString(53407)];
                Guid targetId = (Guid)targetRows[0][Holders.StringPool.ReadPackedString(53407)];

                // An empty args list produces no statements.
                foreach (string column in args)
                {
                    string sql = Holders.StringPool.ReadPackedString(396221)
                                 + column
                                 + Holders.StringPool.ReadPackedString(388406)
                                 + targetId.ToString()
                                 + Holders.StringPool.ReadPackedString(19577);
                    // Without kind the statement uses one fixed filter; with kind, the value is
                    // embedded as a quoted literal.
                    if (kind == null)
                    {
                        sql = sql + Holders.StringPool.ReadPackedString(396256);
                    }
                    else
                    {
                        sql = sql
                              + Holders.StringPool.ReadPackedString(396301)
                              + kind.Replace("'", "''")
                              + Holders.StringPool.ReadPackedString(19577);
                    }

                    // This statement for the target is queued before the column copy for the same
                    // column, keeping that order per column.
                    Holders.InstanceHolder11012.Invoke(query, Holders.StringPool.ReadPackedString(381325), sql);

                    sql = Holders.StringPool.ReadPackedString(396338)
                          + sourceId.ToString()
                          + Holders.StringPool.ReadPackedString(396371)
                          + column
                          + Holders.StringPool.ReadPackedString(19577);

                    FillTransferColumns(dbTransferInfo, query, sourceId, targetId, sql, null, null);
                }
            }
        }

        // ---- from DataTransferManager.ColumnsForKeys.cs ----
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

        // ---- from DataTransferManager.AnlagenspiegelRecords.cs ----
		private string BuildDocumentGuidList()
		{
			// Two ids g1 and g2 give "(g1,g2)". An empty list gives "()".
			string defaultDocumentGuids = string.Join(",", WpSoftLegacyHelper.DefaultDocumentGuids.Select(x => x.ToString()).ToArray());
			return string.Concat("(", defaultDocumentGuids, ")");
		}

		private void ApplyUpdateCommands(SqlCommand updateCommand, string sourceTradingPartnerId, string targetTradingPartnerId)
		{
			// The same command is reused, so old parameters are cleared first to avoid adding them
			// twice.
			updateCommand.Parameters.Clear();
			// A null id is sent as DBNull, and "= NULL" matches no rows under default SQL
			// settings.
			updateCommand.Parameters.AddWithValue("@sourceTradingPartnerId", (object)sourceTradingPartnerId ?? DBNull.Value);
			updateCommand.Parameters.AddWithValue("@targetTradingPartnerId", (object)targetTradingPartnerId ?? DBNull.Value);

			updateCommand.CommandText = "update dbo.EO_DocumentImage set " +
				"TradingPartnerId = @targetTradingPartnerId where TradingPartnerId = @sourceTradingPartnerId";
			updateCommand.ExecuteNonQuery();

			updateCommand.CommandText = "update dbo.EO_DocTemplateImage set " +
				"TradingPartnerId = @targetTradingPartnerId where TradingPartnerId = @sourceTradingPartnerId";
			updateCommand.ExecuteNonQuery();

			foreach (string undv in new string[] { "100130", "100131", "100132", "100135", "100137" })
			{
				updateCommand.CommandText = "update dbo.EO_DocumentImage set " +
					"userName = '" + undv + "', " +
					"TradingPartnerId = @targetTradingPartnerId where TradingPartnerId = @sourceTradingPartnerId";
				updateCommand.ExecuteNonQuery();
			}

			updateCommand.CommandText = "update dbo.EO_UserId set " +
				"TradingPartnerId = @targetTradingPartnerId where TradingPartnerId = @sourceTradingPartnerId";
			updateCommand.ExecuteNonQuery();
		}

        // ---- from DataTransferManager.PredicateCache.cs ----
        /// <summary>
        /// Builds the header text of a SQL script from the given names; returns an empty string
        /// when the list is null or holds no items, so callers can append the result
        /// unconditionally.
        /// </summary>
        private static string JoinNonEmptyNames(IEnumerable<string> list)
        {
            var result = "";
            if (list != null)
            {
                // Any() is checked before joining so an empty list yields no header at all rather
                // than a header with an empty match list.
                if (list.Any())
                {
                    // The names are joined with a bare comma and no spaces, e.g. ["A","B"] gives
                    // "A,B" on the "Match list" line. Every other line starts with "--", so the
                    // header stays a SQL comment; a name containing a line break would end that
                    // comment early.
                    result = $@"
-- Created by WpSoft
--
-- PLEASE INSPECT! PLEASE INSPECT! PLEASE INSPECT!
--
-- ADJUST the following 'Match list' and uncomment the line with 
-- 'FROM WP_DOCUMENTVALUES JOIN WP_COORDINATES'
-- USING the correct 'Match list'.
-- 
--
-- Match list:
-- {string.Join(",", list.ToArray())}
";
                }
            }

            return result;
        }

        private sealed class PreviousLinkState
        {
            public Guid Id;
        }

        private sealed class DocumentClosure
        {
            public WpDocument Document;
        }

        private sealed class DocumentValueFilter2
        {
            public WpDocument Document2;

            /// <summary>
            /// Only values that belong to Document2 and carry the expected kind are tested for a
            /// linked Guid; every other value gets a fixed stored result.
            /// </summary>
            internal bool IsMatchingValue(WpDocumentValue value)
            {
                if (DocumentValueDocumentId.GetDocumentId(value) == EntityIdReader.GetRequiredGuid(Document2))
                {
                    if (object.Equals(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(107746)))
                    {
                        var linkedGuid = StateHolder37.Invoke(value);
                        return linkedGuid.HasValue;
                    }
                }

                return EmbeddedData.ReadInt32(127544) != 0;
            }
        }

        private sealed class CopyContext
        {
            public WpDocument TargetDocument;
            public string TargetPersistenceId;
            public string TargetContextId;
        }

        private sealed class TransferInfoMatch
        {
            public DbTransferInfo Info;

            internal bool MatchesTeamMember(PruefungsTeamMitglied member)
            {
                var memberGuid = SingletonSlot16.Invoke(member);
                return memberGuid.Equals(EntityIdReader.GetRequiredGuid(SingletonHolder021.Invoke(Info)));
            }

            /// <summary>
            /// When the current document has no Guid, no document can be compared, so a fixed
            /// stored result is returned instead.
            /// </summary>
            internal bool MatchesCurrentDocument(LegacyDocumentInfo document)
            {
                var documentGuid = SingletonSlot24.Invoke(document);
                var currentGuid = DocumentDefaultId.GetDefaultDocumentId(Info.CurrentWpDocument);
                if (!currentGuid.HasValue)
                {
                    return EmbeddedData.ReadInt32(127560) != 0;
                }

                return documentGuid == currentGuid.Value;
            }
        }

        private sealed class DocumentGuidMatch
        {
            public Guid DocumentGuid;

            internal bool Matches(LegacyDocumentInfo document)
            {
                return InstanceHolder0228.Invoke(document) == DocumentGuid;
            }
        }

        private sealed class LegacyDocumentComparison
        {
            public LegacyDocumentInfo Reference;

            /// <summary>
            /// The HasValue checks inside the outer branch only matter for the reference, because
            /// the document's own Guid is already known to have a value here.
            /// </summary>
            internal bool HasSameLinkedGuid(LegacyDocumentInfo document)
            {
                var linkedGuid = InstanceHolder04511.Invoke(document);
                if (linkedGuid.HasValue)
                {
                    var referenceLinkedGuid = InstanceHolder04511.Invoke(Reference);
                    if (linkedGuid.HasValue != referenceLinkedGuid.HasValue)
                    {
                        return EmbeddedData.ReadInt32(127564) != 0;
                    }

                    if (!linkedGuid.HasValue)
                    {
                        return EmbeddedData.ReadInt32(127568) != 0;
                    }

                    return linkedGuid.Value == referenceLinkedGuid.Value;
                }

                return EmbeddedData.ReadInt32(127572) != 0;
            }

            /// <summary>
            /// IsBefore and IsAfter use strict comparisons, so a document with the same order value
            /// as Reference is neither before nor after it.
            /// </summary>
            internal bool IsBefore(LegacyDocumentInfo document)
            {
                return EditorToken.Invoke(document) < EditorToken.Invoke(Reference);
            }

            internal bool IsAfter(LegacyDocumentInfo document)
            {
                return EditorToken.Invoke(document) > EditorToken.Invoke(Reference);
            }
        }

        private sealed class TeamMemberMatch
        {
            public PruefungsTeamMitglied Member;

            /// <summary>
            /// The first check gates the rest; the field comparisons short-circuit, so the last
            /// comparison only runs when all earlier fields are equal.
            /// </summary>
            internal bool IsSameMember(PruefungsTeamMitglied member)
            {
                if (object.Equals(InstanceHolder11210.Invoke(member), InstanceHolder11210.Invoke(Member)))
                {
                    if (InstanceHolder244.Invoke(member) == InstanceHolder244.Invoke(Member)
                        && InstanceHolder1092.Invoke(member) == InstanceHolder1092.Invoke(Member)
                        && Holder0432.Invoke(member) == Holder0432.Invoke(Member)
                        && BaseNest.Invoke(member) == BaseNest.Invoke(Member)
                        && TeamMemberRegionReader.Invoke(member) == TeamMemberRegionReader.Invoke(Member))
                    {
                        return StaticHolder1158.Invoke(member) == StaticHolder1158.Invoke(Member);
                    }

                    return EmbeddedData.ReadInt32(127616) != 0;
                }

                return EmbeddedData.ReadInt32(127620) != 0;
            }
        }

        private sealed partial class TimeItemMatchContext
        {
            public TimeManagementItem TimeItem;

            /// <summary>
            /// A time item with no document Guid never compares its Guid and always gets the fixed
            /// stored result.
            /// </summary>
            internal bool MatchesDocument(LegacyDocumentInfo document)
            {
                var documentGuid = InstanceHolder0228.Invoke(document);
                var itemGuid = Holder018.Invoke(TimeItem);
                if (!itemGuid.HasValue)
                {
                    return EmbeddedData.ReadInt32(127624) != 0;
                }

                return documentGuid == itemGuid.Value;
            }

            /// <summary>
            /// Like MatchesDocument, but it compares the document's default Guid with the item's
            /// default Guid.
            /// </summary>
            internal bool MatchesDefaultDocument(LegacyDocumentInfo document)
            {
                var documentGuid = SingletonSlot24.Invoke(document);
                var itemGuid = SkinSelector.Invoke(TimeItem);
                if (!itemGuid.HasValue)
                {
                    return EmbeddedData.ReadInt32(127628) != 0;
                }

                return documentGuid == itemGuid.Value;
            }
        }

        // ---- from a piece of DataTransferManager that held only these (dropped once empty) ----
        private sealed partial class TimeItemMatchContext
        {
            internal bool MatchesTimeItem(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                Guid guid = legacyInfo.OldDocumentId;
                // A time item without an entity id never matches any legacy document.
                Guid? entityId1 = this.TimeItem.EntityId;
                if (!entityId1.HasValue)
                    return false;
                Guid guid1 = guid;
                Guid gotoId = entityId1.Value;
                return guid1 == gotoId;
            }
        }

        private sealed class DocumentIdPairMatch
        {
            public Guid LegacyId;
            public Guid OtherId;

            internal bool MatchesLegacyId(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                // Compares the candidate's new id with LegacyId, while MatchesOtherId below
                // compares the old id.
                return legacyInfo.NewDocumentId == this.LegacyId;
            }

            internal bool MatchesOtherId(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                return legacyInfo.OldDocumentId == this.OtherId;
            }
        }

        private sealed class DocumentTypeFilter
        {
            public int ExpectedTypeId;

            internal bool MatchesExpectedType(WpDocument document)
            {
                // A document with no RelatedFile value never matches a type.
                return document.RelatedFile.HasValue && document.RelatedFile.Value == this.ExpectedTypeId;
            }
        }

        private sealed class DocumentValueFilter
        {
            public WpDocument Document;

            internal bool MatchesDocumentValue(WpDocumentValue documentValue)
            {
                return documentValue.DocumentId == this.Document.Id;
            }
        }

        private sealed class FolderFilter
        {
            public WpFolder Folder;

            internal bool MatchesFolder(WpFolder folder)
            {
                Guid? nullable1 = folder.ParentId;
                Guid? nullable2 = this.Folder.ParentId;
                // A parent set on only one side never matches; two root folders (both parents
                // null) always match each other.
                if (nullable1.HasValue != nullable2.HasValue)
                    return false;
                if (!nullable1.HasValue)
                    return true;
                return nullable1.GetValueOrDefault() == nullable2.GetValueOrDefault();
            }

            internal bool MatchesAttachmentName(Attachment attachment)
            {
                // An attachment with no related file matches every folder. Otherwise the text must
                // equal the folder Id's default Guid string exactly, and Guid.ToString gives
                // lowercase hex, so uppercase text never matches.
                return string.IsNullOrEmpty(attachment.RelatedFile) || string.Equals(attachment.RelatedFile, this.Folder.Id.ToString(), StringComparison.Ordinal);
            }
        }

        private sealed class DocumentKeyHolder
        {
            public KeyValuePair<Guid, Guid> GuidPair;

            internal bool MatchesPairKey(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                return legacyInfo.OldDocumentId == this.GuidPair.Value;
            }
        }

        private sealed class DocumentLookup
        {
            public GarlaLio.DataTransfer.Structures.LegacyDocumentInfo Legacy;
            public Func<GarlaLio.DataTransfer.Structures.LegacyDocumentInfo, bool> Predicate;

            internal bool MatchesLegacyDocument(
              GarlaLio.DataTransfer.Structures.LegacyDocumentInfo legacyInfo)
            {
                Guid guid = legacyInfo.OldDocumentId;
                // A null OldDocumentId on the held document means no candidate matches.
                Guid? nullable = this.Legacy.OldDocumentId;
                if (!nullable.HasValue)
                    return false;
                Guid guid1 = guid;
                Guid guid2 = nullable.Value;
                return guid1 == guid2;
            }
        }

        private sealed class TransferContext
        {
            public DbTransferInfo Info;
            public Guid Key;
        }

        private sealed class SettingHolder
        {
            public WpSetting Setting;
        }

        private sealed class AltSettingHolder
        {
            public WpSetting AltSetting;
        }

        private sealed class TeamAssignmentContext
        {
            public Jahresabschluss AnnualReport;
            public PruefungsTeamMitglied OtherTeamMember;

            internal bool MatchesTeamMember(PruefungsTeamMitglied teamMember)
            {
                // Every field must be equal and the candidate must not be deleted. Nullable dates
                // compare lifted, so two null end dates count as equal and null against a date
                // does not.
                return teamMember.Id == this.OtherTeamMember.Id && teamMember.PruefungId == this.OtherTeamMember.PruefungId && (teamMember.PruefungsTeamId == this.OtherTeamMember.PruefungsTeamId && teamMember.UnitId == this.OtherTeamMember.UnitId) && (teamMember.EmployeeId == this.OtherTeamMember.EmployeeId && teamMember.BeginDate == this.OtherTeamMember.BeginDate) && (teamMember.EndDate == this.OtherTeamMember.EndDate && teamMember.IsPruefungsTeilleiter == this.OtherTeamMember.IsPruefungsTeilleiter) && !teamMember.Deleted;
            }
        }

        private sealed class DictionaryTextAppender
        {
            public StringBuilder Output;

            internal void AppendEntryValue(Dictionary<string, object> row)
            {
                // COLNAMES goes into the script as is. A non-string value throws
                // InvalidCastException on the cast.
                this.Output.AppendLine("Insert ADL_RISK_RESPONSE_DOCUMENT (" + (string)row["COLNAMES"] + ")");
            }
        }

        private sealed class ChangeLogContext
        {
            public StringBuilder FieldOutput;

            internal void AppendFieldValue(Dictionary<string, object> row)
            {
                // Single quotes are doubled so the number stays one SQL string literal: O'12
                // becomes 'O''12'. Convert.ToString turns null or DBNull into an empty string, so
                // such a row targets OLD_DOCUMENT_NUMBER = ''.
                this.FieldOutput.AppendLine(string.Format("UPDATE OLD_DOCUMENT_NUMBER SET NEW_DOCUMENT_ID = NULL WHERE OLD_DOCUMENT_NUMBER = '{0}'", (object)Convert.ToString(row["OLD_DOCUMENT_NUMBER"]).Replace("'", "''")));
            }
        }

        private sealed class DictionaryGuidMatch
        {
            public string GuidText;
            public Dictionary<string, object> Values;

            internal bool MatchesGuidValue(Dictionary<string, object> row)
            {
                // Unboxing throws if the column holds DBNull or anything but a Guid.
                Guid guid1 = (Guid)row["OLD_DOCUMENT_ID"];
                // GuidText is parsed again on every call and throws FormatException if it is not a
                // valid Guid.
                Guid guid2 = new Guid(this.GuidText);
                return guid1 == guid2;
            }

            internal bool MatchesValueField(Dictionary<string, object> row)
            {
                // object.Equals compares the boxed values, so the types must agree too: a boxed
                // int 5 does not equal a boxed long 5. A null value in the row throws.
                return row["OLD_DOCUMENT_NUMBER"].Equals(this.Values["OLD_DOCUMENT_NUMBER"]);
            }
        }

        // ---- from DataTransferManager.PredicateCache.cs (PredicateCache members nothing calls) ----
        internal sealed partial class PredicateCache
        {
                /// <summary>
                /// The six listed defaults share one result read from embedded data; apart from them
                /// only the asset-position number module document counts.
                /// </summary>
                internal bool IsStandardNumberModuleDocument(LegacyDocumentInfo document)
                {
                    var documentGuid = SingletonSlot24.Invoke(document);
                    if (documentGuid == Constants.WpDefaultDocumentGuid.Auftragsplanung
                        || documentGuid == Constants.WpDefaultDocumentGuid.OrdnerInhalte
                        || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva
                        || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva
                        || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV
                        || documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulErtragsLage)
                    {
                        return EmbeddedData.ReadInt32(127512) != 0;
                    }

                    return documentGuid == Constants.WpDefaultDocumentGuid.ZahlenmodulVermoegensLage;
                }

                internal bool IsBasicDefinitionDocument(LegacyDocumentInfo document)
                {
                    var basicDefinitionGuid = Constants.WpDefaultDocumentGuid.GrundlegendeFestlegungen;
                    // The match against the basic-definitions Guid is turned into 0 or 1 and compared
                    // with a stored integer, so the stored value decides whether a match or a
                    // non-match counts as true.
                    return (basicDefinitionGuid.Equals(SingletonHolder1353.Invoke(document)) ? 1 : 0) == EmbeddedData.ReadInt32(127516);
                }

                internal int GetLegacyDocumentOrder(LegacyDocumentInfo document)
                {
                    return EditorToken.Invoke(document);
                }

                internal bool IsActiveTeamMember(PruefungsTeamMitglied member)
                {
                    if (SingletonHolder912.Invoke(member))
                    {
                        // Reached only for members that pass the eligibility check; the second check's
                        // result is compared as 0 or 1 against a stored integer.
                        return (InstanceHolder07912.Invoke(member) ? 1 : 0) == EmbeddedData.ReadInt32(127520);
                    }

                    return EmbeddedData.ReadInt32(127524) != 0;
                }

                internal bool IsPlaceholderCode(string code)
                {
                    // The second comparison runs only when the first one succeeds; otherwise the
                    // result is a fixed stored value.
                    if (StringEquality.AreEqual(code, StringPool.ReadPackedString(158990)))
                    {
                        return StringEquality.AreEqual(code, StringPool.ReadPackedString(159090));
                    }

                    return EmbeddedData.ReadInt32(127528) != 0;
                }

                internal bool IsNumberModuleMainSection(LegacyDocumentInfo document)
                {
                    return SingletonSlot24.Invoke(document) == Constants.WpDefaultDocumentGuid.ZahlenmodulHauptteil;
                }

                internal bool IsCurrentTeamMember(PruefungsTeamMitglied member)
                {
                    return SharedHolder0934.Invoke(member);
                }

                internal bool IsEligibleTeamMember(PruefungsTeamMitglied member)
                {
                    return SingletonHolder912.Invoke(member);
                }

                internal bool HasValidEntry(Dictionary<string, object> entry)
                {
                    // Entries that fail the first check fall through to a fixed stored result and
                    // never reach the string conversion of the second field.
                    if (InstanceEquality.AreEqual(DictionaryLookup.GetValue(entry, StringPool.ReadPackedString(162905)), EmbeddedData.ReadInt32(127532)))
                    {
                        return (string.IsNullOrEmpty(StringConverter.CastToString(DictionaryLookup.GetValue(entry, StringPool.ReadPackedString(160523)))) ? 1 : 0) == EmbeddedData.ReadInt32(127536);
                    }

                    return EmbeddedData.ReadInt32(127540) != 0;
                }

                /// <summary>
                /// The Guid uses its default "D" format, e.g. 00000000-0000-0000-0000-000000000000,
                /// between a stored prefix and suffix.
                /// </summary>
                internal string FormatGuidMessage(Guid value)
                {
                    var prefix = StringPool.ReadPackedString(544516);
                    return prefix + value.ToString() + StringPool.ReadPackedString(544533);
                }

        }
    

        // From CloneJap (DataTransferManager.CloneJap.cs): the engagement-row statements of the other layout (an engagement
        // table with CompanyId, IsDeleted, IsInEditMode, IsProtected, ReferenceNumber, LastDate, IsCopyOf columns, the
        // CloneHelpers/QueryBuilder.Var/ToDbValue statement builders). The live year-end row is Jahresabschluss, which
        // the transfer window saves before it calls CloneJap; moved verbatim, in their order.
        private void CloneJapEngagementRows(DbTransferInfo transfer, WpSoftDatabase db, QueryBuilder builder, Guid prevCompanyId, WpDocument clonedWpDocument, Guid newWpDocumentId)
        {
            // existing target (after existingWpDocuments is loaded)
              var currentDbValues = new Dictionary<string, IValue>();
              currentDbValues.Add(nameof(AWpDocument.IsDeleted), QueryBuilder.Var(nameof(AWpDocument.IsDeleted)));
              currentDbValues.Add(nameof(AWpDocument.IsInEditMode), QueryBuilder.Var(nameof(AWpDocument.IsInEditMode)));
              currentDbValues.Add(nameof(WpDocument.IsProtected), transfer.NewApp.IsProtected.ToDbValue());
              ColumnValues cv = new ColumnValues(currentDbValues);
              if (IsTemplateTransfer)
              {
                ColumnValues overridableFn = cv;
                CollectionManager.AddRange(overridableFn, new string[]
                {
                  nameof(SubjectTableAssignmentWpDocument.Optional),
                  nameof(SubjectTableAssignmentWpDocument.RecordNumberUnique)
                });
              }
              ColumnValues ifilter = new ColumnValues();
              ifilter.Add(nameof(AWpDocument.CompanyId), transfer.Selected.Id.ToDbValue());
              ColumnValues ofilter = new ColumnValues();
              ofilter.Add(nameof(AWpDocument.Name), transfer.NewApp.Id.ToDbValue());
              builder.Update(db.WpDocuments.TableName, cv, CloneHelpers.GetCloneWhere(transfer.Subject, DatabaseTables.WpDocuments), ifilter, ofilter);
            // new target (after prevCompanyId = Guid.NewGuid())
              var values = new Dictionary<string, IValue>();
              values.Add(nameof(AWpDocument.CompanyId), prevCompanyId.ToDbValue());
              values.Add(nameof(AWpDocument.IsDeleted), QueryBuilder.Var(nameof(AWpDocument.IsDeleted)));
              values.Add(nameof(WpDocument.ReferenceNumber), transfer.NewApp.ReferenceNumber.ToString().ToDbValue());
              values.Add(nameof(AWpDocument.IsInEditMode), false.ToDbValue());
              values.Add(nameof(WpDocument.IsProtected), transfer.NewApp.IsProtected.ToDbValue());
              ColumnValues cv = new ColumnValues(values);
              ColumnValues ifilter = new ColumnValues();
              ifilter.Add(nameof(AWpDocument.CompanyId), transfer.Selected.Id.ToDbValue());
              builder.InsertInto(db.WpDocuments.TableName, cv, CloneHelpers.GetCloneWhere(transfer.Subject, DatabaseTables.WpDocuments), ifilter);
                  // The next link is set to the clone's own id, not to a successor.
                  clonedWpDocument.NextWpDocumentId = newWpDocumentId;
            // This runs in both modes, after any cloning, and writes the source engagement's rows
            // again under the target company id with LastDate set.
            Dictionary<string, IValue> values2 = new Dictionary<string, IValue>();
            values2.Add("LastDate", true.ToDbValue());
            values2.Add(nameof(WpDocument.IsCopyOf), QueryBuilder.Var(nameof(WpDocument.IsCopyOf)));
            values2.Add(nameof(AWpDocument.CompanyId), prevCompanyId.ToDbValue());
            values2.Add(nameof(AWpDocument.Name), QueryBuilder.Var(nameof(AWpDocument.Name)));
            values2.Add(nameof(WpDocument.ReferenceNumber), QueryBuilder.Var(nameof(WpDocument.ReferenceNumber)));
            ColumnValues firstChange = new ColumnValues(values2);
            ColumnValues brief = new ColumnValues();
            brief.Add(nameof(AWpDocument.CompanyId), transfer.Selected.Id.ToDbValue());
            builder.InsertInto($"update {db.WpDocuments.TableName}", firstChange, CloneHelpers.GetCloneWhere(transfer.Subject, DatabaseTables.WpDocuments), brief);
        }

        // From CopyDocuments (DataTransferManager.CopyDocuments.cs): the steps of the other layout that move its per-year-end
        // document tables and document types, and its stand-alone mode (caption columns of its per-database object
        // table, CdeNames/SettingTypes/WpQuery); the live documents are rows of WpDocument. Moved verbatim, in order,
        // with SaveYearEndStatus, which only the stand-alone block called.
        private void CopyDocumentsOtherLayout(DbTransferInfo transfer)
        {
					DataAccess.MoveDocumentTables(transfer.Documents, transfer.DocumentFolder);
					DataAccess.CopyDocumentType(transfer.Documents);
					if (base.IsStandAlone)
					{
						QueryBuilder query = WpQuery.Execute(SettingTypes.TasksDocument.Jahresabschluss);
						try
						{
							List<string> cols = new List<string>();
							cols.Add(CdeNames.WpCaption + "2");
							cols.Add(CdeNames.WpCaption + "3");
							cols.Add(CdeNames.WpCaption + "4");
							cols.Add(CdeNames.WpCaption + "5");
							// Master databases get two extra default doc root columns besides the
							// four caption columns.
							if (transfer.HasFlag(WpSoftDbType.SwMaster))
							{
								cols.Add(CdeNames.WpDefaultDocRoot + "3");
								cols.Add(CdeNames.WpDefaultDocRoot + "4");
							}

							var cols2 = ColumnValues.Create(cols.ToArray());
							ColumnValues jahrCol = ColumnValues.Create().Add(CdeNames.WpDocType, Convert.ToString(transfer.OldDatabase.Id));
							ColumnValues col = ColumnValues.Create().Add(CdeNames.WpDocType, Convert.ToString(transfer.NewDatabase.Id));
							query.Set(CdeNames.WpDefaultCaption, cols2, string.Concat(transfer.NewCompanyName, CdeNames.WpCaption), jahrCol, col);
						}
						finally
						{
							query?.Dispose();
						}
						// Runs only in stand-alone mode, after the caption update, and always
						// passes true, so useDocInfo is set to false.
						SaveYearEndStatus(transfer.NewDatabase, true);
					}
        }

		private void SaveYearEndStatus(Jahresabschluss oNew, bool jahrNew)
		{
			WpSettingsManager mngrOld = SettingsFactory.GetManager();

			mngrOld.Jahresabschluss = oNew;

			if (jahrNew)
			{
				WpSetting useDocInfo = mngrOld.GetSetting("useDocInfo", SettingScope.AnnualReport);
				bool bUseDocInfo = false;
				useDocInfo.WpValue = bUseDocInfo.ToString();
			}
			else if (mngrOld.HasSetting("useDocInfo", SettingScope.AnnualReport))
			{
				// Reached only when jahrNew is false and the setting already exists.
				mngrOld.SetSetting(DomainType.Int, "useDocInfo", oNew.Id);
			}

			mngrOld.SaveSettings();
		}

        // From CopyDocuments and CorrectOrderOfPositions (DataTransferManager.CopyDocuments.cs): the two statements on the other
        // layout's per-database object table tbPerDatabaseObjects (ClientId, WpDocType, WpDocRow, WpKeyGuid, WpCaption2-4,
        // WpPosition), which the live schema lacks; moved verbatim.
        private void AttachDocumentsOtherLayout(DbTransferInfo transfer)
        {
					//Attach Documents to Jahr.
					QueryBuilder update = new QueryBuilder();
					try
					{
						// Placeholder {0} is the user-defined doc type and {1} the new database
						// id.
						string sql = string.Format("UPDATE tbPerDatabaseObjects SET ClientId='{1}' WHERE WpDocType='{0}'", WpDefaultDocumentGuid.UserDefined, transfer.TargetJAP.Id);
						int x = update.ExecuteNonQuery(sql);
					}
					finally
					{
						update?.Dispose();
					}
        }

		public bool CorrectOrderOfPositionsOtherLayout(DbTransferInfo transfer)
		{
			bool copy = false;

			string[] arr = new string[16];
			// Shifts positions up by one for user-defined rows of the new database whose key also
			// exists under the old database, whose captions 2 to 4 are empty and whose position is
			// above 0; for example 1, 2 become 2, 3.
			arr[0] = "UPDATE tbPerDatabaseObjects SET WpPosition=WpPosition+1 WHERE WpDocRow='";
			arr[1] = transfer.TargetJAP.Id.ToString();
			arr[2] = "' AND WpKeyGuid IN (SELECT WpKeyGuid FROM tbPerDatabaseObjects WHERE WpDocRow='";
			arr[3] = transfer.SourceJAP.Id.ToString();
			arr[4] = "' AND WpDocType='";
			arr[5] = WpDefaultDocumentGuid.UserDefined.ToString();
			arr[6] = "') AND WpDocType='";
			arr[7] = WpDefaultDocumentGuid.UserDefined.ToString();
			arr[8] = "' AND WpCaption";
			arr[9] = 2.ToString();
			arr[10] = " IS NULL AND WpCaption";
			arr[11] = 3.ToString();
			arr[12] = " IS NULL AND WpCaption";
			arr[13] = 4.ToString();
			arr[14] = " IS NULL AND WpPosition>";
			arr[15] = 0.ToString();

			string sql = string.Concat(arr);

			QueryBuilder update = new QueryBuilder();
			try
			{
				update.ExecuteNonQuery(sql);
				// True only when the statement runs without throwing.
				copy = true;
			}
			finally
			{
				update?.Dispose();
			}

			return copy;
		}

    // From DataTransferManager.Anlagenspiegel.cs and .AnlagenspiegelRecords.cs: the fixed-asset statement transfer of the other product (tables
    // FIXASSET_STATEMENT, ASSETS_SCHEDULE, FIXASSET_STATEMENT_LINES, SP_CONTAINER, SchemeItem/SchemeItemGroup; OwnStatic,
    // Columns, Tablenames, Translations, CommonGenerator, BytesToGuid, Queries), which exist nowhere here. The body of
    // TransferAnlagenspiegel, moved verbatim:
    private void TransferAnlagenspiegelOtherProduct(DbTransferInfo transfer)
    {
      if (!CheckIfCompatibleProduct(transfer, WpSoftDbType.Zahlenmodul)) return;
      var builder = OwnStatic.DbHelper.CreateQueryBuilder(OwnStatic.Settings.GetConnectionInfo(WpSoftDbType.Wirtschaftsplan));
      try
      {
        StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.StartedTranferFixAssetStatement, TransferStatus.Progressing));

        // Both lookups use the same document Guid and the destination year. They differ only in
        // the table.
        var flistWirtschaftsplan = builder.SelectData(OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.GUID), Tablenames.FIXASSET_STATEMENT, new ColumnValues(Columns.DOCUMENT_GUID, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel, Columns.DOCUMENT_YEAR, transfer.Destination.Year));
        var flistAnlagenspiegel = builder.SelectData(OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.GUID), Tablenames.ASSETS_SCHEDULE, new ColumnValues(Columns.DOCUMENT_GUID, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel, Columns.DOCUMENT_YEAR, transfer.Destination.Year));

        if (flistWirtschaftsplan.Count == 0 || flistAnlagenspiegel.Count == 0)
        {
          if (flistWirtschaftsplan.Count == 0)
            log.WarnFormat(Translations.NoRecordsWiPlan, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel);
          if (flistAnlagenspiegel.Count == 0)
            log.WarnFormat(Translations.NoRecordsAssetSchedule, WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel);

          StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.FinishedTransferFixAssetStatement, TransferStatus.Error));
          return;
        }

        // Only the first row of each result is used, even when more rows match.
        var flistGuidWirtschaftsplan = BytesToGuid.GetValue(flistWirtschaftsplan.First()[Columns.GUID]);
        var flistGuidAnlagenspiegel = BytesToGuid.GetValue(flistAnlagenspiegel.First()[Columns.GUID]);

        // Returns without sending a finished status, unlike the empty-result branch above.
        if (!flistGuidWirtschaftsplan.HasValue || !flistGuidAnlagenspiegel.HasValue) return;

        var flistPlan = builder.SelectData(OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.PURCHASE_VALUE_GUID), Tablenames.FIXASSET_STATEMENT_LINES, new ColumnValues(Columns.FIXASSET_STATEMENT_GUIDS, flistGuidWirtschaftsplan));
        var flistPreviousIst = builder.SelectData(Columns.GUID, Tablenames.FIXASSET_STATEMENT_LINES, new ColumnValues(Columns.FIXASSET_STATEMENT_GUIDS, flistGuidAnlagenspiegel));

        if (flistPlan.Count == 0)
        {
          StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.FinishedTransferFixAssetStatement, TransferStatus.Error));
          return;
        }

        // A null purchase-value Guid ends the transfer without a status update.
        var flistPlanGuid = BytesToGuid.GetValue(flistPlan.First()[Columns.PURCHASE_VALUE_GUID]);
        if (!flistPlanGuid.HasValue) return;

        Guid? flistPreviousGuid = null;
        // A missing or empty result leaves the id null, so UpsertRecordId creates a new line.
        if (flistPreviousIst != null)
        {
          if (flistPreviousIst.Count > 0)
            flistPreviousGuid = BytesToGuid.GetValue(flistPreviousIst.First()[Columns.GUID]);
        }
        // After this call the id has a value whenever the source statement id is set, which was
        // checked above.
        flistPreviousGuid = UpsertRecordId(builder, flistPreviousGuid, flistGuidAnlagenspiegel);

        ColumnValues flistColumnValuesForGuidPlanIst = new ColumnValues();
        // The primary key and the statement Guid are both set to the plan Guid. The row is matched
        // by the purchase-value column holding that same Guid.
        flistColumnValuesForGuidPlanIst.Add(Columns.PRIMARY_KEY, OwnStatic.DbHelper.CreateGuid(flistPlanGuid));
        flistColumnValuesForGuidPlanIst.Add(Columns.FIXASSET_STATEMENT_GUIDS,
          OwnStatic.DbHelper.CreateGuid(flistPlanGuid));
        flistColumnValuesForGuidPlanIst.Add(Columns.PREVIOUS_YEAR_VALUE_GUID,
          OwnStatic.DbHelper.CreateGuid(flistPreviousGuid));
        builder.UpdateData(Tablenames.SP_CONTAINER, Columns.PRIMARY_KEY, flistColumnValuesForGuidPlanIst, OwnStatic.SettingsInterface.GetAssistentColumnName(transfer, Columns.PURCHASE_VALUE_GUID), OwnStatic.DbHelper.CreateGuid(flistPlanGuid));

        // Runs after the container row has been updated, so the line records are moved under the
        // previous-year id that was just stored.
        TransferRecords(transfer, builder, flistPlanGuid, flistPreviousGuid);

        UpdateLinkedRecords(transfer, builder, flistPreviousGuid);

        // Reports the finish as a success.
        StatusChanged(CommonGenerator.CreateTransferEmpty(string.Empty, Translations.FinishedTransferFixAssetStatement, TransferStatus.Success));
      }
      finally
      {
        // Disposes the builder on every exit, including the early returns.
        builder?.Dispose();
      }
    }

    private void UpdateLinkedRecords(DbTransferInfo transfer, QueryBuilder builder, Guid? recordId)
    {
      if (transfer.WpDbTypeEnum.HasFlag(WpSoftDbType.Zahlenmodul))
      {
        // Runs once per level 1, 2 and 3, in that order, each with the same record id. The id is
        // formatted into the SQL text, not passed as a parameter. If the id is null, it is
        // formatted as an empty string.
        string sql = string.Format(Queries.UPDATE_LINKED_RECORDS_BY_LEVEL, recordId, 1);
        builder.ExecuteNonQuery(sql);
        sql = string.Format(Queries.UPDATE_LINKED_RECORDS_BY_LEVEL, recordId, 2);
        builder.ExecuteNonQuery(sql);
        sql = string.Format(Queries.UPDATE_LINKED_RECORDS_BY_LEVEL, recordId, 3);
        builder.ExecuteNonQuery(sql);
      }
    }

    /// <summary>
    /// Returns the id of the previous-year line for the source statement. An existing id is kept. A
    /// new line is inserted only when no id is given. If sourceId is null, recordId comes back
    /// unchanged.
    /// </summary>
    private static Guid? UpsertRecordId(QueryBuilder builder, Guid? recordId, Guid? sourceId)
    {
      if (!sourceId.HasValue) return recordId;

      if (recordId.HasValue)
      {
        ColumnValues data = new ColumnValues();
        data.Add(Columns.PREVIOUS_YEAR_VALUE_GUID, OwnStatic.DbHelper.CreateGuid(recordId.Value));
        builder.UpdateData(Tablenames.SP_CONTAINER, data);
      }
      else
      {
        // A new line gets a fresh Guid at level 1, linked to the source statement.
        recordId = Guid.NewGuid();
        ColumnValues data = new ColumnValues();
        data.Add(Columns.GUID, OwnStatic.DbHelper.CreateGuid(recordId));
        data.Add(Columns.DESCRIPTION, DefaultValues.PREVIOUS_YEAR_DESCRIPTION);
        data.Add(Columns.FIXASSET_STATEMENT_GUIDS, OwnStatic.DbHelper.CreateGuid(sourceId.Value));
        data.Add(Columns.APPROPRIATIONMASTER_LEVEL, 1);
        builder.InsertData(Tablenames.FIXASSET_STATEMENT_LINES, data);
      }

      return recordId;
    }

		private static void TransferRecords(DbTransferInfo transferInfo, QueryBuilder querySelect,
			Guid? targetSchemeId, Guid? sourceTradingPartnerId)
		{
			// Without a scheme id there is nothing to select, so nothing is copied.
			if (!targetSchemeId.HasValue)
				return;

			string[] columnNames = new string[4]
			{
				"SchemeItemGroupId",
				"SchemeItemId",
				"ActionId",
				EO.TransferOutcomeId
			};
			var columnValues = ColumnValues.Create(columnNames);
			var values = querySelect.Select(transferInfo.SourceDatabase + ".dbo.SchemeItem", columnValues,
				string.Format("SchemeId = '{0}'", targetSchemeId.Value));

			var parentIds = new StringBuilder();

			// Only rows whose outcome is not NotTransferred add parent ids to the lookup, but the
			// insert loop below still copies every row returned.
			var builder = values.Where(x => !x[EO.TransferOutcomeId].Equals(DataTransferOutcome.NotTransferred.ToString())).ToList();
			builder.ForEach(value =>
			{
				parentIds.AppendFormat("'{0}',", Convert.ToString(value["SchemeItemGroupId"]).Replace("'", "''"));
			});

			// Drops the trailing comma, so "'a','b'," becomes "'a','b'".
			if (parentIds.Length > 0)
				parentIds.Remove(parentIds.Length - 1, 1);

			// With no parent group ids, the loop below is skipped, so no rows are inserted at all,
			// including rows whose outcome is NotTransferred.
			if (parentIds.Length > 0)
			{
				var sourceParents = querySelect.Select(transferInfo.SourceDatabase + ".dbo.SchemeItemGroup",
					ColumnValues.Create(new string[2] { "Id", "Name" }),
					string.Format("Id in ({0})", parentIds));

				var parentNames = new StringBuilder();
				sourceParents.ForEach(parent =>
				{
					parentNames.AppendFormat("'{0}',", Convert.ToString(parent["Name"]).Replace("'", "''"));
				});

				if (parentNames.Length > 0)
					parentNames.Remove(parentNames.Length - 1, 1);

				var targetParents = querySelect.Select("dbo.SchemeItemGroup",
					ColumnValues.Create(new string[2] { "Id", "Name" }),
					string.Format("Name in ({0}) and SchemeId = '{1}'", parentNames, transferInfo.Target.Id));

				// A parent is matched to the target by group name within the target scheme. If no
				// group of that name exists there, the row keeps its source group id.
				foreach (var row in values)
				{
					var insertValues = ColumnValues.Create();
					insertValues.Set("Id", Convert.ToString(Guid.NewGuid()));
					insertValues.Set("TradingPartnerId", Convert.ToString(sourceTradingPartnerId));
					insertValues.Set("SchemeItemId", Convert.ToString(row["SchemeItemId"]));
					insertValues.Set("ActionId", Convert.ToString(row["ActionId"]));
					insertValues.Set(EO.TransferOutcomeId, Convert.ToString(row[EO.TransferOutcomeId]));

					Dictionary<string, object> sourceParent = null;
					Dictionary<string, object> targetParent = null;
					// A group id that is not held as a string becomes null here, so that row keeps
					// its source group id.
					var parentId = row["SchemeItemGroupId"] as string;
					if (!string.IsNullOrEmpty(parentId))
						sourceParent = sourceParents.FirstOrDefault(parent => string.Equals(Convert.ToString(parent["Id"]), parentId, StringComparison.OrdinalIgnoreCase));

					if (sourceParent != null)
						targetParent = targetParents.FirstOrDefault(parent => Equals(parent["Name"], sourceParent["Name"]));

					if (targetParent != null)
						insertValues.Set("SchemeItemGroupId", Convert.ToString(targetParent["Id"]));
					else
						insertValues.Set("SchemeItemGroupId", Convert.ToString(row["SchemeItemGroupId"]));

					querySelect.Insert("dbo.SchemeItem", insertValues);
				}
			}
		}
}
}
