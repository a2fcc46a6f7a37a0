/*
 * Relationship kinds; OneToOneRelationship, for example, reports OneToOne.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public enum RelationshipType
    {
        ManyToOne,
        OneToMany,
        OneToOne
    }
}
