using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Mindscape.LightSpeed.Model;

namespace Mindscape.LightSpeed.MetaData
{
    /// <summary>
    /// Provides metadata for an entity class.
    /// </summary>
    public class EntityInfo
    {
        private readonly TypeModel _typeModel;
        private IList<FieldInfo> _fields;

        /// <summary>
        /// The flags are copied once here, while the field and association lists are read from the
        /// model later, on first access.
        /// </summary>
        internal EntityInfo(TypeModel typeModel)
        {
            _typeModel = typeModel;

            CascadeDeletes = typeModel.CascadeDeletes;
            IdentityMethod = typeModel.IdentityMethod;
            IsIndexed = typeModel.IsIndexed;
            IsSoftDelete = typeModel.IsSoftDelete;
            IsTransient = typeModel.IsTransient;
            IsVersioned = typeModel.IsVersioned;
        }

        /// <summary>
        /// Gets an <see cref="EntityInfo"/> object for the specified type.
        /// </summary>
        /// <param name="type">The entity type.</param>
        /// <returns>The corresponding <see cref="EntityInfo"/> object.</returns>
        public static EntityInfo FromType(Type type)
        {
            // Three separate checks, each with the same message: a non-entity type, the Entity
            // base itself, and the open or closed generic Entity<> base.
            if (typeof(Entity).IsAssignableFrom(type) == false)
            {
                throw new ArgumentException("type must be an entity type", "type");
            }

            if (typeof(Entity) == type)
            {
                throw new ArgumentException("type must be an entity type", "type");
            }

            // The definition of a constructed generic is compared, so every closed Entity<T> base
            // is rejected as well as Entity<>.
            if (type.IsGenericType && typeof(Entity<>) == type.GetGenericTypeDefinition())
            {
                throw new ArgumentException("type must be an entity type", "type");
            }

            // A new EntityInfo each call, so its cached lists are never shared with other
            // instances for the same type.
            return new EntityInfo(TypeModel.GetTypeModel(type));
        }

        /// <summary>
        /// Gets a value indicating whether deletions causes cascaded deletions.
        /// </summary>
        public bool CascadeDeletes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the method used to create identity values for the entity.
        /// </summary>
        public IdentityMethod IdentityMethod
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the entity has an index table.
        /// </summary>
        /// <value><c>true</c> if the entity has an index table; otherwise, <c>false</c>.</value>
        public bool IsIndexed
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the entity uses a soft-delete strategy.
        /// </summary>
        /// <value><c>true</c> if the entity uses a soft-delete strategy; otherwise, <c>false</c>.</value>
        public bool IsSoftDelete
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the entity is transient.
        /// </summary>
        /// <value><c>true</c> if the entity is transient; otherwise, <c>false</c>.</value>
        public bool IsTransient
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the entity is versioned.
        /// </summary>
        /// <value><c>true</c> if the entity is versioned; otherwise, <c>false</c>.</value>
        public bool IsVersioned
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the list of fields on this entity.
        /// </summary>
        public IList<FieldInfo> Fields
        {
            get
            {
                // Filled lazily and cached for the life of this instance; there is no locking, so
                // threads can race to build it and the last assignment wins.
                if (_fields == null)
                {
                    List<FieldInfo> fields = new List<FieldInfo>();

                    foreach (FieldModel field in _typeModel.FieldModels)
                    {
                        fields.Add(new FieldInfo(field));
                    }

                    // Callers get a read-only view, so the cache cannot be changed through the
                    // returned list.
                    _fields = fields.AsReadOnly();
                }

                return _fields;
            }
        }

        private IList<FieldInfo> _valueModels;

        /// <summary>
        /// Gets the list of just the value fields on this entity.
        /// </summary>
        public IList<FieldInfo> ValueFields
        {
            get
            {
                if (_valueModels == null)
                {
                    List<FieldInfo> models = new List<FieldInfo>();

                    // Only value models are listed, not associations.
                    foreach (FieldModel model in _typeModel.ValueModels)
                    {
                        models.Add(new FieldInfo(model));
                    }

                    _valueModels = models.AsReadOnly();
                }

                return _valueModels;
            }
        }

