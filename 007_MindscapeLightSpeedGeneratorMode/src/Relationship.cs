/*
 * Abstract base for one side of an entity association, holding From, To, Name and SourceFieldName.
 * Subclasses find the matching opposite side in GetReverseAssociation and decide which of its
 * names to report. GetReverseAssociationName and HasReverseAssociation are both built on that
 * lookup.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Generator.Model
{
	/// <summary>
	/// Represents one side of an association between two entities in the model. There is a one-to-one
	/// correspondence between this and the mapper 'Relationship' type.
	/// </summary>
	public abstract class Relationship : MemberModelBase
	{
		private string _name;
		private EntityModel _from;
		private EntityModel _to;
		public abstract RelationshipType RelationshipType
		{ get; }

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public abstract Relationship GetReverseAssociation();

		/// <summary>
		/// Returns null when no reverse side exists, so the subclass hook is called only with a
		/// non-null relationship.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public String GetReverseAssociationName()
		{
			Relationship reverse = GetReverseAssociation();
			if (reverse == null)
			{
				return null;
			}
			else
			{
				return GetReverseAssocationNameCore(reverse);
			}
		}

		protected abstract string GetReverseAssocationNameCore(Relationship reverse);

		public string SourceFieldName
		{
			get; set;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public EntityModel From
		{
			get { return _from; }
			set { _from = value; }
		}

		public EntityModel To
		{
			get { return _to; }
			set { _to = value; }
		}

		protected Relationship()
		{
		}

		/// <summary>
		/// Repeats the full lookup over To.Relationships on every access.
		/// </summary>
		public bool HasReverseAssociation
		{
			get
			{
				return GetReverseAssociation() != null;
			}
		}
	}
}
