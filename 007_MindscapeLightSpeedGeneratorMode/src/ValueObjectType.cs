/*
 * A named model type owning a mutable list of ValueObjectProperty items, plus an EmitAsValueType
 * flag that stays false unless set.
 */
using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model
{
    public class ValueObjectType : ModelType
    {
        readonly IList<ValueObjectProperty> _properties = new List<ValueObjectProperty>();
        public ValueObjectType(string name) : base(name)
        {
        }

        public IList<ValueObjectProperty> Properties
        {
            get { return _properties;  }
        }

        public bool EmitAsValueType { get; set; }
    }
}
