using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Attachments;

namespace GarlaLio.Services.Attachments.Transfering
{
    /// <summary>
    /// The member of the service that nothing calls (see AttachmentTransferingService.Uncalled.cs);
    /// it needs DataTransfer/DbTransferInfo through AttachmentTransferInfo. Kept out of the build.
    /// </summary>
    public partial interface IAttachmentTransferingService
    {
        /// <summary>
        /// Transfer is driven by the given query builder and transfer info.
        /// </summary>
        void TransferAttachments(QueryBuilder queryBuilder, AttachmentTransferInfo attachmentTransferInfo);
    }
}
