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

        /// <summary>
        /// Called when a main page with a generic review shows another tab.
        /// </summary>
        void UpdateGenericUeberpruefung(WpBasicPage page);
    }
}
