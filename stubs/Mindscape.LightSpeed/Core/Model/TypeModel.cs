// Stand-in for Mindscape.LightSpeed.Model.TypeModel (LightSpeed core, not served by any registry).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Mindscape.LightSpeed.Model
{
    /// <summary>
    /// The model of an entity type, built once per type by reflection over its instance fields:
    /// Entity&lt;TId&gt;'s id field, value fields, EntityHolder fields (to-one when the type has a
    /// foreign key field "&lt;name&gt;Id" beside it, else has-one) and EntityCollection fields
    /// (to-many). A derived entity type shares the field models of its base type.
    /// </summary>
    internal class TypeModel
    {
        private static readonly Dictionary<Type, TypeModel> TypeModels = new Dictionary<Type, TypeModel>();

        private readonly List<FieldModel> _fieldModels = new List<FieldModel>();
        private readonly List<FieldModel> _declaredFieldModels = new List<FieldModel>();
        private List<TypeModel> _derivedTypeModels;

        private TypeModel(Type type)
        {
            Type = type;
            IdentityMethod = IdentityMethod.KeyTable;
            CascadeDeletes = true;
            IsTransient = type.IsDefined(typeof(TransientAttribute), false);

            Type baseType = type.BaseType;
            if (IsEntityType(baseType))
            {
                BaseTypeModel = GetTypeModel(baseType);
                _fieldModels.AddRange(BaseTypeModel.FieldModels);
            }
            else
            {
                // The root entity type: Entity<TId>'s id field comes first.
                System.Reflection.FieldInfo idField = baseType.GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic);
                _declaredFieldModels.Add(new IdFieldModel(this, idField));
            }

            System.Reflection.FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => !f.IsDefined(typeof(CompilerGeneratedAttribute), false))
                .ToArray();

            foreach (System.Reflection.FieldInfo field in fields)
            {
                if (typeof(IEntityCollection).IsAssignableFrom(field.FieldType))
                {
                    _declaredFieldModels.Add(new ToManyModel(this, field));
                }
                else if (!typeof(IEntityHolder).IsAssignableFrom(field.FieldType))
                {
                    _declaredFieldModels.Add(new FieldModel(this, field));
                }
            }

            _fieldModels.AddRange(_declaredFieldModels);

            // Holders last, so that their foreign key fields are known.
            foreach (System.Reflection.FieldInfo field in fields.Where(f => typeof(IEntityHolder).IsAssignableFrom(f.FieldType)))
            {
                string fkName = new FieldModel(this, field).FieldName + "Id";
                FieldModel fkField = _fieldModels.FirstOrDefault(f => !(f is AssociationModel) && f.FieldName == fkName);
                FieldModel association = fkField != null
                    ? (FieldModel)new ToOneModel(this, field, fkField)
                    : new HasOneModel(this, field);
                _declaredFieldModels.Add(association);
                _fieldModels.Add(association);
            }

            IsSoftDelete = _fieldModels.Any(f => f.FieldName == "DeletedOn");
            IsVersioned = _fieldModels.Any(f => f.FieldName == "LockVersion");
        }

        /// <summary>
        /// The model of an entity type, made on first use and shared afterwards.
        /// </summary>
        internal static TypeModel GetTypeModel(Type type)
        {
            lock (TypeModels)
            {
                TypeModel typeModel;
                if (!TypeModels.TryGetValue(type, out typeModel))
                {
                    typeModel = new TypeModel(type);
                    TypeModels.Add(type, typeModel);
                }

                return typeModel;
            }
        }

        /// <summary>
        /// A type derived from Entity, below the Entity and Entity&lt;TId&gt; bases.
        /// </summary>
        private static bool IsEntityType(Type type)
        {
            return type != null && typeof(Entity).IsAssignableFrom(type) && type != typeof(Entity)
                && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Entity<>));
        }

        internal Type Type { get; private set; }

        internal TypeModel BaseTypeModel { get; private set; }

        internal bool CascadeDeletes { get; private set; }

        internal IdentityMethod IdentityMethod { get; private set; }

        /// <summary>
        /// No full-text index is kept by this stand-in.
        /// </summary>
        internal bool IsIndexed
        {
            get { return false; }
        }

        /// <summary>
        /// Soft delete: the type has a DeletedOn field.
        /// </summary>
        internal bool IsSoftDelete { get; private set; }

        internal bool IsTransient { get; private set; }

        /// <summary>
        /// Optimistic concurrency: the type has a LockVersion field.
        /// </summary>
        internal bool IsVersioned { get; private set; }

        /// <summary>
        /// The id, value and association fields, inherited ones first.
        /// </summary>
        internal IList<FieldModel> FieldModels
        {
            get { return _fieldModels; }
        }

        internal IEnumerable<FieldModel> ValueModels
        {
            get { return _fieldModels.Where(f => !(f is AssociationModel)); }
        }

        internal IEnumerable<AssociationModel> AssociationModels
        {
            get { return _fieldModels.OfType<AssociationModel>(); }
        }

        internal IEnumerable<ToOneModel> ToOneModels
        {
            get { return _fieldModels.OfType<ToOneModel>(); }
        }

        /// <summary>
        /// This type's fields followed by the fields each derived type declares.
        /// </summary>
        internal IEnumerable<FieldModel> FlattenedFieldModels
        {
            get { return _fieldModels.Concat(DerivedTypeModels.SelectMany(t => t._declaredFieldModels)); }
        }

        internal IEnumerable<FieldModel> FlattenedValueModels
        {
            get { return FlattenedFieldModels.Where(f => !(f is AssociationModel)); }
        }

        internal IEnumerable<AssociationModel> FlattenedAssociationModels
        {
            get { return FlattenedFieldModels.OfType<AssociationModel>(); }
        }

        /// <summary>
        /// The topmost entity type of this type's hierarchy.
        /// </summary>
        internal TypeModel RootTypeModel
        {
            get { return BaseTypeModel == null ? this : BaseTypeModel.RootTypeModel; }
        }

        /// <summary>
        /// The models of the types in this type's assembly that derive from it, directly or not.
        /// </summary>
        internal IList<TypeModel> DerivedTypeModels
        {
            get
            {
                if (_derivedTypeModels == null)
                {
                    _derivedTypeModels = Type.Assembly.GetTypes()
                        .Where(t => t != Type && Type.IsAssignableFrom(t))
                        .Select(GetTypeModel)
                        .ToList();
                }

                return _derivedTypeModels;
            }
        }
    }
}
