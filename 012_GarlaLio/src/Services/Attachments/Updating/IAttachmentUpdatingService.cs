using System.Threading.Tasks;
using GarlaLio.Documents;

namespace GarlaLio.Services.Attachments.Updating
{
    public interface IAttachmentUpdatingService
    {
        /// <summary>
        /// Update is async; refresh runs synchronously.
        /// </summary>
        Task UpdateAttachments(WpBasicPage page);

        void RefreshAttachments(WpBasicPage page);
    }
}
