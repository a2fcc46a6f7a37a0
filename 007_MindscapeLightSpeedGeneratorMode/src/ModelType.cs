using System.Reflection;

namespace Mindscape.LightSpeed.Generator.Model
{
    /// <summary>
    /// A type the generator emits; TypeAttributes holds its visibility and modifiers (public by
    /// default).
    /// </summary>
    public abstract class ModelType : AttributedElement
    {
        private readonly string _name;

        protected ModelType(string name)
        {
            _name = name;
            TypeAttributes = TypeAttributes.Public;
        }

        public string Name
        {
            get { return _name; }
        }

        public TypeAttributes TypeAttributes { get; set; }
    }
}
