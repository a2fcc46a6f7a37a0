namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// One named argument of an attribute model.
    /// </summary>
    public class AttributeArgument
    {
        public AttributeArgument(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }
}
