/*
 * Procedure kinds that ProcedureModel subclasses report through their ProcedureType override.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public enum ProcedureType
    {
        Select,
        Scalar,
        NonQuery
    }
}
