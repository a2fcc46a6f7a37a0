/*
 * Procedure model whose ProcedureType is always Select, with ReturnType holding an EntityModel.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class SelectProcedureModel : ProcedureModel
    {
        public EntityModel ReturnType { get; set; }

        public override ProcedureType ProcedureType
        {
            get { return ProcedureType.Select; }
        }
    }
}
