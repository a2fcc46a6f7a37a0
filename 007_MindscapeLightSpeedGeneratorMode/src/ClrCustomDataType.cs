namespace Mindscape.LightSpeed.Generator.Model
{
    /// <summary>
    /// The CLR type a custom database type maps to, by full type name.
    /// </summary>
    public class ClrCustomDataType
    {
        public static readonly ClrCustomDataType Object = new ClrCustomDataType("System.Object", false, false);

        public ClrCustomDataType(string typeName, bool isValueType, bool requiresConverter)
        {
            TypeName = typeName;
            IsValueType = isValueType;
            RequiresConverter = requiresConverter;
        }

        public string TypeName { get; private set; }
        public bool IsValueType { get; private set; }
        public bool RequiresConverter { get; private set; }
    }
}
