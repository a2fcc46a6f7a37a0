// Stand-in for Mindscape.LightSpeed.EntityCollection<T> and IEntityCollection (LightSpeed core, not served by any registry).
using System.Collections.ObjectModel;

namespace Mindscape.LightSpeed
{
    /// <summary>
    /// The collection behind a to-many association field.
    /// </summary>
    internal interface IEntityCollection
    {
    }

    /// <summary>
    /// Holds the children of a to-many association. The type model takes every EntityCollection
    /// field of an entity as an association.
    /// </summary>
    public class EntityCollection<T> : Collection<T>, IEntityCollection
        where T : Entity
    {
    }
}
