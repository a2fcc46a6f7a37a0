/*
 * Relationship from an entity to a collection of related entities, named by the given collection
 * name rather than by the target.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Generator.Model
{
	public class OneToManyRelationship : Relationship
	{
		public OneToManyRelationship(EntityModel from, EntityModel to, String sourceFieldName, String collectionName)
		{
			From = from;
			To = to;
			Name = collectionName;
			SourceFieldName = sourceFieldName;
		}

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public override Relationship GetReverseAssociation()
		{
			foreach (var reverse in To.Relationships)
			{
				if (reverse.To == From && reverse.SourceFieldName == SourceFieldName)
				{
					return reverse;
				}
			}

			return null;
		}

		/// <summary>
		/// Reports the reverse side's SourceFieldName rather than its Name.
		/// </summary>
		protected override string GetReverseAssocationNameCore(Relationship reverse)
		{
			return reverse.SourceFieldName;
		}

		public override RelationshipType RelationshipType
		{
			get { return RelationshipType.OneToMany; }
		}
	}
}
