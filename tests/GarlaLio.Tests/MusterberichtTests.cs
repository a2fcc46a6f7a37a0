using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using GarlaLio.Helpers.Reflection;
using Xunit;

namespace GarlaLio.Tests
{
    public class MusterberichtTests
    {
        // The 015 migration MoveMusterbericht stores the model audit report under
        // GarlaLio.Accounting.Reports.Musterbericht, and MainWindow opens a document by that stored
        // name (ActivatorHelper.CreateInstance). The page class must be in the program's assembly;
        // its metadata is read here, because loading a WPF page type needs WPF, which Mono lacks.
        [Fact]
        public void RegisteredMainPageNameIsAClassOfTheProgram()
        {
            const string storedName = "GarlaLio.Accounting.Reports.Musterbericht.MusterberichtMainPage";
            using (var stream = File.OpenRead(typeof(ActivatorHelper).Assembly.Location))
            using (var pe = new PEReader(stream))
            {
                var metadata = pe.GetMetadataReader();
                var classNames = metadata.TypeDefinitions
                    .Select(handle => metadata.GetTypeDefinition(handle))
                    .Select(type => metadata.GetString(type.Namespace) + "." + metadata.GetString(type.Name));

                Assert.Contains(ActivatorHelper.ToCodeName(storedName), classNames);
            }
        }
    }
}
