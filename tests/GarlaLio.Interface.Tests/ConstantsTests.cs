using System;
using GarlaLio.Interface.Constants;
using Xunit;

namespace GarlaLio.Interface.Tests
{
    /// <summary>
    /// The constant classes whose members partly come from the encoded table, which is not part of this build.
    /// </summary>
    public class ConstantsTests
    {
        [Fact]
        public void PlainGroupDocumentGuidsAreReadableBesideTheEncodedOnes()
        {
            Assert.Equal(new Guid("ec6c1474-ffa8-4d01-be76-142f16ecf618"), WpDefaultDocumentKonzernGuid.KonzernRoot);
            // AllGuids can be read and holds the plain members even though some other members
            // throw.
            Assert.Contains(WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht, WpDefaultDocumentKonzernGuid.AllGuids);
            // Reading a member that comes from the encoded table throws; ThrowsAny accepts
            // whatever exception type that is.
            Assert.ThrowsAny<Exception>(() => WpDefaultDocumentKonzernGuid.GrundlegendeFestlegungen);
        }

        [Fact]
        public void PlainFolderGuidsAreReadableBesideTheEncodedOnes()
        {
            Assert.Equal(new Guid("c1dba9c3-48c5-4a21-ba91-fba8d3ac3df9"), WpDefaultFolderGuid.Mitunterzeichner);
        }

        [Fact]
        public void SubscribedCapitalOfAKmoAgIsTheShareCapitalOfAStockCorporation()
        {
            var kapital = WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile;

            // KmoAg is given the same document name as AG, with the same false argument.
            Assert.Equal("Gezeichnetes Kapital (Grundkapital)", LegalForms.GetDocumentNameLegalFormSpecific(kapital, LegalForms.KmoAg, false));
            Assert.Equal("Gezeichnetes Kapital (Grundkapital)", LegalForms.GetDocumentNameLegalFormSpecific(kapital, LegalForms.AG, false));
        }
    }
}
