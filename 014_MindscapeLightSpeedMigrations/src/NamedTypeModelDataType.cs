/*
 * Custom data type known only by its name; ToDb resolves that name through the generator model,
 * and it always reports a fixed size.
 */
using db = Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Migrations
{
    internal class NamedTypeModelDataType : ModelDataType
    {
        public NamedTypeModelDataType(string name) : base(name)
        { }

        internal override db.ModelDataType ToDb()
        {
            return db.ModelDataType.FromName(Name);
        }

        internal override bool IsVariableSize
        {
            get { return false; }
        }
    }
}
