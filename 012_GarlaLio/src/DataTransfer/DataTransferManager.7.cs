using Holders;
using LinqToDB;
using LinqToDB.Data;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    public partial class DataTransferManager : DataTransferBase
    {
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
            documentSettingColumns.Add(StringPool.ReadPackedString(53407), StaticHolder152.Create(documentSettingId));
            documentSettingColumns.Add(StringPool.ReadPackedString(106212), SingletonHolder1327.Create(StringPool.ReadPackedString(394297)));
            documentSettingColumns.Add(StringPool.ReadPackedString(160586), SingletonHolder1327.Create(StringPool.ReadPackedString(394312)));
            documentSettingColumns.Add(StringPool.ReadPackedString(106221), SingletonHolder1327.Create(StringPool.ReadPackedString(394327)));
            documentSettingColumns.Add(StringPool.ReadPackedString(163225), SingletonHolder1327.Create(StringPool.ReadPackedString(394344)));
            documentSettingColumns.Add(StringPool.ReadPackedString(163246), StaticHolder152.Create(sourceJapId));
            documentSettingColumns.Add(StringPool.ReadPackedString(394371), SingletonHolder1327.Create(StringPool.ReadPackedString(391412)));
            documentSettingColumns.Add(StringPool.ReadPackedString(394396), SingletonHolder1327.Create(StringPool.ReadPackedString(391412)));
            var valuesInsert = new ColumnValues(documentSettingColumns);
            var documentSettingFilter = new ColumnValues();
            documentSettingFilter.Add(StringPool.ReadPackedString(394421), StaticHolder152.Create(targetJahresabschlussId));
            documentSettingFilter.Add(StringPool.ReadPackedString(394344), StaticHolder152.Create(EmbeddedData.ReadInt32(85028)));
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
            TransferAttachment(queryBuilder, new AttachmentTransferInfo(SingletonHolder0242.GetRequiredGuid(dynamicWpDocument), dataTransferInfo, targetJapId, id, attachmentSourceQuery, attachmentTargetQuery));

            var attachmentSettingId = System.Guid.NewGuid();
            var attachmentSettingColumns = new Dictionary<string, IValue>();
            attachmentSettingColumns.Add(StringPool.ReadPackedString(53407), StaticHolder152.Create(attachmentSettingId));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(106212), SingletonHolder1327.Create(StringPool.ReadPackedString(395417)));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(160586), SingletonHolder1327.Create(StringPool.ReadPackedString(395434)));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(106221), StaticHolder152.Create(id));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(163225), SingletonHolder1327.Create(StringPool.ReadPackedString(395451)));
            // Links the attachment setting to the document setting inserted above.
            attachmentSettingColumns.Add(StringPool.ReadPackedString(163246), StaticHolder152.Create(documentSettingId));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(395480), SingletonHolder1327.Create(StringPool.ReadPackedString(391412)));
            attachmentSettingColumns.Add(StringPool.ReadPackedString(395507), SingletonHolder1327.Create(StringPool.ReadPackedString(391412)));
            var valuesInsert2 = new ColumnValues(attachmentSettingColumns);
            var attachmentSettingFilter = new ColumnValues();
            attachmentSettingFilter.Add(StringPool.ReadPackedString(395534), StaticHolder152.Create(targetJahresabschlussId));
            attachmentSettingFilter.Add(StringPool.ReadPackedString(395451), StaticHolder152.Create(EmbeddedData.ReadInt32(85068)));
            attachmentSettingFilter.Add(StringPool.ReadPackedString(395559), StaticHolder152.Create(EmbeddedData.ReadInt32(85072)));
            SingletonHolder1334.AddInsertSelect(queryBuilder, StringPool.ReadPackedString(391336), valuesInsert2, string.Format(StringPool.ReadPackedString(395588), InstanceHolder923.GetDatabasePrefix(dataTransferInfo)), attachmentSettingFilter);
        }
    }
}
