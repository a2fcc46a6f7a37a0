using System.Collections.Generic;
using System.Linq;
using Mindscape.LightSpeed.Generator.Model.Attributes;

namespace Mindscape.LightSpeed.Generator.Model
{
    /// <summary>
    /// A model element that also carries mapping and validation attribute models; each kind is
    /// looked up by its type.
    /// </summary>
    public abstract class AttributedElement : ClrAttributedElement
    {
        private readonly IList<IAttributeModel> _attributes = new List<IAttributeModel>();

        public IList<IAttributeModel> Attributes
        {
            get { return _attributes; }
        }

        public bool HasAttribute<T>() where T : IAttributeModel
        {
            return _attributes.OfType<T>().Any();
        }

        /// <summary>
        /// The first attribute model of the type, or null when there is none.
        /// </summary>
        public T GetAttribute<T>() where T : class, IAttributeModel
        {
            return _attributes.OfType<T>().FirstOrDefault();
        }
    }
}
