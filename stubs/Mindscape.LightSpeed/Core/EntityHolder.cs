// Stand-in for Mindscape.LightSpeed.EntityHolder<T> and IEntityHolder (LightSpeed core, not served by any registry).
namespace Mindscape.LightSpeed
{
    /// <summary>
    /// The holder behind a to-one (or has-one) association field.
    /// </summary>
    internal interface IEntityHolder
    {
        Entity Value { get; set; }
    }

    /// <summary>
    /// Holds the entity at the other end of a to-one association. The type model takes every
    /// EntityHolder field of an entity as an association.
    /// </summary>
    public class EntityHolder<T> : IEntityHolder
        where T : Entity
    {
        private T _value;

        Entity IEntityHolder.Value
        {
            get { return _value; }
            set { _value = (T)value; }
        }
    }
}
