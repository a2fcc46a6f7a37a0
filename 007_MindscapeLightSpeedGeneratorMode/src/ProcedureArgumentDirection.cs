/*
 * Procedure argument flow, used by ProcedureArgumentModel.Direction.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public enum ProcedureArgumentDirection
    {
        In,
        Out,
        Ref
    }
}
