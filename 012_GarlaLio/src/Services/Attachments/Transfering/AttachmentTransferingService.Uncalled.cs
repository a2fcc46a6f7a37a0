using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.DataTransfer;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Attachments;
using GarlaLio.Models.Entities;
using log4net;
using ColumnValues = GarlaLio.Helpers.Query.ColumnValues;

namespace GarlaLio.Services.Attachments.Transfering
{
    /// <summary>
    /// The transfer of attachments: nothing calls TransferAttachments (DataTransferManager.TransferAttachment asks for
    /// an AddAttachmentTransferInfo that exists nowhere, from a path that runs on encoded strings), and
    /// it is written for another product's attachment table (DataOwnerId, LinkGroup, Removed, Editor,
    /// database levels MsSql2008-2016, ColNames/MsSql/Tables/Locales, InsertAttachment,
    /// AttachmentTransferInfo.DbChannelMetadata), which exists nowhere. Kept out of the build.
    /// </summary>
    public partial class AttachmentTransferingService
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Copies the source owner's attachment rows into the target database; if any referenced
        /// file is missing on disk, nothing is inserted and only an error box is shown.
        /// </summary>
        public void TransferAttachments(QueryBuilder queryBuilder, AttachmentTransferInfo info)
        {
            // Null when the database type is below MsSql, because GetInsertValues returns null in
            // that case.
            ColumnValues attachmentInsertColValues = GetInsertValues(info);

            List<Attachment> attachments = GetAttachmentsToTransfer(queryBuilder, info);

            // The file check runs over the whole list before any insert, so a single missing file
            // aborts the transfer without leaving a partial copy behind.
            if (attachments.Any(x => !File.Exists(x.FilePath)))
            {
                SynMessageBox.Show(Locales.Instance["AttachmentFileDoesntExist"], Locales.Instance["Error"],
                    icon: SynMessageBoxIcons.Error);
                return;
            }

            string attachmentInsertCmd = GetInsertCmd(info);

            // Both branches differ only in the flag passed for BelongsToBinData.
            foreach (Attachment attachment in attachments)
            {
                if (attachment.BelongsToBinData)
                {
                    InsertAttachment(queryBuilder, attachment, attachmentInsertCmd, attachmentInsertColValues,
                        info.IsMediumSizeLoad, info.DbChannelMetadata.DbName, true, info);
                }
                else
                {
                    InsertAttachment(queryBuilder, attachment, attachmentInsertCmd, attachmentInsertColValues,
                        info.IsMediumSizeLoad, info.DbChannelMetadata.DbName, false, info);
                }
            }
        }

        private void InsertAttachmentLinker(QueryBuilder queryBuilder, Guid dataOwnerId,
            Guid originalAttachmentId, string insertCmd)
        {
            string[] colNames = { ColNames.LinkGroup };

            ColumnValues linkGroupColValues = MsSql.GetColumnValues(colNames);

            linkGroupColValues.Add(ColNames.DataOwnerId, MsSql.Guid(dataOwnerId));

            string noInsertQuotes = CloseInsertCmd(insertCmd);

            string noInsertQuotesParam =
                string.Format("@{0}", originalAttachmentId);

            queryBuilder.ExecuteSingleNonSelectCommand(Tables.AttachmentLinkGroup, linkGroupColValues,
                noInsertQuotes, noInsertQuotesParam);
        }

