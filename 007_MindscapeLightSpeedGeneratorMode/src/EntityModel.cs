/*
 * Describes one entity type for code generation. Its fields, read-only fields, value-object
 * members, relationships, views and through associations are mutable lists exposed directly, and
 * its key is held in a ModelIdentityType. The constructors choose the identity: an empty one, a
 * single "Id" field of a given data type, or an identity object the caller supplies. Derivation is
 * expressed by setting BaseEntity, and abstractness is a bit in the inherited TypeAttributes.
 * GetCompositeIdentityType turns a key of several fields into a value object type named after the
 * entity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace Mindscape.LightSpeed.Generator.Model
{
	/// <summary>
	/// Represents a model item which corresponds to a single type with
	/// a single identity of set of columns.
	/// </summary>
	[DebuggerDisplay("EntityModel Name={Name}")]
	public class EntityModel : ModelType, ITypeDefinition, INamed
	{
		/// <summary>
		/// Starts out equal to the constructor name and can later be changed through DesiredName
		/// without altering Name.
		/// </summary>
		private string _desiredName;
		private ITypeDefinition _baseEntity;

		public EntityModel(string name)
			: base(name)
		{
			_desiredName = name;
		}

		/// <summary>
		/// Field initializers have already run when this body executes, so "Id" is added to a
		/// fresh, empty identity. For example, new EntityModel("Order", ModelDataType.Int32) ends
		/// up with one identity field, and HasIdentity is true.
		/// </summary>
		public EntityModel(string name, ModelDataType identityType)
			: this(name)
		{
			_identityType.AddField("Id", identityType);
		}

		/// <summary>
		/// Replaces the default identity with the caller's instance, which is stored as given
		/// rather than rebuilt.
		/// </summary>
		public EntityModel(string name, ModelIdentityType identityType)
			: this(name)
		{
			_identityType = identityType;
		}

		public ModelIdentityType IdentityType
		{
			get { return _identityType; }
		}

		/// <summary>
		/// False for an entity built from a name alone, because the default identity starts with no
		/// fields.
		/// </summary>
		public Boolean HasIdentity
		{
			get { return _identityType.Fields.Count > 0; }
		}

		public IList<Field> Fields
		{
			get { return _fields; }
		}

		public IList<Field> ReadOnlyFields
		{
			get { return _readOnlyFields; }
		}

		public IList<ValueObjectMember> ValueObjectMembers
		{
			get { return _valueObjectMembers; }
		}

		public IList<Relationship> Relationships
		{
			get { return _relationships; }
		}

		public IList<ViewModel> Views
		{
			get { return _views; }
		}

		public IList<ThroughAssociationModel> ThroughAssociations
		{
			get { return _throughAssociations; }
		}

		public bool IsGenericType
		{
			get { return false; }
		}

		public String DesiredName
		{
			get { return _desiredName; }
			set { _desiredName = value; }
		}

		public ITypeDefinition BaseEntity
		{
			get { return _baseEntity; }
			set { _baseEntity = value; }
		}

		/// <summary>
		/// Sets or clears only the Abstract bit and leaves the other TypeAttributes bits as they
		/// are.
		/// </summary>
		public bool IsAbstract
		{
			get { return (TypeAttributes & TypeAttributes.Abstract) == TypeAttributes.Abstract; }
			set
			{
				if (value)
				{
					TypeAttributes |= TypeAttributes.Abstract;
				}
				else
				{
					TypeAttributes &= ~TypeAttributes.Abstract;
				}
			}
		}

		public bool IsDerivedEntity
		{
			get { return (_baseEntity != null); }
		}

		/// <summary>
		/// Returns a value indicating that the model was 
		/// incomplete and attempts at further processing should be restrained.
		/// </summary>
		public Boolean Incomplete
		{
			get;
			set;
		}

		private readonly IList<Field> _fields = new List<Field>();
		private readonly IList<Field> _readOnlyFields = new List<Field>();
		private readonly IList<ValueObjectMember> _valueObjectMembers = new List<ValueObjectMember>();
		private ModelIdentityType _identityType = new ModelIdentityType();
		private readonly IList<Relationship> _relationships = new List<Relationship>();
		private readonly IList<ViewModel> _views = new List<ViewModel>();
		private readonly IList<ThroughAssociationModel> _throughAssociations = new List<ThroughAssociationModel>();

		/// <summary>
		/// Searches Fields only, not ReadOnlyFields or the identity fields, comparing names
		/// case-insensitively. It returns the first match, so "customerid" finds a field named
		/// "CustomerId", and it returns null when nothing matches.
		/// </summary>
		public Field GetFieldByName(string name)
		{
			foreach (var field in _fields)
			{
				if (field.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return field;
				}
			}
			return null;
		}

		/// <summary>
		/// Yields nothing for a key of zero or one field and exactly one type for a composite key.
		/// For an entity named "OrderLine" with two key fields, it yields a value object type named
		/// "OrderLineId".
		/// </summary>
		public IEnumerable<ValueObjectType> GetCompositeIdentityType()
		{
			if (IdentityType.IsCompositeKey)
			{
				yield return IdentityType.GetValueObjectType(Name + "Id");
			}
		}

		public bool IsExternalReference
		{
			get; set;
		}

		public string PluralName
		{
			get; set;
		}
	}
}
