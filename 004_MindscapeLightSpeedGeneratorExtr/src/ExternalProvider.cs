using System;
using System.Reflection;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Creates the extractor, updater or creator of a provider shipped in its own assembly,
    /// Mindscape.LightSpeed.Generator.Extraction.NAME, as the types NAMEExtractor, NAMEUpdater and
    /// NAMECreator of this namespace.
    /// </summary>
    internal static class ExternalProvider
    {
        public static Provider CreateExtractor(string name)
        {
            return Create<Provider>(name, "Extractor");
        }

        public static DatabaseUpdater CreateUpdater(string name)
        {
            return Create<DatabaseUpdater>(name, "Updater");
        }

        public static DatabaseCreator CreateCreator(string name)
        {
            return Create<DatabaseCreator>(name, "Creator");
        }

        private static T Create<T>(string name, string kind) where T : class
        {
            // For name "Foo" this loads assembly "Mindscape.LightSpeed.Generator.Extraction.Foo"
            // and looks in it for type "Mindscape.LightSpeed.Generator.Extraction.FooExtractor",
            // FooUpdater or FooCreator.
            string assemblyName = typeof(ExternalProvider).Namespace + "." + name;
            string typeName = typeof(ExternalProvider).Namespace + "." + name + kind;
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch (Exception e)
            {
                // A load failure becomes a GenerationException naming the provider, with the load
                // error kept as its inner exception.
                throw new GenerationException(StringUtils.FormatCurrentCulture("The {0} provider needs the assembly {1}, which could not be loaded.", name, assemblyName), e);
            }
            // throwOnError is true, so a missing type throws here instead of giving null.
            Type type = assembly.GetType(typeName, true);
            // nonPublic is true, so the provider may keep its parameterless constructor
            // non-public. A type that is not a T fails at this cast.
            return (T)Activator.CreateInstance(type, true);
        }
    }
}
