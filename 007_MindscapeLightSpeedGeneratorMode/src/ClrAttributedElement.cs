using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model
{
    /// <summary>
    /// A model element that carries plain CLR attributes (as source text) and extra named data.
    /// </summary>
    public abstract class ClrAttributedElement : IExtensibleModelObject
    {
        private readonly IList<string> _clrAttributes = new List<string>();
        private readonly IDictionary<string, object> _extendedProperties = new Dictionary<string, object>();

        public IList<string> ClrAttributes
        {
            get { return _clrAttributes; }
        }

        public IDictionary<string, object> ExtendedProperties
        {
            get { return _extendedProperties; }
        }
    }
}
