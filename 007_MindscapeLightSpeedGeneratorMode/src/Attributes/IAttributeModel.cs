/*
 * Exposes an attribute's name and its argument sequence through get-only properties, leaving
 * storage to implementers.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IAttributeModel
    {
        string AttributeName { get; }
        IEnumerable<AttributeArgument> Arguments { get; }
    }
}
