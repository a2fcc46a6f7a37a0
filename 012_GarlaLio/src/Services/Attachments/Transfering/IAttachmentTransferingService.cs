using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Attachments;

namespace GarlaLio.Services.Attachments.Transfering
{
    public interface IAttachmentTransferingService
    {
        /// <summary>
        /// Transfer is driven by the given query builder and transfer info.
        /// </summary>
        void TransferAttachments(QueryBuilder queryBuilder, AttachmentTransferInfo attachmentTransferInfo);
    }
}
