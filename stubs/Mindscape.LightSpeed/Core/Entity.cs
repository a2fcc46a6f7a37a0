// Stand-in for Mindscape.LightSpeed.Entity and Entity<TId> (LightSpeed core, not served by any registry).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Mindscape.LightSpeed.Model;

namespace Mindscape.LightSpeed
{
    /// <summary>
    /// Base of every entity. The entity's state lives in its own fields, which the type model
    /// finds by reflection. This stand-in has no unit of work: an entity holds all its fields,
    /// associated entities and children in memory, so nothing is ever left to load.
    /// </summary>
    public abstract class Entity : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _originalValues = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The value of the identity field.
        /// </summary>
        public object Id
        {
            get { return GetId(); }
        }

        /// <summary>
        /// True once a field was changed through the model.
        /// </summary>
        public bool IsDirty
        {
            get { return _originalValues.Count > 0; }
        }

        internal abstract object GetId();

        internal TypeModel TypeModel
        {
            get { return TypeModel.GetTypeModel(GetType()); }
        }

        /// <summary>
        /// Every field of an in-memory entity is loaded.
        /// </summary>
        internal bool IsLoaded(string fieldName)
        {
            return true;
        }

        /// <summary>
        /// Nothing to fetch: IsLoaded is true for every field of an in-memory entity.
        /// </summary>
        internal void LoadLazyField(FieldModel field)
        {
        }

        /// <summary>
        /// The entity a holder refers to. The holder already holds it in memory.
        /// </summary>
        internal Entity GetInternal(IEntityHolder holder, Type type)
        {
            return holder.Value;
        }

        /// <summary>
        /// Points a to-one association at value and, where the association has a foreign key
        /// field, sets that key to value's id.
        /// </summary>
        internal void SetInternal(IEntityHolder holder, Entity value)
        {
            holder.Value = value;

            ToOneModel association = TypeModel.ToOneModels.FirstOrDefault(a => a.GetValue(this) == holder);
            if (association != null && association.FKFieldModel != null)
            {
                association.FKFieldModel.SetValueSlow(this, value == null ? null : value.Id);
            }
        }

        /// <summary>
        /// The children of an in-memory entity are already in its collection.
        /// </summary>
        internal void LoadCollection(IEntityCollection collection, Entity parent)
        {
        }

        /// <summary>
        /// Remembers the value a field had before its first change.
        /// </summary>
        internal void TrackChange(string fieldName, object oldValue, object newValue)
        {
            if (!_originalValues.ContainsKey(fieldName))
            {
                _originalValues[fieldName] = oldValue;
            }
        }

        /// <summary>
        /// Tells listeners that a property was set.
        /// </summary>
        internal void MarkPropertySet(string propertyName, object oldValue)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// After a foreign key changed, the entity held for its association is stale unless it
        /// has the new key as id; a stale one is dropped.
        /// </summary>
        internal void UpdateToOneAssociationForForeignKeyChange(ToOneModel association, object oldValue, object newValue)
        {
            IEntityHolder holder = (IEntityHolder)association.GetValue(this);
            if (holder.Value != null && !Equals(holder.Value.Id, newValue))
            {
                holder.Value = null;
            }
        }
    }

    /// <summary>
    /// An entity whose identity field is of type TId.
    /// </summary>
    public abstract class Entity<TId> : Entity
    {
        private TId _id;

        public new TId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        internal override object GetId()
        {
            return _id;
        }
    }
}
