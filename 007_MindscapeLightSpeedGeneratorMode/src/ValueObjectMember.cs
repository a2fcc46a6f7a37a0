/*
 * A named, AttributedElement-derived member typed by a ValueObjectType.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ValueObjectMember : AttributedElement, INamed
    {
        public string Name { get; set; }
        public ValueObjectType DataType { get; set; }
    }
}
