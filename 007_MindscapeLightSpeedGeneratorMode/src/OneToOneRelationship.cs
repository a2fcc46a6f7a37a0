/*
 * Models a one-to-one link between two entities, with SourceFieldName holding the name of the
 * reverse association. The reverse is found by scanning the target entity's relationships for one
 * pointing back at this source under that name, or null if none does.
 */
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Generator.Model
{
    public class OneToOneRelationship : Relationship
    {
        public OneToOneRelationship(EntityModel on, EntityModel ofType, string propertyName, string reverseAssociation)
        {
            From = on;
            To = ofType;
            Name = propertyName;
            SourceFieldName = reverseAssociation;
        }
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public override Relationship GetReverseAssociation()
        {
            foreach (var r in To.Relationships)
            {
                // The object casts force a reference comparison, so the reverse must point to the
                // very same From instance.
                if ((object)r.To == (object)From && r.Name == SourceFieldName)
                    return r;
            }
            return null;
        }

        protected override string GetReverseAssocationNameCore(Relationship reverse)
        {
            // The reverse name is this relationship's own Name; the argument is not consulted.
            return Name;
        }

        public override RelationshipType RelationshipType { get { return RelationshipType.OneToOne; } }
    }
}
