// Stand-in for Mindscape.LightSpeed.Model.AssociationModel, ToOneModel, ToManyModel and HasOneModel (LightSpeed core, not served by any registry).
using System;
using System.Linq;

namespace Mindscape.LightSpeed.Model
{
    /// <summary>
    /// An association field: an EntityHolder (to-one, has-one) or an EntityCollection (to-many).
    /// </summary>
    internal abstract class AssociationModel : FieldModel
    {
        private AssociationModel _reverse;
        private bool _reverseFound;

        protected AssociationModel(TypeModel declaringTypeModel, System.Reflection.FieldInfo fieldInfo)
            : base(declaringTypeModel, fieldInfo)
        {
        }

        /// <summary>
        /// The entity type at the other end: T of EntityHolder&lt;T&gt; or EntityCollection&lt;T&gt;.
        /// </summary>
        internal Type OtherType
        {
            get { return FieldType.GetGenericArguments()[0]; }
        }

        internal TypeModel OtherTypeModel
        {
            get { return TypeModel.GetTypeModel(OtherType); }
        }

        internal override bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Deleting the parent deletes the children when the parent type cascades deletes.
        /// </summary>
        internal override bool Cascade
        {
            get { return ParentTypeModel.CascadeDeletes; }
        }

        internal abstract TypeModel ParentTypeModel { get; }

        internal abstract TypeModel ChildTypeModel { get; }

        internal abstract FieldModel FKFieldModel { get; }

        /// <summary>
        /// The association on the other type that points back at this one: a to-one pairs with the
        /// first to-many or has-one of its parent type over the declaring type, and the other way
        /// round. Null when the other type has none.
        /// </summary>
        internal AssociationModel ReverseAssociationModel
        {
            get
            {
                if (!_reverseFound)
                {
                    _reverse = OtherTypeModel.AssociationModels.FirstOrDefault(a =>
                        (a is ToOneModel) != (this is ToOneModel) && a.OtherType.IsAssignableFrom(DeclaringTypeModel.Type));
                    _reverseFound = true;
                }

                return _reverse;
            }
        }
    }

    /// <summary>
    /// The child side: an EntityHolder to the parent, with the foreign key field "&lt;Name&gt;Id".
    /// </summary>
    internal class ToOneModel : AssociationModel
    {
        private readonly FieldModel _fkFieldModel;

        internal ToOneModel(TypeModel declaringTypeModel, System.Reflection.FieldInfo fieldInfo, FieldModel fkFieldModel)
            : base(declaringTypeModel, fieldInfo)
        {
            _fkFieldModel = fkFieldModel;
        }

        internal override TypeModel ParentTypeModel
        {
            get { return OtherTypeModel; }
        }

        internal override TypeModel ChildTypeModel
        {
            get { return DeclaringTypeModel; }
        }

        internal override FieldModel FKFieldModel
        {
            get { return _fkFieldModel; }
        }
    }

    /// <summary>
    /// The parent side of a one-to-many association: an EntityCollection of the children.
    /// </summary>
    internal class ToManyModel : AssociationModel
    {
        internal ToManyModel(TypeModel declaringTypeModel, System.Reflection.FieldInfo fieldInfo)
            : base(declaringTypeModel, fieldInfo)
        {
        }

        internal override TypeModel ParentTypeModel
        {
            get { return DeclaringTypeModel; }
        }

        internal override TypeModel ChildTypeModel
        {
            get { return OtherTypeModel; }
        }

        /// <summary>
        /// The key lives on the child, in the reverse to-one.
        /// </summary>
        internal override FieldModel FKFieldModel
        {
            get { return ReverseAssociationModel == null ? null : ReverseAssociationModel.FKFieldModel; }
        }
    }

    /// <summary>
    /// The parent side of a one-to-one association: an EntityHolder with no foreign key field of
    /// its own, the key being on the child.
    /// </summary>
    internal class HasOneModel : AssociationModel
    {
        internal HasOneModel(TypeModel declaringTypeModel, System.Reflection.FieldInfo fieldInfo)
            : base(declaringTypeModel, fieldInfo)
        {
        }

        internal override TypeModel ParentTypeModel
        {
            get { return DeclaringTypeModel; }
        }

        internal override TypeModel ChildTypeModel
        {
            get { return OtherTypeModel; }
        }

        internal override FieldModel FKFieldModel
        {
            get { return ReverseAssociationModel == null ? null : ReverseAssociationModel.FKFieldModel; }
        }
    }
}
