/*
 * Lets an entity instance return an EntityInfo built from its type model.
 */
namespace Mindscape.LightSpeed.MetaData
{
    public static class EntityExtensions
    {
        public static EntityInfo EntityInfo(this Entity entity)
        {
            return new EntityInfo(entity.TypeModel);
        }
    }
}