        private void InsertAttachmentLinker(QueryBuilder queryBuilder, Attachment attachment, Guid linkGroup,
            AttachmentTransferInfo info)
        {
            // Link groups are written only for MsSql and later; other database types skip this
            // silently.
            if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql))
            {
                // Only placeholders {0}, {1}, {4} and {5} are used: LinkGroup takes the source Id,
                // DataOwnerId the target Id and AttachmentId the attachment Id; the repeated
                // arguments fill unused slots.
                string insertCmd = string.Format(
                    @"insert into [{1}].dbo.AttachmentLinkGroup (Id,LinkGroup,DataOwnerId,AttachmentId) values (newid(),'{0}','{5}','{4}')",
                    info.DbChannelMetadata.Source.Id,
                    info.DbChannelMetadata.DbName,
                    info.DbChannelMetadata.DbName,
                    info.DbChannelMetadata.Source.Id,
                    attachment.Id,
                    info.DbChannelMetadata.Target.Id);

                queryBuilder.ExecuteSingleNonSelectQuery(insertCmd);

                // Uses {0}, {1}, {5} and {6}: the row is matched by attachment Id and target Id,
                // so the update touches only rows already owned by the target.
                string updateCmd = string.Format(
                    @"update [{1}].dbo.Attachments set LinkGroup = '{0}' where Id = '{5}' and DataOwnerId = '{6}'",
                    linkGroup,
                    info.DbChannelMetadata.DbName,
                    info.DbChannelMetadata.DbName,
                    info.DbChannelMetadata.Source.Id,
                    info.DbChannelMetadata.DbName,
                    attachment.Id,
                    info.DbChannelMetadata.Target.Id);

                queryBuilder.ExecuteSingleNonSelectQuery(updateCmd);
            }
        }

        private List<Attachment> GetAttachmentsToTransfer(QueryBuilder queryBuilder, AttachmentTransferInfo info)
        {
            string whereClause = GetWhereClause(info.SourceDataOwnerId, info.DbChannelMetadata,
                info.AdditionalFilter);

            string prefix = "a";

            ColumnValues selectParams = MsSql.GetColumnValues(ColNames.DataOwnerId);

            // Each step adds columns only present from that database level on, so the selected set
            // grows with the type: DelegatedDataOwnerId from MsSql, Removed from MsSql2008.
            if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql))
            {
                selectParams.AddColumns(ColNames.DelegatedDataOwnerId);

                if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql2008))
                {
                    selectParams.AddColumns(ColNames.Removed);
                }
            }

            // Every column is qualified with the "a" alias, which must match the alias placed
            // after the table name below.
            string columns = string.Join(",", selectParams.Keys.Select(x => prefix + "." + x));

            string selectCmd = string.Concat("select ", columns, " from [", info.DbChannelMetadata.DbName,
                "].dbo.Attachments ", prefix, " ", info.TableHints, " where ", whereClause);

            List<Attachment> attachments =
                queryBuilder.ExecuteSelect<Attachment>(selectCmd, selectParams);
            return attachments;
        }

        /// <summary>
        /// The owner Id is inlined as a quoted GUID string, e.g. DataOwnerId =
        /// '1b4e28ba-2fa1-11d2-883f-0016d3cca427'.
        /// </summary>
        private string GetWhereClause(Guid dataOwnerId, DbTransferInfo dbInfo, string additionalFilter)
        {
            string whereClause = string.Format("DataOwnerId = '{0}'", dataOwnerId);

            if (dbInfo.DbType.IsAtLeast(WpSoftDbType.MsSql))
            {
                // Deleted attachments are excluded only where the Removed column is filtered;
                // other types get no extra filter and an error is logged.
                whereClause = whereClause + " and Removed = 0";
            }
            else
            {
                Log.Error(@"Filtering attachments is not supported for this db type");
            }

            if (!string.IsNullOrWhiteSpace(additionalFilter))
            {
                // The extra filter is appended after a single space, so it has to begin with its
                // own connective such as "and".
                whereClause = whereClause + " " + additionalFilter;
            }

            return whereClause;
        }

        private ColumnValues GetInsertValues(AttachmentTransferInfo info)
        {
            //Insert into attachments
            string[] colNames = { ColNames.Id, ColNames.Editor, ColNames.EditTime, ColNames.Type };

            ColumnValues insertColValues = MsSql.GetColumnValues(colNames);

            insertColValues.Add(ColNames.DataOwnerId, MsSql.Guid(info.DataOwnerId));

            // Columns nest by database level: MsSql adds Version and LinkGroup, 2008
            // TextEditorType, 2012 DeletionTime, 2016 ArchivedByNum.
            if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql))
            {
                insertColValues.AddColumns(ColNames.Version, ColNames.LinkGroup);

                if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql2008))
                {
                    insertColValues.AddColumns(ColNames.TextEditorType);

                    if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql2012))
                    {
                        insertColValues.AddColumns(ColNames.DeletionTime);

                        if (info.DbChannelMetadata.DbType.IsAtLeast(WpSoftDbType.MsSql2016))
                        {
                            insertColValues.AddColumns(ColNames.ArchivedByNum);
                        }
                    }
                }
            }
            else
            {
                return null;
            }

            return insertColValues;
        }

        private string GetInsertCmd(AttachmentTransferInfo info)
        {
            // Table hints follow the table name after one space and are left out when blank.
            string insertCmd = info.DbChannelMetadata.DbName + ".dbo.Attachments";

            if (!string.IsNullOrWhiteSpace(info.TableHints))
            {
                insertCmd = insertCmd + " " + info.TableHints;
            }

            return insertCmd;
        }

        private string CloseInsertCmd(string insertCmd)
        {
            return insertCmd + ")";
        }
    }
}
