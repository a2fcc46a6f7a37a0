/*
 * A value object property; the two-argument constructor defaults allowNulls to false, and both
 * pass false as the base's fourth flag.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ValueObjectProperty : PropertyModelBase
    {
        public ValueObjectProperty(string name, ModelDataType dataType) : this(name, dataType, false)
        {
            // nothing;
        }

        public ValueObjectProperty(string name, ModelDataType dataType, bool allowNulls)
            : base(name, dataType, allowNulls, false)
        {

        }
    }
}
