using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Requires a value for the field.
    /// </summary>
    public class ValidatePresenceAttributeModel : IAttributeModel
    {
        public string AttributeName
        {
            get { return "ValidatePresence"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            // The attribute takes no arguments, so this sequence is always empty.
            get { yield break; }
        }
    }
}
