/*
 * A member linking to TargetEntity via the one-to-many relationship held in Through.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ThroughAssociationModel : MemberModelBase
    {
        public EntityModel TargetEntity { get; set; }
        public string CollectionName { get; set; }
        public OneToManyRelationship Through { get; set; }
    }
}
