using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Maps an entity to its table (name, schema) and names its id column.
    /// </summary>
    public class TableAttributeModel : IAttributeModel
    {
        public string Name { get; set; }
        public string Schema { get; set; }
        public string IdColumnName { get; set; }

        public string AttributeName
        {
            get { return "Table"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            get
            {
                // Only the properties that are set become arguments, always in the order Name,
                // Schema, IdColumnName. A null one is left out rather than written as a null
                // argument.
                if (Name != null)
                    yield return new AttributeArgument("Name", Name);
                if (Schema != null)
                    yield return new AttributeArgument("Schema", Schema);
                if (IdColumnName != null)
                    yield return new AttributeArgument("IdColumnName", IdColumnName);
            }
        }
    }
}
