using System.Diagnostics;
using Mindscape.LightSpeed.MetaData.Model;
using Mindscape.LightSpeed.Model;

namespace Mindscape.LightSpeed.MetaData
{
    /// <summary>
    /// Provides direct access to metadata on an association between a parent and a child entity.
    /// </summary>
    [DebuggerDisplay("LightSpeed Association {FieldName}")]
    public class AssociationInfo : FieldInfo
    {
        private readonly AssociationModel _association;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationInfo"/> class.
        /// </summary>
        /// <param name="association">The association.</param>
        internal AssociationInfo(AssociationModel association)
            : base(association)
        {
            _association = association;
            // Computed once here; later changes to the model do not update it.
            this.AssociationType = AssociationUtils.GetAssociationType(association);
        }

        /// <summary>
        /// Gets the type of the association.
        /// </summary>
        /// <value>The type of the association.</value>
        public AssociationType AssociationType { get; private set; }

        /// <summary>
        /// Gets a value indicating whether deleting a parent causes the children in this association to be deleted.
        /// </summary>
        /// <value><c>true</c> if deleting a parent causes the children to be deleted; otherwise, <c>false</c>.</value>
        public bool Cascade
        {
            get
            {
                // The cast selects the Cascade member declared on FieldModel.
                return ((FieldModel)_association).Cascade;
            }
        }

        /// <summary>
        /// Gets the field information for the foreign key field.
        /// </summary>
        /// <value>The foreign key field.</value>
        public FieldInfo ForeignKeyField
        {
            // Each access allocates a new FieldInfo, so compare these by their properties, not by
            // reference.
            get { return new FieldInfo(_association.FKFieldModel); }
        }

        /// <summary>
        /// Gets the association information for the reverse association.
        /// </summary>
        /// <value>The reverse association.</value>
        public AssociationInfo ReverseAssociation
        {
            // A new wrapper on each access, so going back and forth between the two sides never
            // ends on the original instance.
            get { return new AssociationInfo(_association.ReverseAssociationModel); }
        }

        /// <summary>
        /// Gets the parent entity type info.
        /// </summary>
        /// <value>The parent type.</value>
        public EntityInfo ParentType
        {
            get { return new EntityInfo(_association.ParentTypeModel); }
        }

        /// <summary>
        /// Gets the child entity type info.
        /// </summary>
        /// <value>The child type.</value>
        public EntityInfo ChildType
        {
            get { return new EntityInfo(_association.ChildTypeModel); }
        }

        /// <summary>
        /// Gets the field info for the child field.
        /// </summary>
        /// <value>The child field.</value>
        public FieldInfo ChildField
        {
            get
            {
                // On the to-many side this association is itself the child field; otherwise the
                // reverse side is.
                return _association is ToManyModel ? this : new FieldInfo(_association.ReverseAssociationModel);
            }
        }

        /// <summary>
        /// Gets the field info for the parent field.
        /// </summary>
        /// <value>The parent field.</value>
        public FieldInfo ParentField
        {
            get
            {
                // On the to-one side this association is itself the parent field; otherwise the
                // reverse side is.
                return _association is ToOneModel ? this : new FieldInfo(_association.ReverseAssociationModel);
            }
        }
    }
}
