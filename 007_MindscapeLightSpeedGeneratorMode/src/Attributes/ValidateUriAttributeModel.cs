using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Requires the field to hold a URI.
    /// </summary>
    public class ValidateUriAttributeModel : IAttributeModel
    {
        public string AttributeName
        {
            get { return "ValidateUri"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            get { yield break; }
        }
    }
}
