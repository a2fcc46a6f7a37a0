using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    /// <summary>
    /// Maps a field to a column of another name, optionally through a field converter.
    /// </summary>
    public class ColumnAttributeModel : IAttributeModel
    {
        public string Name { get; set; }
        public string ConverterTypeName { get; set; }

        public string AttributeName
        {
            get { return "Column"; }
        }

        public IEnumerable<AttributeArgument> Arguments
        {
            get
            {
                if (Name != null)
                    yield return new AttributeArgument("Name", Name);
                if (ConverterTypeName != null)
                    yield return new AttributeArgument("ConverterType", ConverterTypeName);
            }
        }
    }
}
