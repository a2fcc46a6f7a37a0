using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Facts about the source database that a reader collects while it builds a model: how it
    /// stores guids, whether it has owners, the schemas taken as default and the native type of
    /// each field ("Entity.Field").
    /// </summary>
    public class DatabaseMappingContext
    {
        private readonly List<string> _defaultedSchemas = new List<string>();
        private readonly Dictionary<string, string> _nativeDataTypes = new Dictionary<string, string>();

        public bool DatabaseRepresentsGuidsAsStrings { get; set; }
        public bool DatabaseSupportsOwners { get; set; }

        public ICollection<string> DefaultedSchemas
        {
            get { return _defaultedSchemas; }
        }

        public IDictionary<string, string> NativeDataTypes
        {
            get { return _nativeDataTypes; }
        }

        public void LogNativeDataType(string entityName, string fieldName, string nativeTypeName)
        {
            _nativeDataTypes[entityName + "." + fieldName] = nativeTypeName;
        }
    }
}
