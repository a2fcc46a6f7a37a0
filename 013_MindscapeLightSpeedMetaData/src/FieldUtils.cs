/*
 * Reads and writes a modelled field for FieldInfo by going through the entity, so lazy loading,
 * association holders, collections and change tracking are honoured. Reads load a lazy field
 * first, then unwrap holders and collections. Writes hand holders to the entity, reject
 * collections, and record changes only for a differing value.
 */
using System.Linq;
using Mindscape.LightSpeed.Model;

namespace Mindscape.LightSpeed.MetaData
{
    internal static class FieldUtils
    {
        internal static object GetValue(FieldModel field, Entity entity)
        {
            // An unloaded lazy field is loaded before the raw read below.
            if (!entity.IsLoaded(field.FieldName))
            {
                entity.LoadLazyField(field);
            }

            object value = field.GetValue(entity);
            IEntityHolder holder = value as IEntityHolder;

            if (holder != null)
            {
                // A holder field is treated as an association, and the entity resolves it using
                // the parent type model's type.
                return entity.GetInternal(holder, ((AssociationModel)field).ParentTypeModel.Type);
            }

            IEntityCollection collection = value as IEntityCollection;

            if (collection != null)
            {
                // The collection is loaded for this entity before it is returned.
                entity.LoadCollection(collection, entity);
                return collection;
            }

            return value;
        }

        internal static void SetValue(FieldModel field, Entity entity, object value)
        {
            object fieldValue = field.GetValue(entity);

            IEntityHolder holder = fieldValue as IEntityHolder;

            // See if it's a lazy load proxy
            if (holder != null)
            {
                entity.SetInternal(holder, (Entity)value);
                return;
            }

            IEntityCollection collection = fieldValue as IEntityCollection;

            if (collection != null)
            {
                throw new LightSpeedException("Cannot set the value of an entity collection - use Add and Remove instead");
            }
            else if (!Equals(fieldValue, value))
            {
                // An equal value skips this block, so no change is tracked or written.
                entity.TrackChange(field.FieldName, fieldValue, value);
                field.SetValueSlow(entity, value);

                // The name check is ordinal and case-sensitive, so only fields ending exactly in
                // "Id" are matched against the to-one foreign keys.
                if (field.FieldName.EndsWith("Id", System.StringComparison.Ordinal))
                {
                    ToOneModel association = entity.TypeModel.ToOneModels.FirstOrDefault(a => a.FKFieldModel == field);

                    // If this was an FK field, then when we set it we should update the cache objects for the association to prevent stale values getting read from cache
                    if (association != null)
                    {
                        entity.UpdateToOneAssociationForForeignKeyChange(association, fieldValue, value);
                    }
                }

                // The old value is passed along when the property is marked as set.
                entity.MarkPropertySet(field.FieldName, fieldValue);
            }
        }
    }
}
