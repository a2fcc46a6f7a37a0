/*
 * Relationship from an entity to a single target entity, named after that target, so a link to
 * "Customer" is named "Customer".
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Generator.Model
{
	public class ManyToOneRelationship : Relationship
	{
		public ManyToOneRelationship(EntityModel from, EntityModel to, String sourceFieldName)
		{
			From = from;
			To = to;
			Name = to.Name;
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
		/// Reports the reverse side's Name as the reverse association name.
		/// </summary>
		protected override string GetReverseAssocationNameCore(Relationship reverse)
		{
			return reverse.Name;
		}

		public override RelationshipType RelationshipType
		{
			get { return RelationshipType.ManyToOne; }
		}
	}
}
