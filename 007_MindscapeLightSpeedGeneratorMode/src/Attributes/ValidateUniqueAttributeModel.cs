using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Requires the field value to be unique in its table.
    /// </summary>
    public class ValidateUniqueAttributeModel : IAttributeModel
    {
        public string AttributeName
        {
            get { return "ValidateUnique"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            get { yield break; }
        }
    }
}