        private IList<FieldInfo> _flattenedFieldModels;

        /// <summary>
        /// Gets the list of fields with the fields from derived types included.
        /// This list may include fields with the same names, in cases where a derived field hides a value in a base class.
        /// </summary>
        public IList<FieldInfo> FlattenedFields
        {
            get
            {
                if (_flattenedFieldModels == null)
                {
                    List<FieldInfo> fields = new List<FieldInfo>();

                    // May contain several entries with the same name where a derived type hides a
                    // base field.
                    foreach (FieldModel field in _typeModel.FlattenedFieldModels)
                    {
                        fields.Add(new FieldInfo(field));
                    }

                    _flattenedFieldModels = fields.AsReadOnly();
                }

                return _flattenedFieldModels;
            }
        }

        private IList<FieldInfo> _flattenedValueModels;

        /// <summary>
        /// Gets the list of value fields with the fields from derived types included.
        /// This list may include fields with the same names, in cases where a derived field hides a value in a base class.
        /// </summary>
        public IList<FieldInfo> FlattenedValueFields
        {
            get
            {
                if (_flattenedValueModels == null)
                {
                    List<FieldInfo> fields = new List<FieldInfo>();

                    foreach (FieldModel value in _typeModel.FlattenedValueModels)
                    {
                        fields.Add(new FieldInfo(value));
                    }

                    _flattenedValueModels = fields.AsReadOnly();
                }

                return _flattenedValueModels;
            }
        }

        private IList<AssociationInfo> _associationModels;

        /// <summary>
        /// Gets the list of the associations on this entity.
        /// </summary>
        public IList<AssociationInfo> Associations
        {
            get
            {
                if (_associationModels == null)
                {
                    List<AssociationInfo> fields = new List<AssociationInfo>();

                    // Each entry is a new AssociationInfo, so AssociationType is worked out once
                    // per entry when the list is built.
                    foreach (AssociationModel field in _typeModel.AssociationModels)
                    {
                        fields.Add(new AssociationInfo(field));
                    }

                    _associationModels = fields.AsReadOnly();
                }

                return _associationModels;
            }
        }

        private IList<AssociationInfo> _flattenedAssociationModels;

        /// <summary>
        /// Gets the list of associations with the associations from derived types included.
        /// This list may include assocations with the same names, in cases where a derived association hides a value in a base class.
        /// </summary>
        public IList<AssociationInfo> FlattenedAssociations
        {
            get
            {
                if (_flattenedAssociationModels == null)
                {
                    List<AssociationInfo> fields = new List<AssociationInfo>();

                    foreach (AssociationModel field in _typeModel.FlattenedAssociationModels)
                    {
                        fields.Add(new AssociationInfo(field));
                    }

                    _flattenedAssociationModels = fields.AsReadOnly();
                }

                return _flattenedAssociationModels;
            }
        }

        private IList<EntityInfo> _derivedEntities;

        /// <summary>
        /// Gets the complete inheritance hierarchy for the model type, including base and derived types.
        /// </summary>
        public IList<EntityInfo> InheritanceHierarchy
        {
            get
            {
                if (_derivedEntities == null)
                {
                    List<EntityInfo> derivedTypes = new List<EntityInfo>();

                    // The root type comes first, even when this entity is itself a derived type.
                    derivedTypes.Add(new EntityInfo(_typeModel.RootTypeModel));

                    // The root's derived models follow, so the whole hierarchy is listed whichever
                    // type in it this entity is.
                    foreach (TypeModel child in _typeModel.RootTypeModel.DerivedTypeModels)
                    {
                        derivedTypes.Add(new EntityInfo(child));
                    }

                    _derivedEntities = derivedTypes.AsReadOnly();
                }

                return _derivedEntities;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type EntityType
        {
            get { return _typeModel.Type; }
        }

        internal TypeModel TypeModel
        {
            get { return _typeModel; }
        }
    }
}
