using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Limits a field to at most Maximum characters (or bytes).
    /// </summary>
    public class ValidateLengthAttributeModel : IAttributeModel
    {
        public int Maximum { get; set; }

        public string AttributeName
        {
            get { return "ValidateLength"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            get { yield return new AttributeArgument("Maximum", Maximum); }
        }
    }
}
