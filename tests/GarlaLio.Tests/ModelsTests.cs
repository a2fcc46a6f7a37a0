using System;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class ModelsTests
    {
        // WpSingleton.IsDocumentFinished asks WpDocument.IsFinished with the form fields it loaded: only
        // the document's own fields count, all of them must be finished, and none at all is not finished.
        [Fact]
        public void DocumentIsFinishedOnlyWhenAllItsOwnFormFieldsAre()
        {
            var document = new WpDocument { Id = Guid.NewGuid() };
            var own = new WpFormalfeld { WpDocumentId = document.Id, IsFinished = true };
            var other = new WpFormalfeld { WpDocumentId = Guid.NewGuid(), IsFinished = false };

            Assert.True(document.IsFinished(new[] { own, other }));
            Assert.False(document.IsFinished(new[] { own, new WpFormalfeld { WpDocumentId = document.Id } }));
            Assert.False(document.IsFinished(new[] { other }));
        }

        // The engagement file and the client name shown with its legal form read
        // Mandant.GetRechtsformAsString; a GmbH gave "?" there.
        [Fact]
        public void GmbHClientShowsItsLegalForm()
        {
            var mandant = new Mandant { RechtsformGmbH = true, MandantName = "Muster" };

            Assert.Equal("GmbH", mandant.GetRechtsformAsString());
            Assert.Equal("Muster GmbH", mandant.GetMandantNameWithRechtsform());
        }

        // The job planning tab and the assigned-accounts pages show a document's UserdefinedNameOrDefault; a
        // document without a default document (a user-defined one) and with an empty name threw there.
        [Fact]
        public void DocumentWithoutDefaultDocumentAndNameShowsEmptyName()
        {
            var document = new WpDocument { Id = Guid.NewGuid() };

            Assert.Equal(string.Empty, document.UserdefinedNameOrDefault);
        }
    }
}
