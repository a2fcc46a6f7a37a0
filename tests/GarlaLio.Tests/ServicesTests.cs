using System;
using System.IO;
using GarlaLio.Services.Attachments.Paths;
using GarlaLio.Services.Attachments.Renaming;
using Xunit;

namespace GarlaLio.Tests
{
    public class ServicesTests
    {
        // J26 open an attachment: the local copy goes into a folder of its own per document
        // (created on demand) under the user's temp directory, under the attachment's file name.
        [Fact]
        public void TemporaryCopyOfAnAttachmentGoesIntoTheDocumentsOwnFolder()
        {
            var documentId = Guid.NewGuid();
            var locator = new AttachmentPathLocatorService();

            string path = locator.GetPathForTemporaryFile(documentId, "Bericht.docx");

            string folder = Path.Combine(Path.GetTempPath(), "Cyterix", "Attachments", documentId.ToString());
            Assert.Equal(Path.Combine(folder, "Bericht.docx"), path);
            Assert.True(Directory.Exists(folder));
            Assert.NotEqual(folder, locator.GetTemporaryAttachmentsDirectory(Guid.NewGuid()));
            Directory.Delete(folder, true);
        }

        // J26 rename an attachment: the new name must be usable as a file name.
        [Fact]
        public void RenamingAcceptsOnlyNamesUsableAsFileNames()
        {
            var service = new AttachmentRenamingService(null);

            Assert.True(service.IsFilenameValid("Kontoauszug 12-2025"));
            Assert.False(service.IsFilenameValid("   "));
            Assert.False(service.IsFilenameValid(null));
            Assert.False(service.IsFilenameValid("Ordner/Kontoauszug"));
        }
    }
}
