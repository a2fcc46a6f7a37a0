using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Attachments;

namespace GarlaLio.Services.Attachments.Transfering
{
    public partial interface IAttachmentTransferingService
    {
    }
}
