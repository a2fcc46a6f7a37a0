/*
 * Opens a document from a WpDocument with an optional page, or from a full class name.
 */
using GarlaLio.Documents;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Opening
{
    public interface IDocumentOpeningService
    {
        void OpenDocument(WpDocument wpDocument, WpBasicPage page = null);

        void OpenDocument(string fullClassName);
    }
}
