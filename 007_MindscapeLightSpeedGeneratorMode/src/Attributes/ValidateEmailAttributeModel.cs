using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Requires the field to hold an e-mail address.
    /// </summary>
    public class ValidateEmailAttributeModel : IAttributeModel
    {
        public string AttributeName
        {
            get { return "ValidateEmail"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            get { yield break; }
        }
    }
}
