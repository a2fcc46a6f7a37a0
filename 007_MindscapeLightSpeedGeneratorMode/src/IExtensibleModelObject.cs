/*
 * Lets a model object carry extra named values in a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model
{
    public interface IExtensibleModelObject
    {
        IDictionary<string, object> ExtendedProperties { get; }
    }
}
