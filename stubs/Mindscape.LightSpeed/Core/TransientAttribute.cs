// Stand-in for Mindscape.LightSpeed.TransientAttribute (LightSpeed core, not served by any registry).
using System;

namespace Mindscape.LightSpeed
{
    /// <summary>
    /// Marks a field (or an entity type) that the ORM keeps in memory only and never stores.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, Inherited = false)]
    public sealed class TransientAttribute : Attribute
    {
    }
}
