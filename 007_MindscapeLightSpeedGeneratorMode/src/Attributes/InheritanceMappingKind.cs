/*
 * Chooses single-table or class-table mapping for an inheritance hierarchy.
 */
namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    public enum InheritanceMappingKind
    {
        SingleTableInheritance,
        ClassTableInheritance
    }
}
